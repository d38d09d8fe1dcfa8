/*
 * A flat record of one fill (time, security, side, size, price) that keeps its aggressor as a text
 * label rather than as the enum.
 */
using System;

namespace briribex.tests
{
    using briribex.api.orderman;

    public class FormattedFill
    {
        public DateTime Timestamp { get; set; }

        public string Security { get; set; }

        public string Side { get; set; }

        public double LastShares { get; set; }

        public double LastPrice { get; set; }

        public string Aggressor { get; set; }

        /// <summary>
        /// Maps MatchAggressor to "Aggressive" and RestingAtMatch to "Passive". Undefined and any
        /// value outside the listed cases both give an empty string, so a caller cannot tell them
        /// apart from the result.
        /// </summary>
        public static string ConvertAggressor(AggressorIndicator indicator)
        {
            switch (indicator)
            {
                case AggressorIndicator.Undefined:
                    return "";
                case AggressorIndicator.MatchAggressor:
                    return "Aggressive";
                case AggressorIndicator.RestingAtMatch:
                    return "Passive";
                default:
                    return ""; //shouldn't ever happen
            }
        }
    }
}
