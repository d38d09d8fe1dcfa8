/*
 * Tests a sorted collection that raises change events by keeping a plain list, echo_list, in step
 * with it through those events alone. After each batch of operations, it checks that the list is
 * sorted under the current comparer and equals the collection. One random population of 512 people
 * is shared by three rounds, sorted by age, last name and first name. Each round fills the
 * collection, switches its comparer, clears it, and then runs adds, removes, clears, duplicate
 * adds and over-removal. Each operation must change Count exactly as expected.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

using pelvario;
using briribex.collections;
using briribex.test;

namespace briribex.tests {
	[TestGroup]
	class ObservableSortedCollectionTests {
    private const int _max_age = 100;
    private const int _population_size = 512;
    /// <summary>
    /// Names are drawn at random from these arrays, so people built on separate draws can still be
    /// equal.
    /// </summary>
    private static readonly string[] _first_names = new[]{"Nolan", "Fred", "Tina", "Mac", "Dee", "Bebe", "Doug",
						                                              "Maria", "Meredith", "Penelope", "Gerald"};
    private static readonly string[] _last_names = new[]{"Pancake", "Stack", "Benedict", "Arnold", "French",
						                                             "Woods", "Santa Claus", "Appleseed", "Hill", "Hootie"};
    /// <summary>
    /// Default-seeded and shared by every helper, so the population and the person chosen for the
    /// overflow checks differ from run to run.
    /// </summary>
    private static readonly Random _rand = new Random();

    [Test]
		public void test() {
      var random_people = Enumerable.Range(0, _population_size).Select(_ => _mk_random_person()).ToList();
      var sorted_people = new ObservableSortedCollection<Person>(PersonComparers.age);
      var echo_list = new List<Person>();
      bool is_resorting = false;
      // The handler is the only thing that updates echo_list, so any event with a wrong index or a
      // wrong item count makes the later sync checks fail.
      sorted_people.CollectionChanged += (sender, e) => {
        switch (e.Action) {
        case NotifyCollectionChangedAction.Add:
          {
            Assert.That(e.NewItems != null, "NewItems is null.");
            // Adds are expected to arrive one item per event.
            Assert.That(e.NewItems != null && e.NewItems.Count == 1, $"NewItems has {e.NewItems.Count} items (expected 1).");
            Assert.That(e.NewStartingIndex >= 0, "NewStartingIndex is less than 0.");
            Assert.That(e.NewStartingIndex <= echo_list.Count, "NewStartingIndex is less than echo_list Count.");
            Assert.That(e.NewItems[0] is Person, $"NewItems element is not of the expected type '{typeof(Person)}.'");
            var person = (Person)e.NewItems[0];
            // These checks are skipped while the comparer is being replaced. During that switch,
            // neighbours in echo_list may still be ordered by the old comparer.
            if (!is_resorting) {
              // The new item must not sort before the element just left of its insertion index.
              if (e.NewStartingIndex > 0) {
                Assert.That(sorted_people.comparer.Compare(echo_list[e.NewStartingIndex - 1], person) <= 0);
              }
              if (e.NewStartingIndex < echo_list.Count - 1) {
                Assert.That(sorted_people.comparer.Compare(echo_list[e.NewStartingIndex + 1], person) >= 0);
              }
            }
            // Each item is inserted at NewStartingIndex plus its offset, which keeps the batch in
            // its original order.
            for (int i = 0; i < e.NewItems.Count; i++) {
              echo_list.Insert(e.NewStartingIndex + i, (Person)e.NewItems[i]);
            }
          break;
          }
        case NotifyCollectionChangedAction.Remove:
          {
            Assert.That(e.OldItems != null, "OldItems is null.");
            Assert.That(e.OldItems != null && e.OldItems.Count == 1, $"OldItems has {e.OldItems.Count} items (expected 1).");
            Assert.That(e.OldStartingIndex >= 0, "OldStartingIndex is less than 0.");
            Assert.That(e.OldStartingIndex < echo_list.Count, "OldStartingIndex is less than echo_list Count.");
            var person = (Person)e.OldItems[0];
            if (!is_resorting) {
              if (e.OldStartingIndex > 0) {
                Assert.That(sorted_people.comparer.Compare(echo_list[e.OldStartingIndex - 1], person) <= 0);
              }
              if (e.OldStartingIndex < echo_list.Count - 1) {
                Assert.That(sorted_people.comparer.Compare(echo_list[e.OldStartingIndex + 1], person) >= 0);
              }
            }
            for (int i = 0; i < e.OldItems.Count; i++) {
              // The same index is used on every pass because each RemoveAt shifts the following
              // items left.
              echo_list.RemoveAt(e.OldStartingIndex);
            }
          break;
          }
        case NotifyCollectionChangedAction.Reset:
          {
            Assert.That(e.OldItems == null, $"OldItems should be null in {e.Action} events.");
            Assert.That(e.NewItems == null, $"NewItems should be null in {e.Action} events.");
            // A reset carries no items and no indexes, so the mirror can only be cleared, and the
            // collection must already be empty when the event arrives.
            Assert.That(e.OldStartingIndex == -1, $"OldStartingIndex should be -1 in {e.Action} events.");
            Assert.That(e.NewStartingIndex == -1, $"NewStartingIndex should be -1 in {e.Action} events.");
            Assert.That(sorted_people.Count == 0, $"ObservableSortedCollection should not have any elements during {e.Action} event callbacks.");
            echo_list.Clear();
          break;
          }
        default:
          {
            Assert.Failure($"NotifyCollectionChange {e.Action} events not supported.");
          break;
          }
        }
      };
      // Fills the collection under whatever comparer it currently has, switches to comp, and
      // checks that the mirror followed. It then clears and runs the full subroutine under comp.
      // The first call uses age again, so it does not actually change the order.
      Action<IComparer<Person>> _resort = comp => {
        _test_add_all(sorted_people, echo_list, random_people);
        is_resorting = true;
        _assert_change_comparer(sorted_people, echo_list, comp);
        is_resorting = false;
        _test_clear(sorted_people, echo_list);
        _test(sorted_people, echo_list, random_people);
      };
      _resort(PersonComparers.age);
      _resort(PersonComparers.last_name);
      _resort(PersonComparers.first_name);
		}

    private static Person _mk_random_person() {
      // Next() % Length gives an index from 0 to Length - 1, and Next(_max_age) gives an age from
      // 0 to 99.
      return new Person(_first_names[_rand.Next() % _first_names.Length],
                        _last_names[_rand.Next() % _last_names.Length],
                        _rand.Next(_max_age));
    }

    /// <summary>
    /// Expects an empty collection and the full population. The collection is always left empty at
    /// the end, which is what the next _resort call requires.
    /// </summary>
    private void _test(ObservableSortedCollection<Person> sorted_people, List<Person> echo_list, IReadOnlyList<Person> population) {
      Assert.That(population.Count == _population_size,
                  $"{nameof(population)} should have {_population_size} elements at the beginning of this test (sub)routine.");
      Assert.That(sorted_people.Count == 0,
                  $"{nameof(sorted_people)} should be empty at the beginning of this test (sub)routine.");
      // fill, then remove all, then refill
      _test_add_all(sorted_people, echo_list, population);
      remove_all();
      _test_add_all(sorted_people, echo_list, population);
      _test_clear(sorted_people, echo_list);
      _test_add_all(sorted_people, echo_list, population);
      // remove extra (non-existent) items after a single selected item has been completely removed
      var rand_person = _rand.choose(sorted_people);
      _test_remove_rand_and_overflow(rand_person);
      // The gap equals the number of copies removed. For example, with 2 copies among 512 people,
      // the collection holds 510, expected_overflow is 2 and remove_count is 5.
      int expected_overflow = population.Count - sorted_people.Count;
      var remove_count = expected_overflow + 3;
      Assert.That(expected_overflow > 0, "remove_overflow subroutine should have terminated "
                                       + "with sorted_people having fewer people than the total population.");
      using (_begin_test(sorted_people, echo_list)) {
        // Adding the person remove_count times brings the count to 512 - 2 + 5 = 515, which is the
        // population plus 3.
        _assert_add(sorted_people, echo_list, rand_person, remove_count);
      }
      Assert.That(sorted_people.Count == population.Count + 3,
                  $"Add overflow op should have terminated with {nameof(sorted_people)} having {3} more "
                + $"people than the total {nameof(population)}.");
      // Removing each population member once takes out only as many copies of the chosen person as
      // the population holds, so exactly the 3 extra copies remain.
      remove_all();
      Assert.That(sorted_people.Count == 3 && sorted_people.All(p => p.Equals(rand_person)),
                  $"{nameof(remove_all)} should have terminated with {nameof(sorted_people)} being empty except for the {3} overflow/duplicate items.");
      _test_clear(sorted_people, echo_list);

      void remove_all() {
        using (_begin_test(sorted_people, echo_list)) {
          foreach (var person in population) {
            _assert_remove(sorted_people, echo_list, person);
          }
        }
      }

      void _test_remove_rand_and_overflow(Person person) {
        // The collection and the mirror must agree on how many copies exist before any of them are
        // removed.
        int instance_count = sorted_people.Count(p => p.Equals(person));
        Assert.That(instance_count > 0, "Expected at least 1 instance of a person chosen randomly from the population.");
        Assert.AreEqual(instance_count, echo_list.FindAll(p => p.Equals(person)).Count);
        using (_begin_test(sorted_people, echo_list)) {
          _assert_remove(sorted_people, echo_list, person, instance_count + 3, 3);
        }
      }
    }

    private void _test_add_all(ObservableSortedCollection<Person> source, List<Person> echo_list, IReadOnlyList<Person> population) {
      Assert.That(source.Count == 0, "source should not have any elements present when beginning _test_add_all.");
      Assert.That(population.Count > 0, "population should have some elements present when beginning _test_add_all.");
      using (_begin_test(source, echo_list)) {
        foreach (var person in population) {
          _assert_add(source, echo_list, person);
        }
      }
    }

    private void _test_clear(ObservableSortedCollection<Person> source, List<Person> echo_list) {
      using (_begin_test(source, echo_list)) {
        source.Clear();
        Assert.That(source.Count == 0, "Source collection did not actually clear its elements.");
      }
    }

    private void _test_remove_all(ObservableSortedCollection<Person> source, List<Person> echo_list, IReadOnlyList<Person> population) {
      Assert.That(source.Count > 0, "source should have some elements present when beginning _test_remove_all.");
      using (_begin_test(source, echo_list)) {
        foreach (var person in population) {
          _assert_remove(source, echo_list, person);
        }
      }
    }

    /// <summary>
    /// existing_count is taken before adding, so the final tally must equal the prior copies plus
    /// add_count, and Count must rise by one on every Add.
    /// </summary>
    private void _assert_add(ObservableSortedCollection<Person> source, List<Person> echo_list, Person person, int add_count = 1) {
      int source_count = source.Count;
      int existing_count = source.Where(p => p.Equals(person)).Count();
      for (int i = add_count; i > 0; i--) {
        source.Add(person);
        Assert.That(source.Count == ++source_count, "Add op did not increment Count.");
      }
      Assert.That(source.Where(p => p.Equals(person)).Count() == add_count + existing_count);
    }

    /// <summary>
    /// This overload requires the person to be present, since Count must drop by exactly one.
    /// </summary>
    private void _assert_remove(ObservableSortedCollection<Person> source, List<Person> echo_list, Person person) {
      int source_count = source.Count;
      source.Remove(person);    // assume it was there
      Assert.That(source.Count == source_count - 1, "Remove op did not decrement Count.");
    }


    /// <summary>
    /// remove_count - expected_overflow copies must exist. The first loop removes them one at a
    /// time, and the second loop's removals must leave Count unchanged.
    /// </summary>
    private void _assert_remove(ObservableSortedCollection<Person> source, List<Person> echo_list, Person person, int remove_count, int expected_overflow) {
      _assert_instance_count(source, person, remove_count - expected_overflow);
      int source_count = source.Count;
      while (remove_count-- > expected_overflow) {
        source.Remove(person);
        Assert.That(source.Count == --source_count, "Remove op did not decrement Count.");
      }
      while (expected_overflow-- > 0) {
        source.Remove(person);
        Assert.That(source.Count == source_count, "Remove op decremented the Count when it was expected to "
                                                + "overflow (i.e., there were not supposed to be any instances "
                                                + "of the value left to remove).");
      }
      _assert_instance_count(source, person, 0);
    }

    private void _assert_change_comparer(ObservableSortedCollection<Person> source, List<Person> echo_list, IComparer<Person> new_comparer) {
      // Setting the comparer on its own is expected to reorder the collection and to raise events
      // that reorder the mirror to match.
      source.comparer = new_comparer;
      _assert_in_sync(source, echo_list);
    }

    private void _assert_instance_count(ObservableSortedCollection<Person> source, Person person, int expected_instances) {
      Assert.That(source.Where(p => p.Equals(person)).Count() == expected_instances,
                  $"Expected a different number of instances of the specified person.");
    }

    /// <summary>
    /// The mirror must be in comparer order and must equal the collection's own enumeration.
    /// </summary>
    private void _assert_in_sync(ObservableSortedCollection<Person> source, List<Person> echo_list) {
      Assert.That(_is_sorted(echo_list, source.comparer));
      Assert.That(source.SequenceEqual(echo_list), "Bad state: echo list sequence differs from source ");
    }

    /// <summary>
    /// Returns true for an empty or single-element sequence and allows equal neighbours. It returns
    /// false at the first element that sorts strictly before the one before it.
    /// </summary>
    private bool _is_sorted<T>(IEnumerable<T> vals, IComparer<T> comparer) {
      using (var e = vals.GetEnumerator()) {
        if (e.MoveNext()) {
          var prev = e.Current;
          while (e.MoveNext()) {
            if (comparer.Compare(e.Current, prev) < 0) { return false; }
            prev = e.Current;
          }
        }
      }
      return true;
    }

    /// <summary>
    /// Asserts sync now, and the returned disposable repeats the check, so a using block brackets a
    /// batch of operations with before and after sync checks.
    /// </summary>
    private IDisposable _begin_test(ObservableSortedCollection<Person> source, List<Person> echo_list) {
      _assert_in_sync(source, echo_list);
      return Disposable.Create(() => {_assert_in_sync(source, echo_list);});
    }
	}
}
