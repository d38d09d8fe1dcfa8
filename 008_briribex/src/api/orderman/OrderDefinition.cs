/*
 * Holds one order definition as a protobuf message and turns it into bytes and back. Each field
 * has a wire number, a private backing field and a property. WriteTo, CalculateSize and
 * MergeFrom(CodedInputStream) all use the same wire tags, so WriteTo and CalculateSize must agree
 * byte for byte, and every tag written must be recognised when read. Zero numbers, zero enums and
 * empty strings count as unset: they are never written and never copied by MergeFrom. Tags the
 * reader doesn't know go into _unknownFields and are written out again, so they survive a read and
 * write.
 */
using System;
using System.Diagnostics;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;

namespace briribex.api.orderman
{
    /// <summary>
    /// Implements both IMessage and IImmutableMessage, so both Descriptor properties below give the
    /// same descriptor.
    /// </summary>
    public sealed class OrderDefinition : IMessage<OrderDefinition>, IMessage, IEquatable<OrderDefinition>, IDeepCloneable<OrderDefinition>, IImmutableMessage
    {
        /// <summary>
        /// Parser builds a fresh empty instance for each parse and merges the input into it, so
        /// parsing starts from all defaults.
        /// </summary>
        private static readonly MessageParser<OrderDefinition> _parser = new MessageParser<OrderDefinition>(() => new OrderDefinition());
        /// <summary>
        /// Stays null until MergeFrom meets an unrecognised tag or merges from a message that has
        /// some; Equals, GetHashCode, WriteTo and CalculateSize all accept null here.
        /// </summary>
        private UnknownFieldSet _unknownFields;

        [DebuggerNonUserCode]
        public static MessageParser<OrderDefinition> Parser
        {
            get { return _parser; }
        }

        [DebuggerNonUserCode]
        public static MessageDescriptor Descriptor
        {
            // Picks this message's descriptor by its position among the message types listed by
            // OrderServiceReflection.Descriptor, so the index must match where this message sits
            // there.
            get { return OrderServiceReflection.Descriptor.MessageTypes[13]; }
        }

        [DebuggerNonUserCode]
        MessageDescriptor IMessage.Descriptor
        {
            get { return Descriptor; }
        }

        MessageDescriptor IImmutableMessage.Descriptor
        {
            get { return Descriptor; }
        }

        [DebuggerNonUserCode]
        public OrderDefinition()
        {
        }

        [DebuggerNonUserCode]
        public OrderDefinition(OrderDefinition other) : this()
        {
            // Scalars, enums and strings are copied directly, since strings can't be changed in
            // place. Message, repeated and map fields are cloned below, so the copy shares no
            // mutable state with the source.
            securityKey_ = other.securityKey_;
            side_ = other.side_;
            user_ = other.user_;
            userId_ = other.userId_;
            account_ = other.account_;
            accountId_ = other.accountId_;
            timeInForce_ = other.timeInForce_;
            manualOrderIndicator_ = other.manualOrderIndicator_;
            subType_ = other.subType_;
            algo_ = other.algo_;
            externalOrderId_ = other.externalOrderId_;
            memo_ = other.memo_;
            // A null submessage stays null in the copy, so an absent field stays absent and isn't
            // turned into an empty message.
            mifidAlgorithmId_ = other.mifidAlgorithmId_ != null ? other.mifidAlgorithmId_.Clone() : null;
            externalRoutingRecord_ = other.externalRoutingRecord_ != null ? other.externalRoutingRecord_.Clone() : null;
            positionEffect_ = other.positionEffect_;
            speculationType_ = other.speculationType_;
            customNote_ = other.customNote_;
            // Clones the collection. For message elements, RepeatedField.Clone also clones each
            // LegDefinition.
            legs_ = other.legs_.Clone();
            multilegGroupId_ = other.multilegGroupId_;
            expirationTime_ = other.expirationTime_ != null ? other.expirationTime_.Clone() : null;
            additionalParameters_ = other.additionalParameters_.Clone();
            // UnknownFieldSet.Clone returns null for null input, which keeps "no unknown fields"
            // as it was.
            _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
        }

        [DebuggerNonUserCode]
        public OrderDefinition Clone()
        {
            // Deep copy through the copy constructor; changing the clone doesn't change this
            // instance.
            return new OrderDefinition(this);
        }

