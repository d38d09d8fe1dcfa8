using System.Collections.Generic;

namespace briribex.tests
{
    /// <summary>
    /// Base of TWAPMifidLikeTestsRate5 and TWAPMifidLikeTestsWithDelay (TWAPMifidLike.cs), which only pick
    /// another config. The TWAP algo is "TimeSlice" (see TWAPOrderTests).
    /// </summary>
    public class TWAPMifidLikeTests : MifidLikeTestBase
    {
        public TWAPMifidLikeTests(Dictionary<string, string> param) : base("TimeSlice", param) { }
    }
}
