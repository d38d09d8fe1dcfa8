/*
 * The OrderBookVM user actions turn grid edits into bus posts or model calls. Price and size edits
 * post update tuples on the bus. Filter changes rebuild the row predicate only when the filter
 * data differ from the cached copy. Detaching and algo replacement run as concurrent model tasks
 * that are awaited together. The remaining helpers map grid columns to predicate kinds, build
 * fills grid settings, list a row with its descendants, and stream the current row's algo to an
 * observer.
 */
using System;
using briribex;
using System.Threading.Tasks;
using briribex.api;
using briribex.shell.orderbook;
using pelvario.ui.shell;
using briribex.api.orderman;
using System.Linq;
using pelvario.ui;
using pelvario.ui.controls;
using Microsoft.Scripting.Utils;
using System.Collections.Generic;
using System.Reactive.Linq;
using briribex.collections;

namespace pelvario.spark
{
  internal partial class OrderBookVM : DisposableViewModelBase, IHandleRowSelection, IHandleGridSorting, IRequestRowSelection
  {
    static readonly TimeSpan _selection_change_throttle = TimeSpan.FromSeconds(0.1);

    /// <summary>
    /// Sends the row's existing quantity with the new price, so only the price changes.
    /// </summary>
    internal void modify_order_price (OrderBookRowVM row, double price)
    {
      _bus.post (SparkTags.UpdateOrder, (row.order_key, price, row.quantity));
    }

    /// <summary>
    /// Same update tuple as the price-only edit, but with the caller's size in place of the row
    /// quantity.
    /// </summary>
    internal void modify_order_price_and_quantity (OrderBookRowVM row, double price, long size)
    {
      _bus.post (SparkTags.UpdateOrder, (row.order_key, price, size));
    }

    /// <summary>
    /// Reads the row's expansion flag after it has changed and forwards the matching call to the
    /// row collection, keyed by order key.
    /// </summary>
    internal void on_expanded_changed (OrderBookRowVM row)
    {
      if (row.is_expanded)
        _row_collection.expand_row (row.order_key);
      else
        _row_collection.collapse_row (row.order_key);
    }

    void _on_filter_changed ()
    {
      // The display mode and per-column filter states together identify the filter, so equal data
      // means the current predicate is still valid and rebuilding it is skipped.
      var current_fd = new FilterData (grid_settings_manager.algo_tree_display_mode, _columns.create_filter_states());
      if (current_fd.Equals (_cached_filter_data))
        return;

      // The cache is updated first, so a repeat call with the same settings returns early above.
      _cached_filter_data = current_fd;
      _row_collection.filter = current_fd.build_predicate();
    }

    async Task _detach_orders_async (IEnumerable<OrderBookRowVM> detach_candidates)
    {
      // Only detachable rows count, and the HashSet removes duplicate parent keys: rows whose
      // parents are 7, 7 and 9 give the set {7, 9}, which makes two detach calls.
      await _detach_orders_async (new HashSet<uint> (detach_candidates.Where (r => r.is_detachable).Select (r => r.parent_order_key)));
    }

    async Task _detach_orders_async (ICollection<uint> keys)
    {
      Log.Ui.Info ($"{nameof (OrderBookVM)} begin detaching orders ({keys.Count} total)...");
      try
      {
        // All detaches start at once; if any fails, the error is logged below and not rethrown, so
        // callers see the task complete normally.
        await Task.WhenAll (keys.Select (_model.detach_order));
      }
      catch (Exception exc)
      {
        Log.Ui.Error ($"{ nameof (OrderBookVM) } error detaching orders: {exc}.");
      }
    }

    async Task _modify_selected_orders_async ()
    {
      var price = order_mod_vm.price.nan_nullable();
      var size = order_mod_vm.size;

      // A changed algo, with an algo root present, replaces the orders; otherwise each order gets
      // a plain update.
      if (order_mod_vm.algo_vm.algo_root != null && order_mod_vm.is_dirty_algo)
      {
        // ToList fetches every identity tuple before any replacement starts; the replacements then
        // run concurrently.
        await Task.WhenAll (selected_rows.Select (row => _model.order_identity_tuple (row.order_key))
          .ToList()
          .Select (tuple => _model.replace_order_async (tuple, order_mod_vm.algo_vm.algo_root.algo, price, size)));
      }
      else
      {
        // A null size keeps each row's own quantity, so one edit can leave rows with different
        // sizes.
        foreach (var row in selected_rows) _bus.post (SparkTags.UpdateOrder, (row.order_key, order_mod_vm.price, size ?? row.quantity));
      }
    }

    IObservable<IReadOnlyList<OrderBookRowVM>> _subscribe_throttled_selected_rows ()
    {
      // Each buffered emission is dropped and replaced by the live selection, so subscribers get
      // the whole current selection at most about every 0.2 s.
      return selected_rows.Observe().BufferLatest (TimeSpan.FromSeconds (0.2)).Select (_ => selected_rows);
    }

