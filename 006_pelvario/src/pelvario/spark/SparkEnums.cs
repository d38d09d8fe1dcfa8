/*
 * Enums for algo editing and parameter permissions, algo formats, grid column feature flags and
 * display groups; every enum except the display groups uses single-bit values that can be
 * combined.
 */
using System;

namespace pelvario.spark
{
	internal enum AlgoEditingPermissions
	{
		None = 0,
		AllowEditValues = (1 << 0),
		AllowEditStructure = (1 << 1),
		AllowSaveValues = (1 << 2),
		AllowSaveStructure = (1 << 3),
		/// <summary>
		/// Value rights join edit and save as 1 | 4 = 5, structure rights make 2 | 8 = 10, so All
		/// is 5 | 10 = 15.
		/// </summary>
		ValueAllMask = AllowEditValues | AllowSaveValues,
		StructureAllMask = AllowEditStructure | AllowSaveStructure,
		All = ValueAllMask | StructureAllMask,
		/// <summary>
		/// Mask_All has the same value as All, which is 15.
		/// </summary>
		Mask_All = All
	}

	public enum AlgoFormats
	{
		None = 0,
		Exchange = (1 << 0),
		Spreader = (1 << 1),
		Multileg = (1 << 2),
		DefaultPlaceholder = (1 << 3)
	}

	internal enum AlgoParamPermissions
	{
		None = 0,
		ReadOnly = (1 << 0),
		Write = (1 << 1),
		/// <summary>
		/// ReadWrite joins both bits: 1 | 2 = 3.
		/// </summary>
		ReadWrite = ReadOnly | Write
	}

	[Flags]
	internal enum GridColumnSettingsFeatureFlags
	{
		None = 0,
		ImmutableFontColor = 1 << 0,
		ImmutableFontWeight = 1 << 1,
		ImmutableHeader = 1 << 2,
		ImmutableBackgroundColor = 1 << 3
	}

	internal enum AlgoDisplayGroup
	{
		Exchange,
		BRIRIBEX,
		Studio,
		API
	}
}
