/*
 * Holds two helpers for the order book view model. The first pairs the algo tree display mode with
 * column filter states and turns them into one row predicate, adding a parent/outright/spreader
 * test to whatever column predicate exists. The second tracks which right panel components are
 * shown, using bitwise flags for the selected, hidden and last-selected components. Each change to
 * these flags runs inside a scope that records the visible set first and raises visible_changed on
 * exit only if that set differs.
 */
using System;
using System.Linq;
using System.Windows;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Collections.Generic;

using pelvario;
using briribex;
using briribex.api;
using briribex.api.orderman;
using briribex.shell.orderbook;
using briribex.utils;
using pelvario.ui;
using pelvario.ui.controls;
using pelvario.ui.shell;
using pelvario.ui.settings;
using pelvario.ui.utility;
using static pelvario.ui.controls.DIYGrid;
using briribex.api.core;

namespace pelvario.spark
{
    internal partial class OrderBookVM : DisposableViewModelBase, IHandleRowSelection, IHandleGridSorting, IRequestRowSelection
    {
        public partial class OrderParamsVM : DisposableViewModelBase
        {

        }

        /// <summary>
        /// Equality covers both fields: column filters are compared through safe_equals and hash as
        /// 0 when null.
        /// </summary>
        private struct FilterData : IEquatable<FilterData>
        {
            public readonly AlgoTreeDisplayMode                                algo_tree_display_mode;
            public readonly briribex.shell.orderbook.FilterStates                   column_filters;

            public FilterData(AlgoTreeDisplayMode algo_tree_display_mode, briribex.shell.orderbook.FilterStates column_filters)
            {
                this.algo_tree_display_mode = algo_tree_display_mode;
                this.column_filters         = column_filters;
            }

            /// <summary>
            /// Returns null when column_filters gives no predicate and the mode is not
            /// RootAndLeafNodes.
            /// </summary>
            public Func<OrderSecurityRootPair, bool> build_predicate()
            {
                var result = column_filters.build_predicate();

                // In RootAndLeafNodes mode a row passes only if its order has no parent, is
                // outright, or is a spreader; when a column predicate exists, the row must also
                // pass it.
                if (algo_tree_display_mode == AlgoTreeDisplayMode.RootAndLeafNodes)
                {
                    if (result == null)
                    {
                        result = o => !OrderUtils.has_parent(o.order.order) || o.order.is_outright() || o.order.order_type == OrderTypes.Spreader;
                    }
                    else
                    {
                        // The column predicate is copied to its own local before result is
                        // reassigned, because a lambda that captured result directly would end up
                        // calling itself.
                        var col_pred = result;
                        result = o => (!OrderUtils.has_parent(o.order.order) || o.order.is_outright() || o.order.order_type == OrderTypes.Spreader) && col_pred(o);
                    }
                }

                return result;
            }

            public bool Equals(FilterData other) => algo_tree_display_mode == other.algo_tree_display_mode && column_filters.safe_equals(other.column_filters);

            public override bool Equals(object obj)
            {
                if (obj is FilterData a)
                {
                    return Equals(a);
                }
                return false;
            }

            public override int GetHashCode() => EqualityComparer.aggregate_hash((int)algo_tree_display_mode, column_filters?.GetHashCode() ?? 0);
        }

        /// <summary>
        /// _all_selected collects every component that has been checked and is never cleared here,
        /// _hidden marks components unchecked in stack mode, and last_selected is the single
        /// component that tab mode shows.
        /// </summary>
        private class RightPanelModel
        {
            private OrderBookRightPanelSettings.ViewMode _mode;

            private OrderBookRightPanelSettings.Components _all_selected;

            private OrderBookRightPanelSettings.Components _hidden;

            public event Action<OrderBookRightPanelSettings.Components> visible_changed;

            public OrderBookRightPanelSettings.Components last_selected { get; private set; }

            public OrderBookRightPanelSettings.ViewMode mode
            {
                get => _mode;
                set
                {
                    using (_update())
                    {
                        // Switching from stack to tab with nothing last selected picks the first
                        // selected component, in the order get_values_except returns; if none is
                        // selected, FirstOrDefault leaves the enum's default value.
                        if (_mode == OrderBookRightPanelSettings.ViewMode.Stack && value == OrderBookRightPanelSettings.ViewMode.Tab &&
                            last_selected == OrderBookRightPanelSettings.Components.None)
                        {
                            last_selected = EnumHelper.get_values_except(new[] { OrderBookRightPanelSettings.Components.None })
                                                      .FirstOrDefault(c => (c & _all_selected) != 0);
                        }
                        _mode = value;
                    }
                }
            }

            public OrderBookRightPanelSettings.Components visible_components
            {
                get
                {
                    // Example: with A|B selected and B hidden, stack mode shows A, while tab mode
                    // shows only last_selected; any other mode shows None.
                    switch (mode)
                    {
                        case OrderBookRightPanelSettings.ViewMode.Stack:
                            return _all_selected & ~(_all_selected & _hidden);
                        case OrderBookRightPanelSettings.ViewMode.Tab:
                            return last_selected;
                    }
                    return OrderBookRightPanelSettings.Components.None;
                }
            }

            public void on_checked(OrderBookRightPanelSettings.Components component, bool is_checked)
            {
                using (_update())
                {
                    if (is_checked)
                    {
                        // Checking a component unhides it, adds it to the selection and makes it
                        // the one tab mode shows.
                        _hidden            = _hidden & ~component;
                        _all_selected      = _all_selected | component;
                        last_selected      = component;
                    }
                    else
                    {
                        // Unchecking matters only in stack mode, where the component stays
                        // selected but is hidden and dropped from last_selected; in tab mode it is
                        // ignored.
                        if (mode == OrderBookRightPanelSettings.ViewMode.Stack)
                        {
                            last_selected = last_selected & ~component;
                            _hidden       = _hidden | component;
                        }
                    }
                }
            }

            /// <summary>
            /// The visible set is captured here, before the caller changes anything, and compared
            /// again when the returned scope is disposed, so visible_changed fires once with the
            /// new set, or not at all if the set is unchanged.
            /// </summary>
            private IDisposable _update()
            {
                var prev_vis = visible_components;
                return Disposable.Create(() =>
                {
                    if (prev_vis != visible_components)
                    {
                        visible_changed?.Invoke(visible_components);
                    }
                });
            }
        }
    }
}
