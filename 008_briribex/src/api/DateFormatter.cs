/*
 * Turns dates into short text labels and expands partial ones. Format picks a layout from
 * DateFormat, which TryParse can derive from a single character; the month-code and abbreviation
 * arrays are both indexed by month minus one, and Format(string) looks a code up in the first to
 * read the abbreviation from the second, so both arrays must keep the same January-to-December
 * order. GetMonthDifference then measures the gap between two abbreviation-and-year labels.
 */
using System;
using System.Text.RegularExpressions;

namespace briribex.api
{
    internal static class DateFormatter
    {
        /// <summary>
        /// Each code must stay a distinct single letter: Format(string) builds its regex character
        /// class from these and finds the month with IndexOf.
        /// </summary>
        private static string[] _month_codes = new string[]
        {
            "F",
            "G",
            "H",
            "J",
            "K",
            "M",
            "N",
            "Q",
            "U",
            "V",
            "X",
            "Z",
        };

        private static string[] _month_abvs = new string[]
        {
            "Jan",
            "Feb",
            "Mar",
            "Apr",
            "May",
            "Jun",
            "Jul",
            "Aug",
            "Sep",
            "Oct",
            "Nov",
            "Dec",
        };

        private static void _check_month(int month)
        {
            if (month < 1 || month > 12)
            {
                throw new ArgumentException(
                    "There are only twelve months in a year",
                    "month"
                );
            }
        }

        /// <summary>
        /// An unrecognised character returns false but still sets Standard, since an out parameter
        /// must be assigned.
        /// </summary>
        public static bool TryParse(char c, out DateFormat result)
        {
            switch (c)
            {
                case 's':
                    result = DateFormat.Standard;
                    return true;
                case 'a':
                    result = DateFormat.MonthAbvDiff2000;
                    return true;
                case 'c':
                    result = DateFormat.MonthCodeDiff2000;
                    return true;
                case 'l':
                    result = DateFormat.MonthCodeLastDigitYear;
                    return true;
                case 'A':
                    result = DateFormat.DayMonthAbvDiff2000;
                    return true;
                case 'C':
                    result = DateFormat.DayMonthCodeDiff2000;
                    return true;
                default:
                    result = DateFormat.Standard;
                    return false;
            }
        }

        public static string Format(DateTime date, DateFormat format)
        {
            return Format(date.Year, date.Month, date.Day, format);
        }

        public static string Format(uint year, uint month, uint day, DateFormat format)
        {
            return Format((int)year, (int)month, (int)day, format);
        }

        /// <summary>
        /// For year 2024, month 3, day 15: MonthAbvDiff2000 gives Mar24, MonthCodeDiff2000 H24,
        /// MonthCodeLastDigitYear H4, DayMonthAbvDiff2000 15Mar24. Day is not zero-padded, and
        /// years before 2000 give a negative suffix, such as -1 for 1999.
        /// </summary>
        public static string Format(int year, int month, int day, DateFormat format)
        {
            switch (format)
            {
                case DateFormat.MonthAbvDiff2000:
                    return string.Format("{0}{1}", GetMonthAbv(month), year - 2000);
                case DateFormat.MonthCodeDiff2000:
                    return string.Format("{0}{1}", GetMonthCode(month), year - 2000);
                case DateFormat.MonthCodeLastDigitYear:
                    return string.Format("{0}{1}", GetMonthCode(month), year % 10);
                case DateFormat.DayMonthAbvDiff2000:
                    return string.Format("{0}{1}{2}", day, GetMonthAbv(month), year - 2000);
                case DateFormat.DayMonthCodeDiff2000:
                    return string.Format("{0}{1}{2}", day, GetMonthCode(month), year - 2000);
                // Only this branch skips the month range check, and any value outside the enum
                // also lands here; 2024-03-15 prints as 3/15/2024.
                case DateFormat.Standard:
                default:
                    return string.Format("{0}/{1}/{2}", month, day, year);
            }
        }

        public static string Format(string month_code_and_single_digit_year)
        {
            // The pattern is anchored only at the start, so extra characters after the code and
            // digit are ignored.
            string pattern = string.Format("^[{0}][0-9]", string.Concat(_month_codes));
            if (Regex.Match(month_code_and_single_digit_year, pattern).Success)
            {
                int index = Array.IndexOf(_month_codes, month_code_and_single_digit_year[0].ToString());
                string result = string.Empty;
                int digitOne = int.Parse(month_code_and_single_digit_year[1].ToString());
                // The result depends on the clock: in 2024 the decade digit is 2 and the year
                // digit 4, so H5 becomes Mar25 while H3, being below 4, rolls into the next decade
                // as Mar33.
                string current_decad_digit = (DateTime.Now.Year % 100).ToString()[0].ToString();
                int currentDateDigit = DateTime.Now.Year % 10;
                if (digitOne < currentDateDigit)
                {
                    string nextDecadDigit = (int.Parse(current_decad_digit) + 1).ToString();
                    result = string.Format(string.Format("{0}{1}", nextDecadDigit, digitOne));
                }
                else
                {
                    result = string.Format(string.Format("{0}{1}", current_decad_digit, digitOne));
                }
                return _month_abvs[index] + result;
            }

            // Input not matching the code-and-digit form comes back unchanged.
            return month_code_and_single_digit_year ?? string.Empty;
        }

        public static string GetMonthDifference(string MMMyy1, string MMMyy2)
        {
            DateTime date1 = DateTime.ParseExact(
                MMMyy1,
                "MMMyy",
                System.Globalization.CultureInfo.CreateSpecificCulture("en-US")
            );

            DateTime date2 = DateTime.ParseExact(
                MMMyy2,
                "MMMyy",
                System.Globalization.CultureInfo.CreateSpecificCulture("en-US")
            );

            // Counts months between the two labels regardless of order; Mar24 and Jan25 give (3 -
            // 1) + 12 * (-1) = -10, returned as 10. Either label failing the en-US MMMyy parse
            // throws FormatException.
            return (Math.Abs((date1.Month - date2.Month) + 12 * (date1.Year - date2.Year))).ToString();
        }

        private static string GetMonthCode(int month)
        {
            _check_month(month);
            return _month_codes[month - 1];
        }

        public static string GetMonthAbv(int month)
        {
            _check_month(month);
            return _month_abvs[month - 1];
        }

        /// <summary>
        /// Synthetic contracts show their synthetic name; every other contract case falls back to
        /// the symbol.
        /// </summary>
        public static string SecurityName(this Security security)
        {
            return security.ContractCase == Security.ContractOneofCase.Synthetic
                 ? security.Synthetic.Name
                 : security.Symbol;
        }
    }
}
