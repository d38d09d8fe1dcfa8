/*
 * Holds PnL display flags. Only show_new_pnl defaults to true.
 */
namespace pelvario.spark.config
{
	public class PNLOptions
	{
		public bool show_old_pnl;
		public bool show_pause_resume;
		public bool enable_animations;
		public bool show_new_pnl = true;
	}
}
