/*
 * Bundles one fill with its security and, when known, the order and root order that produced it.
 * The pass-through properties and extension methods read those optional parts and fall back to
 * fixed defaults when a part is missing, so callers never have to null-check.
 */
using System;
using System.Linq;
using System.Reactive.Linq;

using pelvario;

using briribex;
using briribex.api;
using briribex.api.orderman;

namespace pelvario.spark
{
internal partial class FillTuple : IEquatable<FillTuple>
{
    /// <summary>
    /// Selects the fill's own key, for use where fill tuples are keyed or de-duplicated.
    /// </summary>
    public static readonly Func<FillTuple, string> key_fn = ft => ft.fill.FillKey;

    public readonly FillImmutable fill;
    public readonly SecurityImmutable? security;
    /// <summary>
    /// When this is null, every order and algo property below returns null.
    /// </summary>
    OrderSecurityRootPair? _order_tuple;

    public FillTuple(FillImmutable fill, SecurityImmutable? security,
        OrderSecurityRootPair? order_tuple)
    {
        this.fill = fill;
        this.security = security;
        _order_tuple = order_tuple;
    }

    public AlgoData? algo
    { get => _order_tuple?.order.algo; }

    public AlgoDefinitionMetadata? algo_meta
    { get => _order_tuple?.order.meta; }

    public OrderRecordImmutable? order
    { get => _order_tuple?.order.order; }

    public AlgoData? root_algo
    { get => _order_tuple?.root.algo; }

    public AlgoDefinitionMetadata? root_algo_meta
    { get => _order_tuple?.root.meta; }

    public OrderSecurityAlgo? order_security
    { get => _order_tuple?.order; }

    public OrderSecurityAlgo? root_order_security
    { get => _order_tuple?.root; }

    /*
     * Properties from Order
     */
    public string account
    {
        // Empty when there is no order, the order has no definition, or the definition's account
        // is null.
        get
        {
            var acc = string.Empty;

            if (order.HasValue)
            {
                if (order.Value.HasDef)
                    acc = order.Value.Def.Account;
            }

            return acc ?? string.Empty;
        }
    }

    public override bool Equals(object obj)
    {
        // Any object that is not a FillTuple is passed on as null to the typed Equals.
        return Equals(obj as FillTuple);
    }
}

internal static class FillTupleExtensions
{
    /*
     * From OrderRecordImmutable.
     */
    public static TimeInForce time_in_force(this FillTuple fill_tuple)
    {
        // Fills with no known order default to a Day time in force.
        if (!fill_tuple.order.HasValue)
            return TimeInForce.Day;

        return OrderUtils.time_in_force(fill_tuple.order.Value);
    }

    public static string order_type(this FillTuple fill_tuple)
    {
        if (!fill_tuple.order.HasValue)
            return "None";

        // The order is known here, so order_security is set as well.
        return fill_tuple.order_security?.order_type;
    }

    public static Venue exchange(this FillTuple fill_tuple)
    {
        // Unset when the security is unknown.
        if (!fill_tuple.security.HasValue)
            return Venue.Unset;

        return fill_tuple.security.Value.Exchange;
    }

    public static uint order_key(this FillTuple fill_tuple)
    {
        // 0 is returned for fills without a known order.
        if (!fill_tuple.order.HasValue)
            return 0;

        return fill_tuple.order.Value.Key;
    }

    public static string user(this FillTuple fill_tuple)
    {
        if (!fill_tuple.order.HasValue)
            return string.Empty;

        return OrderUtils.user(fill_tuple.order.Value);
    }
}
}
