/*
 * Three read-only value wrappers around the Route, Routes and ExeSlot protobuf messages, each
 * holding one message and exposing its fields only as getters. Size calculation, serialization,
 * hashing, equality and text all forward to that inner message. A wrapper gets its message either
 * from the public constructor, which clones the source, or from the implicit conversion and the
 * with methods, which keep the instance as given. Changes go through with, which builds a fresh
 * message from the arguments and the current values and wraps it, leaving the original wrapper as
 * it was.
 */
#pragma warning disable 1591, 0612, 1701, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using ms = global::System.ComponentModel;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
using System;
using pa = System.Collections.Immutable;
using System.Linq;
#region Messages
namespace briribex.api.orderman {

    public readonly struct RouteImmutable : IImmutableMessage {
        /// <summary>
        /// Every member reads through this message. A default(RouteImmutable) leaves it null, so
        /// members need a wrapper made by a constructor or the conversion.
        /// </summary>
        private readonly Route _impl;
        public static pbr::MessageDescriptor Descriptor {
            get { return Route.Descriptor; }
        }

        /// <summary>
        /// Returns the same descriptor as the static property, so code that sees only
        /// IImmutableMessage still gets this message's schema.
        /// </summary>
        pbr::MessageDescriptor IImmutableMessage.Descriptor => Route.Descriptor;

        public int CalculateSize() {
            return _impl.CalculateSize();
        }

        public void WriteTo(pb::CodedOutputStream output) {
            _impl.WriteTo(output);
        }

        /// <summary>
        /// Cloning keeps later changes the caller makes to src out of this wrapper; a null src
        /// throws NullReferenceException.
        /// </summary>
        public RouteImmutable(Route src) {
            if (src == null) throw new NullReferenceException(nameof(Route));
            _impl = src.Clone();
        }

        /// <summary>
        /// Passing false skips the clone, for callers such as with that have just built the message
        /// and hold no other reference to it.
        /// </summary>
        private RouteImmutable(Route src, bool clone) {
            if (src == null) throw new NullReferenceException(nameof(Route));
            _impl = clone ? src.Clone() : src;
        }

        public Route CloneToMutable() {
            return _impl.Clone();
        }

        /// <summary>
        /// Null maps to a null wrapper; otherwise the given message itself is wrapped with no
        /// clone, so caller and wrapper share one instance.
        /// </summary>
        public static implicit operator RouteImmutable?(Route other) {
            return other == null ? (RouteImmutable?)null : new RouteImmutable(other, false);
        }

        /// <summary>
        /// Null and boxed values of any other type compare as not equal; a matching wrapper falls
        /// through to the message comparison.
        /// </summary>
        public override bool Equals(object other) {
            return other is RouteImmutable && this.Equals((RouteImmutable)other);
        }

        public bool Equals(RouteImmutable other) {
            return this._impl.Equals(other._impl);
        }

        /// <summary>
        /// A null nullable argument yields false instead of throwing.
        /// </summary>
        public bool Equals(RouteImmutable? other) {
            return other == null ? false : this._impl.Equals(other.Value._impl);
        }

        public override int GetHashCode() {
            return _impl.GetHashCode();
        }
        public override string ToString() {
            return _impl.ToString();
        }

        /// <summary>
        /// object.Equals boxes both sides and ends in the Equals(object) override, so equality is
        /// by message content.
        /// </summary>
        public static bool operator ==(RouteImmutable left, RouteImmutable right) {
            return object.Equals(left, right);
        }

        public static bool operator !=(RouteImmutable left, RouteImmutable right) {
            return !(left == right);
        }

        public string Name => _impl.Name;

        /// <summary>
        /// A null name keeps the current one, so no name can be cleared to null here; e.g. on a
        /// route named "A", with() stays "A" and with("B") gives a new wrapper named "B" while the
        /// original still reads "A".
        /// </summary>
        public RouteImmutable with(string name = null) {
            return new RouteImmutable(new Route {
                Name = name ?? _impl.Name,
            }, false);
        }
    }
    public readonly struct RoutesImmutable : IImmutableMessage {
        private readonly Routes _impl;
        public static pbr::MessageDescriptor Descriptor {
            get { return Routes.Descriptor; }
        }

        pbr::MessageDescriptor IImmutableMessage.Descriptor => Routes.Descriptor;

        public int CalculateSize() {
            return _impl.CalculateSize();
        }

        public void WriteTo(pb::CodedOutputStream output) {
            _impl.WriteTo(output);
        }

        public RoutesImmutable(Routes src) {
            if (src == null) throw new NullReferenceException(nameof(Routes));
            _impl = src.Clone();
        }

        private RoutesImmutable(Routes src, bool clone) {
            if (src == null) throw new NullReferenceException(nameof(Routes));
            _impl = clone ? src.Clone() : src;
        }

        public Routes CloneToMutable() {
            return _impl.Clone();
        }

        public static implicit operator RoutesImmutable?(Routes other) {
            return other == null ? (RoutesImmutable?)null : new RoutesImmutable(other, false);
        }

        public override bool Equals(object other) {
            return other is RoutesImmutable && this.Equals((RoutesImmutable)other);
        }

        public bool Equals(RoutesImmutable other) {
            return this._impl.Equals(other._impl);
        }

        public bool Equals(RoutesImmutable? other) {
            return other == null ? false : this._impl.Equals(other.Value._impl);
        }

        public override int GetHashCode() {
            return _impl.GetHashCode();
        }
        public override string ToString() {
            return _impl.ToString();
        }

        public static bool operator ==(RoutesImmutable left, RoutesImmutable right) {
            return object.Equals(left, right);
        }

        public static bool operator !=(RoutesImmutable left, RoutesImmutable right) {
            return !(left == right);
        }

        /// <summary>
        /// Each enumeration wraps the current elements through the implicit conversion, without
        /// clones.
        /// </summary>
        public scg::IEnumerable<RouteImmutable> Route => _impl.Route.Select(t => (RouteImmutable)t);

        /// <summary>
        /// A null route keeps the current list, while an empty sequence gives a wrapper with no
        /// routes.
        /// </summary>
        public RoutesImmutable with(scg::IEnumerable<Route> route = null) {
            var clone = new Routes();
            clone.Route.AddRange(route ?? _impl.Route);
            // The container was filled just above and no other code holds it, so it is wrapped
            // without a clone.
            return new RoutesImmutable(clone, false);
        }
    }
    public readonly struct ExeSlotImmutable : IImmutableMessage {
        private readonly ExeSlot _impl;
        public static pbr::MessageDescriptor Descriptor {
            get { return ExeSlot.Descriptor; }
        }

        pbr::MessageDescriptor IImmutableMessage.Descriptor => ExeSlot.Descriptor;

        public int CalculateSize() {
            return _impl.CalculateSize();
        }

        public void WriteTo(pb::CodedOutputStream output) {
            _impl.WriteTo(output);
        }

        public ExeSlotImmutable(ExeSlot src) {
            if (src == null) throw new NullReferenceException(nameof(ExeSlot));
            _impl = src.Clone();
        }

        private ExeSlotImmutable(ExeSlot src, bool clone) {
            if (src == null) throw new NullReferenceException(nameof(ExeSlot));
            _impl = clone ? src.Clone() : src;
        }

        public ExeSlot CloneToMutable() {
            return _impl.Clone();
        }

        public static implicit operator ExeSlotImmutable?(ExeSlot other) {
            return other == null ? (ExeSlotImmutable?)null : new ExeSlotImmutable(other, false);
        }

        public override bool Equals(object other) {
            return other is ExeSlotImmutable && this.Equals((ExeSlotImmutable)other);
        }

        public bool Equals(ExeSlotImmutable other) {
            return this._impl.Equals(other._impl);
        }

        public bool Equals(ExeSlotImmutable? other) {
            return other == null ? false : this._impl.Equals(other.Value._impl);
        }

        public override int GetHashCode() {
            return _impl.GetHashCode();
        }
        public override string ToString() {
            return _impl.ToString();
        }

        public static bool operator ==(ExeSlotImmutable left, ExeSlotImmutable right) {
            return object.Equals(left, right);
        }

        public static bool operator !=(ExeSlotImmutable left, ExeSlotImmutable right) {
            return !(left == right);
        }

        public uint Id => _impl.Id;

        public uint ActiveOrdersCount => _impl.ActiveOrdersCount;

        public uint SubscribedSecuritiesCount => _impl.SubscribedSecuritiesCount;

        /// <summary>
        /// Each null argument keeps the current value, while any given value, including 0, replaces
        /// it; e.g. a slot with Id 3, ActiveOrdersCount 5 and SubscribedSecuritiesCount 2, called
        /// with active_orders_count: 0, yields 3, 0 and 2.
        /// </summary>
        public ExeSlotImmutable with(uint? id = null, uint? active_orders_count = null, uint? subscribed_securities_count = null) {
            return new ExeSlotImmutable(new ExeSlot {
                Id = id ?? _impl.Id,
                ActiveOrdersCount = active_orders_count ?? _impl.ActiveOrdersCount,
                SubscribedSecuritiesCount = subscribed_securities_count ?? _impl.SubscribedSecuritiesCount,
            }, false);
        }
    }
}
#endregion


#pragma warning restore 1591, 0612, 1701, 3021
#endregion Designer generated code
