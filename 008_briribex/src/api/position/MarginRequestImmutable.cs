/*
 * Read-only struct wrappers around six protobuf message types from the position API, each holding
 * one message instance and exposing its fields as getters only. Each wrapper forwards
 * serialization, size, equality, hashing and text output to the wrapped message, so two wrappers
 * compare equal exactly when their messages do. The public constructor and CloneToMutable copy the
 * message, which keeps the wrapper's state apart from the caller's objects. The implicit
 * conversion and the with methods store the given or newly built message without copying it. with
 * builds a fresh message from the current field values, replacing only the arguments that are
 * non-null, and returns a new wrapper while the original stays unchanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Google.Protobuf;
// ReSharper disable SuggestVarOrType_BuiltInTypes
// ReSharper disable SuggestVarOrType_DeconstructionDeclarations
// ReSharper disable SuggestVarOrType_Elsewhere
// ReSharper disable SuggestVarOrType_SimpleTypes

namespace briribex.api.position
{
    /// <summary>
    /// Wraps a MarginRequest, whose only exposed field is Account; the five structs below repeat
    /// the same pattern for their own message types.
    /// </summary>
    public readonly struct MarginRequestImmutable : IImmutableMessage
    {
        /// <summary>
        /// The wrapped message, never reassigned after construction; for a default-constructed
        /// struct it stays null, so only instances made through a constructor or the conversion
        /// carry a message.
        /// </summary>
        readonly MarginRequest _impl;

        /// <summary>
        /// Returns the mutable type's descriptor, so reflection over either the wrapper or the
        /// message sees the same schema.
        /// </summary>
        public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor {
            get { return MarginRequest.Descriptor; }
        }
        /// <summary>
        /// Explicit interface implementation returning the same descriptor as the static property,
        /// so code typed against IImmutableMessage can reach it without knowing the concrete
        /// struct.
        /// </summary>
        global::Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor {
            get { return MarginRequest.Descriptor; }
        }
        /// <summary>
        /// Delegates to the wrapped message, so the size matches exactly what WriteTo emits.
        /// </summary>
        public int CalculateSize() => _impl.CalculateSize();

        public void WriteTo(global::Google.Protobuf.CodedOutputStream output) => _impl.WriteTo(output);

        /// <summary>
        /// Clones src, so later changes the caller makes to src do not show through this wrapper; a
        /// null src throws at once instead of producing a wrapper with no message.
        /// </summary>
        public MarginRequestImmutable(MarginRequest src)
        {
            if (src == null) { throw new NullReferenceException(nameof(MarginRequest)); }
            _impl = src.Clone();
        }

        /// <summary>
        /// Used by the conversion and by with; passing clone false stores src itself, so the
        /// wrapper and src share one instance, while with passes a message it has just built and
        /// holds no other reference to.
        /// </summary>
        MarginRequestImmutable(MarginRequest src, bool clone)
        {
            if (src == null) { throw new NullReferenceException(nameof(MarginRequest)); }
            _impl = clone
                ? src.Clone()
                : src;
        }

        /// <summary>
        /// Returns a copy so the caller can edit it without affecting this wrapper or any other
        /// wrapper that shares the same message.
        /// </summary>
        public MarginRequest CloneToMutable() {
            return _impl.Clone();
        }

        /// <summary>
        /// Converts without cloning; a null message becomes an empty nullable instead of throwing,
        /// which is why the target type is nullable. The result shares the instance, so edits made
        /// later to other are visible through it.
        /// </summary>
        public static implicit operator MarginRequestImmutable?(MarginRequest other)
        {
            if (other == null) { return null; }
            return new MarginRequestImmutable(other, clone: false);
        }

        /// <summary>
        /// Matches only boxed wrappers of this type (a boxed nullable that has a value unboxes to
        /// the struct and matches too); anything else, including the mutable MarginRequest, gives
        /// false.
        /// </summary>
        public override bool Equals(object other)
        {
            return other is MarginRequestImmutable && Equals((MarginRequestImmutable)other);
        }

        /// <summary>
        /// Compares the wrapped messages by value through the message's own Equals, not by
        /// reference.
        /// </summary>
        public bool Equals(MarginRequestImmutable other)
        {
            return _impl.Equals(other._impl);
        }

        /// <summary>
        /// An empty nullable gives false; otherwise the result is the same as for the plain struct.
        /// </summary>
        public bool Equals(MarginRequestImmutable? other)
        {
            if (!other.HasValue) { return false; }
            return _impl.Equals(other.Value._impl);
        }

        /// <summary>
        /// Uses the message hash, consistent with Equals, so wrappers of equal messages hash alike.
        /// </summary>
        public override int GetHashCode() { return _impl.GetHashCode(); }

        public override string ToString() {
            return _impl.ToString();
        }

        /// <summary>
        /// Boxes both operands and goes through object.Equals, which reaches Equals(object) and so
        /// the message comparison.
        /// </summary>
        public static bool operator ==(MarginRequestImmutable left, MarginRequestImmutable right)
        {
            return object.Equals(left, right);
        }

        /// <summary>
        /// Defined as the negation of == so the two operators never disagree.
        /// </summary>
        public static bool operator !=(MarginRequestImmutable left, MarginRequestImmutable right)
        {
            return !(left == right);
        }

        public string Account
        {
            get { return _impl.Account; }
        }

        /// <summary>
        /// For a wrapper with Account "A", with() returns a new wrapper with Account "A" and
        /// with("B") one with Account "B". Because null means keep, Account cannot be set to null
        /// here, but an empty string does replace it. Only Account is copied into the new message.
        /// </summary>
        public MarginRequestImmutable with(
            string account = null)
        {
            var src = new MarginRequest
            {
                Account = account ?? _impl.Account
            };
            // Skips cloning because src was created just above and no other code holds it.
            return new MarginRequestImmutable(src, clone: false);
        }
    }
    /// <summary>
    /// Wrapper for CashFactorUpdate, adding the LeverageFactor number to Account.
    /// </summary>
    public readonly struct CashFactorUpdateImmutable : IImmutableMessage
    {
        readonly CashFactorUpdate _impl;

        public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor {
            get { return CashFactorUpdate.Descriptor; }
        }
        global::Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor {
            get { return CashFactorUpdate.Descriptor; }
        }
        public int CalculateSize() => _impl.CalculateSize();

        public void WriteTo(global::Google.Protobuf.CodedOutputStream output) => _impl.WriteTo(output);

        public CashFactorUpdateImmutable(CashFactorUpdate src)
        {
            if (src == null) { throw new NullReferenceException(nameof(CashFactorUpdate)); }
            _impl = src.Clone();
        }

        CashFactorUpdateImmutable(CashFactorUpdate src, bool clone)
        {
            if (src == null) { throw new NullReferenceException(nameof(CashFactorUpdate)); }
            _impl = clone
                ? src.Clone()
                : src;
        }

        public CashFactorUpdate CloneToMutable() {
            return _impl.Clone();
        }

        public static implicit operator CashFactorUpdateImmutable?(CashFactorUpdate other)
        {
            if (other == null) { return null; }
            return new CashFactorUpdateImmutable(other, clone: false);
        }

        public override bool Equals(object other)
        {
            return other is CashFactorUpdateImmutable && Equals((CashFactorUpdateImmutable)other);
        }

        public bool Equals(CashFactorUpdateImmutable other)
        {
            return _impl.Equals(other._impl);
        }

        public bool Equals(CashFactorUpdateImmutable? other)
        {
            if (!other.HasValue) { return false; }
            return _impl.Equals(other.Value._impl);
        }

        public override int GetHashCode() { return _impl.GetHashCode(); }

        public override string ToString() {
            return _impl.ToString();
        }

        public static bool operator ==(CashFactorUpdateImmutable left, CashFactorUpdateImmutable right)
        {
            return object.Equals(left, right);
        }

        public static bool operator !=(CashFactorUpdateImmutable left, CashFactorUpdateImmutable right)
        {
            return !(left == right);
        }

        public string Account
        {
            get { return _impl.Account; }
        }

        public double LeverageFactor
        {
            get { return _impl.LeverageFactor; }
        }

        /// <summary>
        /// Each argument left null keeps the current value: with(leverage_factor: 2.5) on a wrapper
        /// with Account "A" gives Account "A" and LeverageFactor 2.5. Passing 0 sets the factor to
        /// 0, since only null counts as absent.
        /// </summary>
        public CashFactorUpdateImmutable with(
            string account = null,
            double? leverage_factor = null)
        {
            var src = new CashFactorUpdate
            {
                Account = account ?? _impl.Account,
                LeverageFactor = leverage_factor ?? _impl.LeverageFactor
            };
            return new CashFactorUpdateImmutable(src, clone: false);
        }
    }
    /// <summary>
    /// Wrapper for CashBalanceUpdate, which pairs an account name with a CashBalance number.
    /// </summary>
    public readonly struct CashBalanceUpdateImmutable : IImmutableMessage
    {
        readonly CashBalanceUpdate _impl;

        public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor {
            get { return CashBalanceUpdate.Descriptor; }
        }
        global::Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor {
            get { return CashBalanceUpdate.Descriptor; }
        }
        public int CalculateSize() => _impl.CalculateSize();

        public void WriteTo(global::Google.Protobuf.CodedOutputStream output) => _impl.WriteTo(output);

        public CashBalanceUpdateImmutable(CashBalanceUpdate src)
        {
            if (src == null) { throw new NullReferenceException(nameof(CashBalanceUpdate)); }
            _impl = src.Clone();
        }

        CashBalanceUpdateImmutable(CashBalanceUpdate src, bool clone)
        {
            if (src == null) { throw new NullReferenceException(nameof(CashBalanceUpdate)); }
            _impl = clone
                ? src.Clone()
                : src;
        }

        public CashBalanceUpdate CloneToMutable() {
            return _impl.Clone();
        }

        public static implicit operator CashBalanceUpdateImmutable?(CashBalanceUpdate other)
        {
            if (other == null) { return null; }
            return new CashBalanceUpdateImmutable(other, clone: false);
        }

        public override bool Equals(object other)
        {
            return other is CashBalanceUpdateImmutable && Equals((CashBalanceUpdateImmutable)other);
        }

        public bool Equals(CashBalanceUpdateImmutable other)
        {
            return _impl.Equals(other._impl);
        }

        public bool Equals(CashBalanceUpdateImmutable? other)
        {
            if (!other.HasValue) { return false; }
            return _impl.Equals(other.Value._impl);
        }

        public override int GetHashCode() { return _impl.GetHashCode(); }

        public override string ToString() {
            return _impl.ToString();
        }

        public static bool operator ==(CashBalanceUpdateImmutable left, CashBalanceUpdateImmutable right)
        {
            return object.Equals(left, right);
        }

        public static bool operator !=(CashBalanceUpdateImmutable left, CashBalanceUpdateImmutable right)
        {
            return !(left == right);
        }

        public string Account
        {
            get { return _impl.Account; }
        }

        public double CashBalance
        {
            get { return _impl.CashBalance; }
        }

        /// <summary>
        /// Same rule as the other with methods: null keeps the field, and any other value,
        /// including 0 or an empty string, replaces it.
        /// </summary>
        public CashBalanceUpdateImmutable with(
            string account = null,
            double? cash_balance = null)
        {
            var src = new CashBalanceUpdate
            {
                Account = account ?? _impl.Account,
                CashBalance = cash_balance ?? _impl.CashBalance
            };
            return new CashBalanceUpdateImmutable(src, clone: false);
        }
    }
    /// <summary>
    /// Wrapper for CashBalanceItem, which identifies the account by the integer AccountId instead
    /// of a name; CashBalanceBatchImmutable exposes its items as these wrappers.
    /// </summary>
    public readonly struct CashBalanceItemImmutable : IImmutableMessage
    {
        readonly CashBalanceItem _impl;

        public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor {
            get { return CashBalanceItem.Descriptor; }
        }
        global::Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor {
            get { return CashBalanceItem.Descriptor; }
        }
        public int CalculateSize() => _impl.CalculateSize();

        public void WriteTo(global::Google.Protobuf.CodedOutputStream output) => _impl.WriteTo(output);

        public CashBalanceItemImmutable(CashBalanceItem src)
        {
            if (src == null) { throw new NullReferenceException(nameof(CashBalanceItem)); }
            _impl = src.Clone();
        }

        CashBalanceItemImmutable(CashBalanceItem src, bool clone)
        {
            if (src == null) { throw new NullReferenceException(nameof(CashBalanceItem)); }
            _impl = clone
                ? src.Clone()
                : src;
        }

        public CashBalanceItem CloneToMutable() {
            return _impl.Clone();
        }

        public static implicit operator CashBalanceItemImmutable?(CashBalanceItem other)
        {
            if (other == null) { return null; }
            return new CashBalanceItemImmutable(other, clone: false);
        }

        public override bool Equals(object other)
        {
            return other is CashBalanceItemImmutable && Equals((CashBalanceItemImmutable)other);
        }

        public bool Equals(CashBalanceItemImmutable other)
        {
            return _impl.Equals(other._impl);
        }

        public bool Equals(CashBalanceItemImmutable? other)
        {
            if (!other.HasValue) { return false; }
            return _impl.Equals(other.Value._impl);
        }

        public override int GetHashCode() { return _impl.GetHashCode(); }

        public override string ToString() {
            return _impl.ToString();
        }

        public static bool operator ==(CashBalanceItemImmutable left, CashBalanceItemImmutable right)
        {
            return object.Equals(left, right);
        }

        public static bool operator !=(CashBalanceItemImmutable left, CashBalanceItemImmutable right)
        {
            return !(left == right);
        }

        public int AccountId
        {
            get { return _impl.AccountId; }
        }

        public double CashBalance
        {
            get { return _impl.CashBalance; }
        }

        /// <summary>
        /// account_id is a nullable int so that 0 can be passed as a real value: with(account_id:
        /// 0) sets AccountId to 0, while with() keeps the current one.
        /// </summary>
        public CashBalanceItemImmutable with(
            int? account_id = null,
            double? cash_balance = null)
        {
            var src = new CashBalanceItem
            {
                AccountId = account_id ?? _impl.AccountId,
                CashBalance = cash_balance ?? _impl.CashBalance
            };
            return new CashBalanceItemImmutable(src, clone: false);
        }
    }
    /// <summary>
    /// Wrapper for CashBalanceBatch, whose only field is a repeated list of CashBalanceItem
    /// messages.
    /// </summary>
    public readonly struct CashBalanceBatchImmutable : IImmutableMessage
    {
        readonly CashBalanceBatch _impl;

        public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor {
            get { return CashBalanceBatch.Descriptor; }
        }
        global::Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor {
            get { return CashBalanceBatch.Descriptor; }
        }
        public int CalculateSize() => _impl.CalculateSize();

        public void WriteTo(global::Google.Protobuf.CodedOutputStream output) => _impl.WriteTo(output);

        public CashBalanceBatchImmutable(CashBalanceBatch src)
        {
            if (src == null) { throw new NullReferenceException(nameof(CashBalanceBatch)); }
            _impl = src.Clone();
        }

        CashBalanceBatchImmutable(CashBalanceBatch src, bool clone)
        {
            if (src == null) { throw new NullReferenceException(nameof(CashBalanceBatch)); }
            _impl = clone
                ? src.Clone()
                : src;
        }

        public CashBalanceBatch CloneToMutable() {
            return _impl.Clone();
        }

        public static implicit operator CashBalanceBatchImmutable?(CashBalanceBatch other)
        {
            if (other == null) { return null; }
            return new CashBalanceBatchImmutable(other, clone: false);
        }

        public override bool Equals(object other)
        {
            return other is CashBalanceBatchImmutable && Equals((CashBalanceBatchImmutable)other);
        }

        public bool Equals(CashBalanceBatchImmutable other)
        {
            return _impl.Equals(other._impl);
        }

        public bool Equals(CashBalanceBatchImmutable? other)
        {
            if (!other.HasValue) { return false; }
            return _impl.Equals(other.Value._impl);
        }

        public override int GetHashCode() { return _impl.GetHashCode(); }

        public override string ToString() {
            return _impl.ToString();
        }

        public static bool operator ==(CashBalanceBatchImmutable left, CashBalanceBatchImmutable right)
        {
            return object.Equals(left, right);
        }

        public static bool operator !=(CashBalanceBatchImmutable left, CashBalanceBatchImmutable right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Lazily wraps each stored item; the cast to the nullable type selects the implicit
        /// conversion and Value unwraps it. The item wrappers share the batch's item objects
        /// instead of copying them, and the projection runs again on each enumeration.
        /// </summary>
        public IEnumerable<CashBalanceItemImmutable> CashBalance
        {
            get { return _impl.CashBalance.Select(t => ((CashBalanceItemImmutable?)t).Value); }
        }

        /// <summary>
        /// A null argument copies the current items, but any other sequence replaces them, even an
        /// empty one, so with(new CashBalanceItem[0]) yields an empty batch. AddRange adds the item
        /// objects themselves, so the new batch and its source share those items.
        /// </summary>
        public CashBalanceBatchImmutable with(
            IEnumerable<CashBalanceItem> cash_balance = null)
        {
            var src = new CashBalanceBatch();
            src.CashBalance.AddRange(cash_balance ?? _impl.CashBalance);
            return new CashBalanceBatchImmutable(src, clone: false);
        }
    }
    /// <summary>
    /// Wrapper for EnforceUpdate, pairing Account with the ShouldEnforceMargin flag.
    /// </summary>
    public readonly struct EnforceUpdateImmutable : IImmutableMessage
    {
        readonly EnforceUpdate _impl;

        public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor {
            get { return EnforceUpdate.Descriptor; }
        }
        global::Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor {
            get { return EnforceUpdate.Descriptor; }
        }
        public int CalculateSize() => _impl.CalculateSize();

        public void WriteTo(global::Google.Protobuf.CodedOutputStream output) => _impl.WriteTo(output);

        public EnforceUpdateImmutable(EnforceUpdate src)
        {
            if (src == null) { throw new NullReferenceException(nameof(EnforceUpdate)); }
            _impl = src.Clone();
        }

        EnforceUpdateImmutable(EnforceUpdate src, bool clone)
        {
            if (src == null) { throw new NullReferenceException(nameof(EnforceUpdate)); }
            _impl = clone
                ? src.Clone()
                : src;
        }

        public EnforceUpdate CloneToMutable() {
            return _impl.Clone();
        }

        public static implicit operator EnforceUpdateImmutable?(EnforceUpdate other)
        {
            if (other == null) { return null; }
            return new EnforceUpdateImmutable(other, clone: false);
        }

        public override bool Equals(object other)
        {
            return other is EnforceUpdateImmutable && Equals((EnforceUpdateImmutable)other);
        }

        public bool Equals(EnforceUpdateImmutable other)
        {
            return _impl.Equals(other._impl);
        }

        public bool Equals(EnforceUpdateImmutable? other)
        {
            if (!other.HasValue) { return false; }
            return _impl.Equals(other.Value._impl);
        }

        public override int GetHashCode() { return _impl.GetHashCode(); }

        public override string ToString() {
            return _impl.ToString();
        }

        public static bool operator ==(EnforceUpdateImmutable left, EnforceUpdateImmutable right)
        {
            return object.Equals(left, right);
        }

        public static bool operator !=(EnforceUpdateImmutable left, EnforceUpdateImmutable right)
        {
            return !(left == right);
        }

        public string Account
        {
            get { return _impl.Account; }
        }

        public bool ShouldEnforceMargin
        {
            get { return _impl.ShouldEnforceMargin; }
        }

        /// <summary>
        /// should_enforce_margin is a nullable bool so that false can be passed explicitly:
        /// with(should_enforce_margin: false) turns the flag off, while with() leaves it as it is.
        /// </summary>
        public EnforceUpdateImmutable with(
            string account = null,
            bool? should_enforce_margin = null)
        {
            var src = new EnforceUpdate
            {
                Account = account ?? _impl.Account,
                ShouldEnforceMargin = should_enforce_margin ?? _impl.ShouldEnforceMargin
            };
            return new EnforceUpdateImmutable(src, clone: false);
        }
    }
}
