/*
 * Holds one render flag, software_only, which defaults to false.
 */
namespace pelvario.spark.config
{
	public class ShellRenderMode
	{
		public bool software_only;
	}
}
