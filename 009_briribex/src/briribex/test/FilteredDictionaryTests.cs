/*
 * Checks the read-only view that FilteredDictionary builds over a dictionary. Each
 * IReadOnlyDictionary member is compared against range, the keys 5 through 10 that the predicate
 * keeps. The last test stacks a MappedDictionary on the filtered view. The constructor builds the
 * source and the view, and no test modifies them.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using briribex.test;
using briribex.collections;

namespace briribex.test
{
    [TestGroup]
    public class FilteredDictionaryTests
    {
        Dictionary<int, int> source;
        IReadOnlyDictionary<int, int> filtered;
        IEnumerable<int> range = Enumerable.Range(5, 6);

        public FilteredDictionaryTests()
        {
            // Keys 1 through 10 map to themselves, so x >= 5 leaves keys 5 through 10 whether the
            // predicate sees the key or the value.
            source = Enumerable.Range(1, 10).ToDictionary(x => x);
            filtered = new FilteredDictionary<int, int>(source, x => x >= 5);
        }

        /// <summary>
        /// Discards its argument so that an indexer read can be the statement body of the lambda
        /// given to Assert.throws.
        /// </summary>
        void ignore<T>(T t)
        {
        }

        [Test]
        public void index()
        {
            // Range(-10, 20) yields -10 through 9, so keys 5 to 9 must read back as themselves and
            // every other probe must throw KeyNotFoundException.
            foreach (var i in Enumerable.Range(-10, 20))
            {
                if (range.Contains(i))
                {
                    Assert.AreEqual(i, filtered[i]);
                }
                else
                {
                    Assert.throws<KeyNotFoundException>(() => ignore(filtered[i]));
                }
            }
        }

        [Test]
        public void keys()
        {
            Assert.SequenceEqual(range, filtered.Keys);
        }

        [Test]
        public void values()
        {
            Assert.SequenceEqual(range, filtered.Values);
        }

        [Test]
        public void count()
        {
            Assert.AreEqual(range.Count(), filtered.Count);
            // Both the Count property and LINQ Count() must report six, the size of range.
            Assert.AreEqual(range.Count(), filtered.Count());
        }

        [Test]
        public void contains_key()
        {
            foreach (var i in Enumerable.Range(-10, 20))
            {
                if (range.Contains(i))
                {
                    Assert.IsTrue(filtered.ContainsKey(i));
                }
                else
                {
                    Assert.IsFalse(filtered.ContainsKey(i));
                }
            }
        }

        [Test]
        public void enumerator()
        {
            Assert.SequenceEqual(range.Select(i => new KeyValuePair<int,int>(i,i)), filtered);
        }

        [Test]
        public void try_get_value()
        {
            foreach(var i in Enumerable.Range(-10, 20))
            {
                if(range.Contains(i))
                {
                    Assert.IsTrue(filtered.TryGetValue(i, out _));
                }
                else
                {
                    Assert.IsFalse(filtered.TryGetValue(i, out _));
                }
            }
        }

        [Test]
        public void FilterAndMap()
        {
            string transform (int i)
            {
                return (i*i).ToString();
            }

            var mapped = new MappedDictionary<int, int, string>(filtered, transform);

            // The mapped values are the squares 25, 36, through 100 as strings, in key order 5
            // through 10.
            Assert.SequenceEqual(range.Select(transform), mapped.Values);
        }
    }
}
