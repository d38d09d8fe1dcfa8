/*
 * Holds algo studio toolbar and editing flags. The three can_modify_definition flags default to
 * true and every other flag to false.
 */
namespace pelvario.spark.config
{
	public class AlgoStudioOptions
	{
		public bool show_algo_toolbar_undo_redo;
		public bool show_algo_toolbar_save;
		public bool show_algo_toolbar_rename;
		public bool show_algo_toolbar_revert;
		public bool can_modify_definition_name = true;
		public bool can_modify_definition_values = true;
		public bool can_modify_definition_structure = true;
		public bool can_save_specific;
		public bool can_undo_redo;
	}
}
