/*
 * Orders strings so that embedded numbers compare by value, as in natural sorting, where "x9"
 * comes before "x10". The comparer walks both strings in step and cuts each into alternating runs
 * of digits and non-digits. It compares the runs pair by pair until one pair differs or a string
 * runs out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

#region NameSpace

namespace Alphanum {
    public class Alphanum {
        /// <summary>
        /// Returns a new comparer on each call; the comparer has no fields, so one instance can be
        /// reused across sorts.
        /// </summary>
        public static IComparer<string> comparer() {
            return new AlphanumComparator<string>();
        }
    }
    internal class AlphanumComparator<T> : IComparer<T> {

        enum ChunkType { Alphanumeric, Numeric };

        /// <summary>
        /// Tells whether ch belongs to the run whose first character is otherCh: true when both are
        /// digits or both are non-digits, false when the class changes.
        /// </summary>
        bool InChunk(char ch, char otherCh) {
            ChunkType type = ChunkType.Alphanumeric;

            if (char.IsDigit(otherCh)) {
                type = ChunkType.Numeric;
            }

            if ((type == ChunkType.Alphanumeric && char.IsDigit(ch))
                || (type == ChunkType.Numeric && !char.IsDigit(ch))) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// A null or non-string on either side compares as 0, equal to everything. Example: "x10"
        /// against "x9" gives the runs "x"/"x", which are equal, then "10"/"9", where the longer
        /// digit run wins, so the result is 1.
        /// </summary>
        public int Compare(T x, T y) {

            String s1 = x as string;
            if (s1 == null) {
                return 0;
            }

            String s2 = y as string;
            if (s2 == null) {
                return 0;
            }

            int thisMarker = 0;
            int thatMarker = 0;

            // Runs while either string has text left. The string that ends first sorts lower, so
            // "a" < "a1", and two strings that end together fall through to 0.
            while ((thisMarker < s1.Length) || (thatMarker < s2.Length)) {
                if (thisMarker >= s1.Length) {
                    return -1;
                } else if (thatMarker >= s2.Length) {
                    return 1;
                }
                char thisCh = s1[thisMarker];
                char thatCh = s2[thatMarker];

                StringBuilder thisChunk = new StringBuilder();
                StringBuilder thatChunk = new StringBuilder();

                // Each chunk loop takes at least one character, because the checks above leave the
                // marker in range, so chunk[0] below always exists.
                while ((thisMarker < s1.Length) && (thisChunk.Length == 0 || InChunk(thisCh, thisChunk[0]))) {
                    thisChunk.Append(thisCh);
                    thisMarker++;

                    if (thisMarker < s1.Length) {
                        thisCh = s1[thisMarker];
                    }
                }

                while ((thatMarker < s2.Length) && (thatChunk.Length == 0 || InChunk(thatCh, thatChunk[0]))) {
                    thatChunk.Append(thatCh);
                    thatMarker++;

                    if (thatMarker < s2.Length) {
                        thatCh = s2[thatMarker];
                    }
                }

                int result = 0;
                // If both chunks contain numeric characters, sort them numerically
                if (char.IsDigit(thisChunk[0]) && char.IsDigit(thatChunk[0])) {
                    // Digit runs of any length compare by value: the shorter run is smaller,
                    // equal lengths compare digit by digit. Leading zeros are
                    // dropped, so "007" equals "7".
                    string thisDigits = thisChunk.ToString().TrimStart('0');
                    string thatDigits = thatChunk.ToString().TrimStart('0');

                    if (thisDigits.Length != thatDigits.Length) {
                        result = thisDigits.Length < thatDigits.Length ? -1 : 1;
                    } else {
                        result = Math.Sign(string.CompareOrdinal(thisDigits, thatDigits));
                    }
                } else {
                    // Runs that are not both numeric use culture-sensitive string comparison, so a
                    // letter run against a digit run is decided by the current culture's ordering.
                    result = thisChunk.ToString().CompareTo(thatChunk.ToString());
                }

                if (result != 0) {
                    return result;
                }
            }

            return 0;
        }
    }
}
#endregion
