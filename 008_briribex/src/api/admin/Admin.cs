/*
 * Gives read-only value-type views over mutable protobuf admin messages: margin, clip and loss
 * limits, authorized routes, and per-exchange account data. Each struct keeps one message instance
 * in a readonly field. It forwards sizing, serialization, equality and hashing to that message,
 * and exposes its fields through getter-only properties, turning nested messages into their own
 * read-only views. A message enters through the public constructor, which copies it, or through
 * the implicit conversion, which wraps it as is. It leaves through CloneToMutable or WriteTo.
 * Changes go through `with`, which builds a new message from the arguments and falls back to the
 * current value for each one left null.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using System;
using System.Linq;
using Google.Protobuf;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

#region Messages
namespace briribex.api.admin
{

    /// <summary>
    /// Wraps a MarginLimit message so callers can read the enforcement flag, cash balance and
    /// leverage percentage but cannot set them. The struct is a single reference, so copying it is
    /// cheap, and every copy points at the same message. The same layout (descriptor,
    /// serialization, constructors, conversion, equality, properties, `with`) is repeated for every
    /// struct below.
    /// </summary>
    public readonly struct MarginLimitImmutable : briribex.api.IImmutableMessage
    {
        /// <summary>
        /// The wrapped message. Every member reads it directly. It is null only for a
        /// `default(MarginLimitImmutable)`, because both constructors reject null input.
        /// </summary>
        private readonly MarginLimit  _impl;

        #region Static Properties

        /// <summary>
        /// Exposed both statically and through the explicit interface member below. Code that holds
        /// the concrete type and code that holds only IImmutableMessage therefore both reach the
        /// same MarginLimit descriptor.
        /// </summary>
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor { get => MarginLimit.Descriptor; }
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor { get => MarginLimit.Descriptor; }

        #endregion Static Properties

        #region Serialization

        /// <summary>
        /// Size and bytes come straight from the wrapped message, so the wrapper serializes exactly
        /// like a MarginLimit and can be read back as one.
        /// </summary>
        public int CalculateSize()
        {
            return _impl.CalculateSize();
        }
        public void WriteTo(Google.Protobuf.CodedOutputStream output)
        {
            _impl.WriteTo(output);
        }

        #endregion Serialization

        #region Constructors

        /// <summary>
        /// Copies `src` only when `clone` is true and otherwise adopts the instance itself. The
        /// implicit conversion and `with` pass false. For `with`, the message was just built and
        /// nothing else holds it. A null `src` throws a NullReferenceException whose message is the
        /// type name "MarginLimit".
        /// </summary>
        private MarginLimitImmutable(MarginLimit  src, bool clone)
        {
            if (src == null) throw new NullReferenceException(nameof(MarginLimit));
            _impl = clone ? src.Clone() : src;
        }
        /// <summary>
        /// Always takes its own deep copy (protobuf Clone copies nested messages and collections).
        /// Later edits to `src` by the caller are therefore not seen through this wrapper.
        /// </summary>
        public MarginLimitImmutable(MarginLimit  src)
        {
            if (src == null) throw new NullReferenceException(nameof(MarginLimit));
            _impl = src.Clone();
        }

        #endregion Constructors

        #region Proto clone

        /// <summary>
        /// Returns a fresh deep copy. The caller can edit it freely without changing this wrapper
        /// or any other wrapper sharing the same message.
        /// </summary>
        public MarginLimit  CloneToMutable() => _impl.Clone();

        #endregion Proto clone

        #region Conversion

        /// <summary>
        /// Maps a null message to a null nullable struct instead of throwing. A non-null message is
        /// wrapped without copying, so the wrapper and the original share one instance.
        /// </summary>
        public static implicit operator MarginLimitImmutable?(MarginLimit other) =>
            (other == null) ? default(MarginLimitImmutable?) : new MarginLimitImmutable(other, false);

        #endregion Conversion

        #region Object methods

        /// <summary>
        /// The type test makes any other type, and a boxed null, compare unequal before the typed
        /// overload is reached.
        /// </summary>
        public override bool Equals(object other) => other is MarginLimitImmutable && Equals((MarginLimitImmutable)other);
        public bool Equals(MarginLimitImmutable other) => _impl.Equals(other._impl);
        /// <summary>
        /// A null nullable is never equal to a value. Otherwise the comparison is protobuf value
        /// equality of the two wrapped messages, field by field, not reference identity.
        /// </summary>
        public bool Equals(MarginLimitImmutable? other) => other != null && _impl.Equals(other.Value._impl);
        public override int GetHashCode() => _impl.GetHashCode();
        /// <summary>
        /// The null check lets a default-constructed struct print as a null string instead of
        /// throwing. A populated one prints the message's own text form.
        /// </summary>
        public override string ToString() => _impl == null ? default(string) : _impl.ToString();

        #endregion Object methods

        #region Operators

        /// <summary>
        /// Object.Equals boxes both operands and routes to Equals(object), then
        /// Equals(MarginLimitImmutable). `==` therefore agrees with Equals and with GetHashCode,
        /// which both go to the wrapped message.
        /// </summary>
        public static bool operator ==(MarginLimitImmutable left, MarginLimitImmutable right) => global::System.Object.Equals(left, right);
        public static bool operator !=(MarginLimitImmutable left, MarginLimitImmutable right) => !(left == right);

        #endregion Operators

        #region Properties

        public bool EnforceMargin { get => _impl.EnforceMargin; }
        public double CashBalance { get => _impl.CashBalance; }
        public double LeverageFactorPercentage { get => _impl.LeverageFactorPercentage; }

        #endregion Properties

        #region Immutable builder methods

        /// <summary>
        /// Builds a new MarginLimit. For each field it takes the argument when one is given and the
        /// current value when the argument is null. Example: with EnforceMargin=true,
        /// CashBalance=1000, LeverageFactorPercentage=50, calling `with(cash_balance: 2500)` gives
        /// true, 2500, 50, and leaves this instance unchanged. Only null means "keep", so passing
        /// false or 0 sets that value.
        /// </summary>
        public MarginLimitImmutable with(bool? enforce_margin = default, double? cash_balance = default, double? leverage_factor_percentage = default)
        {
            var tmp = new  MarginLimit();
            tmp.EnforceMargin = enforce_margin ?? _impl.EnforceMargin;
            tmp.CashBalance = cash_balance ?? _impl.CashBalance;
            tmp.LeverageFactorPercentage = leverage_factor_percentage ?? _impl.LeverageFactorPercentage;
            return new MarginLimitImmutable(tmp, false);
        }

        #endregion Immutable builder methods
    }
    /// <summary>
    /// Read-only view of a ClipLimits message: an enforce flag, one limit that applies across all
    /// products, and a repeated list of per-product limits.
    /// </summary>
    public readonly struct ClipLimitsImmutable : briribex.api.IImmutableMessage
    {
        private readonly ClipLimits  _impl;

        #region Static Properties

        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor { get => ClipLimits.Descriptor; }
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor { get => ClipLimits.Descriptor; }

        #endregion Static Properties

        #region Serialization

        public int CalculateSize()
        {
            return _impl.CalculateSize();
        }
        public void WriteTo(Google.Protobuf.CodedOutputStream output)
        {
            _impl.WriteTo(output);
        }

        #endregion Serialization

        #region Constructors

        private ClipLimitsImmutable(ClipLimits  src, bool clone)
        {
            if (src == null) throw new NullReferenceException(nameof(ClipLimits));
            _impl = clone ? src.Clone() : src;
        }
        public ClipLimitsImmutable(ClipLimits  src)
        {
            if (src == null) throw new NullReferenceException(nameof(ClipLimits));
            _impl = src.Clone();
        }

        #endregion Constructors

        #region Proto clone

        public ClipLimits  CloneToMutable() => _impl.Clone();

        #endregion Proto clone

        #region Conversion

        public static implicit operator ClipLimitsImmutable?(ClipLimits other) =>
            (other == null) ? default(ClipLimitsImmutable?) : new ClipLimitsImmutable(other, false);

        #endregion Conversion

        #region Object methods

        public override bool Equals(object other) => other is ClipLimitsImmutable && Equals((ClipLimitsImmutable)other);
        public bool Equals(ClipLimitsImmutable other) => _impl.Equals(other._impl);
        public bool Equals(ClipLimitsImmutable? other) => other != null && _impl.Equals(other.Value._impl);
        public override int GetHashCode() => _impl.GetHashCode();
        public override string ToString() => _impl == null ? default(string) : _impl.ToString();

        #endregion Object methods

        #region Operators

        public static bool operator ==(ClipLimitsImmutable left, ClipLimitsImmutable right) => global::System.Object.Equals(left, right);
        public static bool operator !=(ClipLimitsImmutable left, ClipLimitsImmutable right) => !(left == right);

        #endregion Operators

        #region Properties

        public bool Enforce { get => _impl.Enforce; }
        public int AllProductsLimit { get => _impl.AllProductsLimit; }
        /// <summary>
        /// Lazy projection: each enumeration walks the live repeated field again and turns every
        /// ClipLimit into a view that shares that element. The cast from the nullable result
        /// assumes no null elements, which protobuf repeated fields do not allow. Callers get an
        /// IEnumerable, not the RepeatedField, so they cannot add or remove entries through this
        /// property.
        /// </summary>
        public scg::IEnumerable<ClipLimitImmutable> ProductLimits { get => _impl.ProductLimits.Select((t) => (ClipLimitImmutable)t); }

        #endregion Properties

        #region Immutable builder methods

        /// <summary>
        /// The list works the same way as the scalars. Null keeps the current entries, and any
        /// other sequence, even an empty one, replaces them. Example: with two current limits,
        /// `with(product_limits: new ClipLimit[0])` yields a message with zero product limits,
        /// while `with(enforce: false)` keeps both.
        /// </summary>
        public ClipLimitsImmutable with(bool? enforce = default, int? all_products_limit = default, scg::IEnumerable<ClipLimit > product_limits = null)
        {
            var tmp = new  ClipLimits();
            tmp.Enforce = enforce ?? _impl.Enforce;
            tmp.AllProductsLimit = all_products_limit ?? _impl.AllProductsLimit;
            // AddRange adds the element instances themselves, not copies. When the list is kept,
            // the new message holds the same ClipLimit objects as the old one.
            tmp.ProductLimits.AddRange(product_limits ?? _impl.ProductLimits);
            return new ClipLimitsImmutable(tmp, false);
        }

        #endregion Immutable builder methods
    }
    /// <summary>
    /// Read-only view of one ClipLimit: an optional product scope sub-message and an integer limit.
    /// </summary>
    public readonly struct ClipLimitImmutable : briribex.api.IImmutableMessage
    {
        private readonly ClipLimit  _impl;

        #region Static Properties

        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor { get => ClipLimit.Descriptor; }
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor { get => ClipLimit.Descriptor; }

        #endregion Static Properties

        #region Serialization

        public int CalculateSize()
        {
            return _impl.CalculateSize();
        }
        public void WriteTo(Google.Protobuf.CodedOutputStream output)
        {
            _impl.WriteTo(output);
        }

        #endregion Serialization

        #region Constructors

        private ClipLimitImmutable(ClipLimit  src, bool clone)
        {
            if (src == null) throw new NullReferenceException(nameof(ClipLimit));
            _impl = clone ? src.Clone() : src;
        }
        public ClipLimitImmutable(ClipLimit  src)
        {
            if (src == null) throw new NullReferenceException(nameof(ClipLimit));
            _impl = src.Clone();
        }

        #endregion Constructors

        #region Proto clone

        public ClipLimit  CloneToMutable() => _impl.Clone();

        #endregion Proto clone

        #region Conversion

        public static implicit operator ClipLimitImmutable?(ClipLimit other) =>
            (other == null) ? default(ClipLimitImmutable?) : new ClipLimitImmutable(other, false);

        #endregion Conversion

        #region Object methods

        public override bool Equals(object other) => other is ClipLimitImmutable && Equals((ClipLimitImmutable)other);
        public bool Equals(ClipLimitImmutable other) => _impl.Equals(other._impl);
        public bool Equals(ClipLimitImmutable? other) => other != null && _impl.Equals(other.Value._impl);
        public override int GetHashCode() => _impl.GetHashCode();
        public override string ToString() => _impl == null ? default(string) : _impl.ToString();

        #endregion Object methods

        #region Operators

        public static bool operator ==(ClipLimitImmutable left, ClipLimitImmutable right) => global::System.Object.Equals(left, right);
        public static bool operator !=(ClipLimitImmutable left, ClipLimitImmutable right) => !(left == right);

        #endregion Operators

        #region Properties

        /// <summary>
        /// Throws a NullReferenceException named "Product" when the sub-message is unset. Callers
        /// that cannot be sure it is present must check HasProduct first. When it is set, the
        /// result is a view over the same ProductScope instance, not a copy.
        /// </summary>
        public ProductScopeImmutable Product { get => _impl.Product == null ? throw new NullReferenceException(nameof(Product)) : (ProductScopeImmutable)_impl.Product; }
        /// <summary>
        /// Presence is tested on the wrapped message reference, because an unset message field
        /// reads back as null.
        /// </summary>
        public bool HasProduct { get => _impl.Product != null; }
        public int Limit { get => _impl.Limit; }

        #endregion Properties

        #region Immutable builder methods

        public ClipLimitImmutable with(ProductScope  product = null, int? limit = default)
        {
            var tmp = new  ClipLimit();
            // A null `product` keeps the current scope, and the same object is assigned rather
            // than copied. `with` therefore cannot clear a scope that is already set, because null
            // never reaches the setter as "remove".
            tmp.Product = product ?? _impl.Product;
            tmp.Limit = limit ?? _impl.Limit;
            return new ClipLimitImmutable(tmp, false);
        }

        #endregion Immutable builder methods
    }
    /// <summary>
    /// Read-only view of a LossLimit: an enforce flag and an unsigned total loss limit.
    /// </summary>
    public readonly struct LossLimitImmutable : briribex.api.IImmutableMessage
    {
        private readonly LossLimit  _impl;

        #region Static Properties

        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor { get => LossLimit.Descriptor; }
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor { get => LossLimit.Descriptor; }

        #endregion Static Properties

        #region Serialization

        public int CalculateSize()
        {
            return _impl.CalculateSize();
        }
        public void WriteTo(Google.Protobuf.CodedOutputStream output)
        {
            _impl.WriteTo(output);
        }

        #endregion Serialization

        #region Constructors

        private LossLimitImmutable(LossLimit  src, bool clone)
        {
            if (src == null) throw new NullReferenceException(nameof(LossLimit));
            _impl = clone ? src.Clone() : src;
        }
        public LossLimitImmutable(LossLimit  src)
        {
            if (src == null) throw new NullReferenceException(nameof(LossLimit));
            _impl = src.Clone();
        }

        #endregion Constructors

        #region Proto clone

        public LossLimit  CloneToMutable() => _impl.Clone();

        #endregion Proto clone

        #region Conversion

        public static implicit operator LossLimitImmutable?(LossLimit other) =>
            (other == null) ? default(LossLimitImmutable?) : new LossLimitImmutable(other, false);

        #endregion Conversion

        #region Object methods

        public override bool Equals(object other) => other is LossLimitImmutable && Equals((LossLimitImmutable)other);
        public bool Equals(LossLimitImmutable other) => _impl.Equals(other._impl);
        public bool Equals(LossLimitImmutable? other) => other != null && _impl.Equals(other.Value._impl);
        public override int GetHashCode() => _impl.GetHashCode();
        public override string ToString() => _impl == null ? default(string) : _impl.ToString();

        #endregion Object methods

        #region Operators

        public static bool operator ==(LossLimitImmutable left, LossLimitImmutable right) => global::System.Object.Equals(left, right);
        public static bool operator !=(LossLimitImmutable left, LossLimitImmutable right) => !(left == right);

        #endregion Operators

        #region Properties

        public bool Enforce { get => _impl.Enforce; }
        /// <summary>
        /// The unsigned type means the limit ranges from 0 upward. A negative value cannot be
        /// expressed here or passed to `with`.
        /// </summary>
        public uint TotalLossLimit { get => _impl.TotalLossLimit; }

        #endregion Properties

        #region Immutable builder methods

        /// <summary>
        /// Same rule as the other builders. Example: `with(total_loss_limit: 0)` sets the limit to
        /// 0 and keeps Enforce, because only a null argument falls back to the current value.
        /// </summary>
        public LossLimitImmutable with(bool? enforce = default, uint? total_loss_limit = default)
        {
            var tmp = new  LossLimit();
            tmp.Enforce = enforce ?? _impl.Enforce;
            tmp.TotalLossLimit = total_loss_limit ?? _impl.TotalLossLimit;
            return new LossLimitImmutable(tmp, false);
        }

        #endregion Immutable builder methods
    }

    /// <summary>
    /// Read-only view of an AuthorizedRoutes message: an "all" flag alongside a repeated list of
    /// route names.
    /// </summary>
    public readonly struct AuthorizedRoutesImmutable : briribex.api.IImmutableMessage
    {
        private readonly AuthorizedRoutes  _impl;

        #region Static Properties

        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor { get => AuthorizedRoutes.Descriptor; }
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor { get => AuthorizedRoutes.Descriptor; }

        #endregion Static Properties

        #region Serialization

        public int CalculateSize()
        {
            return _impl.CalculateSize();
        }
        public void WriteTo(Google.Protobuf.CodedOutputStream output)
        {
            _impl.WriteTo(output);
        }

        #endregion Serialization

        #region Constructors

        private AuthorizedRoutesImmutable(AuthorizedRoutes  src, bool clone)
        {
            if (src == null) throw new NullReferenceException(nameof(AuthorizedRoutes));
            _impl = clone ? src.Clone() : src;
        }
        public AuthorizedRoutesImmutable(AuthorizedRoutes  src)
        {
            if (src == null) throw new NullReferenceException(nameof(AuthorizedRoutes));
            _impl = src.Clone();
        }

        #endregion Constructors

        #region Proto clone

        public AuthorizedRoutes  CloneToMutable() => _impl.Clone();

        #endregion Proto clone

        #region Conversion

        public static implicit operator AuthorizedRoutesImmutable?(AuthorizedRoutes other) =>
            (other == null) ? default(AuthorizedRoutesImmutable?) : new AuthorizedRoutesImmutable(other, false);

        #endregion Conversion

        #region Object methods

        public override bool Equals(object other) => other is AuthorizedRoutesImmutable && Equals((AuthorizedRoutesImmutable)other);
        public bool Equals(AuthorizedRoutesImmutable other) => _impl.Equals(other._impl);
        public bool Equals(AuthorizedRoutesImmutable? other) => other != null && _impl.Equals(other.Value._impl);
        public override int GetHashCode() => _impl.GetHashCode();
        public override string ToString() => _impl == null ? default(string) : _impl.ToString();

        #endregion Object methods

        #region Operators

        public static bool operator ==(AuthorizedRoutesImmutable left, AuthorizedRoutesImmutable right) => global::System.Object.Equals(left, right);
        public static bool operator !=(AuthorizedRoutesImmutable left, AuthorizedRoutesImmutable right) => !(left == right);

        #endregion Operators

        #region Properties

        public bool All { get => _impl.All; }
        /// <summary>
        /// The identity Select hides the underlying RepeatedField behind a plain IEnumerable, so
        /// the name list cannot be changed through the view. It is evaluated lazily against the
        /// live field on each enumeration.
        /// </summary>
        public scg::IEnumerable<string> RouteName { get => _impl.RouteName.Select((t) => t); }

        #endregion Properties

        #region Immutable builder methods

        public AuthorizedRoutesImmutable with(bool? all = default, scg::IEnumerable<string> route_name = null)
        {
            var tmp = new  AuthorizedRoutes();
            tmp.All = all ?? _impl.All;
            // A null `route_name` copies the current names. An empty sequence clears them. Any
            // other sequence replaces them in its own order. Strings are immutable, so sharing
            // them between the old and new message has no side effects.
            tmp.RouteName.AddRange(route_name ?? _impl.RouteName);
            return new AuthorizedRoutesImmutable(tmp, false);
        }

        #endregion Immutable builder methods
    }

    /// <summary>
    /// Read-only view over four optional per-exchange sub-messages. Each one has a throwing getter
    /// paired with a Has check.
    /// </summary>
    public readonly struct ExchangeAccountDataImmutable : briribex.api.IImmutableMessage
    {
        private readonly ExchangeAccountData  _impl;

        #region Static Properties

        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor { get => ExchangeAccountData.Descriptor; }
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor { get => ExchangeAccountData.Descriptor; }

        #endregion Static Properties

        #region Serialization

        public int CalculateSize()
        {
            return _impl.CalculateSize();
        }
        public void WriteTo(Google.Protobuf.CodedOutputStream output)
        {
            _impl.WriteTo(output);
        }

        #endregion Serialization

        #region Constructors

        private ExchangeAccountDataImmutable(ExchangeAccountData  src, bool clone)
        {
            if (src == null) throw new NullReferenceException(nameof(ExchangeAccountData));
            _impl = clone ? src.Clone() : src;
        }
        public ExchangeAccountDataImmutable(ExchangeAccountData  src)
        {
            if (src == null) throw new NullReferenceException(nameof(ExchangeAccountData));
            _impl = src.Clone();
        }

        #endregion Constructors

        #region Proto clone

        public ExchangeAccountData  CloneToMutable() => _impl.Clone();

        #endregion Proto clone

        #region Conversion

        public static implicit operator ExchangeAccountDataImmutable?(ExchangeAccountData other) =>
            (other == null) ? default(ExchangeAccountDataImmutable?) : new ExchangeAccountDataImmutable(other, false);

        #endregion Conversion

        #region Object methods

        public override bool Equals(object other) => other is ExchangeAccountDataImmutable && Equals((ExchangeAccountDataImmutable)other);
        public bool Equals(ExchangeAccountDataImmutable other) => _impl.Equals(other._impl);
        public bool Equals(ExchangeAccountDataImmutable? other) => other != null && _impl.Equals(other.Value._impl);
        public override int GetHashCode() => _impl.GetHashCode();
        public override string ToString() => _impl == null ? default(string) : _impl.ToString();

        #endregion Object methods

        #region Operators

        public static bool operator ==(ExchangeAccountDataImmutable left, ExchangeAccountDataImmutable right) => global::System.Object.Equals(left, right);
        public static bool operator !=(ExchangeAccountDataImmutable left, ExchangeAccountDataImmutable right) => !(left == right);

        #endregion Operators

        #region Properties

        /// <summary>
        /// Each getter throws a NullReferenceException named after the property when its
        /// sub-message is unset, and otherwise returns a view sharing that sub-message. Check the
        /// matching Has property before reading.
        /// </summary>
        public CMEAccountDataImmutable CmeAccountData { get => _impl.CmeAccountData == null ? throw new NullReferenceException(nameof(CmeAccountData)) : (CMEAccountDataImmutable)_impl.CmeAccountData; }
        public bool HasCmeAccountData { get => _impl.CmeAccountData != null; }
        public ICEAccountDataImmutable IceAccountData { get => _impl.IceAccountData == null ? throw new NullReferenceException(nameof(IceAccountData)) : (ICEAccountDataImmutable)_impl.IceAccountData; }
        public bool HasIceAccountData { get => _impl.IceAccountData != null; }
        public SIMAccountDataImmutable SimAccountData { get => _impl.SimAccountData == null ? throw new NullReferenceException(nameof(SimAccountData)) : (SIMAccountDataImmutable)_impl.SimAccountData; }
        public bool HasSimAccountData { get => _impl.SimAccountData != null; }
        public QUAREVIAAccountDataImmutable QuareviaAccountData { get => _impl.QuareviaAccountData == null ? throw new NullReferenceException(nameof(QuareviaAccountData)) : (QUAREVIAAccountDataImmutable)_impl.QuareviaAccountData; }
        public bool HasQuareviaAccountData { get => _impl.QuareviaAccountData != null; }

        #endregion Properties

        #region Immutable builder methods

        /// <summary>
        /// Every sub-message argument falls back to the current one when null, and the fallback
        /// assigns the same object into the new message. `with` can replace an account-data entry
        /// but cannot remove one that is set.
        /// </summary>
        public ExchangeAccountDataImmutable with(CMEAccountData  cme_account_data = null, ICEAccountData  ice_account_data = null, SIMAccountData  sim_account_data = null, QUAREVIAAccountData  quarevia_account_data = null)
        {
            var tmp = new  ExchangeAccountData();
            tmp.CmeAccountData = cme_account_data ?? _impl.CmeAccountData;
            tmp.IceAccountData = ice_account_data ?? _impl.IceAccountData;
            tmp.SimAccountData = sim_account_data ?? _impl.SimAccountData;
            tmp.QuareviaAccountData = quarevia_account_data ?? _impl.QuareviaAccountData;
            return new ExchangeAccountDataImmutable(tmp, false);
        }

        #endregion Immutable builder methods
    }

    /// <summary>
    /// Read-only view of CME account data: CTI code, customer-or-firm origin, clearing account and
    /// a string-to-string tag map.
    /// </summary>
    public readonly struct CMEAccountDataImmutable : briribex.api.IImmutableMessage
    {
        private readonly CMEAccountData  _impl;

        #region Static Properties

        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor { get => CMEAccountData.Descriptor; }
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor { get => CMEAccountData.Descriptor; }

        #endregion Static Properties

        #region Serialization

        public int CalculateSize()
        {
            return _impl.CalculateSize();
        }
        public void WriteTo(Google.Protobuf.CodedOutputStream output)
        {
            _impl.WriteTo(output);
        }

        #endregion Serialization

        #region Constructors

        private CMEAccountDataImmutable(CMEAccountData  src, bool clone)
        {
            if (src == null) throw new NullReferenceException(nameof(CMEAccountData));
            _impl = clone ? src.Clone() : src;
        }
        public CMEAccountDataImmutable(CMEAccountData  src)
        {
            if (src == null) throw new NullReferenceException(nameof(CMEAccountData));
            _impl = src.Clone();
        }

        #endregion Constructors

        #region Proto clone

        public CMEAccountData  CloneToMutable() => _impl.Clone();

        #endregion Proto clone

        #region Conversion

        public static implicit operator CMEAccountDataImmutable?(CMEAccountData other) =>
            (other == null) ? default(CMEAccountDataImmutable?) : new CMEAccountDataImmutable(other, false);

        #endregion Conversion

        #region Object methods

        public override bool Equals(object other) => other is CMEAccountDataImmutable && Equals((CMEAccountDataImmutable)other);
        public bool Equals(CMEAccountDataImmutable other) => _impl.Equals(other._impl);
        public bool Equals(CMEAccountDataImmutable? other) => other != null && _impl.Equals(other.Value._impl);
        public override int GetHashCode() => _impl.GetHashCode();
        public override string ToString() => _impl == null ? default(string) : _impl.ToString();

        #endregion Object methods

        #region Operators

        public static bool operator ==(CMEAccountDataImmutable left, CMEAccountDataImmutable right) => global::System.Object.Equals(left, right);
        public static bool operator !=(CMEAccountDataImmutable left, CMEAccountDataImmutable right) => !(left == right);

        #endregion Operators

        #region Properties

        public briribex.api.orderman.CTICode Cti { get => _impl.Cti; }
        public briribex.api.orderman.CustomerOrFirm Origin { get => _impl.Origin; }
        public string ClearingAccount { get => _impl.ClearingAccount; }
        /// <summary>
        /// Returns the wrapped message's map object itself, typed as a read-only dictionary, not a
        /// snapshot. Reads always reflect the wrapped message.
        /// </summary>
        public global::System.Collections.Generic.IReadOnlyDictionary<string, string> MiscTags { get => _impl.MiscTags; }

        #endregion Properties

        #region Immutable builder methods

        /// <summary>
        /// Takes the tag map in two forms, read-only or mutable, so either kind of dictionary can
        /// be passed without converting it first. The scalar fields follow the usual rule that null
        /// keeps the current value.
        /// </summary>
        public CMEAccountDataImmutable with(briribex.api.orderman.CTICode? cti = default, briribex.api.orderman.CustomerOrFirm? origin = default, string  clearing_account = null, global::System.Collections.Generic.IReadOnlyDictionary<string, string> misc_tags = null, global::System.Collections.Generic.IDictionary<string, string> misc_tags_mut = null)
        {
            var tmp = new  CMEAccountData();
            tmp.Cti = cti ?? _impl.Cti;
            tmp.Origin = origin ?? _impl.Origin;
            tmp.ClearingAccount = clearing_account ?? _impl.ClearingAccount;
            // Priority order: `misc_tags` wins when given, then `misc_tags_mut`, then the current
            // map is copied. Example: `with(misc_tags_mut: m)` where m has two entries gives
            // exactly those two tags and drops the old ones. An empty dictionary in either slot
            // yields an empty map. The new map starts empty, so Add cannot hit a duplicate key
            // from the old tags.
            if (misc_tags != null) for (var enumerator = misc_tags.GetEnumerator(); enumerator.MoveNext();) tmp.MiscTags.Add(enumerator.Current.Key, enumerator.Current.Value);
            else if (misc_tags_mut != null) tmp.MiscTags.Add(misc_tags_mut);
            else tmp.MiscTags.Add(_impl.MiscTags);
            return new CMEAccountDataImmutable(tmp, false);
        }

        #endregion Immutable builder methods
    }

    /// <summary>
    /// Read-only view of SIM account data, with the same CTI, origin and clearing-account fields as
    /// the CME view but no tag map.
    /// </summary>
    public readonly struct SIMAccountDataImmutable : briribex.api.IImmutableMessage
    {
        private readonly SIMAccountData  _impl;

        #region Static Properties

        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor { get => SIMAccountData.Descriptor; }
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor { get => SIMAccountData.Descriptor; }

        #endregion Static Properties

        #region Serialization

        public int CalculateSize()
        {
            return _impl.CalculateSize();
        }
        public void WriteTo(Google.Protobuf.CodedOutputStream output)
        {
            _impl.WriteTo(output);
        }

        #endregion Serialization

        #region Constructors

        private SIMAccountDataImmutable(SIMAccountData  src, bool clone)
        {
            if (src == null) throw new NullReferenceException(nameof(SIMAccountData));
            _impl = clone ? src.Clone() : src;
        }
        public SIMAccountDataImmutable(SIMAccountData  src)
        {
            if (src == null) throw new NullReferenceException(nameof(SIMAccountData));
            _impl = src.Clone();
        }

        #endregion Constructors

        #region Proto clone

        public SIMAccountData  CloneToMutable() => _impl.Clone();

        #endregion Proto clone

        #region Conversion

        public static implicit operator SIMAccountDataImmutable?(SIMAccountData other) =>
            (other == null) ? default(SIMAccountDataImmutable?) : new SIMAccountDataImmutable(other, false);

        #endregion Conversion

        #region Object methods

        public override bool Equals(object other) => other is SIMAccountDataImmutable && Equals((SIMAccountDataImmutable)other);
        public bool Equals(SIMAccountDataImmutable other) => _impl.Equals(other._impl);
        public bool Equals(SIMAccountDataImmutable? other) => other != null && _impl.Equals(other.Value._impl);
        public override int GetHashCode() => _impl.GetHashCode();
        public override string ToString() => _impl == null ? default(string) : _impl.ToString();

        #endregion Object methods

        #region Operators

        public static bool operator ==(SIMAccountDataImmutable left, SIMAccountDataImmutable right) => global::System.Object.Equals(left, right);
        public static bool operator !=(SIMAccountDataImmutable left, SIMAccountDataImmutable right) => !(left == right);

        #endregion Operators

        #region Properties

        public briribex.api.orderman.CTICode Cti { get => _impl.Cti; }
        public briribex.api.orderman.CustomerOrFirm Origin { get => _impl.Origin; }
        public string ClearingAccount { get => _impl.ClearingAccount; }

        #endregion Properties

        #region Immutable builder methods

        /// <summary>
        /// Builds a new SIMAccountData from the arguments, keeping the current value wherever an
        /// argument is null. A null `clearing_account` keeps the existing string, so the account
        /// cannot be set to null through this method.
        /// </summary>
        public SIMAccountDataImmutable with(briribex.api.orderman.CTICode? cti = default, briribex.api.orderman.CustomerOrFirm? origin = default, string  clearing_account = null)
        {
            var tmp = new  SIMAccountData();
            tmp.Cti = cti ?? _impl.Cti;
            tmp.Origin = origin ?? _impl.Origin;
            tmp.ClearingAccount = clearing_account ?? _impl.ClearingAccount;
            return new SIMAccountDataImmutable(tmp, false);
        }

        #endregion Immutable builder methods
    }
}

#endregion Messages

#endregion Designer generated code
