/*
 * Tests that ObservableAppendCollection mirrors its source collection while keeping items added
 * with insert_front before it and items added with push_back after it. The test also checks that
 * Remove on the wrapper removes the item from the source.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using NUnit.Framework;

namespace pelvario.ui.utility.test
{
    [TestFixture]
    internal class TestObservableAppendCollection
    {
        [Test]
        public void ObservableAutoWrapper_test_append()
        {
            var src = new ObservableCollection<int>(Enumerable.Range(100, 5));
            // The empty array means that at the start the wrapper holds only the source items.
            var dst = new ObservableAppendCollection<int>(src, new List<int>().ToArray());
            Assert.That(dst.Count == src.Count);

            src.Add(106);
            Assert.That(dst.Count == src.Count);
            Assert.That(dst.SequenceEqual(src));

            // The source now holds 100 to 104 and 106, so 200 becomes the seventh item, after all
            // of the source items.
            dst.push_back(200);
            Assert.That(dst.Count == (src.Count + 1));
            Assert.That(src.SequenceEqual(dst.Take(src.Count)));

            dst.insert_front(10);
            Assert.That(dst.Count == (src.Count + 2));
            Assert.That(dst.First() == 10);
            Assert.That(dst.Last() == 200);

            // The wrapper is now 10, 100 to 104, 106, 107, 200. A new source item goes between the
            // source items and the pushed tail, so 107 sits at Count-2.
            src.Add(107);
            Assert.That(dst.Count == (src.Count + 2));
            Assert.That(dst.First() == 10);
            Assert.That(dst.Last() == 200);
            Assert.That(dst.Contains(107));
            Assert.That(dst[dst.Count-2] == 107 );

            // The item comes from the source, so removing it through the wrapper also removes it
            // from src.
            dst.Remove(107);
            Assert.That(!dst.Contains(107));
            Assert.That(!src.Contains(107));

            dst.Remove(100);
            Assert.That(!dst.Contains(100));
            Assert.That(!src.Contains(100));



        }
    }
}
