/*
 * Declares an internal static class in pelvario.spark with no members.
 */
using System.Collections.Immutable;

namespace pelvario.spark
{
	internal static class ValueFactoryUtils
	{
	}
}
