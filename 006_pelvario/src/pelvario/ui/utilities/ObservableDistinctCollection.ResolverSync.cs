namespace pelvario.ui.utilities
{
  using System.Linq;

  static partial class ObservableDistinctCollection
  {
    partial class DistinctCollectionResolver<T, TSource, TSourceCollection>
    {
      /// <summary>
      /// Rebuilds the counts from the whole source and makes target hold each distinct value
      /// once, in the order first seen.
      /// </summary>
      void _sync()
      {
        this._cache.Clear();
        foreach (var item in this._source)
        {
          var key = this._get_value(item);
          this._cache[key] = this._cache.TryGetValue(key, out var cnt) ? cnt + 1 : 1;
        }
        foreach (var key in this._target.Where(k => !this._cache.ContainsKey(k)).ToList())
          this._target.Remove(key);
        foreach (var key in this._cache.Keys.Where(k => !this._target.Contains(k, this._comparer)).ToList())
          this._target.Add(key);
      }
    }
  }
}
