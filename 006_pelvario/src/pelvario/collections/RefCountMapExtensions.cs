/*
 * Reports whether a reference-count change altered the map's key count. Each method compares Count
 * before and after calling decrement or increment on the map.
 */
using System;

namespace pelvario.collections {
  static class RefCountMapExtensions {
    public static bool decrement_removes_key<TKey>(
        this RefCountMap<TKey> ref_count_map, 
        TKey key) {
      var count = ref_count_map.Count;
      // The decrement must return true and also leave fewer keys than before.
      return ref_count_map.decrement(key) && 
          ref_count_map.Count < count;
    }

    public static bool increment_adds_key<TKey>(
        this RefCountMap<TKey> ref_count_map, 
        TKey key) {
      var count = ref_count_map.Count;
      ref_count_map.increment(key);
      return ref_count_map.Count > count;
    }
  }
}
