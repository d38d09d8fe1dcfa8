namespace pelvario.spark.config
{
	/// <summary>
	/// save_timer is unsigned, so a negative value cannot be represented.
	/// </summary>
	public class ShellSettingsConfig
	{
		/// <summary>
		/// The maximum amount of time my elapse before a shell crash occurs and settings cannot be saved
		/// Time is in seconds
		/// Defaults to 5 minutes
		/// </summary>
		public uint save_timer = 300;
	}
}