    static OrderBookFillsGridSettings _get_fills_settings (FillsVM fills_vm)
    {
      // Without a fills view model the startup defaults are used.
      if (fills_vm == null)
        return OrderBookStartupData.DefaultFillsGrid;

      return new OrderBookFillsGridSettings
      {
        sorting_criterion = fills_vm.get_sorting_criterion().ToList(),
        filters = fills_vm.get_filters(),
        general = fills_vm.grid_settings_manager.create()
      };
    }

    /// <summary>
    /// Each listed column maps to the predicate case of the same name; any other column gives None.
    /// </summary>
    static OrderRecordTuplePredicate.PredicateTypeOneofCase _corresponding_predicate_type (OrderBookGridView.ColumnKeys col)
    {
      switch (col)
      {
        case OrderBookGridView.ColumnKeys.Security: return OrderRecordTuplePredicate.PredicateTypeOneofCase.Security;
        case OrderBookGridView.ColumnKeys.Time: return OrderRecordTuplePredicate.PredicateTypeOneofCase.Time;
        case OrderBookGridView.ColumnKeys.LastChange: return OrderRecordTuplePredicate.PredicateTypeOneofCase.LastChange;
        case OrderBookGridView.ColumnKeys.User: return OrderRecordTuplePredicate.PredicateTypeOneofCase.User;
        case OrderBookGridView.ColumnKeys.Account: return OrderRecordTuplePredicate.PredicateTypeOneofCase.Account;
        case OrderBookGridView.ColumnKeys.Exchange: return OrderRecordTuplePredicate.PredicateTypeOneofCase.Exchange;
        case OrderBookGridView.ColumnKeys.TimeInForce: return OrderRecordTuplePredicate.PredicateTypeOneofCase.TimeInForce;
        case OrderBookGridView.ColumnKeys.OrderType: return OrderRecordTuplePredicate.PredicateTypeOneofCase.OrderType;
        case OrderBookGridView.ColumnKeys.SubType: return OrderRecordTuplePredicate.PredicateTypeOneofCase.SubType;
        case OrderBookGridView.ColumnKeys.Side: return OrderRecordTuplePredicate.PredicateTypeOneofCase.Side;
        case OrderBookGridView.ColumnKeys.Size: return OrderRecordTuplePredicate.PredicateTypeOneofCase.Size;
        case OrderBookGridView.ColumnKeys.Price: return OrderRecordTuplePredicate.PredicateTypeOneofCase.Price;
        case OrderBookGridView.ColumnKeys.Filled: return OrderRecordTuplePredicate.PredicateTypeOneofCase.Filled;
        case OrderBookGridView.ColumnKeys.AvgFilled: return OrderRecordTuplePredicate.PredicateTypeOneofCase.AvgFilled;
        case OrderBookGridView.ColumnKeys.LastPrice: return OrderRecordTuplePredicate.PredicateTypeOneofCase.LastPrice;
        case OrderBookGridView.ColumnKeys.Status: return OrderRecordTuplePredicate.PredicateTypeOneofCase.Status;
        case OrderBookGridView.ColumnKeys.LastMessage: return OrderRecordTuplePredicate.PredicateTypeOneofCase.LastMessage;
        case OrderBookGridView.ColumnKeys.SecurityKey: return OrderRecordTuplePredicate.PredicateTypeOneofCase.SecurityKey;
        case OrderBookGridView.ColumnKeys.OrderKey: return OrderRecordTuplePredicate.PredicateTypeOneofCase.OrderKey;
        case OrderBookGridView.ColumnKeys.ParentKey: return OrderRecordTuplePredicate.PredicateTypeOneofCase.ParentKey;
      }

      return OrderRecordTuplePredicate.PredicateTypeOneofCase.None;
    }

    IEnumerable<OrderBookRowVM> _row_and_descendants (OrderBookRowVM r)
    {
      // The row itself comes first, followed by its descendants from the row collection.
      return new[] { r }.Concat (_row_collection.get_descendent_rows (r.order_key));
    }

    IDisposable _observe_current_row_algo (IObserver<OrderSecurityAlgo?> o)
    {
      // Per-subscription memory of the last algo sent, so repeats and nulls are not emitted.
      var last_fired = default (OrderSecurityAlgo?);
      Action on_orders_changed = () =>
      {
        var current = _current_row.Value == null ? null : _model.get_order_algo (_current_row.Value.order_key);
        if (last_fired == current || current == null)
          return;

        last_fired = current;
        o.OnNext (current);
      } ;
      orders_changed += on_orders_changed;

      // A change of current row re-runs every orders_changed handler, including the one above, so
      // a newly selected row's algo is emitted.
      _current_row.Changed += (_, __) =>
      {
        orders_changed();
      };

      // Emits at once if the current row's algo is already known.
      on_orders_changed(); //check if algo is available already
      return Disposable.Create (() => {});
    }
  }
}
