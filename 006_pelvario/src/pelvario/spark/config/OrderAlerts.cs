namespace pelvario.spark.config
{
	/// <summary>
	/// The threshold is in whole seconds; the default of 60 is one minute.
	/// </summary>
	public class OrderAlerts
	{
		/// <summary>
		/// Highlight child orders within their row if they're older than x seconds
		/// </summary>
		public int stale_order_threshold_seconds = 60;
	}
}
