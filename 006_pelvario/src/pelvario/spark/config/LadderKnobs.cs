/*
 * Holds ladder settings. The interval is in milliseconds and the timeouts are in seconds. priority
 * is a plain string, "ApplicationIdle" by default, and at most 75 ladders may be open.
 */
namespace pelvario.spark.config
{
	public class LadderKnobs
	{
		public bool use_algo_param_grid = true;
		public string priority = "ApplicationIdle";
		public double interval_ms = 100.0;
		public uint seconds_to_recenter = 300;
		public uint max_open_ladders = 75;
		public uint security_timeout_secs = 60;
		public bool open_algo_popup_on_select;
		public uint max_mbo_orders = 200;
	}
}
