/*
 * Modes for providing a date and time; Explicit displays as "(Explicit)" through its Description
 * attribute.
 */
namespace briribex.proto
{
	public enum DateTimeProviderMode
	{
		[System.ComponentModel.Description("(Explicit)")]
		Explicit = 0,
		Today = 1,
		CMEOpen = 2
	}
}
