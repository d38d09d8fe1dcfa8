/*
 * Holds shell ping settings in milliseconds. Pinging is enabled by default, with a 5000 ms loop, a
 * 4000 ms timeout, a 50 ms logging threshold and a 60000 ms backoff cap.
 */
namespace pelvario.spark.config
{
	public  class ShellPingOptions
	{
		public bool shell_ping_is_enabled = true;
		public int workloop_milliseconds_interval = 5000;
		public int timeout_milliseconds_threshold = 4000;
		public int logging_milliseconds_threshold = 50;
		public int maximum_backoff_milliseconds = 60000;
	}
}
