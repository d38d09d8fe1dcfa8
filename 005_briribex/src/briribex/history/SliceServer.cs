/*
 * Declares plain data holders made only of public get-set properties with no checks or behaviour,
 * so every value in them is set and read by other code.
 */
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Double;

namespace briribex.history
{
	/// <summary>
	/// The size bounds are whole longs while avg_size is a double, so the average can fall between
	/// sizes.
	/// </summary>
	public class LevelStat
	{
		public LevelType level_type { get; set; }
		public int level_num { get; set; }
		public double t_span { get; set; }
		public long max_size { get; set; }
		public long min_size { get; set; }
		public double avg_size { get; set; }
		public double max_drop { get; set; }
		public double avg_first_bin_count { get; set; }
		public double avg_histogram_variance { get; set; }
		public double avg_max_order_size { get; set; }
	}

	public class StateVector
	{
		public double ud { get; set; }
		public double du { get; set; }
		public double uu { get; set; }
		public double dd { get; set; }
	}

	public class SplinePoint
	{
		public double time { get; set; }
		public double size { get; set; }
	}
}
