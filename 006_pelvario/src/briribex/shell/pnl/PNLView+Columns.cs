/*
 * Keeps the PNL grid's column order, its visible columns and its row grouping in step with an
 * ordered list of anchor column keys. When the anchor list is set, every key is moved to the front
 * of the grid in list order, given a 1-based anchor number and turned into a group description on
 * the rows view. Changes to an observable anchor list are batched and replayed on the dispatcher.
 * A version counter lets queued work from a replaced list exit without effect. Group items learn
 * their nesting depth through an attached property that binds them to the anchor key at that
 * depth.
 */
#region Using Directives

using briribex.collections;
using pelvario;
using pelvario.ui;
using pelvario.ui.converters;
using pelvario.ui.controls;
using pelvario.ui.dpi;
using pelvario.ui.utility;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

#endregion

namespace briribex.shell.pnl
{

    partial class PNLView
    {

        /// <summary>
        /// Values start at 1, so 0 is not a named member; the constructor adds one grid column per
        /// value in declaration order, so this order is also the starting column order.
        /// </summary>
        public enum Columns
        {
            Account = 1, Exchange, Symbol, SecurityType, Security, SecurityKey,
            CPP,
            SODPNL, SODLongPos, SODLongAvgPrice, SODShortPos, SODShortAvgPrice, SODNetPos,
            DayPNL, DayLongPos, DayLongAvgPrice, DayShortAvgPrice, DayShortPos, DayCalcType, DayNetPos, HasDayTrades,
            RawDayLongPos, RawDayShortPos, RawDayNetPos,
            WorkingLongPos, WorkingLongAvgPrice, WorkingShortPos, WorkingShortAvgPrice, WorkingNetPos,
            TotalPNL, TotalLongPos, TotalLongAvgPrice, TotalShortPos, TotalShortAvgPrice, TotalNetPos,
            BidPrice, MidPrice, AskPrice, LastPrice, SettlementPrice, PNLPrice,
        }



        /// <summary>
        /// Whenever a new AnchorIndex object is assigned, it is reset from the current Anchors, so
        /// it never starts out of step with them.
        /// </summary>
        public static readonly DependencyProperty AnchorIndexProperty =
            WPFHelper
            .create_dp(
                nameof(PNLView.AnchorIndex),
                (PNLView o, AnchorIndex? v) => v?.reset(o?.Anchors),
                default(AnchorIndex))
            ;

        /// <summary>
        /// Attached depth of a group item; the value only has an effect on GroupItem elements, and
        /// only int values create a binding.
        /// </summary>
        public static readonly DependencyProperty GroupLevelProperty =
            DependencyProperty.RegisterAttached(
                "GroupLevel", typeof(int), typeof(PNLView),
                new PropertyMetadata(defaultValue: 0, propertyChangedCallback: (DependencyObject d, DependencyPropertyChangedEventArgs e) =>
                {
                    var grid_item = d as GroupItem;
                    if (grid_item != null)
                    {
                        switch (e.NewValue)
                        {
                            case int index:
                                // Binds the group item's column key to the anchor at its own depth
                                // on the nearest enclosing PNLView; for example, depth 2 gives the
                                // path "Anchors[2]", the third anchor.
                                grid_item.SetBinding(
                                    DIYGrid.ColumnKeyProperty,
                                    new Binding($"{nameof(PNLView.Anchors)}[{index}]")
                                    {
                                        RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(PNLView), 1),
                                    });
                                break;
                            default: break;
                        }
                    }
                })
            );

