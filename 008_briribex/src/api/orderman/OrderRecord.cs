/*
 * Defines OrderRecord, a protobuf message with ten numbered fields: four unsigned keys, two
 * timestamps, three nested messages and one boolean flag. Callers build or change it through plain
 * properties. WriteTo and CalculateSize turn it into protobuf bytes, and the stream MergeFrom and
 * the static Parser turn bytes back into a record. Any field whose value is zero, false or null is
 * left out of the output, and the same fields add nothing to the hash. Tags this class does not
 * recognise are kept in _unknownFields, so they are written back out unchanged. Clone makes a
 * separate copy, and immutable() hands the record to OrderRecordImmutable.
 */
using briribex.api.orderman;
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace briribex.api.orderman
{
    /// <summary>
    /// Implements the protobuf message, equality, deep-clone and IImmutableMessage contracts, so
    /// the protobuf library and code using IImmutableMessage can treat it like any other message.
    /// </summary>
    public sealed class OrderRecord : global::Google.Protobuf.IMessage<OrderRecord>, global::Google.Protobuf.IMessage, global::System.IEquatable<OrderRecord>, global::Google.Protobuf.IDeepCloneable<OrderRecord>, IImmutableMessage {
        /// <summary>
        /// Holds fields read from input whose tags are not handled below. It stays null until one
        /// arrives, and WriteTo emits its contents last, after the known fields.
        /// </summary>
        private pb::UnknownFieldSet _unknownFields;

        /// <summary>
        /// Each field-number constant must match the raw tags hardcoded in WriteTo and MergeFrom,
        /// where tag = number &lt;&lt; 3 | wire type; for example, field 1 as a varint gives tag 8.
        /// </summary>
        public const int KeyFieldNumber = 1;
        /// <summary>
        /// The default is zero, and a zero key is never written, so on the wire it cannot be told
        /// apart from an unset key.
        /// </summary>
        private uint key_;

        public const int ParentKeyFieldNumber = 2;
        private uint parentKey_;

        public const int CreatedFieldNumber = 3;
        /// <summary>
        /// Nested message fields stay null until they are assigned or read, and a null field is
        /// omitted on write.
        /// </summary>
        private global::Google.Protobuf.WellKnownTypes.Timestamp created_;

        public const int LastChangeFieldNumber = 4;
        private global::Google.Protobuf.WellKnownTypes.Timestamp lastChange_;

        public const int DefFieldNumber = 5;
        private global::briribex.api.orderman.OrderDefinition def_;

        public const int StateFieldNumber = 6;
        private global::briribex.api.orderman.OrderState state_;

        public const int RoutingRecordFieldNumber = 7;
        private global::briribex.api.orderman.RoutingRecord routingRecord_;

        public const int ExeSlotFieldNumber = 8;
        private uint exeSlot_;

        public const int LegRootKeyFieldNumber = 9;
        private uint legRootKey_;

        public const int OverrideLegRootKeyForChildrenFieldNumber = 10;
        private bool overrideLegRootKeyForChildren_;

        /// <summary>
        /// Returns Def.Algo, or an empty string when Def is null or Algo is null, so reading it
        /// never throws.
        /// </summary>
        public string debug_algo_type => Def?.Algo ?? string.Empty;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<OrderRecord> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
            // Picks this type's entry from the reflection descriptor's message list by position.
            // JsonFormatter in ToString relies on this descriptor to find field names.
            get { return global::briribex.api.orderman.OrderServiceReflection.Descriptor.MessageTypes[14]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
            get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public OrderRecord() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public OrderRecord(OrderRecord other) : this() {
            // Value fields copy directly. Each non-null nested message is copied with its own
            // Clone, so later changes to the copy's nested messages do not reach the original.
            key_ = other.key_;
            parentKey_ = other.parentKey_;
            created_ = other.created_ != null ? other.created_.Clone() : null;
            lastChange_ = other.lastChange_ != null ? other.lastChange_.Clone() : null;
            def_ = other.def_ != null ? other.def_.Clone() : null;
            state_ = other.state_ != null ? other.state_.Clone() : null;
            RoutingRecord = other.routingRecord_ != null ? other.RoutingRecord.Clone() : null;
            exeSlot_ = other.exeSlot_;
            legRootKey_ = other.legRootKey_;
            overrideLegRootKeyForChildren_ = other.overrideLegRootKeyForChildren_;
            // Unknown fields are copied too, so a clone writes the same bytes as the source.
            _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public OrderRecord Clone() {
            return new OrderRecord(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public uint Key {
            get { return key_; }
            // No check is made here. Any uint is accepted, and zero means the field will not be
            // serialized.
            set {
                key_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public uint ParentKey {
            get { return parentKey_; }
            set {
                parentKey_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::Google.Protobuf.WellKnownTypes.Timestamp Created {
            get { return created_; }
            // Assigning null clears the field, and it is then skipped by WriteTo, CalculateSize
            // and GetHashCode.
            set {
                created_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::Google.Protobuf.WellKnownTypes.Timestamp LastChange {
            get { return lastChange_; }
            set {
                lastChange_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::briribex.api.orderman.OrderDefinition Def {
            get { return def_; }
            set {
                def_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::briribex.api.orderman.OrderState State {
            get { return state_; }
            set {
                state_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::briribex.api.orderman.RoutingRecord RoutingRecord {
            get { return routingRecord_; }
            set {
                routingRecord_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public uint ExeSlot {
            get { return exeSlot_; }
            set {
                exeSlot_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public uint LegRootKey {
            get { return legRootKey_; }
            set {
                legRootKey_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool OverrideLegRootKeyForChildren {
            get { return overrideLegRootKeyForChildren_; }
            set {
                overrideLegRootKeyForChildren_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
            return Equals(other as OrderRecord);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(OrderRecord other) {
            // Equal records must match on every field and on unknown fields; a null argument is
            // never equal.
            if (ReferenceEquals(other, null)) {
                return false;
            }
            if (ReferenceEquals(other, this)) {
                return true;
            }
            if (Key != other.Key) return false;
            if (ParentKey != other.ParentKey) return false;
            // object.Equals counts two null nested messages as equal and a null against a non-null
            // one as unequal, before it calls the message's own Equals.
            if (!object.Equals(Created, other.Created)) return false;
            if (!object.Equals(LastChange, other.LastChange)) return false;
            if (!object.Equals(Def, other.Def)) return false;
            if (!object.Equals(State, other.State)) return false;
            if (!object.Equals(RoutingRecord, other.RoutingRecord)) return false;
            if (ExeSlot != other.ExeSlot) return false;
            if (LegRootKey != other.LegRootKey) return false;
            if (OverrideLegRootKeyForChildren != other.OverrideLegRootKeyForChildren) return false;
            return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
            // Starts at 1 and XORs in only fields that are not at their default. For example, a
            // record with only Key = 5 hashes to 1 ^ 5 = 4, since a uint hashes to its own value.
            int hash = 1;
            if (Key != 0) hash ^= Key.GetHashCode();
            if (ParentKey != 0) hash ^= ParentKey.GetHashCode();
            if (created_ != null) hash ^= Created.GetHashCode();
            if (lastChange_ != null) hash ^= LastChange.GetHashCode();
            if (def_ != null) hash ^= Def.GetHashCode();
            if (state_ != null) hash ^= State.GetHashCode();
            if (routingRecord_ != null) hash ^= RoutingRecord.GetHashCode();
            if (ExeSlot != 0) hash ^= ExeSlot.GetHashCode();
            if (LegRootKey != 0) hash ^= LegRootKey.GetHashCode();
            // The flag adds to the hash only when true, the same rule WriteTo uses to emit it.
            if (OverrideLegRootKeyForChildren != false) hash ^= OverrideLegRootKeyForChildren.GetHashCode();
            if (_unknownFields != null) {
                hash ^= _unknownFields.GetHashCode();
            }
            return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString() {
            // Builds a JSON form for logging and debugging; the library's parser is still the way
            // to read bytes back in.
            return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
            // Fields go out in field-number order. Each tag byte encodes the field number and wire
            // type, so 8 is field 1 as a varint.
            if (Key != 0) {
                output.WriteRawTag(8);
                output.WriteUInt32(Key);
            }
            if (ParentKey != 0) {
                output.WriteRawTag(16);
                output.WriteUInt32(ParentKey);
            }
            if (created_ != null) {
                // Tag 26 is field 3 with wire type 2, which is length-delimited. WriteMessage
                // writes the nested message's length first and then its bytes.
                output.WriteRawTag(26);
                output.WriteMessage(Created);
            }
            if (lastChange_ != null) {
                output.WriteRawTag(34);
                output.WriteMessage(LastChange);
            }
            if (def_ != null) {
                output.WriteRawTag(42);
                output.WriteMessage(Def);
            }
            if (state_ != null) {
                output.WriteRawTag(50);
                output.WriteMessage(State);
            }
            if (routingRecord_ != null) {
                output.WriteRawTag(58);
                output.WriteMessage(RoutingRecord);
            }
            if (ExeSlot != 0) {
                // Tag 64 is field 8 as a varint, and the later tags 72 and 80 are fields 9 and 10
                // in the same way.
                output.WriteRawTag(64);
                output.WriteUInt32(ExeSlot);
            }
            if (LegRootKey != 0) {
                output.WriteRawTag(72);
                output.WriteUInt32(LegRootKey);
            }
            if (OverrideLegRootKeyForChildren != false) {
                output.WriteRawTag(80);
                output.WriteBool(OverrideLegRootKeyForChildren);
            }
            // Unknown fields are written after all known ones, so their original bytes go back
            // out.
            if (_unknownFields != null) {
                _unknownFields.WriteTo(output);
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
            // Must agree byte for byte with WriteTo, because the library can size buffers from
            // this total.
            int size = 0;
            if (Key != 0) {
                // The leading 1 is the tag byte. Every tag here is below 128, so it fits in a
                // single varint byte.
                size += 1 + pb::CodedOutputStream.ComputeUInt32Size(Key);
            }
            if (ParentKey != 0) {
                size += 1 + pb::CodedOutputStream.ComputeUInt32Size(ParentKey);
            }
            if (created_ != null) {
                // ComputeMessageSize adds the length prefix to the nested message's own size.
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(Created);
            }
            if (lastChange_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(LastChange);
            }
            if (def_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(Def);
            }
            if (state_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(State);
            }
            if (routingRecord_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(RoutingRecord);
            }
            if (ExeSlot != 0) {
                size += 1 + pb::CodedOutputStream.ComputeUInt32Size(ExeSlot);
            }
            if (LegRootKey != 0) {
                size += 1 + pb::CodedOutputStream.ComputeUInt32Size(LegRootKey);
            }
            if (OverrideLegRootKeyForChildren != false) {
                // One byte for tag 80, plus one byte for the boolean value 1.
                size += 1 + 1;
            }
            if (_unknownFields != null) {
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(OrderRecord other) {
            // Merging from null leaves the record unchanged.
            if (other == null) {
                return;
            }
            // A scalar is overwritten only when the source's value is not zero or false. A merge
            // therefore never resets a field to its default; for example, merging Key = 0 keeps
            // the existing Key.
            if (other.Key != 0) {
                Key = other.Key;
            }
            if (other.ParentKey != 0) {
                ParentKey = other.ParentKey;
            }
            if (other.created_ != null) {
                // A missing nested message is created empty first, so the merge below always has a
                // target; values already present in it are kept unless the source overrides them.
                if (created_ == null) {
                    created_ = new global::Google.Protobuf.WellKnownTypes.Timestamp();
                }
                Created.MergeFrom(other.Created);
            }
            if (other.lastChange_ != null) {
                if (lastChange_ == null) {
                    lastChange_ = new global::Google.Protobuf.WellKnownTypes.Timestamp();
                }
                LastChange.MergeFrom(other.LastChange);
            }
            if (other.def_ != null) {
                if (def_ == null) {
                    def_ = new global::briribex.api.orderman.OrderDefinition();
                }
                Def.MergeFrom(other.Def);
            }
            if (other.state_ != null) {
                if (state_ == null) {
                    state_ = new global::briribex.api.orderman.OrderState();
                }
                State.MergeFrom(other.State);
            }
            if (other.routingRecord_ != null) {
                if (routingRecord_ == null) {
                    routingRecord_ = new global::briribex.api.orderman.RoutingRecord();
                }
                RoutingRecord.MergeFrom(other.RoutingRecord);
            }
            if (other.ExeSlot != 0) {
                ExeSlot = other.ExeSlot;
            }
            if (other.LegRootKey != 0) {
                LegRootKey = other.LegRootKey;
            }
            if (other.OverrideLegRootKeyForChildren != false) {
                OverrideLegRootKeyForChildren = other.OverrideLegRootKeyForChildren;
            }
            // Combines both sets of unknown fields, so neither side's unknown data is lost.
            _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
            uint tag;
            // ReadTag returns 0 at the end of the input, which ends the loop. Each tag picks a
            // field, and its value is read right after it.
            while ((tag = input.ReadTag()) != 0) {
                switch(tag) {
                    default:
                        // Any tag not listed below is stored rather than skipped, and that
                        // includes a known field number arriving with a different wire type.
                        _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                        break;
                    case 8: {
                        // A repeated scalar tag overwrites the value, so the last occurrence in
                        // the stream wins.
                        Key = input.ReadUInt32();
                        break;
                    }
                    case 16: {
                        ParentKey = input.ReadUInt32();
                        break;
                    }
                    case 26: {
                        // ReadMessage merges into the existing instance, so if a nested field
                        // appears twice, the two occurrences are combined.
                        if (created_ == null) {
                            created_ = new global::Google.Protobuf.WellKnownTypes.Timestamp();
                        }
                        input.ReadMessage(created_);
                        break;
                    }
                    case 34: {
                        if (lastChange_ == null) {
                            lastChange_ = new global::Google.Protobuf.WellKnownTypes.Timestamp();
                        }
                        input.ReadMessage(lastChange_);
                        break;
                    }
                    case 42: {
                        if (def_ == null) {
                            def_ = new global::briribex.api.orderman.OrderDefinition();
                        }
                        input.ReadMessage(def_);
                        break;
                    }
                    case 50: {
                        if (state_ == null) {
                            state_ = new global::briribex.api.orderman.OrderState();
                        }
                        input.ReadMessage(state_);
                        break;
                    }
                    case 58: {
                        if (routingRecord_ == null) {
                            routingRecord_ = new global::briribex.api.orderman.RoutingRecord();
                        }
                        input.ReadMessage(routingRecord_);
                        break;
                    }
                    case 64: {
                        ExeSlot = input.ReadUInt32();
                        break;
                    }
                    case 72: {
                        LegRootKey = input.ReadUInt32();
                        break;
                    }
                    case 80: {
                        // Any nonzero varint is read as true.
                        OverrideLegRootKeyForChildren = input.ReadBool();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Gives IImmutableMessage the same descriptor as the public static property.
        /// </summary>
        pbr::MessageDescriptor IImmutableMessage.Descriptor {
            get { return Descriptor; }
        }
        /// <summary>
        /// Each call passes this record to a new OrderRecordImmutable; how that constructor uses
        /// the record decides whether later changes here show up in it.
        /// </summary>
        public OrderRecordImmutable immutable() {
            return new OrderRecordImmutable(this);
        }

        /// <summary>
        /// The parser's factory makes an empty record, which then receives the input through
        /// MergeFrom(CodedInputStream), so any field missing from the input keeps its default.
        /// </summary>
        private static readonly pb::MessageParser<OrderRecord> _parser = new pb::MessageParser<OrderRecord>(() => new OrderRecord());
    }
}
