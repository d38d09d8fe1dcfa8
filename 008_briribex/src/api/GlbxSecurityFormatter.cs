namespace briribex.api
{
    /// <summary>
    /// Builds readable names for exchange spreads from SecurityDesc. The text after the first ':'
    /// starts with a two-letter spread type.
    /// </summary>
    internal static class GlbxSecurityFormatter
    {
        /// <summary>
        /// Returns true only for FB, BS, BF, CF, DF, MP, PB and PS. Every other type, and any
        /// security without Glbx data, returns false with an empty string.
        /// </summary>
        public static bool FormatSpread(SecurityImmutable s, out string formatted_spread)
        {
            formatted_spread = string.Empty;
            if (!s.HasGlbx)
            {
                return false;
            }

            // Index 1 is the part after the first ':'. Its space-separated tokens carry the tenor
            // and months for each spread type.
            string[] args = s.Glbx.SecurityDesc.Split(':');
            if (args.Length < 2)
            {
                return false;
            }
            string spreadCode = args[1].Substring(0, 2);
            switch (spreadCode)
            {
                //Bundle == 5 digit tenor+ to - 7
                case "FB":
                    string[] fbSecTokens = args[1].Split(' ');
                    // The tenor is the digits before "Y" with leading zeros removed, so "02Y"
                    // becomes "2".
                    string fbTen = fbSecTokens[1].Substring(0, fbSecTokens[1].IndexOf("Y")).TrimStart('0');
                    formatted_spread = string.Format("{0} {1} {2}yr {3}", s.Symbol, DateFormatter.Format(fbSecTokens[2]), fbTen,
                        "Bundle");
                    return true;
                //Bundle Spread == 7 digit tenor+ to - 7 02Y0702Y07
                case "BS":
                    string[] bsSecTokens = args[1].Split(' ');

                    string bsTenor = bsSecTokens[1].Substring(0, bsSecTokens[1].IndexOf("Y")).TrimStart('0');
                    // Skips the two tenor digits and the 'Y' so that the month code and year digit come first.
                    string bsMonth1 = DateFormatter.Format(bsSecTokens[1].Substring(3));
                    string bsMonth2 = DateFormatter.Format(bsSecTokens[2].Substring(3));
                    formatted_spread = string.Format("{0} {1} {2}yr {3}", s.Symbol, bsMonth1 + " - " + bsMonth2, bsTenor,
                        "Bundle Spread");
                    return true;
                //Butterfly == 7 digit tenor+ to - 7 - spacer + 7
                case "BF":
                    string[] bfSecTokens = args[1].Split(' ');
                    // The three butterfly legs are joined by '-' inside the second token.
                    string[] splits = bfSecTokens[1].Split('-');
                    string bfMonth1 = DateFormatter.Format(splits[0]);
                    string bfMonth2 = DateFormatter.Format(splits[1]);
                    string bfMonth3 = DateFormatter.Format(splits[2]);
                    formatted_spread = string.Format("{0} {1} {2}", s.Symbol, bfMonth1 + " - " + bfMonth2 + " - " + bfMonth3, "Butterfly");
                    return true;
                //Calendar Spread  == 5 digit tenor + to - 7
                case "SP":
                    break;
                //Legs = one = 5 digit tenor
                case "EQ":
                    break;
                //Currency == FX
                case "FX":
                    break;
                //Straddle == 5 digit tenor + to - 6
                case "SD":
                    break;
                //Condor == 5 digit tenor + to - 6 - spacer + 7- spacer + 8
                case "CF":
                    string[] cSecTokens = args[1].Split(' ');
                    string cMonth1 = cSecTokens[1].Substring(0, 2);
                    string cMonthAbv = DateFormatter.Format(cMonth1);
                    string cMonth2 = DateFormatter.Format(cSecTokens[1].Substring(2, 2));
                    // Counts the months between the first and second legs. Both must already be
                    // formatted as abbreviations with two-digit years.
                    string cMonthCount = DateFormatter.GetMonthDifference(cMonthAbv, cMonth2);
                    formatted_spread = string.Format("{0} {1} {2}mo {3}", s.Symbol, DateFormatter.Format(cMonth1), cMonthCount, "Condor");
                    return true;
                //Crack == 4 character product code
                case "C1":
                    break;
                //Double Butterfly == 7 digit tenor+ to - 7 - spacer + 8
                case "DF":
                    string[] dfSecTokens = args[1].Split(' ');
                    string dMonth1 = dfSecTokens[1].Substring(0, 2);
                    string dMonthAbv = DateFormatter.Format(dMonth1);
                    string dMonth2 = DateFormatter.Format(dfSecTokens[1].Substring(2, 2));
                    string dMonthCount = DateFormatter.GetMonthDifference(dMonthAbv, dMonth2);
                    formatted_spread = string.Format("{0} {1} {2}mo {3}", s.Symbol, DateFormatter.Format(dMonth1), dMonthCount, "Double Butterfly");
                    return true;
                //Exchange For Future == 5 digit  species delevery month
                case "EC":
                    break;
                //Intercommodity == 4 character product code
                case "IS":
                    break;
                // MONTH PACK SPREAD = Tenor (e.g. U019) - PackIndex (e.g. H3A1)
                case "MP":
                    string[] mpSecTokens = args[1].Split(' ');
                    string mpTenor = DateFormatter.Format(mpSecTokens[1].Substring(0, 2));
                    // Characters 2 and 3 of the pack token are read as the pack's month code and
                    // year digit.
                    string mpPackIndex = DateFormatter.Format(mpSecTokens[2].Substring(2, 2));
                    formatted_spread = string.Format("{0} {1}-({2} PK) {3}", s.Symbol, mpTenor, mpPackIndex, "Month Pack");
                    return true;
                //Pack Index = 1 digit pack index
                case "PK":
                    break;
                //Pack Butterfly = 7 digit month + to - 7 - spacer + 7 16-JUN-2020-JAN2021-JUL2021
                case "PB":
                    // Same token rules as BF: three '-'-separated legs in the second
                    // space-separated token.
                    string[] splits1 = args[1].Split(' ')[1].Split('-');
                    string pMonth1 = DateFormatter.Format(splits1[0]);
                    string pMonth2 = DateFormatter.Format(splits1[1]);
                    string pMonth3 = DateFormatter.Format(splits1[2]);
                    formatted_spread = string.Format("{0} {1} {2}", s.Symbol, pMonth1 + " - " + pMonth2 + " - " + pMonth3, "Pack Butterfly");
                    return true;
                //Pack Spread = 7 digit month + to - 7 16-JUN-2020-JAN2021
                case "PS":
                    // Two legs here, split the same way as in PB.
                    string[] splits2 = args[1].Split(' ')[1].Split('-');
                    string psMonth1 = DateFormatter.Format(splits2[0]);
                    string psMonth2 = DateFormatter.Format(splits2[1]);
                    formatted_spread = string.Format("{0} {1} {2}", s.Symbol, psMonth1 + " - " + psMonth2, "Pack Spread");
                    return true;
                //Pack Reversal = 7 digit month + to - 7 16-JUN-2020-JAN2021
                case "RT":
                    break;
                //Futures Spread = 5 digit tenor + to - 5
                case "FS":
                    break;
                //Stepped Aggregate = 16-JUN-2020 - 20201.0-JUL2020
                case "SA":
                    break;
                //Stepped By = 16-JUN-2020 - JUL2020 - 1.0
                case "SB":
                    break;
                //Swap While Swaption =
                case "WS":
                    break;
                //Exotic, Variable Notional, or CDS Swap = NA
                case "XS":
                    break;
                //Dividends = binary, number between one and two
                case "DI":
                    break;
                //Interest Rates = binary, number between one and two
                case "IV":
                    break;
                //Swap = binary, number between one and two
                case "SI":
                    break;
                //Multiple Maturity Swap (composed of two or more unrelated auto-syncing spreads)
                case "MS":
                    break;
                //Inflation = NA
                case "IN":
                    break;
                //Swap continuation = on-spread or date-based
                case "SC":
                    break;
                //Switch between two deliverable instruments as they oscillate in cheapness over time = on-spread or date-based
                case "SW":
                    break;
                //TIPs Leg
                case "TL":
                    break;
                //Basis Trade = Futures/bond
                case "BC":
                    break;
            }

            // Spread types that are recognised but not handled, and any unknown code, end here
            // with an empty name.
            return false;
        }
    }
}
