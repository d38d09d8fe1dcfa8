/*
 * Wraps the protobuf admin messages for order summaries and order cancellation in read-only
 * structs that expose their fields but no setters. Size, serialization, equality, hashing and text
 * all pass straight through to the wrapped message. The public constructor clones its input. The
 * implicit conversion to a nullable wrapper does not clone, so it shares the caller's instance.
 * Each `with` method builds a fresh message from the current values plus the given replacements,
 * then wraps it without a second copy.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
using System.Linq;

namespace briribex.api.admin {
#region Messages
public readonly struct OrdersSummaryUnitImmutable : IImmutableMessage {

    /// <summary>
    /// The wrapped message. A `default` struct leaves this null, so calling any member on such a
    /// value throws a NullReferenceException.
    /// </summary>
    private readonly OrdersSummaryUnit _impl;

    public static pbr::MessageDescriptor Descriptor { get { return OrdersSummaryUnit.Descriptor; } }
    pbr::MessageDescriptor IImmutableMessage.Descriptor { get { return OrdersSummaryUnit.Descriptor; } }

    // IImmutableMessage
    public int CalculateSize() => _impl.CalculateSize();

    public void WriteTo(pb::CodedOutputStream output) => _impl.WriteTo(output);

    /// <summary>
    /// Clones the source so that later changes the caller makes to `src` cannot show through this
    /// wrapper.
    /// </summary>
    public OrdersSummaryUnitImmutable(OrdersSummaryUnit src)
    {
        if (src == null) { throw new global::System.NullReferenceException("OrdersSummaryUnit"); }
        _impl = src.Clone();
    }

    /// <summary>
    /// The `clone` flag lets internal paths skip the copy when they hold a message nothing else
    /// will change, such as one built by `with`.
    /// </summary>
    private OrdersSummaryUnitImmutable(OrdersSummaryUnit src, bool clone)
    {
        if (src == null) { throw new global::System.NullReferenceException("OrdersSummaryUnit"); }
        _impl = clone ? src.Clone() : src;
    }

    public OrdersSummaryUnit CloneToMutable() => _impl.Clone();

    /// <summary>
    /// A null message becomes a null nullable wrapper. A non-null one is wrapped without cloning,
    /// so later changes to `other` are visible through the wrapper.
    /// </summary>
    public static implicit
        operator global::System.Nullable<OrdersSummaryUnitImmutable>
                    (OrdersSummaryUnit other)
    {
        if (other == null)
            return default(global::System.Nullable<OrdersSummaryUnitImmutable>);
        return new global::System.Nullable<OrdersSummaryUnitImmutable>
                        (new OrdersSummaryUnitImmutable(other, clone: false));
    }

    /// <summary>
    /// Boxed values of any other type, including null, compare unequal. A matching type is unboxed
    /// and compared by message content.
    /// </summary>
    public override bool Equals(object other) => other is OrdersSummaryUnitImmutable && Equals((OrdersSummaryUnitImmutable)other);

    public bool Equals(OrdersSummaryUnitImmutable other) => _impl.Equals(other._impl);

    /// <summary>
    /// An empty nullable never equals this value.
    /// </summary>
    public bool Equals(global::System.Nullable<OrdersSummaryUnitImmutable>
                                other)
    {
        if (!other.HasValue)
            return false;
        return _impl.Equals(other.Value._impl);
    }
    public override int GetHashCode() => _impl.GetHashCode();

    public override string ToString() => _impl.ToString();

    /// <summary>
    /// `Object.Equals` boxes both operands and reaches the `Equals(object)` override, so `==`
    /// compares message content rather than identity.
    /// </summary>
    public static bool operator ==(OrdersSummaryUnitImmutable left, OrdersSummaryUnitImmutable right) => global::System.Object.Equals(left, right);
    public static bool operator !=(OrdersSummaryUnitImmutable left, OrdersSummaryUnitImmutable right) => !(left == right);
    public string Account => _impl.Account;
    public string User => _impl.User;
    public uint TotalOrders => _impl.TotalOrders;
    public uint TotalContracts => _impl.TotalContracts;

    /// <summary>
    /// Each null argument keeps the current value; `??` picks the existing field. Example:
    /// `with(total_orders: 5)` gives TotalOrders 5 and copies Account, User and TotalContracts
    /// unchanged. Passing 0 or "" sets that value explicitly, but no argument can set a field to
    /// null.
    /// </summary>
    public OrdersSummaryUnitImmutable with(string account = default(string), string user =
        default(string), uint? total_orders = default(uint?), uint? total_contracts =
        default(uint?))
    {
        var __unit = new OrdersSummaryUnit()
        {
            Account = account ?? _impl.Account,
            User = user ?? _impl.User,
            TotalOrders = total_orders ?? _impl.TotalOrders,
            TotalContracts = total_contracts ?? _impl.TotalContracts
        };
        // The message was just built here and is referenced nowhere else, so it is wrapped without
        // cloning.
        return new OrdersSummaryUnitImmutable(__unit, clone: false);
    }
}

public readonly struct OrdersSummaryImmutable : IImmutableMessage {

    private readonly OrdersSummary _impl;

    public static pbr::MessageDescriptor Descriptor { get { return OrdersSummary.Descriptor; } }
    pbr::MessageDescriptor IImmutableMessage.Descriptor { get { return OrdersSummary.Descriptor; } }

    // IImmutableMessage
    public int CalculateSize() => _impl.CalculateSize();

    public void WriteTo(pb::CodedOutputStream output) => _impl.WriteTo(output);

    public OrdersSummaryImmutable(OrdersSummary src)
    {
        if (src == null) { throw new global::System.NullReferenceException("OrdersSummary"); }
        _impl = src.Clone();
    }

    private OrdersSummaryImmutable(OrdersSummary src, bool clone)
    {
        if (src == null) { throw new global::System.NullReferenceException("OrdersSummary"); }
        _impl = clone ? src.Clone() : src;
    }

    public OrdersSummary CloneToMutable() => _impl.Clone();

    public static implicit
        operator global::System.Nullable<OrdersSummaryImmutable>
                    (OrdersSummary other)
    {
        if (other == null)
            return default(global::System.Nullable<OrdersSummaryImmutable>);
        return new global::System.Nullable<OrdersSummaryImmutable>
                        (new OrdersSummaryImmutable(other, clone: false));
    }

    public override bool Equals(object other) => other is OrdersSummaryImmutable && Equals((OrdersSummaryImmutable)other);

    public bool Equals(OrdersSummaryImmutable other) => _impl.Equals(other._impl);

    public bool Equals(global::System.Nullable<OrdersSummaryImmutable>
                                other)
    {
        if (!other.HasValue)
            return false;
        return _impl.Equals(other.Value._impl);
    }
    public override int GetHashCode() => _impl.GetHashCode();

    public override string ToString() => _impl.ToString();

    public static bool operator ==(OrdersSummaryImmutable left, OrdersSummaryImmutable right) => global::System.Object.Equals(left, right);
    public static bool operator !=(OrdersSummaryImmutable left, OrdersSummaryImmutable right) => !(left == right);
    /// <summary>
    /// This is a deferred projection, rebuilt on each enumeration. Each element goes through the
    /// non-cloning implicit conversion, so the yielded wrappers share the unit messages held inside
    /// this summary.
    /// </summary>
    public scg::IEnumerable<OrdersSummaryUnitImmutable> Units => _impl.Units.Select(t => ((OrdersSummaryUnitImmutable?)t).Value);

    /// <summary>
    /// A null `units` copies the current list. An empty sequence yields a summary with no units,
    /// which is not the same as passing null.
    /// </summary>
    public OrdersSummaryImmutable with(scg::IEnumerable<OrdersSummaryUnit> units = default(scg::IEnumerable<OrdersSummaryUnit>))
    {
        var __unit = new OrdersSummary();
        // The unit messages are added as they are, not cloned, so the old and new summaries refer
        // to the same unit instances.
        __unit.Units.AddRange(units ?? _impl.Units);
        return new OrdersSummaryImmutable(__unit, clone: false);
    }
}

public readonly struct OrderSummaryRequestImmutable : IImmutableMessage {

    private readonly OrderSummaryRequest _impl;

    public static pbr::MessageDescriptor Descriptor { get { return OrderSummaryRequest.Descriptor; } }
    pbr::MessageDescriptor IImmutableMessage.Descriptor { get { return OrderSummaryRequest.Descriptor; } }

    // IImmutableMessage
    public int CalculateSize() => _impl.CalculateSize();

    public void WriteTo(pb::CodedOutputStream output) => _impl.WriteTo(output);

    public OrderSummaryRequestImmutable(OrderSummaryRequest src)
    {
        if (src == null) { throw new global::System.NullReferenceException("OrderSummaryRequest"); }
        _impl = src.Clone();
    }

    private OrderSummaryRequestImmutable(OrderSummaryRequest src, bool clone)
    {
        if (src == null) { throw new global::System.NullReferenceException("OrderSummaryRequest"); }
        _impl = clone ? src.Clone() : src;
    }

    public OrderSummaryRequest CloneToMutable() => _impl.Clone();

    public static implicit
        operator global::System.Nullable<OrderSummaryRequestImmutable>
                    (OrderSummaryRequest other)
    {
        if (other == null)
            return default(global::System.Nullable<OrderSummaryRequestImmutable>);
        return new global::System.Nullable<OrderSummaryRequestImmutable>
                        (new OrderSummaryRequestImmutable(other, clone: false));
    }

    public override bool Equals(object other) => other is OrderSummaryRequestImmutable && Equals((OrderSummaryRequestImmutable)other);

    public bool Equals(OrderSummaryRequestImmutable other) => _impl.Equals(other._impl);

    public bool Equals(global::System.Nullable<OrderSummaryRequestImmutable>
                                other)
    {
        if (!other.HasValue)
            return false;
        return _impl.Equals(other.Value._impl);
    }
    public override int GetHashCode() => _impl.GetHashCode();

    public override string ToString() => _impl.ToString();

    public static bool operator ==(OrderSummaryRequestImmutable left, OrderSummaryRequestImmutable right) => global::System.Object.Equals(left, right);
    public static bool operator !=(OrderSummaryRequestImmutable left, OrderSummaryRequestImmutable right) => !(left == right);

    /// <summary>
    /// Takes no arguments and always returns a wrapper around a newly created request, built
    /// without reading any of the current message.
    /// </summary>
    public OrderSummaryRequestImmutable with() => new OrderSummaryRequestImmutable(new OrderSummaryRequest(), clone: false);
}

#endregion

public readonly struct OrderCancelRequestImmutable : IImmutableMessage {

    private readonly OrderCancelRequest _impl;

    public static pbr::MessageDescriptor Descriptor { get { return OrderCancelRequest.Descriptor; } }
    pbr::MessageDescriptor IImmutableMessage.Descriptor { get { return OrderCancelRequest.Descriptor; } }

    // IImmutableMessage
    public int CalculateSize() => _impl.CalculateSize();

    public void WriteTo(pb::CodedOutputStream output) => _impl.WriteTo(output);

    public OrderCancelRequestImmutable(OrderCancelRequest src)
    {
        if (src == null) { throw new global::System.NullReferenceException("OrderCancelRequest"); }
        _impl = src.Clone();
    }

    private OrderCancelRequestImmutable(OrderCancelRequest src, bool clone)
    {
        if (src == null) { throw new global::System.NullReferenceException("OrderCancelRequest"); }
        _impl = clone ? src.Clone() : src;
    }

    public OrderCancelRequest CloneToMutable() => _impl.Clone();

    public static implicit
        operator global::System.Nullable<OrderCancelRequestImmutable>
                    (OrderCancelRequest other)
    {
        if (other == null)
            return default(global::System.Nullable<OrderCancelRequestImmutable>);
        return new global::System.Nullable<OrderCancelRequestImmutable>
                        (new OrderCancelRequestImmutable(other, clone: false));
    }

    public override bool Equals(object other) => other is OrderCancelRequestImmutable && Equals((OrderCancelRequestImmutable)other);

    public bool Equals(OrderCancelRequestImmutable other) => _impl.Equals(other._impl);

    public bool Equals(global::System.Nullable<OrderCancelRequestImmutable>
                                other)
    {
        if (!other.HasValue)
            return false;
        return _impl.Equals(other.Value._impl);
    }
    public override int GetHashCode() => _impl.GetHashCode();

    public override string ToString() => _impl.ToString();

    public static bool operator ==(OrderCancelRequestImmutable left, OrderCancelRequestImmutable right) => global::System.Object.Equals(left, right);
    public static bool operator !=(OrderCancelRequestImmutable left, OrderCancelRequestImmutable right) => !(left == right);
    /// <summary>
    /// `Select(t =&gt; t)` hands out a plain sequence instead of the underlying repeated field, so
    /// callers cannot cast the result back and mutate the wrapped message.
    /// </summary>
    public scg::IEnumerable<string> Accounts => _impl.Accounts.Select(t => t);
    public scg::IEnumerable<string> Users => _impl.Users.Select(t => t);

    /// <summary>
    /// Each list is replaced or kept on its own. Example: `with(users: new[] { "u1" })` keeps the
    /// current accounts and sets users to just "u1". An empty sequence clears that list.
    /// </summary>
    public OrderCancelRequestImmutable with(scg::IEnumerable<string> accounts = default(scg::IEnumerable<string>), scg::IEnumerable<string> users =
        default(scg::IEnumerable<string>))
    {
        var __unit = new OrderCancelRequest();
        // Strings are immutable, so copying the references here leaves the new request independent
        // of the old one.
        __unit.Accounts.AddRange(accounts ?? _impl.Accounts);
        __unit.Users.AddRange(users ?? _impl.Users);
        return new OrderCancelRequestImmutable(__unit, clone: false);
    }
}
}
#endregion
