/*
 * Tests for SortedSetMap, run under NUnit. Each test builds a fresh TestParams, fills a map from
 * its fixed key-to-values table and checks the map's key count, key order, value sets, removals
 * and CopyTo output. The expected order comes from sorting the table's keys with the same comparer
 * the map is given.
 */
using briribex.collections;
using NUnit.Framework;
using System;
using System.Collections.Generic;
using System.Linq;

namespace briribex.tests
{
    [TestFixture]
    class SortedSetMapTests
    {
        [Test]
        public void test_add_values()
        {
            var tps = new TestParams();
            // A capacity of 4 is below the table's five keys, so filling the map also makes it
            // grow.
            var ssm = new SortedSetMap<int, int>(tps.key_comparer, tps.value_eq_comparer, capacity: 4);
            foreach (var kv in tps.unsorted_key_vals)
                foreach (var val in kv.Value)
                    ssm.add(kv.Key, val);
            // Count is the number of distinct keys, not values: 5 here, although 7+5+6+4+4 = 26
            // values were added.
            Assert.That(ssm.Count == tps.unsorted_key_vals.Count, 
                        () => $"Count is incorrect: expected({tps.unsorted_key_vals.Count}), actual({ssm.Count}).");
            for (int i = 0; i < tps.unsorted_key_vals.Count; ++i)
            {
                // Index i of the map is expected to hold the i-th smallest key, so
                // sorted_keys[0..4] = 1..5 must match at_index(0..4).
                var key = tps.sorted_keys[i];
                var actual_kv = ssm.at_index(i);
                Assert.That(key == actual_kv.Key, "Keys are not sorted correctly.");
                // The values are compared as sets because duplicates collapse: key 3's
                // {1,4,2,5,4,2,7} becomes {1,2,4,5,7}, and key 2's four 8s become {8}.
                var expected_vals = new HashSet<int>(tps.unsorted_key_vals[key]);
                Assert.That(actual_kv.SetEquals(expected_vals), () => $"Value set is incorrect: expected({string.Join(", ", expected_vals)}), actual({string.Join(", ", actual_kv)}).");
            }
        }

        [Test]
        public void test_remove_value()
        {
            var tps = new TestParams();
            var ssm = tps.get_populated_sorted_set_map();
            // (int)(0.5 * 5) = 2, which picks key 3, the middle of the sorted keys.
            var key = tps.sorted_keys[(int)(0.5 * tps.sorted_keys.Count)];
            var values = tps.unsorted_key_vals[key];
            // Key 3 has 7 values, so (int)(0.5 * 7) = 3 picks the value 5, which is one of
            // several, so the key keeps other values.
            var val = values[(int)(0.5 * values.Length)];
            var old_count = ssm.Count;
            var old_val_set = ssm[key];
            Assert.That(ssm.remove(key, val), "Failed to remove value.");
            // Removing one value out of several must leave the key in place, so Count stays at 5.
            Assert.That(ssm.Count == old_count, "Key-node should not have been removed. ");
            var new_val_set = ssm[key];
            // This is a reference comparison, so remove(key, val) is expected to change the
            // existing set in place rather than swap in a new one.
            Assert.That(old_val_set == new_val_set, "Key-value-set should remain the same object.");
            Assert.That(!new_val_set.Contains(val), "Value was not removed from set.");
        }

        [Test]
        public void test_remove_key()
        {
            var tps = new TestParams();
            var ssm = tps.get_populated_sorted_set_map();
            var key = tps.sorted_keys[(int)(0.5 * tps.sorted_keys.Count)];
            var old_count = ssm.Count;
            var old_val_set = ssm[key];
            Assert.That(ssm.remove(key), "Failed to remove key.");
            // remove(key) drops the key together with its whole value set, so Count goes from 5 to
            // 4.
            Assert.That(ssm.Count == old_count - 1, "Count was not decremented.");
            Assert.That(!ssm.contains_key(key), "Still contains key after it was supposedly removed.");
        }

        [Test]
        public void test_resize()
        {
            // This uses the constructor without comparers and adds ten distinct keys against a
            // capacity of 4.
            var ssm = new SortedSetMap<int, int>(capacity: 4);
            for (var i = 0; i < 10; ++i)
                ssm.add(i, 1);
            Assert.That(ssm.Count == 10, $"Count should be {10}, actually {ssm.Count}");
        }

        [Test]
        public void test_copy()
        {
            var tps = new TestParams();
            var ssm = tps.get_populated_sorted_set_map();
            // The array is sized to Count, so CopyTo at offset 0 must fill it exactly, in the same
            // order as at_index.
            var copied = new IGroupingSet<int, int>[ssm.Count];
            ssm.CopyTo(copied, 0);
            for (int i = 0; i < copied.Length; ++i)
            {
                var copied_kv = copied[i];
                var orig_kv = ssm.at_index(i);
                Assert.That(orig_kv.Key == copied_kv.Key, 
                           () => $"CopyTo destination array key doesn't match: expectd({copied_kv.Key}), actual({orig_kv.Key}).");
            }
        }

        class TestParams
        {
            public readonly IComparer<int> key_comparer = Comparer<int>.Default;
            public readonly IEqualityComparer<int> value_eq_comparer = EqualityComparer<int>.Default;
            /// <summary>
            /// The keys are deliberately out of order and some values repeat, to exercise both
            /// sorting and de-duplication.
            /// </summary>
            public readonly Dictionary<int, int[]> unsorted_key_vals = new Dictionary<int, int[]>()
            {
                {3, new[]{1,4,2,5,4,2,7}},
                {5, new[]{7,9,3,5,1}},
                {4, new[]{5,5,1,2,8,6}},
                {1, new[]{4,3,2,1}},
                {2, new[]{8,8,8,8}},
            };
            public readonly List<int> sorted_keys;
            public TestParams()
            {
                // The expected order is derived with the same key_comparer the map receives, so
                // both orders agree by construction.
                sorted_keys = new List<int>(unsorted_key_vals.Keys);
                sorted_keys.Sort(key_comparer);
            }
            public SortedSetMap<int, int> get_populated_sorted_set_map()
            {
                // This matches the setup in test_add_values and returns a map holding 5 keys and
                // 26 added values.
                SortedSetMap<int, int> result = new SortedSetMap<int, int>(key_comparer, value_eq_comparer, capacity: 4);
                foreach (var kv in unsorted_key_vals)
                    foreach (var val in kv.Value)
                        result.add(kv.Key, val);
                return result;
            }
        }
    }
}
