/*
 * Checks MappedDictionary, which presents a source dictionary's keys with each value passed
 * through a transform. Here the keys are 1 through 10 and each value becomes its decimal string.
 * The last test stacks a FilteredDictionary on the mapped view.
 */
using briribex.test;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace briribex.test
{
    [TestGroup]
    public class MappedDictionaryTests
    {
        Dictionary<int,int> source;
        IReadOnlyDictionary<int,string> mapped;
        IEnumerable<int> range = Enumerable.Range(1,10);

        public MappedDictionaryTests()
        {
            source  = range.ToDictionary(x => x);
            mapped = new collections.MappedDictionary<int,int,string>(source, x => x.ToString());
        }

        [Test]
        public void index()
        {
            foreach(var i in range)
                Assert.AreEqual(i.ToString(), mapped[i]);
        }

        [Test]
        public void keys()
        {
            Assert.SequenceEqual(range, mapped.Keys);
        }

        [Test]
        public void values()
        {
            Assert.SequenceEqual(range.Select(x => x.ToString()), mapped.Values);
        }

        [Test]
        public void count()
        {
            Assert.AreEqual(range.Count(), mapped.Count);
        }

        [Test]
        public void contains_key()
        {
            foreach (var i in range)
                Assert.IsTrue(mapped.ContainsKey(i));

            // outside the range
            Assert.IsFalse(mapped.ContainsKey(range.Max() + 1));
            // Keys 0 and 11 sit just outside the source and must be reported absent.
            Assert.IsFalse(mapped.ContainsKey(range.Min() - 1));
        }

        [Test]
        public void enumerator()
        {
            Assert.SequenceEqual(range, mapped.Select(kvp => kvp.Key));
            Assert.SequenceEqual(range.Select(x => x.ToString()), mapped.Select(kvp => kvp.Value));
        }

        [Test]
        public void try_get_value()
        {
            // Range(-20, 20) yields -20 through -1, none of them a key, so each TryGetValue is
            // expected to return false.
            foreach (var i in Enumerable.Range(-20, 20))
                Assert.AreEqual(range.Contains(i), mapped.TryGetValue(i, out _));
        }

        [Test]
        public void MapAndFilter()
        {
            var evens = new HashSet<string>(new[] { "4", "5" });
            // The predicate takes the mapped string values, so only the entries whose value is "4"
            // or "5" remain.
            var even_only = new collections.FilteredDictionary<int, string>(mapped, evens.Contains);
            Assert.AreEqual(2, even_only.Count);
            // The surviving entries keep key order: (4, "4") then (5, "5").
            Assert.SequenceEqual(Enumerable.Range(4,2).Select(i => (i,i.ToString())), even_only.Select(kvp => (kvp.Key, kvp.Value)));
        }
    }
}
