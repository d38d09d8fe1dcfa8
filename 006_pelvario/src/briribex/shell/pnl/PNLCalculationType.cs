/*
 * Calculation types for PNL; Waterfall displays as "Cascade" through its Description attribute.
 */
namespace briribex.shell.pnl
{
	public enum PNLCalculationType
	{
		None = 0,
		Bid = 1,
		Ask = 2,
		Opposite = 3,
		Same = 4,
		[System.ComponentModel.Description("Cascade")]
		Waterfall = 5,
		Last = 6,
		Mid = 7,
		Settle = 8,
	}
}
