/*
 * Converts strings between null and "", callable as extension methods even on a null receiver.
 */
namespace briribex.utils
{
    internal static class StringExtensions
    {
        public static string EmptyIfNull(this string str) => str ?? "";

        public static string NullIfEmpty(this string str) => str == "" ? null : str;

        public static bool IsNullOrEmpty(this string str) => string.IsNullOrEmpty(str);
    }
}
