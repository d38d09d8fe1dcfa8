/*
 * Tests a collection that can be looked up both by item and by an int key taken from each item. It
 * fills one with four NameID values and checks that every lookup route agrees, for items that are
 * present and for items that are absent. It then removes each name in turn, in three rounds that
 * each use a different removal route. Each round works on a copy that then replaces the
 * collection. Finally it checks that adding a key that already exists throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using pelvario;
using briribex.collections;
using briribex.test;

namespace briribex.tests {
  [TestGroup]
  class KeyedCollectionTests {
    /// <summary>
    /// Equality needs both id and name to match, but the hash is the id alone, so two values with
    /// the same id and different names share a hash yet compare unequal.
    /// </summary>
    private class NameID : IEquatable<NameID> {
      public readonly string name;
      public readonly int id;

      public NameID(string name, int id) {
        this.name = name;
        this.id = id;
      }

      public bool Equals(NameID other) {
        return (other != null && id == other.id && name == other.name);
      }

      public override bool Equals(Object obj) {
        return Equals(obj as NameID);
      }

      public override int GetHashCode() {
        return id;
      }
    }

    [Test]
    public void test_all() {
      var collection = new KeyedCollection<NameID, int>(_key);
      Dictionary<int, NameID> map = null;
      // Checks that the key, item, index and TryGetValue lookups all agree on whether n is
      // present. The lambda captures map as a variable, so it reads the filled dictionary assigned
      // later. For an absent item, both removal routes must report false.
      Action<NameID, bool> _add_and_assert = (NameID n, bool expected) => {
        Assert.That(expected == collection.ContainsKey(n.id));
        Assert.That(expected == collection.Contains(n));
        int idx = collection.IndexOf(n);
        Assert.That(expected == (idx >= 0));
        NameID other;
        Assert.That(expected == collection.TryGetValue(n.id, out other));
        if (expected) {
          Assert.That(other.name == n.name);
          Assert.That(other.Equals(map[n.id]));
          Assert.That(idx < collection.Count);
          Assert.That(collection[idx].Equals(n));
        } else {
          Assert.IsFalse(collection.Remove(n));
          Assert.IsFalse(collection.AsDictionary().Remove(n.id));
        }
      };

      // Asserts that every item in ns is present now. The disposable it returns carries the
      // follow-up check: Count has dropped by ns.Length and none of the items is found any more.
      Func<NameID[], IDisposable> _remove_and_cleanup = (NameID[] ns) => {
        int count_before = collection.Count;
        foreach (var n in ns) {
          _add_and_assert(n, true);
        }
        return Disposable.Create(() => {
          Assert.That(collection.Count == count_before - ns.Length);
          foreach (var n in ns) {
            _add_and_assert(n, false);
          }
        });
      };

      // Ids run from 0 to 5, so the two unadded others never share a key with the four names.
      int id = 0;
      var names = new[]{new NameID("Arlo", id++),
                        new NameID("Nolan", id++),
                        new NameID("Greta", id++),
                        new NameID("Tobias", id++)};
      var others = new[]{new NameID("Ashley", id++),
                         new NameID("Dee", id++)};

      map = names.ToDictionary(_key);

      foreach (var n in names) {
        collection.Add(n);
      }
      foreach (var n in names) {
        _add_and_assert(n, true);
      }
      foreach (var n in others) {
        _add_and_assert(n, false);
      }

      // Applies op to each name against the live collection, then swaps in the copy taken
      // beforehand. The lookup lambdas capture the collection variable, so each later round starts
      // again with all four names.
      Action<Action<NameID>> _run_and_assert = (Action<NameID> op) => {
        var copy = _copy(collection);
        foreach (var n in names) {
          op(n);
        }
        collection = copy;
      };

      // Names are removed one after another without restoring, so count_before shrinks across the
      // round: 4, 3, 2, then 1.
      _run_and_assert(n => {
        using (_remove_and_cleanup(new[]{n})) {
          collection.RemoveAt(collection.IndexOf(n));
        }
      });
      _run_and_assert(n => {
        using (_remove_and_cleanup(new[]{n})) {
          collection.AsDictionary().Remove(n.id);
        }
      });
      _run_and_assert(n => {
        using (_remove_and_cleanup(new[]{n})) {
          collection.Remove(n);
        }
      });

      // The last round put the full copy back, so each Add repeats a key that is already present
      // and must throw.
      foreach (var n in names) {
        Assert.throws<ArgumentException>(() => collection.Add(n));
      }
    }

    private static int _key(NameID n) {
      return n.id;
    }

    /// <summary>
    /// Rebuilds by adding items in enumeration order, then optionally asserts that the rebuilt
    /// collection matches the source position by position.
    /// </summary>
    private static KeyedCollection<NameID, int> _copy(KeyedCollection<NameID, int> source,
                                                      bool assert_sequence_equals = true) {
      var collection = new KeyedCollection<NameID, int>(_key);
      foreach (var n in source) {
        collection.Add(n);
      }
      if (assert_sequence_equals) {
        Assert.That(collection.Count == source.Count);
        for (int i = 0; i < source.Count; i++) {
          Assert.That(source[i].Equals(collection[i]));
        }
      }
      return collection;
    }
  }
}