        /// <summary>
        /// Runs each time Anchors is replaced: it either installs live tracking of the new list or
        /// tears down tracking of the old one.
        /// </summary>
        public static readonly DependencyProperty AnchorsProperty =
            WPFHelper
            .create_dp(
                nameof(PNLView.Anchors),
                (PNLView o, IEnumerable<Columns>? v) =>
                {
                    // Tracking needs the grid template to be built and its Rows to be a collection
                    // view; otherwise the teardown below runs.
                    if (o?._grid?.Columns is { } cols && o._grid.Rows is ICollectionView rows_view)
                    {
                        // The list must be both observable and indexable, as an
                        // ObservableCollection<Columns> is; a plain array is indexable but not
                        // observable, so it gets no tracking and no column ordering or grouping.
                        if (v is INotifyCollectionChanged v_notifier && v as IReadOnlyList<Columns> is { } anchor_keys)
                        {
                            // Captured by the closures below; any later Anchors change bumps the
                            // field, so this list's queued refreshes become no-ops.
                            var version = ++o._anchor_version;
                            // Set while a refresh is queued, so a burst of collection changes
                            // before the dispatcher runs produces one refresh, not one per change.
                            var busy = false;
                            var pnl_cols = cols.CastObservable<DIYGrid.ColumnBase, PNLColumn>();

                            // Disposes the subscription to the previous list before keeping the
                            // new one.
                            Disposable.replace(ref o._anchors_hook, Disposable.Create(v_notifier.Subscribe((_, __) =>
                            {
                                if (!busy)
                                {
                                    busy = true;
                                    o.Dispatcher.InvokeAsync(() =>
                                    {
                                        on_anchors_changed();
                                        busy = false;
                                    });
                                }
                            })));

                            o.AnchorIndex?.reset(anchor_keys);
                            // Applies the list once right away instead of waiting for its first
                            // change.
                            on_anchors_changed();

                            void on_anchors_changed()
                            {
                                // Stops work queued for a list that has since been replaced.
                                if (o._anchor_version != version) return;
                                o.AnchorIndex?.reset(anchor_keys);

                                // For anchors [Symbol, Account], Symbol moves from index 2 to 0
                                // with anchor number 1, and Account, now at 1, gets 2; keys with
                                // no column are skipped.
                                for (int i = 0; i < anchor_keys.Count; ++i)
                                {
                                    if (pnl_cols.TryGetFirst(c => c.key == anchor_keys[i], out var col, out var index))
                                    {
                                        col.is_visible = true;
                                        if (index != i) cols.Move(index, i);
                                        col.anchor_index = i + 1;
                                    }
                                }
                                // Anchors now fill the front positions, so every column from
                                // Anchors.Count onward loses its anchor number, clearing any left
                                // from an earlier, longer list.
                                for (int i = anchor_keys.Count; i < pnl_cols.Count; ++i)
                                {
                                    pnl_cols[i].anchor_index = default;
                                }

                                // Deferring refresh regroups the rows once, after all descriptions
                                // are replaced, instead of once per Clear and Add.
                                using (rows_view.DeferRefresh())
                                {
                                    rows_view.GroupDescriptions.Clear();
                                    // Join keeps the anchor order, so the first anchor becomes the
                                    // outermost group level; keys without a matching column give
                                    // no level.
                                    var descriptions =
                                        anchor_keys
                                        .Join(
                                            pnl_cols, key => key, col => col.key,
                                            (key, col) => new PNLGroupDescription(col));
                                    foreach (var d in descriptions) rows_view.GroupDescriptions.Add(d);
                                }
                            }

                            return;
                        }
                    }
                    // Bumping the version also cancels any refresh still queued for the old list.
                    if (o is not null)
                    {
                        ++o._anchor_version;
                        o._anchors_hook?.Dispose();
                        o._anchors_hook = null;
                    }
                },
                default(IEnumerable<Columns>));

        /// <summary>
        /// Groups rows by the column's data path and compares descriptions by column key alone, so
        /// two descriptions for the same column count as equal.
        /// </summary>
        private class PNLGroupDescription : PropertyGroupDescription, IEquatable<PNLGroupDescription>
        {

            public PNLGroupDescription(PNLColumn column) : base(column.data_member_path.Path)
            {
                key = column.key;
            }

            public Columns key { get; }

            public bool Equals(PNLGroupDescription other) =>
                other is not null && key == other.key;

            public override int GetHashCode() => key.GetHashCode();
            public override bool Equals(object obj) => Equals(obj as PNLGroupDescription);

        }

    }
}
