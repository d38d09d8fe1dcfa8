/*
 * View model for editing PNLSettings: anchor columns and their order, calculation type, header row
 * display, grid columns through SimpleGridSettingsVM, and group and header row appearances. Each
 * anchorable column has one cached AnchorItemVM; toggling its include adds it to or removes it
 * from anchor_items, whose order is the anchor order, and any change to that collection renumbers
 * every item from 1. get_result starts from a clone of the last loaded settings, overlays the
 * edits, moves grid columns to follow the anchor order, and groups the column animation triggers
 * by expression, keeping only those that validate.
 */
using briribex.collections;
using briribex.utils;
using pelvario;
using pelvario.expression;
using pelvario.spark;
using pelvario.ui;
using pelvario.ui.settings;
using pelvario.ui.shell;
using pelvario.ui.utility;
using pelvario.utils;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace briribex.shell.pnl
{
    partial class PNLSettingsVM : DisposableViewModelBase, IWindowSettingsVM<PNLSettings>, IValueFactory<PNLSettings>, IObservable<PNLSettings>, ITemplateSelectorKey
    {
        #region AnchorItemVM
        /// <summary>
        /// One per anchorable column; include is derived from anchor_index having a value, so
        /// membership and numbering are both owned by PNLSettingsVM.
        /// </summary>
        public class AnchorItemVM : ViewModelBase, IEquatable<AnchorItemVM>
        {
            private readonly PNLSettingsVM _owner;
            private int? _anchor_index;

            public AnchorItemVM(
                PNLSettingsVM owner,
                PNLView.Columns key) {
                this._owner = owner;
                this.key = key;
            }

            public PNLView.Columns key { get; }
            public bool include {
                get => this.anchor_index.HasValue;
                set {
                    // The setter stores nothing itself: the owner adds or removes this item and
                    // sets anchor_index, which include then reads back.
                    _owner._append_or_remove_anchor(key, value);
                }
            }
            /// <summary>
            /// 1-based position within anchor_items, or null when the column is not anchored.
            /// </summary>
            public int? anchor_index {
                get => _anchor_index;
                set => Set(ref _anchor_index, value);
            }

            /// <summary>
            /// Unlike index updates during reordering, a call to this method will
            /// update the visibility of this element to reflect the correct value.
            /// </summary>
            public void refresh() => RaisePropertyChanged(nameof(include), nameof(anchor_index));

            #region IEquatable implementation
            /// <summary>
            /// Equality and hash use key alone, so ObservableCollection.Remove and key lookups
            /// treat any two items for the same column as the same item.
            /// </summary>
            public bool Equals(AnchorItemVM other) => other != null && this.key == other.key;
            public override bool Equals(object obj) => this.Equals(obj as AnchorItemVM);
            public override int GetHashCode() => this.key.GetHashCode();
            #endregion

            public override string ToString() => key.get_display_name();
        }
        #endregion

        // ---------------------------------------------------------------------
        readonly IReadOnlyDictionary<PNLView.Columns, AnchorItemVM> _anchor_cache;
        /// <summary>
        /// Renumbering pass, run both from the anchor_items change subscription and at the end of
        /// _append_or_remove_anchor.
        /// </summary>
        readonly DeferrableActionWrapper _sync_anchors;

        public PNLSettingsVM(PNLSettings settings)
        {
            // Built once, so each anchorable column keeps a single AnchorItemVM for the life of
            // this view model.
            _anchor_cache = PNLSettings.anchorable_columns.ToDictionary(k => k, k => new AnchorItemVM(this, k));
            _sync_anchors = new DeferrableActionWrapper(() =>
            {
                // Numbers follow list position: after removing the first of three anchors, the
                // remaining two become 1 and 2, and refresh also re-raises include.
                for (int i = 0; i < anchor_items.Count; ++i)
                {
                    anchor_items[i].anchor_index = i + 1;
                    anchor_items[i].refresh();
                }
            });
            core_settings_vm = new SimpleGridSettingsVM(null, (col_settings) =>
            {
                // A column settings id is parsed back into the PNLView.Columns value it names.
                PNLView.Columns c = EnumHelper.parse<PNLView.Columns>(col_settings.id);
                var col = new PNLColumnVM(core_settings_vm, c);
                col.load_from(col_settings);
                return col;
            });
            core_settings_vm.selection_highlight.bind_opacity_to_alpha = true;

            // Any add, remove or move in anchor_items, including a reorder, triggers renumbering;
            // disposing _dispose ends the subscription.
            _dispose = Disposable.Create(
                anchor_items.Subscribe((s, e) => _sync_anchors.execute())
            );

            // Runs last, after the cache, the renumbering action and the subscription exist, so
            // any anchor change it makes is renumbered.
            load(settings);
        }

        public ObservableCollection<AnchorItemVM> anchor_items { get; } = new ObservableCollection<AnchorItemVM>();
        public IEnumerable<AnchorItemVM> anchor_item_headers => _anchor_cache.Values;
        public SimpleGridSettingsVM core_settings_vm { get; }
        PNLCalculationType _calculation_type;
        public PNLCalculationType calculation_type
        {
            get => _calculation_type;
            set => Set(ref _calculation_type, value);
        }
        /// <summary>
        /// Offers every calculation type except None, Same and Opposite.
        /// </summary>
        public IEnumerable<PNLCalculationType> calculation_types =>
            EnumHelper.get_values_except(
                PNLCalculationType.None, 
                PNLCalculationType.Same, 
                PNLCalculationType.Opposite);

        PNLHeaderRowDisplay _header_row_display;
        public PNLHeaderRowDisplay header_row_display
        {
            get => _header_row_display;
            set => Set(ref _header_row_display, value);
        }
        public IEnumerable<PNLHeaderRowDisplay> header_row_display_options =>
            PNLSettings.header_row_display_options;
        public PNLGroupRowAppearanceVM group_row_defaults { get; } = new PNLGroupRowAppearanceVM();
        public PNLCellAppearanceVM header_row_defaults { get; } = new PNLCellAppearanceVM();

        string ITemplateSelectorKey.key => "PNL";

        public PNLSettings get_result()
        {
            // Preserve existing settings that are not editable in this dialog
            var create = (_last_loaded == null) ? new PNLSettings() : _last_loaded.clone_proto();

            // Update with latest
            create.calculation_type = _calculation_type;
            create.grid = core_settings_vm.create();
            List<GridColumnSettings> sorted_cols = null;
            IEnumerable<GridColumnSettings> columns = create.grid.columns;
            // Sorted by anchor_index, which after renumbering matches the list order.
            var anchors = anchor_items.OrderBy(a => a.anchor_index).ToList();

            // Force columns to reflect anchor order indicated in this dialog window.
            for (var i = 0; i < anchors.Count; ++i)
            {
                // Moves each anchored column to its anchor position. Example: grid [A,B,C] with
                // anchors [C,A]: C is found at 2, so the list becomes [C,A,B]; A is then already
                // at 1, so it stays. Anchors missing from the grid are skipped.
                if (columns.try_find_column(anchors[i].key, out var col, out int index) && index != i)
                {
                    // Copied only on the first needed move, and later searches then use the copy;
                    // when no move is needed, sorted_cols stays null and null is passed for the
                    // grid.
                    if (sorted_cols == null)
                        columns = sorted_cols = create.grid.columns.ToList();

                    sorted_cols.RemoveAt(index);
                    sorted_cols.Insert(i, col);
                }
            }

            /* Drop collections that do not pass validation. */
            var alist = core_settings_vm.columns.OfType<PNLColumnVM>()
                            .SelectMany(cvm => cvm.get_triggers())
                            .GroupBy(tup => tup.Item1)
                            .Where(g => CoreExpressionEvaluator<PNLRowData>.validate(g.Key))
                            .Select(g => (g.Key, g.ToArray()))
                            .ToList();
            // alist keeps expressions valid for PNLRowData; blist further keeps only those also
            // valid for PNLNormalizedData. Tuple items 2, 3 and 4 feed three separate trigger
            // lists.
            var blist = alist
                            .Where(tup => CoreExpressionEvaluator<PNLNormalizedData>.validate(tup.Item1))
                            .ToList();

            // Each column VM is created twice, once with group_column_vm applied and once with
            // header_column_vm applied; anchors are passed in anchor_items order.
            var data =
                create.@with(
                    null,
                    anchor_items.Select(vm => vm.key),
                    null,
                    (sorted_cols != null) ? create.grid.@with(sorted_cols, null, null, double.NaN, null, null) : null,
                    null,
                    null,
                    core_settings_vm.columns.OfType<PNLColumnVM>().Select(c => { var col = c.create(); col = c.group_column_vm.apply_to(col); return col; }),
                    alist.Select(ta => new PNLAnimationTriggerData { expression = ta.Item1, animations = Array.ConvertAll(ta.Item2, t => t.Item2) }),
                    blist.Select(ta => new PNLAnimationTriggerData { expression = ta.Item1, animations = Array.ConvertAll(ta.Item2, t => t.Item3) }),
                    blist.Select(ta => new PNLAnimationTriggerData { expression = ta.Item1, animations = Array.ConvertAll(ta.Item2, t => t.Item4) }),
                    core_settings_vm.columns.OfType<PNLColumnVM>().Select(c => { var col = c.create(); col = c.header_column_vm.apply_to(col); return col; }),
                    null
                );
            data.header_row_display = header_row_display;

            data.header_cell_appearance = PNLCellAppearanceProto.from_appearance(header_row_defaults.to_appearance());
            // create returns a cell appearance and a list of colours; the colours are converted
            // with rgb_color and replace group_background_colors.
            var (appearance, colors) = group_row_defaults.create();
            data.group_cell_appearance = PNLCellAppearanceProto.from_appearance(appearance);
            data.group_background_colors.SetItems(colors.Select(c => c.rgb_color()));
            return data;
        }

        /// <summary>
        /// Base for get_result; while null, a fresh PNLSettings is used.
        /// </summary>
        PNLSettings _last_loaded;

        #region IValueFactory<PNLSettings>
        PNLSettings IValueFactory<PNLSettings>.create() => get_result();
        void IValueFactory<PNLSettings>.load_from(PNLSettings value) => load(value);
        #endregion

        /// <summary>
        /// Indexes columns by their strong_id and gives each one a map from trigger expression to
        /// that column's animation. Animations for columns not in the list are dropped, a later
        /// trigger with the same expression overwrites an earlier one, and duplicate column ids
        /// make ToDictionary throw.
        /// </summary>
        private static Dictionary<PNLView.Columns, (GridColumnSettings, Dictionary<string, PNLAnimation>)> _map_column_data(
            IEnumerable<GridColumnSettings> columns,
            IEnumerable<PNLAnimationTriggerData> triggers)
        {
            var lookaside = columns.ToDictionary(
                k => k.strong_id<PNLView.Columns>(),
                c => (c, new Dictionary<string, PNLAnimation>()));

            foreach(var trigger in triggers)
                foreach (var animation in trigger.animations)
                    if (lookaside.TryGetValue(animation.column, out var item))
                        item.Item2[trigger.expression] = animation;

            return lookaside;
        }

        /// <summary>
        /// Throws for a column that is not anchorable and returns early when the state already
        /// matches. Otherwise it appends the item or removes it, then renumbers all anchors.
        /// </summary>
        void _append_or_remove_anchor(PNLView.Columns key, bool include)
        {
            if (!_anchor_cache.TryGetValue(key, out var item))
                throw new KeyNotFoundException($"Column key '{key}' is not anchorable (expected one of: {String.Join(", ", PNLSettings.anchorable_columns)}).");

            if (item.include == include)
                return;

            if (include)
            {
                // Checks the list itself, because include is read from anchor_index rather than
                // from membership.
                if (anchor_items.Any(a => a.key == key))
                    throw new InvalidOperationException($"{nameof(anchor_items)} already contains an element with key '{key}.'");

                anchor_items.Add(item);
                // Set after Add so that Count includes the new item: adding to two anchors gives
                // index 3.
                item.anchor_index = anchor_items.Count;
            }
            else
            {
                if (!anchor_items.Remove(item))
                    throw new InvalidOperationException($"{nameof(anchor_items)} does not contain an element with key '{key}.'");
                item.anchor_index = null;
            }

            _sync_anchors.execute();
        }

        private AnchorItemVM _get_anchor_item(PNLView.Columns k) {
            // The indexer throws KeyNotFoundException for a column that is not anchorable.
            return _anchor_cache[k];
        }
    }
}
