namespace briribex.utils
{
	/// <summary>
	/// Zero, One, Many
	/// </summary>
	internal enum Plurality
	{
		/// <summary>
		/// Empty set
		/// </summary>
		None,

		/// <summary>
		/// Singular instance of T
		/// </summary>
		One,

		/// <summary>
		/// Two and more of T
		/// </summary>
		Many
	}
}
