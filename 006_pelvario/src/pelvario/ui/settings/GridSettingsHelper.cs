/*
 * Helpers that keep a grid's column and sort settings in step with typed column keys and with live
 * grid columns. Column ids are enum member names: fmt_col_id and try_find_column turn a key into
 * its string with ToString, parse_col_id and strong_id turn a string back, and
 * normalize_sorting_criterion rewrites sort column names into that form. The add_missing_columns
 * overloads all funnel into the one that appends only absent ids. load_column_settings pairs saved
 * settings with grid columns by id before applying them.
 */
namespace pelvario.ui.settings
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Windows.Media;

  using briribex.collections;
  using pelvario.ui.controls;

  static class GridSettingsHelper
  {
    /// <summary>
    /// Returns a new grid settings, which has all the supplied required columns
    /// Pre-existing columns will be preserved
    /// </summary>
    /// <returns>
    /// A value indicating whether the returned result is different from the given input
    /// </returns>
    public static bool add_missing_columns(
      this GridSettings grid,
      IEnumerable<GridColumnSettings> required_columns,
      out GridSettings result)
    {
      // The lookup is built lazily, so it costs nothing when every required id is already present.
      // When several required columns share an id, the first one is used.
      var col_lookup = new Lazy<ILookup<string, GridColumnSettings>>(
        () => required_columns.ToLookup(c => c.id));

      return grid.add_missing_columns(
        required_columns.Select(c => c.id),
        id =>
          col_lookup.Value.TryGetValue(id, out var cols)
            ? cols.FirstOrDefault()
            : null,
        out result);
    }

    public static bool add_missing_columns(
      this GridSettings grid,
      IEnumerable<string> col_ids,
      Func<string, GridColumnSettings> col_factory,
      out GridSettings result)
    {
      if (add_missing_columns(
        grid.columns,
        col_ids,
        col_factory,
        out var columns))
      {
        // with() copies the concatenated sequence into a new list, so the result doesn't follow
        // later changes to grid.columns.
        result = grid.with(columns: columns);
        return true;
      }
      else
      {
        // On false, result is null rather than the input, so callers keep using grid.
        result = null;
        return false;
      }
    }

    public static bool add_missing_columns(
      IEnumerable<GridColumnSettings> columns,
      IEnumerable<GridColumnSettings> required_columns,
      out IEnumerable<GridColumnSettings> result)
    {
      // Same lazy lookup as the GridSettings overload: built only if some id is missing, and the
      // first column wins for a shared id.
      var col_lookup = new Lazy<ILookup<string, GridColumnSettings>>(
        () => required_columns.ToLookup(c => c.id));

      return add_missing_columns(
        columns,
        required_columns.Select(c => c.id),
        id =>
          col_lookup.Value.TryGetValue(id, out var cols)
            ? cols.FirstOrDefault()
            : null,
        out result);
    }

    /// <summary>
    /// Ids are checked only against the existing columns, so a missing id listed twice in col_ids
    /// is added twice. An id whose col_factory result is null is skipped.
    /// </summary>
    public static bool add_missing_columns(
      IEnumerable<GridColumnSettings> columns,
      IEnumerable<string> col_ids,
      Func<string, GridColumnSettings> col_factory,
      out IEnumerable<GridColumnSettings> result)
    {
      var additional_columns = new List<GridColumnSettings>();

      foreach (var col_id in col_ids)
      {
        if (columns.Any(c => c.id == col_id))
        {
          continue;
        }

        var add_col_settings = col_factory(col_id);

        if (add_col_settings != null)
        {
          additional_columns.Add(add_col_settings);
        }
      }

      if (additional_columns.Count > 0)
      {
        // Concat is deferred, so columns is read when the result is enumerated. Existing columns
        // come first in their order, then the new ones in col_ids order.
        result = columns.Concat(additional_columns);
        return true;
      }
      else
      {
        result = null;
        return false;
      }
    }

    /// <summary>
    /// Matches member names ignoring case, so "title" and "Title" give the same key. Enum.TryParse
    /// also accepts numeric text. A failed parse returns null instead of throwing.
    /// </summary>
    public static TColKey? parse_col_id<TColKey>(string id) where TColKey : struct =>
      Enum.TryParse(id, ignoreCase: true, out TColKey result)
      ? result
      : new TColKey?();

    public static TColKey strong_id<TColKey>(
      this GridColumnSettings column_settings) where TColKey : struct
    {
      var result = GridSettingsHelper.parse_col_id<TColKey>(column_settings.id);

      // Unlike parse_col_id, a failed parse is an error here and throws ArgumentException naming
      // the id.
      if (!result.HasValue)
      {
        throw new ArgumentException($"Failed to parse column settings' id '{column_settings.id}' to type '{typeof(TColKey)}.'");
      }

      return result.GetValueOrDefault();
    }

    public static string fmt_col_id<TColKey>(TColKey key) where TColKey : struct =>
      key.ToString();

    /// <summary>
    /// Tries the enum name first, then the map from sort member names. A criterion whose col_name
    /// is a key in the map is renamed to the mapped key's name.
    /// </summary>
    public static void normalize_sorting_criterion<TColKey>(
      IEnumerable<SortingCriteria> sorting_criterion,
      IReadOnlyDictionary<string, TColKey> sort_member_to_id) where TColKey : struct =>
      normalize_sorting_criterion(
        sorting_criterion,
        new[]
        {
          (Func<string, TColKey?>) parse_col_id<TColKey>,
          col_name =>
            sort_member_to_id.TryGetValue(col_name, out var key)
            ? key
            : new TColKey?(),
        });

    public static void normalize_sorting_criterion<TColKey>(
      IEnumerable<SortingCriteria> sorting_criterion,
      IEnumerable<Func<string, TColKey?>> conversion_dels) where TColKey : struct
    {
      // Each criterion is changed in place. Select is lazy, so the delegates are tried in order
      // and stop at the first that yields a key. The name becomes key.ToString(), and a name that
      // no delegate resolves is left as is.
      foreach (var sc in sorting_criterion)
      {
        var resolved_key =
          conversion_dels
            .Select(del => del(sc.col_name))
            .Where(k => k.HasValue)
            .FirstOrDefault();

        sc.col_name = resolved_key?.ToString() ?? sc.col_name;
      }
    }

    /// <summary>
    /// Converts the grid-wide values into WPF types and applies each column's saved settings with
    /// ColumnBase.load_from.
    /// </summary>
    public static void load_column_settings(
      IEnumerable<DIYGrid.ColumnBase> columns,
      GridSettings grid_settings) =>
      load_column_settings(
        columns,
        grid_settings.columns,
        grid_settings.background,
        new FontFamily(grid_settings.font_family),
        grid_settings.font_size,
        grid_settings.font_color.rgb_color(),
        grid_settings.font_weight);

    public static void load_column_settings(
      IEnumerable<DIYGrid.ColumnBase> columns,
      IEnumerable<GridColumnSettings> settings,
      Color grid_background,
      FontFamily grid_font_family,
      double grid_font_size,
      Color grid_font_color,
      System.Windows.FontWeight grid_font_weight) =>
      load_column_settings(
        columns,
        settings,
        grid_background,
        grid_font_family,
        grid_font_size,
        grid_font_color,
        grid_font_weight,
        (c, s) => c.load_from(s));

    public static void load_column_settings<TColumn>(
      IEnumerable<TColumn> columns,
      IEnumerable<GridColumnSettings> settings,
      Color grid_background,
      FontFamily grid_font_family,
      double grid_font_size,
      Color grid_font_color,
      System.Windows.FontWeight grid_font_weight,
      Action<TColumn, GridColumnSettings> load_impl) where TColumn : DIYGrid.ColumnBase
    {
      // Inner join on id: columns without saved settings and settings without a column are left
      // out. Pairs follow the order of settings, and a duplicated id yields one pair per match.
      var column_pairs =
        from stg in settings
        join col in columns
        on stg.id equals col.id
        select new { col, stg };

      foreach (var pair in column_pairs)
      {
        // Saved column settings go first, then the grid-wide font and background values are set as
        // the column's fallbacks.
        load_impl(pair.col, pair.stg);

        pair.col.set_fallback_font_params(
          grid_font_family,
          grid_font_size,
          grid_font_color,
          grid_font_weight,
          grid_background);
      }
    }

    public static bool try_find_column<T>(
      IEnumerable<GridColumnSettings> columns,
      T col_key,
      out GridColumnSettings result) where T : struct
    {
      // Ids are compared with col_key.ToString(), the same form fmt_col_id produces.
      var key_str = col_key.ToString();
      return columns.TryGetFirst(c => c.id == key_str, out result);
    }

    public static bool try_find_column<T>(
      this IEnumerable<GridColumnSettings> columns,
      T col_key,
      out GridColumnSettings result,
      out int index) where T : struct
    {
      var key_str = col_key.ToString();
      return columns.TryGetFirst(c => c.id == key_str, out result, out index);
    }

    public static bool try_replace_column<T>(
      this IList<GridColumnSettings> columns,
      T col_key,
      Func<GridColumnSettings, GridColumnSettings> replace)
    {
      // Only the first column with a matching id is replaced, in place, so columns must be
      // writable. On false, nothing changed and replace was never called.
      var key_str = col_key.ToString();

      for (var i = 0; i < columns.Count; i++)
      {
        if (columns[i].id == key_str)
        {
          columns[i] = replace(columns[i]);
          return true;
        }
      }

      return false;
    }
  }
}
