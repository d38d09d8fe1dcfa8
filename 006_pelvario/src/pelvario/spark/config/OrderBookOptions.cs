/*
 * Holds order book flags, which default to false, and a selected-row status opacity of 0.35.
 */
namespace pelvario.spark.config
{
	public class OrderBookOptions
	{
		public bool animate_child_order_rows;
		public bool can_edit_specific_algo_params;
		public double status_color_opacity_when_selected = .35;
    }
}
