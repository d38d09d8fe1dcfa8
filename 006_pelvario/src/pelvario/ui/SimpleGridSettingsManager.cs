/*
 * Keeps a grid's current GridSettings, derives its font and colour values from them, and pushes
 * settings into the grid's live columns and rows. Each column named in the feature-flag map gets
 * an ImmutableColumnSettingStore. load_from captures these columns' settings into their stores.
 * create reapplies the stored values when it snapshots the columns, and so does OnNext when
 * settings arrive from an observable source, so flagged columns keep their captured values. Every
 * load runs through _load_from_core, which sets the settings, gives fallback fonts to the columns,
 * reorders the columns when ids line up, loads each column's saved values and invalidates the row
 * view models.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using briribex.utils;
using static pelvario.ui.controls.DIYGrid;
using pelvario.ui.settings;
using pelvario.ui.shell;


namespace pelvario.ui
{
   /// <summary>
   /// Manges the grid settings proper, and feature-specific column settings implementations (of ImmutableColumnSettingStore), for the specified grid.
   /// </summary>
   internal class SimpleGridSettingsManager<TRow> : ViewModelBase, IObserver<GridSettings>
   {
      readonly ObservableCollection<ColumnBase>                         _columns;
      readonly IReadOnlyCollection<IRowVM>                              _row_vms;
      readonly Property<GridSettings>                                   _grid_settings;
      readonly DelegateProperty<System.Windows.Media.FontFamily>        _font_family;
      readonly DelegateProperty<System.Windows.FontWeight>              _font_weight;
      readonly DelegateProperty<double>                                 _font_size;
      readonly DelegateProperty<System.Windows.Media.SolidColorBrush>   _font_color;
      readonly DelegateProperty<System.Windows.Media.SolidColorBrush>   _selection_highlight;
      readonly DelegateProperty<System.Windows.Media.SolidColorBrush>   _background_color;

      readonly IReadOnlyDictionary<string, ImmutableColumnSettingStore> _column_flags;

      /// <summary>
      /// Passes no feature flags and no row view models, so no column is pinned and no rows are
      /// invalidated after a load.
      /// </summary>
      public SimpleGridSettingsManager(ObservableCollection<ColumnBase> columns)
         : this(columns, new Dictionary<string, pelvario.spark.GridColumnSettingsFeatureFlags>(), null)
      {
      }


      public SimpleGridSettingsManager(ObservableCollection<ColumnBase> columns, IReadOnlyDictionary<string, pelvario.spark.GridColumnSettingsFeatureFlags> column_flags, IReadOnlyCollection<IRowVM> row_vms)
      {
         _columns = columns;
         // Each flagged column id gets its own store; lookups in this map use the exact id, not
         // the lower-cased form used to match columns.
         _column_flags = column_flags.ToDictionary(kv => kv.Key, kv => ImmutableColumnSettingStore.create(kv.Value));

         _grid_settings       = backing<GridSettings>("grid_settings", GridSettings.Default);
         // Each derived value is computed from grid_settings and listed against "grid_settings",
         // so font, weight, size and brushes follow whatever settings are current; the brushes are
         // frozen.
         _font_family         = backing<System.Windows.Media.FontFamily>("font_family",         () => new System.Windows.Media.FontFamily(grid_settings.font_family), "grid_settings");
         _font_weight         = backing<System.Windows.FontWeight>("font_weight",               () => grid_settings.font_weight,                                      "grid_settings");
         _font_size           = backing<double>("font_size",                                    () => grid_settings.font_size,                                        "grid_settings");
         _font_color          = backing<System.Windows.Media.SolidColorBrush>("font_color",     () => grid_settings.font_color.rgb_solid_brush().frozen(),            "grid_settings");
         _selection_highlight = backing<System.Windows.Media.SolidColorBrush>("selection_highlight", () => grid_settings.selection_highlight.to_brush().frozen(), "grid_settings");
         _background_color    = backing<System.Windows.Media.SolidColorBrush>("background_color", () => grid_settings.background_color.argb_color().to_solid_brush().frozen(), "grid_settings");

         _row_vms = row_vms;
      }


      public GridSettings grid_settings                        { get { return _grid_settings.Value;       } }

      public System.Windows.Media.FontFamily      font_family  { get { return _font_family.Value;         } }
      public System.Windows.FontWeight            font_weight  { get { return _font_weight.Value;         } }
      public double                               font_size    { get { return _font_size.Value;           } }
      public System.Windows.Media.SolidColorBrush font_color   { get { return _font_color.Value;          } }

      public System.Windows.Media.SolidColorBrush selection_highlight              { get { return _selection_highlight.Value; } }
      public System.Windows.Media.SolidColorBrush background_color                 { get { return _background_color.Value;    } }


      /// <summary>
      /// The view model receives only the flags, not the values held in the stores.
      /// </summary>
      public pelvario.spark.SimpleGridSettingsVM create_vm(GridSettings settings)
      {
         var vm = new pelvario.spark.SimpleGridSettingsVM(_column_flags.ToDictionary(kv => kv.Key, kv => kv.Value.flags), null);
         vm.load_from(settings);

         return vm;
      }


      /// <summary>
      /// Asks every live column for its settings, lays the stored values over flagged columns, and
      /// saves the result as the current grid settings before returning it.
      /// </summary>
      public GridSettings create()
      {
         var columns = _columns.Select(c => {
                                                var column_settings = c.create();
                                                if (_column_flags.TryGetValue(c.id, out var store))
                                                {
                                                   column_settings = store.apply(column_settings);
                                                }
                                                return column_settings;
                                             });

         _grid_settings.set(grid_settings.with(columns));

         return grid_settings;
      }

      /// <summary>
      /// Refills the stores from the given settings, so the captured values come from this grid
      /// rather than being reapplied onto it.
      /// </summary>
      public void load_from(GridSettings grid)
      {
         _load_from_core(grid, reset_immutable_flag_stores: true);
      }


      void IObserver<GridSettings>.OnCompleted()
      {
      }


      void IObserver<GridSettings>.OnError(Exception error)
      {
      }


      /// <summary>
      /// Applies the stored values of flagged columns to the incoming columns first, so outside
      /// updates cannot change those columns; the stores themselves are left as they are. A null
      /// column list passes through unchanged.
      /// </summary>
      void IObserver<GridSettings>.OnNext(GridSettings grid)
      {
         if (grid.columns != null)
         {
            var columns = grid.columns.ToList();

            for (int i = 0; i < columns.Count; ++i)
            {
               if (_column_flags.TryGetValue(columns[i].id, out var store))
               {
                  columns[i] = store.apply(columns[i]);
               }
            }

            grid = grid.with(columns);
         }
         _load_from_core(grid, reset_immutable_flag_stores: false);
      }


      void _load_from_core(GridSettings grid, bool reset_immutable_flag_stores)
      {
         // Null means defaults, so a caller can reset by passing nothing.
         grid = grid ?? GridSettings.Default;

         _grid_settings.set(grid);

         foreach (var column in _columns)
         {
            // Every column gets the grid-wide font and colours as fallbacks, even when the
            // settings carry no column list.
            column.set_fallback_font_params(new System.Windows.Media.FontFamily(grid.font_family), grid.font_size, grid.font_color.rgb_color(), grid.font_weight, grid.background_color.argb_color());
         }

         if (grid_settings.columns != null)
         {
            if (reset_immutable_flag_stores)
            {
               foreach (var kv in _column_flags)
               {
                  // Matching is exact on id and takes the first entry; a flagged id that is
                  // missing from the settings keeps its earlier store contents.
                  if (grid.columns.TryGetFirst(c => c.id == kv.Key, out var cs))
                  {
                     kv.Value.store(cs);
                  }
               }
            }

            if (_columns != null)
            {
               // Duplicate settings ids collapse to the first entry. Live column ids must be
               // unique after lower-casing, because ToDictionary throws on a repeated key.
               var cs_dict = grid_settings.columns.GroupBy(cs => id_normalized(cs.id)).ToDictionary(g => g.Key, g => g.First());
               var c_dict  = _columns.ToDictionary(c => id_normalized(c.id));
               // Reordering happens only when the settings and the live columns have the same
               // number of distinct ids and the settings hold no duplicates. For example, settings
               // ids "A", "b" and "a" give 2 keys for 3 entries, so the order is left alone. The
               // factory passed for unmatched entries throws InvalidOperationException instead of
               // creating a column.
               if (cs_dict.Count == c_dict.Count && cs_dict.Count == grid_settings.columns.Count) // i.e. no duplicates
               {
                  _columns.sync_with_never_duplicate(grid_settings.columns, cs => throw new InvalidOperationException(), c => id_normalized(c.id), cs => id_normalized(cs.id));
               }

               foreach (var column in _columns)
               {
                  // Columns with no matching settings entry keep their current values.
                  if (cs_dict.TryGetValue(id_normalized(column.id), out var cs))
                  {
                     column.load_from(cs);
                  }
               }
            }

            if (_row_vms != null)
            {
               foreach (var row_vm in _row_vms)
               {
                  // Rows are told to refresh, so they take up the new fonts, colours and column
                  // values.
                  row_vm.raise_invalidated();
               }
            }
         }
      }


      /// <summary>
      /// Lower-cases using the current culture, so "ID" and "id" match.
      /// </summary>
      internal static string id_normalized(string id)
      {
         return id.ToLower();
      }
   }
}
