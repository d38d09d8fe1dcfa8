/*
 * Wraps four protobuf message classes (RdcmConversionParams, CoconutReplayHeader,
 * IncrementalPacketCacheRecord, IncrementalSecurityUpdate) in read-only structs that expose their
 * fields as getters and implement briribex.api.IImmutableMessage. Each struct holds one private
 * message instance, and size calculation, serialization, equality, hashing and text form all
 * forward to it. Values enter through a copying public constructor or a non-copying implicit
 * conversion from the mutable class. They leave through CloneToMutable and change only through
 * with, which builds a fresh message and wraps it. Nested message fields and repeated fields are
 * surfaced as the matching immutable wrapper types through the same implicit conversions.
 */
using System;
using System.Collections;
using System.Linq;

namespace briribex.co2
{
    /// <summary>
    /// Read-only view of an RdcmConversionParams message. A default-constructed instance has a null
    /// _impl, so members that read it throw NullReferenceException; only the constructors and the
    /// implicit conversion produce a usable value.
    /// </summary>
    public readonly struct RdcmConversionParamsImmutable : briribex.api.IImmutableMessage
    {
        /// <summary>
        /// The wrapped message, set once in a constructor and never reassigned, so equality and
        /// hashing of the struct follow this object's content.
        /// </summary>
        private readonly RdcmConversionParams _impl;

        /// <summary>
        /// Gives the protobuf descriptor of the wrapped message type statically; the explicit
        /// interface member below returns the same descriptor to callers holding the value as
        /// IImmutableMessage.
        /// </summary>
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => RdcmConversionParams.Descriptor;
        Google.Protobuf.Reflection.MessageDescriptor briribex.api.IImmutableMessage.Descriptor => RdcmConversionParams.Descriptor;

        /// <summary>
        /// Serialization members forward to the wrapped message, so the size and bytes match what
        /// the mutable message would report and write.
        /// </summary>
        public int CalculateSize()
        {
            return _impl.CalculateSize();
        }
        public void WriteTo(Google.Protobuf.CodedOutputStream output)
        {
            _impl.WriteTo(output);
        }

        /// <summary>
        /// Copies the source with Clone, so later edits to src do not reach this value. A null
        /// source raises NullReferenceException carrying the type name, not ArgumentNullException.
        /// </summary>
        public RdcmConversionParamsImmutable(RdcmConversionParams src)
        {
            if (src == null)
            {
                throw new NullReferenceException(@"RdcmConversionParams");
            }
            _impl = src.Clone();
        }

        /// <summary>
        /// Used by the implicit conversion and by with; passing clone false adopts src as-is, which
        /// avoids a second copy when the message was just built.
        /// </summary>
        private RdcmConversionParamsImmutable(RdcmConversionParams src, bool clone)
        {
            if (src == null)
            {
                throw new NullReferenceException(@"RdcmConversionParams");
            }
            _impl = clone ? src.Clone() : src;
        }
        /// <summary>
        /// Returns a fresh copy so the caller can edit it without changing what this struct
        /// reports.
        /// </summary>
        public RdcmConversionParams CloneToMutable()
        {
            return _impl.Clone();
        }

        /// <summary>
        /// The target is nullable so a null message maps to null instead of throwing. The message
        /// is wrapped without cloning, so the struct and the caller refer to the same object, and
        /// later changes made through that reference show through the getters.
        /// </summary>
        public static implicit operator RdcmConversionParamsImmutable?(RdcmConversionParams other)
        {
            if (other == null)
            {
                return null;
            }
            return new RdcmConversionParamsImmutable(other, clone: false);
        }

        /// <summary>
        /// Equality is value equality of the wrapped messages, and GetHashCode forwards the same
        /// way, so equal values hash alike. Any object that is not this struct type, including
        /// null, compares unequal.
        /// </summary>
        public override bool Equals(object other)
        {
            return other is RdcmConversionParamsImmutable && Equals((RdcmConversionParamsImmutable)other);
        }
        public bool Equals(RdcmConversionParamsImmutable other)
        {
            return _impl.Equals(other._impl);
        }
        /// <summary>
        /// A nullable argument without a value is never equal, whatever this instance holds.
        /// </summary>
        public bool Equals(RdcmConversionParamsImmutable? other)
        {
            if (!other.HasValue)
            {
                return false;
            }
            return _impl.Equals(other.Value._impl);
        }
        public override int GetHashCode()
        {
            return _impl.GetHashCode();
        }
        public override string ToString()
        {
            return _impl.ToString();
        }
        /// <summary>
        /// Equals(left, right) binds to the static object.Equals, which boxes both operands; the
        /// boxes are distinct non-null references, so it calls left.Equals(object), which casts and
        /// ends in the wrapped messages' Equals. Two values wrapping equal messages therefore
        /// compare ==.
        /// </summary>
        public static bool operator ==(RdcmConversionParamsImmutable left, RdcmConversionParamsImmutable right)
        {
            return Equals(left, right);
        }
        public static bool operator !=(RdcmConversionParamsImmutable left, RdcmConversionParamsImmutable right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Each enumeration wraps every element through the implicit conversion without copying;
        /// nothing is cached, so each pass over the sequence builds new wrappers around the same
        /// element objects.
        /// </summary>
        public System.Collections.Generic.IEnumerable<ContentOptionsImmutable> ContentOptions => _impl.ContentOptions.Select(t => (ContentOptionsImmutable?)t!).Select(t => t.Value);
        /// <summary>
        /// Throws NullReferenceException when the field is unset instead of returning a default;
        /// check HasMboCorrectionOptions first.
        /// </summary>
        public MBOCorrectionOptionsImmutable MboCorrectionOptions {
            get
            {
                if ((_impl.MboCorrectionOptions == null))
                {
                    throw new NullReferenceException(@"MboCorrectionOptions");
                }
                return (((MBOCorrectionOptionsImmutable?)_impl.MboCorrectionOptions))!.Value;
            }
        }
        public bool HasMboCorrectionOptions => (_impl.MboCorrectionOptions != null);
        public int MboCorrectionThreshold => _impl.MboCorrectionThreshold;
        public uint MboMaxOrderPerPriceLevelCount => _impl.MboMaxOrderPerPriceLevelCount;
        public uint MboMaxPriceLevelCount => _impl.MboMaxPriceLevelCount;
        /// <summary>
        /// Builds a new message field by field: a null argument keeps the current value and any
        /// non-null one replaces it. For example, with(mbo_correction_threshold: 0) on a value
        /// whose threshold is 7 and MboMaxPriceLevelCount is 10 gives threshold 0 and count 10,
        /// since 0 is not null. Because null means keep, the nested options message cannot be
        /// cleared here; CloneToMutable allows that.
        /// </summary>
        public RdcmConversionParamsImmutable with(System.Collections.Generic.IEnumerable<ContentOptions>? content_options = null, MBOCorrectionOptions? mbo_correction_options = null, int? mbo_correction_threshold = null, uint? mbo_max_order_per_price_level_count = null, uint? mbo_max_price_level_count = null)
        {
            var impl = new RdcmConversionParams();
            // The new message starts empty, so a passed sequence replaces the whole list rather
            // than appending; an empty sequence yields an empty list.
            impl.ContentOptions.AddRange((content_options ?? _impl.ContentOptions));
            impl.MboCorrectionOptions = (mbo_correction_options ?? _impl.MboCorrectionOptions);
            impl.MboCorrectionThreshold = (mbo_correction_threshold ?? _impl.MboCorrectionThreshold);
            impl.MboMaxOrderPerPriceLevelCount = (mbo_max_order_per_price_level_count ?? _impl.MboMaxOrderPerPriceLevelCount);
            impl.MboMaxPriceLevelCount = (mbo_max_price_level_count ?? _impl.MboMaxPriceLevelCount);
            // The message was created in this method and is referenced nowhere else, so it is
            // wrapped without a further clone.
            return new RdcmConversionParamsImmutable(impl, false);
        }
    }

    /// <summary>
    /// Read-only view of a CoconutReplayHeader message, built, compared and copied the same way as
    /// RdcmConversionParamsImmutable.
    /// </summary>
    public readonly struct CoconutReplayHeaderImmutable : briribex.api.IImmutableMessage
    {
        private readonly CoconutReplayHeader _impl;

        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => CoconutReplayHeader.Descriptor;
        Google.Protobuf.Reflection.MessageDescriptor briribex.api.IImmutableMessage.Descriptor => CoconutReplayHeader.Descriptor;

        public int CalculateSize()
        {
            return _impl.CalculateSize();
        }
        public void WriteTo(Google.Protobuf.CodedOutputStream output)
        {
            _impl.WriteTo(output);
        }

        /// <summary>
        /// Clones src, so the header keeps its values if the caller edits the original afterwards.
        /// </summary>
        public CoconutReplayHeaderImmutable(CoconutReplayHeader src)
        {
            if (src == null)
            {
                throw new NullReferenceException(@"CoconutReplayHeader");
            }
            _impl = src.Clone();
        }

        private CoconutReplayHeaderImmutable(CoconutReplayHeader src, bool clone)
        {
            if (src == null)
            {
                throw new NullReferenceException(@"CoconutReplayHeader");
            }
            _impl = clone ? src.Clone() : src;
        }
        public CoconutReplayHeader CloneToMutable()
        {
            return _impl.Clone();
        }

        /// <summary>
        /// Shares rather than copies the header; the nested parameters getter likewise uses the
        /// matching conversion to wrap its sub-message.
        /// </summary>
        public static implicit operator CoconutReplayHeaderImmutable?(CoconutReplayHeader other)
        {
            if (other == null)
            {
                return null;
            }
            return new CoconutReplayHeaderImmutable(other, clone: false);
        }

        public override bool Equals(object other)
        {
            return other is CoconutReplayHeaderImmutable && Equals((CoconutReplayHeaderImmutable)other);
        }
        public bool Equals(CoconutReplayHeaderImmutable other)
        {
            return _impl.Equals(other._impl);
        }
        /// <summary>
        /// Returns false for an empty nullable rather than throwing.
        /// </summary>
        public bool Equals(CoconutReplayHeaderImmutable? other)
        {
            if (!other.HasValue)
            {
                return false;
            }
            return _impl.Equals(other.Value._impl);
        }
        public override int GetHashCode()
        {
            return _impl.GetHashCode();
        }
        public override string ToString()
        {
            return _impl.ToString();
        }
        /// <summary>
        /// Resolves through object.Equals and the boxed Equals override, ending in message value
        /// equality.
        /// </summary>
        public static bool operator ==(CoconutReplayHeaderImmutable left, CoconutReplayHeaderImmutable right)
        {
            return Equals(left, right);
        }
        public static bool operator !=(CoconutReplayHeaderImmutable left, CoconutReplayHeaderImmutable right)
        {
            return !(left == right);
        }

        public string Magic => _impl.Magic;
        public uint Version => _impl.Version;
        public long Timestamp => _impl.Timestamp;
        public string Host => _impl.Host;
        public int NaggleMs => _impl.NaggleMs;
        /// <summary>
        /// Wraps the nested parameters without copying; throws NullReferenceException when the
        /// header has none, so test HasRdcmConversionParams first.
        /// </summary>
        public RdcmConversionParamsImmutable RdcmConversionParams {
            get
            {
                if ((_impl.RdcmConversionParams == null))
                {
                    throw new NullReferenceException(@"RdcmConversionParams");
                }
                return (((RdcmConversionParamsImmutable?)_impl.RdcmConversionParams))!.Value;
            }
        }
        public bool HasRdcmConversionParams => (_impl.RdcmConversionParams != null);
        /// <summary>
        /// Same keep-on-null rule as the other with methods; for instance with(version: 2) copies
        /// Magic, Timestamp, Host, NaggleMs and the parameters from this header and sets only
        /// Version to 2.
        /// </summary>
        public CoconutReplayHeaderImmutable with(string? magic = null, uint? version = null, long? timestamp = null, string? host = null, int? naggle_ms = null, RdcmConversionParams? rdcm_conversion_params = null)
        {
            var impl = new CoconutReplayHeader();
            impl.Magic = (magic ?? _impl.Magic);
            impl.Version = (version ?? _impl.Version);
            impl.Timestamp = (timestamp ?? _impl.Timestamp);
            impl.Host = (host ?? _impl.Host);
            impl.NaggleMs = (naggle_ms ?? _impl.NaggleMs);
            // The argument is the mutable RdcmConversionParams type; a null argument keeps the
            // existing sub-message, so the header's parameters cannot be removed this way.
            impl.RdcmConversionParams = (rdcm_conversion_params ?? _impl.RdcmConversionParams);
            return new CoconutReplayHeaderImmutable(impl, false);
        }
    }

    /// <summary>
    /// Read-only view of an IncrementalPacketCacheRecord: scalar timestamps and sequence numbers
    /// plus two repeated update lists, each exposed as wrapper structs.
    /// </summary>
    public readonly struct IncrementalPacketCacheRecordImmutable : briribex.api.IImmutableMessage
    {
        private readonly IncrementalPacketCacheRecord _impl;

        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => IncrementalPacketCacheRecord.Descriptor;
        Google.Protobuf.Reflection.MessageDescriptor briribex.api.IImmutableMessage.Descriptor => IncrementalPacketCacheRecord.Descriptor;

        public int CalculateSize()
        {
            return _impl.CalculateSize();
        }
        public void WriteTo(Google.Protobuf.CodedOutputStream output)
        {
            _impl.WriteTo(output);
        }

        /// <summary>
        /// Clones src, so the record is not affected by later edits to the caller's message.
        /// </summary>
        public IncrementalPacketCacheRecordImmutable(IncrementalPacketCacheRecord src)
        {
            if (src == null)
            {
                throw new NullReferenceException(@"IncrementalPacketCacheRecord");
            }
            _impl = src.Clone();
        }

        private IncrementalPacketCacheRecordImmutable(IncrementalPacketCacheRecord src, bool clone)
        {
            if (src == null)
            {
                throw new NullReferenceException(@"IncrementalPacketCacheRecord");
            }
            _impl = clone ? src.Clone() : src;
        }
        public IncrementalPacketCacheRecord CloneToMutable()
        {
            return _impl.Clone();
        }

        /// <summary>
        /// Wraps without cloning; a null record converts to null.
        /// </summary>
        public static implicit operator IncrementalPacketCacheRecordImmutable?(IncrementalPacketCacheRecord other)
        {
            if (other == null)
            {
                return null;
            }
            return new IncrementalPacketCacheRecordImmutable(other, clone: false);
        }

        public override bool Equals(object other)
        {
            return other is IncrementalPacketCacheRecordImmutable && Equals((IncrementalPacketCacheRecordImmutable)other);
        }
        public bool Equals(IncrementalPacketCacheRecordImmutable other)
        {
            return _impl.Equals(other._impl);
        }
        /// <summary>
        /// An empty nullable is never equal, so this returns false without touching the other side.
        /// </summary>
        public bool Equals(IncrementalPacketCacheRecordImmutable? other)
        {
            if (!other.HasValue)
            {
                return false;
            }
            return _impl.Equals(other.Value._impl);
        }
        public override int GetHashCode()
        {
            return _impl.GetHashCode();
        }
        public override string ToString()
        {
            return _impl.ToString();
        }
        public static bool operator ==(IncrementalPacketCacheRecordImmutable left, IncrementalPacketCacheRecordImmutable right)
        {
            return Equals(left, right);
        }
        public static bool operator !=(IncrementalPacketCacheRecordImmutable left, IncrementalPacketCacheRecordImmutable right)
        {
            return !(left == right);
        }

        public ulong PacketTimestamp => _impl.PacketTimestamp;
        public ulong SendingTime => _impl.SendingTime;
        public uint SeqNumBeg => _impl.SeqNumBeg;
        public uint SeqNumEnd => _impl.SeqNumEnd;
        public uint SeqNumMis => _impl.SeqNumMis;
        /// <summary>
        /// Both lists are wrapped lazily per enumeration; enumerating twice gives two sets of
        /// wrappers over the same element messages, which still compare equal because equality is
        /// by content.
        /// </summary>
        public System.Collections.Generic.IEnumerable<IncrementalUpdateImmutable> IncrementalUpdates => _impl.IncrementalUpdates.Select(t => (IncrementalUpdateImmutable?)t!).Select(t => t.Value);
        public System.Collections.Generic.IEnumerable<IncrementalSecurityUpdateImmutable> IncrementalSecurityUpdates => _impl.IncrementalSecurityUpdates.Select(t => (IncrementalSecurityUpdateImmutable?)t!).Select(t => t.Value);
        /// <summary>
        /// Each of the five scalars keeps its current value on null; e.g. with(seq_num_end: 120) on
        /// a record with SeqNumBeg 100 and SeqNumEnd 110 yields 100 and 120, with both update lists
        /// taken from this record.
        /// </summary>
        public IncrementalPacketCacheRecordImmutable with(ulong? packet_timestamp = null, ulong? sending_time = null, uint? seq_num_beg = null, uint? seq_num_end = null, uint? seq_num_mis = null, System.Collections.Generic.IEnumerable<IncrementalUpdate>? incremental_updates = null, System.Collections.Generic.IEnumerable<IncrementalSecurityUpdate>? incremental_security_updates = null)
        {
            var impl = new IncrementalPacketCacheRecord();
            impl.PacketTimestamp = (packet_timestamp ?? _impl.PacketTimestamp);
            impl.SendingTime = (sending_time ?? _impl.SendingTime);
            impl.SeqNumBeg = (seq_num_beg ?? _impl.SeqNumBeg);
            impl.SeqNumEnd = (seq_num_end ?? _impl.SeqNumEnd);
            impl.SeqNumMis = (seq_num_mis ?? _impl.SeqNumMis);
            // A passed sequence replaces that list entirely; the two lists are chosen
            // independently, so replacing one keeps the other.
            impl.IncrementalUpdates.AddRange((incremental_updates ?? _impl.IncrementalUpdates));
            impl.IncrementalSecurityUpdates.AddRange((incremental_security_updates ?? _impl.IncrementalSecurityUpdates));
            return new IncrementalPacketCacheRecordImmutable(impl, false);
        }
    }

    /// <summary>
    /// Read-only view of an IncrementalSecurityUpdate, whose Security and TradeReferencePrice
    /// sub-messages are optional and come back as immutable wrappers.
    /// </summary>
    public readonly struct IncrementalSecurityUpdateImmutable : briribex.api.IImmutableMessage
    {
        private readonly IncrementalSecurityUpdate _impl;

        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => IncrementalSecurityUpdate.Descriptor;
        Google.Protobuf.Reflection.MessageDescriptor briribex.api.IImmutableMessage.Descriptor => IncrementalSecurityUpdate.Descriptor;

        public int CalculateSize()
        {
            return _impl.CalculateSize();
        }
        public void WriteTo(Google.Protobuf.CodedOutputStream output)
        {
            _impl.WriteTo(output);
        }

        /// <summary>
        /// Clones src, so the update keeps its values if the source message changes later.
        /// </summary>
        public IncrementalSecurityUpdateImmutable(IncrementalSecurityUpdate src)
        {
            if (src == null)
            {
                throw new NullReferenceException(@"IncrementalSecurityUpdate");
            }
            _impl = src.Clone();
        }

        private IncrementalSecurityUpdateImmutable(IncrementalSecurityUpdate src, bool clone)
        {
            if (src == null)
            {
                throw new NullReferenceException(@"IncrementalSecurityUpdate");
            }
            _impl = clone ? src.Clone() : src;
        }
        public IncrementalSecurityUpdate CloneToMutable()
        {
            return _impl.Clone();
        }

        public static implicit operator IncrementalSecurityUpdateImmutable?(IncrementalSecurityUpdate other)
        {
            if (other == null)
            {
                return null;
            }
            return new IncrementalSecurityUpdateImmutable(other, clone: false);
        }

        public override bool Equals(object other)
        {
            return other is IncrementalSecurityUpdateImmutable && Equals((IncrementalSecurityUpdateImmutable)other);
        }
        public bool Equals(IncrementalSecurityUpdateImmutable other)
        {
            return _impl.Equals(other._impl);
        }
        public bool Equals(IncrementalSecurityUpdateImmutable? other)
        {
            if (!other.HasValue)
            {
                return false;
            }
            return _impl.Equals(other.Value._impl);
        }
        public override int GetHashCode()
        {
            return _impl.GetHashCode();
        }
        public override string ToString()
        {
            return _impl.ToString();
        }
        public static bool operator ==(IncrementalSecurityUpdateImmutable left, IncrementalSecurityUpdateImmutable right)
        {
            return Equals(left, right);
        }
        public static bool operator !=(IncrementalSecurityUpdateImmutable left, IncrementalSecurityUpdateImmutable right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Wraps the security through the implicit conversion of briribex.api.SecurityImmutable;
        /// throws NullReferenceException when unset, so check HasSecurity first.
        /// </summary>
        public briribex.api.SecurityImmutable Security {
            get
            {
                if ((_impl.Security == null))
                {
                    throw new NullReferenceException(@"Security");
                }
                return (((briribex.api.SecurityImmutable?)_impl.Security))!.Value;
            }
        }
        public bool HasSecurity => (_impl.Security != null);
        public IncrementalSecurityUpdate.Types.ActionType Action => _impl.Action;
        public uint MarketDepthDirect => _impl.MarketDepthDirect;
        public uint MarketDepthImplied => _impl.MarketDepthImplied;
        public int DisplayFactor => _impl.DisplayFactor;
        /// <summary>
        /// Same unset rule as Security: test HasTradeReferencePrice before reading.
        /// </summary>
        public PriceMessageImmutable TradeReferencePrice {
            get
            {
                if ((_impl.TradeReferencePrice == null))
                {
                    throw new NullReferenceException(@"TradeReferencePrice");
                }
                return (((PriceMessageImmutable?)_impl.TradeReferencePrice))!.Value;
            }
        }
        public bool HasTradeReferencePrice => (_impl.TradeReferencePrice != null);
        /// <summary>
        /// Copies every field from this update unless an argument overrides it; e.g.
        /// with(market_depth_direct: 5) on an update with MarketDepthImplied 2 yields direct 5 and
        /// implied 2. Security and TradeReferencePrice take the mutable message types, and null
        /// keeps the existing sub-message.
        /// </summary>
        public IncrementalSecurityUpdateImmutable with(briribex.api.Security? security = null, IncrementalSecurityUpdate.Types.ActionType? action = null, uint? market_depth_direct = null, uint? market_depth_implied = null, int? display_factor = null, PriceMessage? trade_reference_price = null)
        {
            var impl = new IncrementalSecurityUpdate();
            impl.Security = (security ?? _impl.Security);
            impl.Action = (action ?? _impl.Action);
            impl.MarketDepthDirect = (market_depth_direct ?? _impl.MarketDepthDirect);
            impl.MarketDepthImplied = (market_depth_implied ?? _impl.MarketDepthImplied);
            impl.DisplayFactor = (display_factor ?? _impl.DisplayFactor);
            impl.TradeReferencePrice = (trade_reference_price ?? _impl.TradeReferencePrice);
            // Wrapped without cloning because the message was built in this method.
            return new IncrementalSecurityUpdateImmutable(impl, false);
        }
    }
}
