/*
 * Defines read-only struct views over three protobuf order messages: a single leg, a full order
 * definition, and an order record that nests the definition together with other sub-messages and
 * two timestamps. The public constructors clone their input, and each view forwards size,
 * serialization, equality and text to the message it holds. Nested message fields come back as
 * their own views through the implicit conversions, guarded by Has properties because reading an
 * absent one throws. with on each type assembles a new message from supplied or current values and
 * never modifies the instance it starts from.
 */
using System;
using System.Linq;

namespace briribex.api.orderman {
    /// <summary>
    /// Read-only view of one LegDefinition; OrderDefinitionImmutable.Legs yields these, one per
    /// element of the order's repeated legs field.
    /// </summary>
    public readonly struct LegDefinitionImmutable : IImmutableMessage {

        private readonly LegDefinition _impl;

        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => LegDefinition.Descriptor;

        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor => LegDefinition.Descriptor;

        public int CalculateSize() => _impl.CalculateSize();

        public void WriteTo(Google.Protobuf.CodedOutputStream output) => _impl.WriteTo(output);

        /// <summary>
        /// Copies src, so the view stays fixed even if the caller keeps editing its LegDefinition
        /// afterwards.
        /// </summary>
        public LegDefinitionImmutable(LegDefinition src) {
            if (src == null) {
                throw new global::System.NullReferenceException(nameof(LegDefinition));
            }
            _impl = src.Clone();
        }

        private LegDefinitionImmutable(LegDefinition src, bool clone) {
            if (src == null) {
                throw new global::System.NullReferenceException(nameof(LegDefinition));
            }
            _impl = clone ? src.Clone() : src;
        }

        public LegDefinition CloneToMutable() => _impl.Clone();

        /// <summary>
        /// Used by OrderDefinitionImmutable.Legs through an explicit cast: a non-null LegDefinition
        /// becomes a nullable wrapper over the same instance, and the cast then unwraps it.
        /// </summary>
        public static implicit operator LegDefinitionImmutable?(LegDefinition? other) =>
            other == null ? (LegDefinitionImmutable?)null : new LegDefinitionImmutable(other, clone: false);

        public override bool Equals(object? other) =>
            other is LegDefinitionImmutable && Equals((LegDefinitionImmutable)other);

        public bool Equals(LegDefinitionImmutable other) =>
            _impl.Equals(other._impl);

        public bool Equals(LegDefinitionImmutable? other) {
            if (other == null) { return false; }
            return _impl.Equals(other.Value._impl);
        }

        public override int GetHashCode() => _impl.GetHashCode();

        public override string ToString() => _impl.ToString();

        /// <summary>
        /// object.Equals receives two boxed, non-null structs, so it calls the overridden
        /// Equals(object), which routes to the typed overload.
        /// </summary>
        public static bool operator ==(LegDefinitionImmutable left, LegDefinitionImmutable right) => object.Equals(left, right);

        public static bool operator !=(LegDefinitionImmutable left, LegDefinitionImmutable right) => !(left == right);

        public uint LegSecurityId => _impl.LegSecurityId;

        public Side LegSide => _impl.LegSide;

        public uint LegSize => _impl.LegSize;

        public double LegPrice => _impl.LegPrice;

        public string LegExternalOrderId => _impl.LegExternalOrderId;

        /// <summary>
        /// All five arguments are optional and each null one falls back to the current field, so
        /// with(leg_size: 10) changes only LegSize and keeps side, price, security id and external
        /// id.
        /// </summary>
        public LegDefinitionImmutable with(
                uint? leg_security_id = null,
                Side? leg_side = null,
                uint? leg_size = null,
                double? leg_price = null,
                string leg_external_order_id = null) {
            var msg = new LegDefinition();
            msg.LegSecurityId = leg_security_id ?? _impl.LegSecurityId;
            msg.LegSide = leg_side ?? _impl.LegSide;
            msg.LegSize = leg_size ?? _impl.LegSize;
            msg.LegPrice = leg_price ?? _impl.LegPrice;
            msg.LegExternalOrderId = leg_external_order_id ?? _impl.LegExternalOrderId;
            return new LegDefinitionImmutable(msg, clone: false);
        }
    }
    /// <summary>
    /// Read-only view of an OrderDefinition; scalar and string fields read straight through, while
    /// optional sub-messages, the legs list and the parameter map get their own read-only forms.
    /// </summary>
    public readonly struct OrderDefinitionImmutable : IImmutableMessage {

        private readonly OrderDefinition _impl;

        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => OrderDefinition.Descriptor;

        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor => OrderDefinition.Descriptor;

        public int CalculateSize() => _impl.CalculateSize();

        public void WriteTo(Google.Protobuf.CodedOutputStream output) => _impl.WriteTo(output);

        /// <summary>
        /// Protobuf Clone is deep, so legs, nested messages and the parameter map are copied along
        /// with the scalar fields.
        /// </summary>
        public OrderDefinitionImmutable(OrderDefinition src) {
            if (src == null) {
                throw new global::System.NullReferenceException(nameof(OrderDefinition));
            }
            _impl = src.Clone();
        }

        private OrderDefinitionImmutable(OrderDefinition src, bool clone) {
            if (src == null) {
                throw new global::System.NullReferenceException(nameof(OrderDefinition));
            }
            _impl = clone ? src.Clone() : src;
        }

        /// <summary>
        /// Returns a fresh deep copy on each call; edits to it never reach this view.
        /// </summary>
        public OrderDefinition CloneToMutable() => _impl.Clone();

        public static implicit operator OrderDefinitionImmutable?(OrderDefinition? other) =>
            other == null ? (OrderDefinitionImmutable?)null : new OrderDefinitionImmutable(other, clone: false);

        public override bool Equals(object? other) =>
            other is OrderDefinitionImmutable && Equals((OrderDefinitionImmutable)other);

        /// <summary>
        /// Equality and GetHashCode both defer to the message, so two views over different but
        /// equal definitions compare equal and hash alike, which keeps them usable as dictionary
        /// keys.
        /// </summary>
        public bool Equals(OrderDefinitionImmutable other) =>
            _impl.Equals(other._impl);

        public bool Equals(OrderDefinitionImmutable? other) {
            if (other == null) { return false; }
            return _impl.Equals(other.Value._impl);
        }

        public override int GetHashCode() => _impl.GetHashCode();

        public override string ToString() => _impl.ToString();

        public static bool operator ==(OrderDefinitionImmutable left, OrderDefinitionImmutable right) => object.Equals(left, right);

        public static bool operator !=(OrderDefinitionImmutable left, OrderDefinitionImmutable right) => !(left == right);

        public uint SecurityKey => _impl.SecurityKey;

        public Side Side => _impl.Side;

        public string User => _impl.User;

        public uint UserId => _impl.UserId;

        public string Account => _impl.Account;

        public uint AccountId => _impl.AccountId;

        public TimeInForce TimeInForce => _impl.TimeInForce;

        public ManualOrderIndicator ManualOrderIndicator => _impl.ManualOrderIndicator;

        public OrderSubType SubType => _impl.SubType;

        public string Algo => _impl.Algo;

        public string ExternalOrderId => _impl.ExternalOrderId;

        public string Memo => _impl.Memo;

        /// <summary>
        /// Throws NullReferenceException when the sub-message is unset, so callers check
        /// HasMifidAlgorithmId first; when it is set, the explicit cast goes through the implicit
        /// conversion and wraps it without another clone.
        /// </summary>
        public MifidAlgoritmIdImmutable MifidAlgorithmId => _impl.MifidAlgorithmId == null ? throw new NullReferenceException(nameof(MifidAlgorithmId)) : (MifidAlgoritmIdImmutable)_impl.MifidAlgorithmId;

        public bool HasMifidAlgorithmId => _impl.MifidAlgorithmId != null;

        /// <summary>
        /// Same rule as MifidAlgorithmId: check HasExternalRoutingRecord before reading, since an
        /// unset record throws rather than returning a default.
        /// </summary>
        public RoutingRecordImmutable ExternalRoutingRecord => _impl.ExternalRoutingRecord == null ? throw new NullReferenceException(nameof(ExternalRoutingRecord)) : (RoutingRecordImmutable)_impl.ExternalRoutingRecord;

        public bool HasExternalRoutingRecord => _impl.ExternalRoutingRecord != null;

        public PositionEffect PositionEffect => _impl.PositionEffect;

        public SpeculationType SpeculationType => _impl.SpeculationType;

        public string CustomNote => _impl.CustomNote;

        /// <summary>
        /// The Select is lazy, so each enumeration re-wraps the current legs; an order with no legs
        /// yields an empty sequence, not null.
        /// </summary>
        public global::System.Collections.Generic.IEnumerable<LegDefinitionImmutable> Legs => _impl.Legs.Select(t => (LegDefinitionImmutable)t);

        public string MultilegGroupId => _impl.MultilegGroupId;

        /// <summary>
        /// Returns the Timestamp type itself rather than a wrapper view; the cast is to the same
        /// type, so the getter only adds the unset check.
        /// </summary>
        public global::Google.Protobuf.WellKnownTypes.Timestamp ExpirationTime => _impl.ExpirationTime == null ? throw new NullReferenceException(nameof(ExpirationTime)) : (global::Google.Protobuf.WellKnownTypes.Timestamp)_impl.ExpirationTime;

        public bool HasExpirationTime => _impl.ExpirationTime != null;

        /// <summary>
        /// Exposed through the read-only dictionary interface, so callers can look up keys but
        /// cannot add or remove entries through this property.
        /// </summary>
        public global::System.Collections.Generic.IReadOnlyDictionary<string, string> AdditionalParameters => _impl.AdditionalParameters;

        /// <summary>
        /// Rebuilds the whole message: each null argument keeps the current value, with the legs
        /// and parameter-map rules below. Null cannot unset a sub-message or the timestamp here,
        /// because null already means keep.
        /// </summary>
        public OrderDefinitionImmutable with(
                uint? security_key = null,
                Side? side = null,
                string user = null,
                uint? user_id = null,
                string account = null,
                uint? account_id = null,
                TimeInForce? time_in_force = null,
                ManualOrderIndicator? manual_order_indicator = null,
                OrderSubType? sub_type = null,
                string algo = null,
                string external_order_id = null,
                string memo = null,
                MifidAlgoritmId? mifid_algorithm_id = null,
                RoutingRecord? external_routing_record = null,
                PositionEffect? position_effect = null,
                SpeculationType? speculation_type = null,
                string custom_note = null,
                global::System.Collections.Generic.IEnumerable<LegDefinition>? legs = null,
                string multileg_group_id = null,
                global::Google.Protobuf.WellKnownTypes.Timestamp? expiration_time = null,
                global::System.Collections.Generic.IReadOnlyDictionary<string, string>? additional_parameters = null,
                global::System.Collections.Generic.IDictionary<string, string>? additional_parameters_mut = null) {
            var msg = new OrderDefinition();
            msg.SecurityKey = security_key ?? _impl.SecurityKey;
            msg.Side = side ?? _impl.Side;
            msg.User = user ?? _impl.User;
            msg.UserId = user_id ?? _impl.UserId;
            msg.Account = account ?? _impl.Account;
            msg.AccountId = account_id ?? _impl.AccountId;
            msg.TimeInForce = time_in_force ?? _impl.TimeInForce;
            msg.ManualOrderIndicator = manual_order_indicator ?? _impl.ManualOrderIndicator;
            msg.SubType = sub_type ?? _impl.SubType;
            msg.Algo = algo ?? _impl.Algo;
            msg.ExternalOrderId = external_order_id ?? _impl.ExternalOrderId;
            msg.Memo = memo ?? _impl.Memo;
            msg.MifidAlgorithmId = mifid_algorithm_id ?? _impl.MifidAlgorithmId;
            msg.ExternalRoutingRecord = external_routing_record ?? _impl.ExternalRoutingRecord;
            msg.PositionEffect = position_effect ?? _impl.PositionEffect;
            msg.SpeculationType = speculation_type ?? _impl.SpeculationType;
            msg.CustomNote = custom_note ?? _impl.CustomNote;
            // A supplied sequence replaces the legs wholesale instead of appending to them;
            // passing two legs to an order that had three leaves exactly two.
            msg.Legs.AddRange(legs ?? _impl.Legs);
            msg.MultilegGroupId = multileg_group_id ?? _impl.MultilegGroupId;
            // The nullable cast only gives both operands of ?? the same annotated type; it changes
            // no value.
            msg.ExpirationTime = expiration_time ?? (global::Google.Protobuf.WellKnownTypes.Timestamp?)_impl.ExpirationTime;
            // Map precedence is additional_parameters, then additional_parameters_mut, then the
            // current map; only the first non-null source is copied, so passing both ignores the
            // mutable one.
            if (additional_parameters != null) { foreach (var x in additional_parameters) { msg.AdditionalParameters.Add(x.Key, x.Value); } }
            else if (additional_parameters_mut != null) { msg.AdditionalParameters.Add((global::System.Collections.Generic.IDictionary<string, string>)additional_parameters_mut); }
            else { msg.AdditionalParameters.Add((global::System.Collections.Generic.IDictionary<string, string>)_impl.AdditionalParameters); }
            return new OrderDefinitionImmutable(msg, clone: false);
        }
    }
    /// <summary>
    /// Read-only view of an OrderRecord, which nests Def, State and RoutingRecord sub-messages, the
    /// Created and LastChange timestamps, and several unsigned keys and flags.
    /// </summary>
    public readonly struct OrderRecordImmutable : IImmutableMessage {

        private readonly OrderRecord _impl;

        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => OrderRecord.Descriptor;

        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor => OrderRecord.Descriptor;

        public int CalculateSize() => _impl.CalculateSize();

        public void WriteTo(Google.Protobuf.CodedOutputStream output) => _impl.WriteTo(output);

        public OrderRecordImmutable(OrderRecord src) {
            if (src == null) {
                throw new global::System.NullReferenceException(nameof(OrderRecord));
            }
            _impl = src.Clone();
        }

        private OrderRecordImmutable(OrderRecord src, bool clone) {
            if (src == null) {
                throw new global::System.NullReferenceException(nameof(OrderRecord));
            }
            _impl = clone ? src.Clone() : src;
        }

        public OrderRecord CloneToMutable() => _impl.Clone();

        public static implicit operator OrderRecordImmutable?(OrderRecord? other) =>
            other == null ? (OrderRecordImmutable?)null : new OrderRecordImmutable(other, clone: false);

        public override bool Equals(object? other) =>
            other is OrderRecordImmutable && Equals((OrderRecordImmutable)other);

        public bool Equals(OrderRecordImmutable other) =>
            _impl.Equals(other._impl);

        public bool Equals(OrderRecordImmutable? other) {
            if (other == null) { return false; }
            return _impl.Equals(other.Value._impl);
        }

        public override int GetHashCode() => _impl.GetHashCode();

        public override string ToString() => _impl.ToString();

        public static bool operator ==(OrderRecordImmutable left, OrderRecordImmutable right) => object.Equals(left, right);

        public static bool operator !=(OrderRecordImmutable left, OrderRecordImmutable right) => !(left == right);

        public uint Key => _impl.Key;

        public uint ParentKey => _impl.ParentKey;

        /// <summary>
        /// Created and LastChange each pair with a Has property; reading either while unset throws
        /// instead of returning a default timestamp.
        /// </summary>
        public global::Google.Protobuf.WellKnownTypes.Timestamp Created => _impl.Created == null ? throw new NullReferenceException(nameof(Created)) : (global::Google.Protobuf.WellKnownTypes.Timestamp)_impl.Created;

        public bool HasCreated => _impl.Created != null;

        public global::Google.Protobuf.WellKnownTypes.Timestamp LastChange => _impl.LastChange == null ? throw new NullReferenceException(nameof(LastChange)) : (global::Google.Protobuf.WellKnownTypes.Timestamp)_impl.LastChange;

        public bool HasLastChange => _impl.LastChange != null;

        /// <summary>
        /// Wraps the record's own nested definition; the explicit cast relies on
        /// OrderDefinitionImmutable's implicit conversion, so no copy is made here.
        /// </summary>
        public OrderDefinitionImmutable Def => _impl.Def == null ? throw new NullReferenceException(nameof(Def)) : (OrderDefinitionImmutable)_impl.Def;

        public bool HasDef => _impl.Def != null;

        /// <summary>
        /// State and RoutingRecord follow the same rule as Def: test the matching Has property
        /// before reading.
        /// </summary>
        public OrderStateImmutable State => _impl.State == null ? throw new NullReferenceException(nameof(State)) : (OrderStateImmutable)_impl.State;

        public bool HasState => _impl.State != null;

        public RoutingRecordImmutable RoutingRecord => _impl.RoutingRecord == null ? throw new NullReferenceException(nameof(RoutingRecord)) : (RoutingRecordImmutable)_impl.RoutingRecord;

        public bool HasRoutingRecord => _impl.RoutingRecord != null;

        public uint ExeSlot => _impl.ExeSlot;

        public uint LegRootKey => _impl.LegRootKey;

        public bool OverrideLegRootKeyForChildren => _impl.OverrideLegRootKeyForChildren;

        /// <summary>
        /// Every argument is nullable so that null means keep; with(key: 7, parent_key: 3) copies
        /// Def, State, the timestamps and the rest from this record and changes only the two keys.
        /// </summary>
        public OrderRecordImmutable with(
                uint? key = null,
                uint? parent_key = null,
                global::Google.Protobuf.WellKnownTypes.Timestamp? created = null,
                global::Google.Protobuf.WellKnownTypes.Timestamp? last_change = null,
                OrderDefinition? def = null,
                OrderState? state = null,
                RoutingRecord? routing_record = null,
                uint? exe_slot = null,
                uint? leg_root_key = null,
                bool? override_leg_root_key_for_children = null) {
            var msg = new OrderRecord();
            msg.Key = key ?? _impl.Key;
            msg.ParentKey = parent_key ?? _impl.ParentKey;
            msg.Created = created ?? (global::Google.Protobuf.WellKnownTypes.Timestamp?)_impl.Created;
            msg.LastChange = last_change ?? (global::Google.Protobuf.WellKnownTypes.Timestamp?)_impl.LastChange;
            // def, state and routing_record take mutable messages, not views, so a caller holding
            // a view passes its CloneToMutable() result.
            msg.Def = def ?? _impl.Def;
            msg.State = state ?? _impl.State;
            msg.RoutingRecord = routing_record ?? _impl.RoutingRecord;
            msg.ExeSlot = exe_slot ?? _impl.ExeSlot;
            msg.LegRootKey = leg_root_key ?? _impl.LegRootKey;
            // Booleans also use null for keep, so false is a real value here:
            // with(override_leg_root_key_for_children: false) clears the flag.
            msg.OverrideLegRootKeyForChildren = override_leg_root_key_for_children ?? _impl.OverrideLegRootKeyForChildren;
            return new OrderRecordImmutable(msg, clone: false);
        }
    }
}
