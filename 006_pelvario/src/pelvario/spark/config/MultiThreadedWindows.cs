/*
 * Holds nine per-window flags, one for each named window. Every one of them defaults to true.
 */
namespace pelvario.spark.config
{
	public class MultiThreadedWindows
	{
		public bool market_view = true;
		public bool time_and_sales = true;
		public bool order_book = true;
		public bool fills = true;
		public bool manual_fills = true;
		public bool pnl = true;
		public bool algo_studio = true;
		public bool ladder = true;
		public bool synthetic_management = true;
	}
}
