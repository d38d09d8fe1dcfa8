/*
 * Holds one time and sales flag, can_pause_updates, which defaults to false.
 */
namespace pelvario.spark.config
{
	public class TimeAndSalesOptions
	{
		public bool can_pause_updates;
	}
}