        public OrderDefinitionImmutable immutable()
        {
            return new OrderDefinitionImmutable(this);
        }

        /// <summary>
        /// Each *FieldNumber constant is the protobuf field number. The wire tag is (number
        /// &lt;&lt; 3) | wire type, so field 1 as a varint gives tag 8, which WriteTo and MergeFrom
        /// use.
        /// </summary>
        public const int SecurityKeyFieldNumber = 1;
        private uint securityKey_;

        [DebuggerNonUserCode]
        public uint SecurityKey
        {
            get { return securityKey_; }
            set { securityKey_ = value; }
        }

        public const int SideFieldNumber = 2;
        private Side side_;

        [DebuggerNonUserCode]
        public Side Side
        {
            get { return side_; }
            set { side_ = value; }
        }

        public const int UserFieldNumber = 5;
        /// <summary>
        /// String fields start as "" and their setters throw ArgumentNullException on null, so the
        /// string getters never return null and .Length checks elsewhere need no null test.
        /// </summary>
        private string user_ = "";

        [DebuggerNonUserCode]
        public string User
        {
            get { return user_; }
            set { user_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        /// <summary>
        /// Field numbers don't follow the order the members are declared in. WriteTo emits fields
        /// in number order, so UserId (13) is written after SubType (12).
        /// </summary>
        public const int UserIdFieldNumber = 13;
        private uint userId_;

        [DebuggerNonUserCode]
        public uint UserId
        {
            get { return userId_; }
            set { userId_ = value; }
        }

        public const int AccountFieldNumber = 6;
        private string account_ = "";

        [DebuggerNonUserCode]
        public string Account
        {
            get { return account_; }
            set { account_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        public const int AccountIdFieldNumber = 14;
        private uint accountId_;

        [DebuggerNonUserCode]
        public uint AccountId
        {
            get { return accountId_; }
            set { accountId_ = value; }
        }

        public const int TimeInForceFieldNumber = 7;
        private TimeInForce timeInForce_;

        [DebuggerNonUserCode]
        public TimeInForce TimeInForce
        {
            get { return timeInForce_; }
            set { timeInForce_ = value; }
        }

        public const int ManualOrderIndicatorFieldNumber = 8;
        private ManualOrderIndicator manualOrderIndicator_;

        [DebuggerNonUserCode]
        public ManualOrderIndicator ManualOrderIndicator
        {
            get { return manualOrderIndicator_; }
            set { manualOrderIndicator_ = value; }
        }

        public const int SubTypeFieldNumber = 12;
        private OrderSubType subType_;

        [DebuggerNonUserCode]
        public OrderSubType SubType
        {
            get { return subType_; }
            set { subType_ = value; }
        }

        public const int AlgoFieldNumber = 17;
        private string algo_ = "";

        [DebuggerNonUserCode]
        public string Algo
        {
            get { return algo_; }
            set { algo_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        public const int ExternalOrderIdFieldNumber = 20;
        private string externalOrderId_ = "";

        [DebuggerNonUserCode]
        public string ExternalOrderId
        {
            get { return externalOrderId_; }
            set { externalOrderId_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        public const int MemoFieldNumber = 25;
        private string memo_ = "";

        [DebuggerNonUserCode]
        public string Memo
        {
            get { return memo_; }
            set { memo_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        public const int MifidAlgorithmIdFieldNumber = 26;
        /// <summary>
        /// Message-typed fields start as null and null means absent. The getter returns null rather
        /// than an empty instance, so callers must check before reading members.
        /// </summary>
        private MifidAlgoritmId mifidAlgorithmId_;

        [DebuggerNonUserCode]
        public MifidAlgoritmId MifidAlgorithmId
        {
            get { return mifidAlgorithmId_; }
            set { mifidAlgorithmId_ = value; }
        }

        public const int ExternalRoutingRecordFieldNumber = 30;
        private RoutingRecord externalRoutingRecord_;

        [DebuggerNonUserCode]
        public RoutingRecord ExternalRoutingRecord
        {
            get { return externalRoutingRecord_; }
            set { externalRoutingRecord_ = value; }
        }

        public const int PositionEffectFieldNumber = 35;
        private PositionEffect positionEffect_;

        [DebuggerNonUserCode]
        public PositionEffect PositionEffect
        {
            get { return positionEffect_; }
            set { positionEffect_ = value; }
        }

        public const int SpeculationTypeFieldNumber = 40;
        private SpeculationType speculationType_;

        [DebuggerNonUserCode]
        public SpeculationType SpeculationType
        {
            get { return speculationType_; }
            set { speculationType_ = value; }
        }

        public const int CustomNoteFieldNumber = 50;
        private string customNote_ = "";

        [DebuggerNonUserCode]
        public string CustomNote
        {
            get { return customNote_; }
            set { customNote_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        public const int LegsFieldNumber = 51;
        /// <summary>
        /// 410 is the tag for field 51 with wire type 2: 51 &lt;&lt; 3 = 408, plus 2 = 410. Every
        /// leg is written and read with this same tag.
        /// </summary>
        private static readonly FieldCodec<LegDefinition> _repeated_legs_codec = FieldCodec.ForMessage(410u, LegDefinition.Parser);
        /// <summary>
        /// Read-only with no setter; callers change the legs by editing this collection in place,
        /// and it is never null.
        /// </summary>
        private readonly RepeatedField<LegDefinition> legs_ = new RepeatedField<LegDefinition>();

        [DebuggerNonUserCode]
        public RepeatedField<LegDefinition> Legs
        {
            get { return legs_; }
        }

        public const int MultilegGroupIdFieldNumber = 52;
        private string multilegGroupId_ = "";

        [DebuggerNonUserCode]
        public string MultilegGroupId
        {
            get { return multilegGroupId_; }
            set { multilegGroupId_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        public const int ExpirationTimeFieldNumber = 60;
        private Google.Protobuf.WellKnownTypes.Timestamp expirationTime_;

        [DebuggerNonUserCode]
        public Google.Protobuf.WellKnownTypes.Timestamp ExpirationTime
        {
            get { return expirationTime_; }
            set { expirationTime_ = value; }
        }

        public const int AdditionalParametersFieldNumber = 100;
        /// <summary>
        /// Each map entry goes on the wire as a small message under tag 802 (100 &lt;&lt; 3 | 2).
        /// Inside it the key uses tag 10 (field 1, length-delimited) and the value uses tag 18
        /// (field 2).
        /// </summary>
        private static readonly MapField<string, string>.Codec _map_additionalParameters_codec =
            new MapField<string, string>.Codec(FieldCodec.ForString(10u), FieldCodec.ForString(18u), 802u);
        private readonly MapField<string, string> additionalParameters_ = new MapField<string, string>();

        [DebuggerNonUserCode]
        public MapField<string, string> AdditionalParameters
        {
            get { return additionalParameters_; }
        }

        [DebuggerNonUserCode]
        public override bool Equals(object other)
        {
            // A null or an object of another type turns into null through 'as', and the typed
            // overload returns false for it.
            return Equals(other as OrderDefinition);
        }

        [DebuggerNonUserCode]
        public bool Equals(OrderDefinition other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            if (ReferenceEquals(other, this))
            {
                return true;
            }
            // Compares every field, including defaults, so an unset field and a field explicitly
            // set to its default compare equal, because both hold the same value.
            if (SecurityKey != other.SecurityKey) return false;
            if (Side != other.Side) return false;
            // String != on C# strings compares by value, character by character, not by reference.
            if (User != other.User) return false;
            if (UserId != other.UserId) return false;
            if (Account != other.Account) return false;
            if (AccountId != other.AccountId) return false;
            if (TimeInForce != other.TimeInForce) return false;
            if (ManualOrderIndicator != other.ManualOrderIndicator) return false;
            if (SubType != other.SubType) return false;
            if (Algo != other.Algo) return false;
            if (ExternalOrderId != other.ExternalOrderId) return false;
            if (Memo != other.Memo) return false;
            // object.Equals treats two nulls as equal and a null against a non-null as unequal
            // before calling the submessage's own Equals.
            if (!object.Equals(MifidAlgorithmId, other.MifidAlgorithmId)) return false;
            if (!object.Equals(ExternalRoutingRecord, other.ExternalRoutingRecord)) return false;
            if (PositionEffect != other.PositionEffect) return false;
            if (SpeculationType != other.SpeculationType) return false;
            if (CustomNote != other.CustomNote) return false;
            // RepeatedField equality compares element by element in order, so the same legs in a
            // different order make the messages unequal.
            if (!legs_.Equals(other.legs_)) return false;
            if (MultilegGroupId != other.MultilegGroupId) return false;
            if (!object.Equals(ExpirationTime, other.ExpirationTime)) return false;
            // MapField equality compares keys and values without regard to insertion order.
            if (!AdditionalParameters.Equals(other.AdditionalParameters)) return false;
            // Unknown fields count too: two messages with equal known fields but different
            // unparsed extra data are unequal.
            return object.Equals(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode]
        public override int GetHashCode()
        {
            // XORs in the hash of each non-default field. A default field adds nothing, which fits
            // Equals, where two defaults compare equal. Example: if only SecurityKey = 5 is set,
            // the result is 1 ^ 5.GetHashCode() = 1 ^ 5 = 4.
            int hash = 1;
            if (SecurityKey != 0) hash ^= SecurityKey.GetHashCode();
            if (Side != 0) hash ^= Side.GetHashCode();
            if (User.Length != 0) hash ^= User.GetHashCode();
            if (UserId != 0) hash ^= UserId.GetHashCode();
            if (Account.Length != 0) hash ^= Account.GetHashCode();
            if (AccountId != 0) hash ^= AccountId.GetHashCode();
            if (TimeInForce != 0) hash ^= TimeInForce.GetHashCode();
            if (ManualOrderIndicator != 0) hash ^= ManualOrderIndicator.GetHashCode();
            if (SubType != 0) hash ^= SubType.GetHashCode();
            if (Algo.Length != 0) hash ^= Algo.GetHashCode();
            if (ExternalOrderId.Length != 0) hash ^= ExternalOrderId.GetHashCode();
            if (Memo.Length != 0) hash ^= Memo.GetHashCode();
            if (mifidAlgorithmId_ != null) hash ^= MifidAlgorithmId.GetHashCode();
            if (externalRoutingRecord_ != null) hash ^= ExternalRoutingRecord.GetHashCode();
            if (PositionEffect != 0) hash ^= PositionEffect.GetHashCode();
            if (SpeculationType != 0) hash ^= SpeculationType.GetHashCode();
            if (CustomNote.Length != 0) hash ^= CustomNote.GetHashCode();
            // Repeated and map fields are always folded in, because an empty collection has a
            // fixed hash of its own.
            hash ^= legs_.GetHashCode();
            if (MultilegGroupId.Length != 0) hash ^= MultilegGroupId.GetHashCode();
            if (expirationTime_ != null) hash ^= ExpirationTime.GetHashCode();
            hash ^= AdditionalParameters.GetHashCode();
            if (_unknownFields != null)
            {
                hash ^= _unknownFields.GetHashCode();
            }
            return hash;
        }

        [DebuggerNonUserCode]
        public override string ToString()
        {
            return JsonFormatter.ToDiagnosticString(this);
        }

        [DebuggerNonUserCode]
        public void WriteTo(CodedOutputStream output)
        {
            // Writes set fields in ascending field-number order, each as a tag followed by its
            // value. Default values are skipped entirely, so a message with every field at default
            // serialises to zero bytes.
            if (SecurityKey != 0)
            {
                // Tag 8 is field 1 with wire type 0 (varint): 1 << 3 | 0.
                output.WriteRawTag(8);
                output.WriteUInt32(SecurityKey);
            }
            if (Side != 0)
            {
                output.WriteRawTag(16);
                output.WriteEnum((int)Side);
            }
            if (User.Length != 0)
            {
                // Tag 42 is field 5 with wire type 2 (length-delimited): 5 << 3 = 40, plus 2.
                output.WriteRawTag(42);
                output.WriteString(User);
            }
            if (Account.Length != 0)
            {
                output.WriteRawTag(50);
                output.WriteString(Account);
            }
            if (TimeInForce != 0)
            {
                output.WriteRawTag(56);
                output.WriteEnum((int)TimeInForce);
            }
            if (ManualOrderIndicator != 0)
            {
                output.WriteRawTag(64);
                output.WriteEnum((int)ManualOrderIndicator);
            }
            if (SubType != 0)
            {
                output.WriteRawTag(96);
                output.WriteEnum((int)SubType);
            }
            if (UserId != 0)
            {
                output.WriteRawTag(104);
                output.WriteUInt32(UserId);
            }
            if (AccountId != 0)
            {
                output.WriteRawTag(112);
                output.WriteUInt32(AccountId);
            }
            if (Algo.Length != 0)
            {
                // Tags of 128 or more take two varint bytes. For Algo, field 17 << 3 | 2 = 138.
                // Its low seven bits are 10, written as 10 | 0x80 = 138, then 138 >> 7 = 1, which
                // gives bytes 138, 1.
                output.WriteRawTag(138, 1);
                output.WriteString(Algo);
            }
            if (ExternalOrderId.Length != 0)
            {
                output.WriteRawTag(162, 1);
                output.WriteString(ExternalOrderId);
            }
            if (Memo.Length != 0)
            {
                output.WriteRawTag(202, 1);
                output.WriteString(Memo);
            }
            if (mifidAlgorithmId_ != null)
            {
                output.WriteRawTag(210, 1);
                output.WriteMessage(MifidAlgorithmId);
            }
            if (externalRoutingRecord_ != null)
            {
                output.WriteRawTag(242, 1);
                output.WriteMessage(ExternalRoutingRecord);
            }
            if (PositionEffect != 0)
            {
                // Field 35 as a varint gives tag 280. The low seven bits are 24, so the first byte
                // is 24 | 0x80 = 152, and 280 >> 7 = 2 gives the second byte.
                output.WriteRawTag(152, 2);
                output.WriteEnum((int)PositionEffect);
            }
            if (SpeculationType != 0)
            {
                output.WriteRawTag(192, 2);
                output.WriteEnum((int)SpeculationType);
            }
            if (CustomNote.Length != 0)
            {
                output.WriteRawTag(146, 3);
                output.WriteString(CustomNote);
            }
            // Writes each leg as its own tag-410 length-delimited record. An empty list writes
            // nothing.
            legs_.WriteTo(output, _repeated_legs_codec);
            if (MultilegGroupId.Length != 0)
            {
                // Field 52 length-delimited gives tag 418. The low bits are 34, so the first byte
                // is 34 | 0x80 = 162, then 3. This is why it shares its first byte with
                // ExternalOrderId's one-byte tag 162.
                output.WriteRawTag(162, 3);
                output.WriteString(MultilegGroupId);
            }
            if (expirationTime_ != null)
            {
                output.WriteRawTag(226, 3);
                output.WriteMessage(ExpirationTime);
            }
            // Writes one tag-802 record per map entry. Entry order follows the map's own order.
            additionalParameters_.WriteTo(output, _map_additionalParameters_codec);
            // Unknown fields go last, so data from tags this class doesn't know is passed through
            // unchanged.
            if (_unknownFields != null)
            {
                _unknownFields.WriteTo(output);
            }
        }

        [DebuggerNonUserCode]
        public int CalculateSize()
        {
            // Must add up exactly the bytes WriteTo emits. Length-delimited submessages are sized
            // with CalculateSize before they are written, so a mismatch corrupts the output. The
            // order of the terms doesn't matter here, only that the same fields are counted.
            int size = 0;
            if (SecurityKey != 0)
            {
                // Fields 1 to 15 have one-byte tags. Example: SecurityKey = 300 is a two-byte
                // varint, so 1 + 2 = 3 bytes.
                size += 1 + CodedOutputStream.ComputeUInt32Size(SecurityKey);
            }
            if (Side != 0)
            {
                size += 1 + CodedOutputStream.ComputeEnumSize((int)Side);
            }
            if (User.Length != 0)
            {
                size += 1 + CodedOutputStream.ComputeStringSize(User);
            }
            if (UserId != 0)
            {
                size += 1 + CodedOutputStream.ComputeUInt32Size(UserId);
            }
            if (Account.Length != 0)
            {
                size += 1 + CodedOutputStream.ComputeStringSize(Account);
            }
            if (AccountId != 0)
            {
                size += 1 + CodedOutputStream.ComputeUInt32Size(AccountId);
            }
            if (TimeInForce != 0)
            {
                size += 1 + CodedOutputStream.ComputeEnumSize((int)TimeInForce);
            }
            if (ManualOrderIndicator != 0)
            {
                size += 1 + CodedOutputStream.ComputeEnumSize((int)ManualOrderIndicator);
            }
            if (SubType != 0)
            {
                size += 1 + CodedOutputStream.ComputeEnumSize((int)SubType);
            }
            if (Algo.Length != 0)
            {
                // Fields 16 and up (here through 100) need two-byte tags. Example: Algo = "abc"
                // costs 2 for the tag, plus 1 for the length, plus 3 for the text, which is 6
                // bytes.
                size += 2 + CodedOutputStream.ComputeStringSize(Algo);
            }
            if (ExternalOrderId.Length != 0)
            {
                size += 2 + CodedOutputStream.ComputeStringSize(ExternalOrderId);
            }
            if (Memo.Length != 0)
            {
                size += 2 + CodedOutputStream.ComputeStringSize(Memo);
            }
            if (mifidAlgorithmId_ != null)
            {
                size += 2 + CodedOutputStream.ComputeMessageSize(MifidAlgorithmId);
            }
            if (externalRoutingRecord_ != null)
            {
                size += 2 + CodedOutputStream.ComputeMessageSize(ExternalRoutingRecord);
            }
            if (PositionEffect != 0)
            {
                size += 2 + CodedOutputStream.ComputeEnumSize((int)PositionEffect);
            }
            if (SpeculationType != 0)
            {
                size += 2 + CodedOutputStream.ComputeEnumSize((int)SpeculationType);
            }
            if (CustomNote.Length != 0)
            {
                size += 2 + CodedOutputStream.ComputeStringSize(CustomNote);
            }
            // The codec adds each leg's tag, its length prefix and its size. An empty list adds 0.
            size += legs_.CalculateSize(_repeated_legs_codec);
            if (MultilegGroupId.Length != 0)
            {
                size += 2 + CodedOutputStream.ComputeStringSize(MultilegGroupId);
            }
            if (expirationTime_ != null)
            {
                size += 2 + CodedOutputStream.ComputeMessageSize(ExpirationTime);
            }
            size += additionalParameters_.CalculateSize(_map_additionalParameters_codec);
            if (_unknownFields != null)
            {
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        [DebuggerNonUserCode]
        public void MergeFrom(OrderDefinition other)
        {
            // Merging from null does nothing, so there is no exception.
            if (other == null)
            {
                return;
            }
            // A scalar is copied only when the source value is not the default, so merging can't
            // reset a field to zero or "". Set values in the source overwrite this instance's
            // values.
            if (other.SecurityKey != 0)
            {
                SecurityKey = other.SecurityKey;
            }
            if (other.Side != 0)
            {
                Side = other.Side;
            }
            if (other.User.Length != 0)
            {
                User = other.User;
            }
            if (other.UserId != 0)
            {
                UserId = other.UserId;
            }
            if (other.Account.Length != 0)
            {
                Account = other.Account;
            }
            if (other.AccountId != 0)
            {
                AccountId = other.AccountId;
            }
            if (other.TimeInForce != 0)
            {
                TimeInForce = other.TimeInForce;
            }
            if (other.ManualOrderIndicator != 0)
            {
                ManualOrderIndicator = other.ManualOrderIndicator;
            }
            if (other.SubType != 0)
            {
                SubType = other.SubType;
            }
            if (other.Algo.Length != 0)
            {
                Algo = other.Algo;
            }
            if (other.ExternalOrderId.Length != 0)
            {
                ExternalOrderId = other.ExternalOrderId;
            }
            if (other.Memo.Length != 0)
            {
                Memo = other.Memo;
            }
            // Submessages are merged into this one recursively, not replaced. An empty target is
            // created first so that fields already set here but unset in the source are kept.
            if (other.mifidAlgorithmId_ != null)
            {
                if (mifidAlgorithmId_ == null)
                {
                    mifidAlgorithmId_ = new MifidAlgoritmId();
                }
                MifidAlgorithmId.MergeFrom(other.MifidAlgorithmId);
            }
            if (other.externalRoutingRecord_ != null)
            {
                if (externalRoutingRecord_ == null)
                {
                    externalRoutingRecord_ = new RoutingRecord();
                }
                ExternalRoutingRecord.MergeFrom(other.ExternalRoutingRecord);
            }
            if (other.PositionEffect != 0)
            {
                PositionEffect = other.PositionEffect;
            }
            if (other.SpeculationType != 0)
            {
                SpeculationType = other.SpeculationType;
            }
            if (other.CustomNote.Length != 0)
            {
                CustomNote = other.CustomNote;
            }
            // Legs are appended after the existing ones, not replaced. Merging a message with 2
            // legs into one with 3 gives 5.
            legs_.Add(other.legs_);
            if (other.MultilegGroupId.Length != 0)
            {
                MultilegGroupId = other.MultilegGroupId;
            }
            if (other.expirationTime_ != null)
            {
                if (expirationTime_ == null)
                {
                    expirationTime_ = new Google.Protobuf.WellKnownTypes.Timestamp();
                }
                ExpirationTime.MergeFrom(other.ExpirationTime);
            }
            // Adds the source's map entries to this map, so entries only this instance has are
            // kept.
            additionalParameters_.Add(other.additionalParameters_);
            // Combines both sets of unknown fields; the result stays null only if both are null.
            _unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode]
        public void MergeFrom(CodedInputStream input)
        {
            uint tag;
            // ReadTag returns 0 at the end of the input or of the current length limit, which ends
            // the loop. Each case value is the whole varint tag, for example 138 for Algo even
            // though it is two bytes on the wire.
            while ((tag = input.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        // For a scalar that appears more than once in the stream, the last
                        // occurrence wins.
                        SecurityKey = input.ReadUInt32();
                        break;
                    case 16:
                        // The int read is cast straight to the enum, so numeric values the enum
                        // doesn't name are kept as they are rather than rejected.
                        side_ = (Side)input.ReadEnum();
                        break;
                    case 42:
                        User = input.ReadString();
                        break;
                    case 50:
                        Account = input.ReadString();
                        break;
                    case 56:
                        timeInForce_ = (TimeInForce)input.ReadEnum();
                        break;
                    case 64:
                        manualOrderIndicator_ = (ManualOrderIndicator)input.ReadEnum();
                        break;
                    case 96:
                        subType_ = (OrderSubType)input.ReadEnum();
                        break;
                    case 104:
                        UserId = input.ReadUInt32();
                        break;
                    case 112:
                        AccountId = input.ReadUInt32();
                        break;
                    case 138:
                        Algo = input.ReadString();
                        break;
                    case 162:
                        ExternalOrderId = input.ReadString();
                        break;
                    case 202:
                        Memo = input.ReadString();
                        break;
                    case 210:
                        // If this submessage appears again in the stream, the later occurrence is
                        // merged into the instance already created, not put in its place.
                        if (mifidAlgorithmId_ == null)
                        {
                            mifidAlgorithmId_ = new MifidAlgoritmId();
                        }
                        input.ReadMessage(mifidAlgorithmId_);
                        break;
                    case 242:
                        if (externalRoutingRecord_ == null)
                        {
                            externalRoutingRecord_ = new RoutingRecord();
                        }
                        input.ReadMessage(externalRoutingRecord_);
                        break;
                    case 280:
                        positionEffect_ = (PositionEffect)input.ReadEnum();
                        break;
                    case 320:
                        speculationType_ = (SpeculationType)input.ReadEnum();
                        break;
                    case 402:
                        CustomNote = input.ReadString();
                        break;
                    case 410:
                        // Reads one leg per tag-410 record and appends it, so legs keep the order
                        // they appear in on the wire.
                        legs_.AddEntriesFrom(input, _repeated_legs_codec);
                        break;
                    case 418:
                        MultilegGroupId = input.ReadString();
                        break;
                    case 482:
                        if (expirationTime_ == null)
                        {
                            expirationTime_ = new Google.Protobuf.WellKnownTypes.Timestamp();
                        }
                        input.ReadMessage(expirationTime_);
                        break;
                    case 802:
                        // Reads one entry per tag-802 record and stores it under its key.
                        additionalParameters_.AddEntriesFrom(input, _map_additionalParameters_codec);
                        break;
                    default:
                        // Any other tag, including a known field number arriving with an
                        // unexpected wire type, is kept in _unknownFields and written back out by
                        // WriteTo.
                        _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                        break;
                }
            }
        }
    }
}
