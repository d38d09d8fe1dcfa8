using System;
using System.Text.RegularExpressions;
using briribex.api;

namespace pelvario.spark.filters {
  internal static class RegexFilterUtils {
    public static Regex build_regex(string str) {
      if (str == null)
        return null;

      str = str.Trim();
      if (str == String.Empty)
        return null;

      // Null or blank input gives null. Spaces and '#' in the pattern match literally;
      // an invalid pattern throws.
      return new Regex(str, RegexOptions.IgnoreCase);
    }
  }
}
