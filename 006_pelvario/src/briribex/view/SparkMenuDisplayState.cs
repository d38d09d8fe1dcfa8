/*
 * Display states for the spark menu: collapsed, expanded or hidden.
 */
namespace briribex.view
{
	internal enum SparkMenuDisplayState
	{
		Collapsed,
		Expanded,
		Hidden
	}
}
