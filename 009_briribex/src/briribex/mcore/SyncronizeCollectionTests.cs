/*
 * Tests for the sync_with extension on ObservableCollection: each test edits a plain list, calls
 * sync_with to bring the observable collection to the same sequence, and checks the result with
 * SequenceEqual. Collections made through init report their change events to count_changes, which
 * tallies adds, removes, moves and replaces in instance counters, so some tests can also assert
 * how many of each event a sync raised. The counters accumulate, so reset_counters must run before
 * each step whose counts are checked.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using briribex.test;

using pelvario;

namespace briribex.mcore
{
	[TestGroup]
	class SyncronizeCollectionTests
	{
		private int adds { get; set; }
		private int removes { get; set; } 
		private int moves { get; set; }
		private int replace { get; set; }

		void swap<T>(List<T> list, int a, int b)
		{
			var temp = list[a];
			list[a] = list[b];
			list[b] = temp;
		}

		ObservableCollection<T> init<T>(IEnumerable<T> src)
		{
			reset_counters();
			var o = new ObservableCollection<T>(src);
			// Subscribing after construction keeps the initial items out of the add count.
			o.CollectionChanged += count_changes;
			return o;
		}
		[Test]
		public void a_sync_with_test()
		{
			var orig = Enumerable.Range(1, 4).ToList();
			// Built directly rather than through init, so this test counts no events and checks
			// only the resulting order; its steps cover an insert, a two-item insert, a value
			// replacement and a swap.
			var testF = new ObservableCollection<int>(orig);
			orig.Insert(2, 10);
			testF.sync_with(orig);

			Assert.That(testF.SequenceEqual(orig));

			orig.Remove(10);
			testF.sync_with(orig);
			Assert.That(testF.SequenceEqual(orig));

			orig.Insert(2, 11);
			orig.Insert(2, 10);

			testF.sync_with(orig);

			Assert.That(testF.SequenceEqual(orig));

			orig.Remove(10);
			orig.Remove(11);


			testF.sync_with(orig);

			Assert.That(testF.SequenceEqual(orig));

			orig[2] = 99;
			testF.sync_with(orig);
			Assert.That(testF.SequenceEqual(orig));

			orig[2] = 3;
			testF.sync_with(orig);
			Assert.That(testF.SequenceEqual(orig));


			swap(orig, 2, 3);
			testF.sync_with(orig);
			Assert.That(testF.SequenceEqual(orig));

		}

		void count_changes(object sender, NotifyCollectionChangedEventArgs e)
		{
			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Add:
					adds++;
					break;
				case NotifyCollectionChangedAction.Remove:
					removes++;
					break;
				case NotifyCollectionChangedAction.Replace:
					replace++;
					break;
				case NotifyCollectionChangedAction.Move:
					moves++;
					break;
				// Reset, which Clear raises, is not counted.
				default:
					break;
			}
		}

		void reset_counters() { adds = removes = moves = replace = 0; }

		[Test]
		public void test_remove()
		{
			var orig = init(Enumerable.Range(1, 10));
			var sync = orig.ToList();
			orig.sync_with(sync);

			Assert.That((adds + removes + moves) == 0);
			Assert.That(sync.SequenceEqual(orig));

			// Removes 2 through 5, leaving 1,6,7,8,9,10; four Remove events are expected.
			sync.RemoveRange(1, 4);
			orig.sync_with(sync);

			Assert.That(removes == 4);
			Assert.That((adds + moves) == 0);
			Assert.That(sync.SequenceEqual(orig));


			reset_counters();
			// Indices shift after the first removal: 7 goes, then 10, leaving 1,6,8,9.
			sync.RemoveAt(2);
			sync.RemoveAt(4);
			orig.sync_with(sync);
			Assert.That(removes == 2);
			Assert.That((adds + moves) == 0);
			Assert.That(sync.SequenceEqual(orig));
		}
		[Test]
		public void test_syncwith_add()
		{

			var orig = init(Enumerable.Range(1, 10));
			orig.Clear();
			// Clear raised no counted event, but the counters are zeroed so only the sync's adds
			// are measured.
			reset_counters();
			var sync = Enumerable.Range(1, 10).ToList();


			orig.sync_with(sync);

			Assert.That((removes + moves) == 0);
			Assert.That(adds == 10);
			Assert.That(sync.SequenceEqual(orig));


			reset_counters();
			sync.Insert(0, 0);
			sync.Add(100);

			orig.sync_with(sync);

			Assert.That(adds == 2);
			Assert.That(sync.SequenceEqual(orig));
		}
		[Test]
		public void test_syncwith_move()
		{
			var orig = init(Enumerable.Range(1, 10));
			var sync = orig.ToList();

			orig.sync_with(sync);
			reset_counters();

			Assert.That(sync.SequenceEqual(orig));


			swap(sync, 1, 2);
			orig.sync_with(sync);
			Assert.That(sync.SequenceEqual(orig));

			reset_counters();
			swap(sync, 3, 6);
			swap(sync, 4, 7);
			orig.sync_with(sync);
			Assert.That(sync.SequenceEqual(orig));

		}
		[Test]
		public void test_syncwith_move_to_end()
		{

			var orig = init(Enumerable.Range(1, 9));
			// Each original value gets its tenfold value after it: 1,10,2,20 through 9,90.
			var sync = orig.SelectMany(x => new List<int> { x, x * 10 }).ToList();

			orig.sync_with(sync);

			Assert.That(sync.SequenceEqual(orig));

		}

		[Test]
		public void test_sync_with_null()
		{

			var orig = init(Enumerable.Range(1, 9));
			Assert.That(orig.Count > 0);
			// A null source is expected to empty the collection.
			orig.sync_with(null);
			Assert.That(orig.Count == 0);
		}

		[Test]
		public void test_sync_with_duplicates()
		{

			var orig = init(new[] { 1, 2, 3, 4, 5 });
			orig.sync_with(new[] { 1, 2, 3, 3, 3, 3, 4, 5 });
			Assert.That(orig.Where(i => i == 3).Count() == 4);

			// One 3 moves from the run of threes to after 5.
			var cmp = new[] { 1, 2, 3, 3, 3, 4, 5, 3, };
			orig.sync_with(cmp);
			Assert.That(orig.SequenceEqual(cmp));

			var cmp2 = new[] { 1, 2, 3, 4, 5, 3, };

			orig.sync_with(cmp2);
			Assert.That(orig.SequenceEqual(cmp2));
		}

	}
}
