/*
 * Adds convenience operations on OrdersModel: cancelling by id or by predicate, observing working
 * orders and one account's position for a security, a root-order view of a security's orders, an
 * all-algos table, and amending price or size by order key. The cancels read the first on_orders
 * snapshot and then call the model's record-based cancel. The key-based amends go through
 * order_from_key, which waits with a timeout for a snapshot that contains the key. The root-order
 * stream carries RootOrderData across Scan steps, so only orders whose parent is absent from the
 * table are published.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using briribex.api;
using briribex.api.core;
using briribex.api.orderman;
using briribex.api.position;
using briribex.collections;
using briribex.utils;
using pelvario;
using pelvario.utils;

namespace pelvario.spark
{
  internal static class OrdersModelExtensions
  {
    /// <summary>
    /// Accumulator for on_security_root_orders. parent_to_children remembers child keys under each
    /// parent key across batches, and last_update is the root-order table published after the
    /// previous batch.
    /// </summary>
    sealed class RootOrderData
    {
      public readonly SetMap<uint, uint> parent_to_children = new SetMap<uint, uint>();
      public TableUpdateTransform<OrderRecordImmutable, uint> last_update { get; set; } = new TableUpdateTransform<OrderRecordImmutable, uint>();
    }

    /// <summary>
    /// Acts on the first on_orders snapshot, so an id missing from it yields false without calling
    /// the model. Item2 of the stored tuple is the record passed to the record-based cancel.
    /// </summary>
    public static async Task<bool> cancel_order(this OrdersModel orders_model, uint order_id)
    {
      var o = await orders_model.on_orders.FirstAsync();
      if (o.state.TryGetValue(order_id, out var order))
      {
        return await orders_model.cancel_order(order.Item2);
      }

      return false;
    }

    /// <summary>
    /// pred is only evaluated for non-terminal orders because the &amp;&amp; short-circuits. All
    /// cancels start together and Task.WhenAll pairs each matching record with its result, so no
    /// matches give an empty array.
    /// </summary>
    public static async Task<(OrderRecordImmutable, bool)[]> cancel_orders_where(this OrdersModel model, Predicate<OrderRecordImmutable> pred)
    {
      var orders = await model.on_orders.FirstAsync();
      var tasks = orders.state.Values.Where(o => OrderUtils.is_non_terminal(o.Item2) && pred(o.Item2))
                        .Select(async o =>
                        {
                          var od = o.Item2;
                          bool result = await model.cancel_order(o.Item2);
                          return (od, result);
                        });
      return await Task.WhenAll(tasks);
    }

    public static Task<(OrderRecordImmutable, bool)[]> cancel_security_orders(this OrdersModel model
                                                                               , uint security)
    {
      // Matches both sides of the security. The buy and sell variants below add a Side test.
      return model.cancel_orders_where(o => o.Def.SecurityKey == security);
    }

    public static Task<(OrderRecordImmutable, bool)[]>
      cancel_security_buy_orders(this OrdersModel model, uint security)
    {
      return model.cancel_orders_where(o => o.Def.SecurityKey == security && o.Def.Side == Side.Buy);
    }

    public static Task<(OrderRecordImmutable, bool)[]>
      cancel_security_sell_orders(this OrdersModel model, uint security)
    {
      return model.cancel_orders_where(o => o.Def.SecurityKey == security && o.Def.Side == Side.Sell);
    }

    public static IObservable<bool> security_has_working_orders(this OrdersModel orders_model, uint security_key)
    {
      // StartWith(false) gives subscribers a value before the security's first table arrives.
      // After that, each table maps to true when any of its orders passes OrderUtils.is_active.
      return orders_model.on_security_orders(security_key)
                          .Select(t => t.state.Any(kv => OrderUtils.is_active(kv.Value)))
                          .StartWith(false);
    }

    public static IObservable<double>
      security_total_position(this OrdersModel orders_model, uint security_key, string account)
    {
      // Each positions snapshot yields total_pos() of the first unit whose Account equals account,
      // or NaN when none matches. For example, with units for accounts A and B, asking for B
      // returns B's total.
      var o = orders_model.on_security_positions(security_key)
                          .Select((t, k) =>
                          {
                            foreach (KeyValuePair<int, (SecurityImmutable?, PositionUnitImmutable)> b in t.state)
                            {
                              var (secSnapShot, value) = b.Value;
                              if (value.Account == account)
                              {
                                return b.Value.Item2.total_pos();
                              }
                            }

                            return double.NaN;
                          });
      {
        // double.Equals treats NaN as equal to NaN, so consecutive no-match snapshots collapse
        // into one value. The starting NaN is prepended after this filter.
        var distinctUntilChanged = o.DistinctUntilChanged();
        return distinctUntilChanged.StartWith(double.NaN);
      }
    }

    public static IObservable<ITableUpdateTransform<OrderRecordImmutable, uint>>
      on_security_root_orders(this OrdersModel orders_model, uint security_key)
    {
      {
        var addOnly = orders_model.on_security_orders(security_key)
                                  .AddRemoveOnly();
        // Defer makes each subscription build its own RootOrderData seed. The accumulator is
        // mutated in place, so a single seed would otherwise be shared by all subscribers.
        return Observable.Defer(() => addOnly.Scan(new RootOrderData(), (rod, table) =>
                           {
                             // In each batch, removed collects keys already handled so the added
                             // loop skips them, updated collects records to publish as roots, and
                             // refresh_root_orders collects previously published records to
                             // withdraw.
                             var removed = new HashSet<uint>();
                             var updated = new List<OrderRecordImmutable>();
                             var refresh_root_orders = new List<OrderRecordImmutable>();
                             foreach (var update in table.removed)
                             {
                               // Only records currently published as roots need withdrawing. If
                               // the key is still in table.state, the record was replaced by a
                               // newer version rather than deleted.
                               if (rod.last_update.state.ContainsKey(update.Key))
                               {
                                 refresh_root_orders.Add(update);
                                 if (table.state.TryGetValue(update.Key, out var order_update))
                                 {
                                   // order is update which might unmask children (due to changed working size
                                   // or changed state
                                   if (!OrderUtils.has_parent(update) || !table.state.ContainsKey(update.ParentKey))
                                   {
                                     // only send update if we are root order
                                     updated.Add(order_update);
                                     // Marking the key stops the added loop from processing the
                                     // new version a second time.
                                     removed.Add(update.Key);
                                   }
                                 }
                                 else
                                 {
                                   // order is deleted, but might unmask children
                                   if (OrderUtils.has_parent(update))
                                   {
                                     // Unlinks the deleted order from its own parent before its
                                     // children are looked up.
                                     rod.parent_to_children.remove(update.ParentKey, update.Key);
                                   }

                                   // For example, with parent 1 and child 2 known, deleting 1
                                   // finds children {2}. If 2 is still in the table, it is
                                   // published as a root and marked.
                                   if (rod.parent_to_children.try_lookup(update.Key, out var children))
                                   {
                                     foreach (var child in children)
                                     {
                                       if (table.state.TryGetValue(child, out var order))
                                       {
                                         updated.Add(order);
                                         removed.Add(child);
                                       }
                                     }
                                   }
                                 }
                               }
                               else if (!table.state.ContainsKey(update.Key))
                               {
                                 // order is deleted. Clear parents
                                 rod.parent_to_children.remove(update.ParentKey, update.Key);
                               }
                             }

                             // For each added record not handled above, the loop first withdraws
                             // any known children that were published as roots, then registers the
                             // record under its parent.
                             foreach (var order in table.added)
                             {
                               if (!removed.Contains(order.Key))
                               {
                                 if (rod.parent_to_children.try_lookup(order.Key, out var children))
                                 {
                                   foreach (var child in children)
                                   {
                                     if (rod.last_update.state.TryGetValue(child, out var child_order))
                                     {
                                       refresh_root_orders.Add(child_order);
                                     }
                                   }
                                 }

                                 if (OrderUtils.has_parent(order))
                                 {
                                   rod.parent_to_children.add(order.ParentKey, order.Key);
                                   // A child whose parent is absent from the table is published as
                                   // a root. For example, child 2 arriving before parent 1 is
                                   // shown as a root, then withdrawn when 1 is added.
                                   if (table.state.ContainsKey(order.ParentKey))
                                   {
                                     continue; // child nodes are never sent as root orders
                                   }
                                 }

                                 updated.Add(order);
                               }
                             }

                             // Builds the next published table from the withdrawn records and the
                             // new roots, keyed by order key, and keeps it for the next batch's
                             // lookups.
                             rod.last_update = rod.last_update.update(refresh_root_orders, updated, o => o.Key);
                             return rod;
                           })
                           .Select(r => r.last_update));
      }
    }

    public static IObservable<TableUpdate<(AlgoData, AlgoDefinitionMetadata?), AlgoKey>>
      subscribe_all_algos(this OrdersModel orders_model)
    {
      // Merges the live studio algo stream with one snapshot of the factory's algo orders, each
      // paired with null metadata and keyed by AlgoData.key. The snapshot is built when this
      // method is called, because Observable.Return receives an already constructed value. The
      // remaining constructor arguments are empty arrays.
      return orders_model.studio_algos_with_meta
                         .MergeTable(Observable.Return(new TableUpdate<(AlgoData, AlgoDefinitionMetadata?), AlgoKey>
                                    (
                                      ImmutableDictionary<AlgoKey, (AlgoData, AlgoDefinitionMetadata?)>.Empty
                                        .AddRange(orders_model.factory.all_algo_orders()
                                                              .Select(kv => new KeyValuePair<AlgoKey, (AlgoData, AlgoDefinitionMetadata?)>
                                                                        (kv.Key, (kv.Value, null))))
                                    , Array.Empty<(AlgoData, AlgoDefinitionMetadata?)>(), Array.Empty<Change<(AlgoData, AlgoDefinitionMetadata?)>>(), Array.Empty<(AlgoData, AlgoDefinitionMetadata?)>(),
                                      d => d.Item1.key)
                                    .as_snapshot()));
    }

    // tries to locate an initial order state
    public static async Task<OrderRecordImmutable?> order_from_key(this OrdersModel orders_model, uint order_key)
    {
      // Waits for the first snapshot containing the key, bounded by SparkUtils.DefaultTimeOut.
      // Item2 of the result is checked as the success flag, and a timeout returns null.
      var result = await orders_model.on_orders.FirstAsyncTask(t => t.state.ContainsKey(order_key), SparkUtils.DefaultTimeOut);
      if (result.Item2 && result.Item1.state.TryGetValue(order_key, out var o))
      {
        return o.Item2;
      }

      return null;
    }

    public static async Task update_order(this OrdersModel model, uint order, double price, long size)
    {
      // The amend's result is discarded through ignore(), so this task finishes once the lookup is
      // done, and an unknown key does nothing.
      var o = await model.order_from_key(order);
      if (o.HasValue)
      {
        model.update_order(o.Value, price, size).ignore();
      }
    }

    public static async Task<bool> update_order_price(this OrdersModel orders_model, uint order, double price)
    {
      var o = await orders_model.order_from_key(order);
      if (o.HasValue)
      {
        var order_record = o.Value;
        // Uses exact double comparison: an unchanged price counts as success and sends nothing.
        if (order_record.State.Price == price)
        {
          return true;
        }

        // Only orders with quantity still working are amended, and the current total quantity is
        // kept. A fully filled order therefore returns false.
        if (order_record.working_quantity() > 0)
        {
          return await orders_model.update_order(order_record, price, order_record.State.Quantity);
        }
      }

      return false;
    }

    public static async Task<bool> update_order_size(this OrdersModel orders_model, uint order, long size)
    {
      var o = await orders_model.order_from_key(order);
      if (o.HasValue)
      {
        var order_record = o.Value;
        // The working check comes before the size comparison, so a matching size on an order with
        // no working quantity still returns false.
        var working_quantity = order_record.working_quantity();
        if (working_quantity > 0)
        {
          // size is the new total quantity: the same total counts as success and sends nothing.
          if (order_record.State.Quantity == size)
          {
            return true;
          }

          // Keeps the current price. For example, State.Quantity 10 with size 8 sends an amend to
          // 8 at the existing price and returns its result.
          return await orders_model.update_order(order_record, order_record.State.Price, size);
        }
      }

      return false;
    }
  }
}
