/*
 * Wraps three generated protobuf exchange-data messages in read-only structs. Each struct holds a
 * private copy of its message and exposes getters, serialization, equality and text, all passed
 * through to that copy. Creating a wrapper, whether through the public constructor or the implicit
 * conversion, clones the caller's message, so later edits to that message never reach the wrapper.
 * CloneToMutable hands out another fresh copy for editing. Changes go through with(), which builds
 * a new message from the given arguments, takes the current value for each null argument, and
 * wraps the result without a second clone.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;

namespace briribex.api
{
    public readonly struct ICEExchangeDataImmutable : IImmutableMessage
    {
        /// <summary>
        /// The wrapper's only state, set once in a constructor; no member hands this instance out,
        /// since CloneToMutable returns a copy.
        /// </summary>
        private readonly ICEExchangeData _impl;

        /// <summary>
        /// The static form gives the schema without needing an instance; the explicit interface
        /// member below returns the same descriptor to code holding only an IImmutableMessage.
        /// </summary>
        public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor { get { return ICEExchangeData.Descriptor; } }
        global::Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor { get { return ICEExchangeData.Descriptor; } }

        /// <summary>
        /// Defers to the wrapped message, so the size and the bytes WriteTo emits match what the
        /// mutable message itself would report and write.
        /// </summary>
        public int CalculateSize()
        {
            return _impl.CalculateSize();
        }

        public void WriteTo(pb::CodedOutputStream output)
        {
            _impl.WriteTo(output);
        }

        /// <summary>
        /// Throws on null and clones the argument, so the wrapper owns its message outright and the
        /// caller may keep editing the original.
        /// </summary>
        public ICEExchangeDataImmutable(ICEExchangeData src)
        {
            if (src == null)
                throw new System.NullReferenceException("ICEExchangeData");
            _impl = src.Clone();
        }

        /// <summary>
        /// Takes the message as is when clone is false, so the wrapper holds the same instance as
        /// the caller. Only with() passes false.
        /// </summary>
        private ICEExchangeDataImmutable(ICEExchangeData src, bool clone)
        {
            if (src == null)
                throw new System.NullReferenceException("ICEExchangeData");
            _impl = clone ? src.Clone() : src;
        }

        /// <summary>
        /// Returns a new copy on each call; editing it leaves this wrapper unchanged. To get an
        /// edited wrapper back, convert the copy or use with().
        /// </summary>
        public ICEExchangeData CloneToMutable()
        {
            return _impl.Clone();
        }

        /// <summary>
        /// Wraps a copy, so later changes to the caller's message do not reach it. A null message gives a
        /// null wrapper rather than throwing.
        /// </summary>
        public static implicit operator ICEExchangeDataImmutable?(ICEExchangeData other)
        {
            if (other == null)
                return null;
            return new ICEExchangeDataImmutable(other, true);
        }

        public override bool Equals(object other)
        {
            // Only a boxed ICEExchangeDataImmutable can match; a boxed mutable ICEExchangeData or
            // null gives false, even when every field is equal.
            return other is ICEExchangeDataImmutable && Equals((ICEExchangeDataImmutable)other);
        }

        public bool Equals(ICEExchangeDataImmutable other)
        {
            // Compares field values through the message's own Equals, not references, so two
            // wrappers cloned from the same message are equal.
            return _impl.Equals(other._impl);
        }

        public bool Equals(ICEExchangeDataImmutable? other)
        {
            // An empty nullable is never equal to an existing wrapper.
            if (!other.HasValue)
                return false;
            return _impl.Equals(other.Value._impl);
        }

        public override int GetHashCode()
        {
            // Built from the same message as Equals, so wrappers that compare equal also hash
            // alike and can serve as dictionary keys.
            return _impl.GetHashCode();
        }

        public override string ToString()
        {
            return _impl.ToString();
        }

        public static bool operator ==(ICEExchangeDataImmutable left, ICEExchangeDataImmutable right)
        {
            // object.Equals boxes both structs and reaches the Equals(object) override, which
            // unboxes and compares the wrapped messages; != is just the negation.
            return object.Equals(left, right);
        }

        public static bool operator !=(ICEExchangeDataImmutable left, ICEExchangeDataImmutable right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Getters only, each reading straight from the private copy. Every field is a number, bool
        /// or string, so nothing returned can be used to alter the wrapped message.
        /// </summary>
        public long ExchangeId { get { return _impl.ExchangeId; } }
        public string SecurityDesc { get { return _impl.SecurityDesc; } }
        public int PriceDenominator { get { return _impl.PriceDenominator; } }
        public int DealDenominator { get { return _impl.DealDenominator; } }
        public int SettleDenominator { get { return _impl.SettleDenominator; } }
        public string MarketDescription { get { return _impl.MarketDescription; } }
        public string ClearedAlias { get { return _impl.ClearedAlias; } }
        public string ProductName { get { return _impl.ProductName; } }
        public string HubAlias { get { return _impl.HubAlias; } }
        public string StripName { get { return _impl.StripName; } }
        public string MicCode { get { return _impl.MicCode; } }
        public bool IsStrip { get { return _impl.IsStrip; } }

        /// <summary>
        /// Each argument left null keeps the current value. For example, x.with(price_denominator:
        /// 100) yields a wrapper whose PriceDenominator is 100 and whose other eleven fields match
        /// x, while x itself is unchanged. Because null means keep, with() cannot set a field to
        /// null.
        /// </summary>
        public ICEExchangeDataImmutable with(
            long? exchange_id = null,
            string security_desc = null,
            int? price_denominator = null,
            int? deal_denominator = null,
            int? settle_denominator = null,
            string market_description = null,
            string cleared_alias = null,
            string product_name = null,
            string hub_alias = null,
            string strip_name = null,
            string mic_code = null,
            bool? is_strip = null
        )
        {
            // The message is created right here and no other code holds it, so it is wrapped with
            // clone set to false and skips a second copy.
            return new ICEExchangeDataImmutable(new ICEExchangeData
            {
                ExchangeId = exchange_id ?? _impl.ExchangeId,
                SecurityDesc = security_desc ?? _impl.SecurityDesc,
                PriceDenominator = price_denominator ?? _impl.PriceDenominator,
                DealDenominator = deal_denominator ?? _impl.DealDenominator,
                SettleDenominator = settle_denominator ?? _impl.SettleDenominator,
                MarketDescription = market_description ?? _impl.MarketDescription,
                ClearedAlias = cleared_alias ?? _impl.ClearedAlias,
                ProductName = product_name ?? _impl.ProductName,
                HubAlias = hub_alias ?? _impl.HubAlias,
                StripName = strip_name ?? _impl.StripName,
                MicCode = mic_code ?? _impl.MicCode,
                IsStrip = is_strip ?? _impl.IsStrip,
            }, false);
        }
    }

    /// <summary>
    /// Read-only view of a QUAREVIAExchangeData message. It follows the same copy, equality and with()
    /// rules as ICEExchangeDataImmutable.
    /// </summary>
    public readonly struct QUAREVIAExchangeDataImmutable : IImmutableMessage
    {
        /// <summary>
        /// Private copy of the message; the public constructor and the implicit conversion clone
        /// into it, as in the ICE wrapper.
        /// </summary>
        private readonly QUAREVIAExchangeData _impl;

        public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor { get { return QUAREVIAExchangeData.Descriptor; } }
        global::Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor { get { return QUAREVIAExchangeData.Descriptor; } }

        public int CalculateSize()
        {
            return _impl.CalculateSize();
        }

        public void WriteTo(pb::CodedOutputStream output)
        {
            _impl.WriteTo(output);
        }

        /// <summary>
        /// Throws on null, then clones, so the caller's message stays separate from the wrapper.
        /// </summary>
        public QUAREVIAExchangeDataImmutable(QUAREVIAExchangeData src)
        {
            if (src == null)
                throw new System.NullReferenceException("QUAREVIAExchangeData");
            _impl = src.Clone();
        }

        /// <summary>
        /// Only with() below passes clone as false, and only for a message it has just built.
        /// </summary>
        private QUAREVIAExchangeDataImmutable(QUAREVIAExchangeData src, bool clone)
        {
            if (src == null)
                throw new System.NullReferenceException("QUAREVIAExchangeData");
            _impl = clone ? src.Clone() : src;
        }

        /// <summary>
        /// A fresh copy on every call; edits to it never reach this wrapper.
        /// </summary>
        public QUAREVIAExchangeData CloneToMutable()
        {
            return _impl.Clone();
        }

        /// <summary>
        /// Wraps a copy, so later changes to the caller's message do not reach it. A null message gives a
        /// null wrapper.
        /// </summary>
        public static implicit operator QUAREVIAExchangeDataImmutable?(QUAREVIAExchangeData other)
        {
            if (other == null)
                return null;
            return new QUAREVIAExchangeDataImmutable(other, true);
        }

        public override bool Equals(object other)
        {
            return other is QUAREVIAExchangeDataImmutable && Equals((QUAREVIAExchangeDataImmutable)other);
        }

        /// <summary>
        /// Field-by-field comparison of the two wrapped messages.
        /// </summary>
        public bool Equals(QUAREVIAExchangeDataImmutable other)
        {
            return _impl.Equals(other._impl);
        }

        public bool Equals(QUAREVIAExchangeDataImmutable? other)
        {
            if (!other.HasValue)
                return false;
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
        /// Boxes both sides and compares through Equals(object), so the result matches Equals.
        /// </summary>
        public static bool operator ==(QUAREVIAExchangeDataImmutable left, QUAREVIAExchangeDataImmutable right)
        {
            return object.Equals(left, right);
        }

        public static bool operator !=(QUAREVIAExchangeDataImmutable left, QUAREVIAExchangeDataImmutable right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Read-only pass-throughs for the message's three fields.
        /// </summary>
        public long ExchangeId { get { return _impl.ExchangeId; } }
        public string SecurityDesc { get { return _impl.SecurityDesc; } }
        public string InstrumentName { get { return _impl.InstrumentName; } }

        /// <summary>
        /// For example, x.with(exchange_id: 7) gives a wrapper with ExchangeId 7 that keeps
        /// SecurityDesc and InstrumentName from x.
        /// </summary>
        public QUAREVIAExchangeDataImmutable with(
            long? exchange_id = null,
            string security_desc = null,
            string instrument_name = null
        )
        {
            return new QUAREVIAExchangeDataImmutable(new QUAREVIAExchangeData
            {
                ExchangeId = exchange_id ?? _impl.ExchangeId,
                SecurityDesc = security_desc ?? _impl.SecurityDesc,
                InstrumentName = instrument_name ?? _impl.InstrumentName,
            }, false);
        }
    }

    /// <summary>
    /// The smallest of the three wrappers, over a message with only an exchange id and a security
    /// description; it copies, compares and rebuilds the same way as the ICE wrapper.
    /// </summary>
    public readonly struct GeneralExchangeDataImmutable : IImmutableMessage
    {
        /// <summary>
        /// Private copy of the message, filled by a constructor and never exposed directly.
        /// </summary>
        private readonly GeneralExchangeData _impl;

        public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor { get { return GeneralExchangeData.Descriptor; } }
        global::Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor { get { return GeneralExchangeData.Descriptor; } }

        public int CalculateSize()
        {
            return _impl.CalculateSize();
        }

        public void WriteTo(pb::CodedOutputStream output)
        {
            _impl.WriteTo(output);
        }

        /// <summary>
        /// Throws on null, then clones, so edits to the caller's message do not reach the wrapper.
        /// </summary>
        public GeneralExchangeDataImmutable(GeneralExchangeData src)
        {
            if (src == null)
                throw new System.NullReferenceException("GeneralExchangeData");
            _impl = src.Clone();
        }

        /// <summary>
        /// Only with() below passes clone as false, for a message no other code holds.
        /// </summary>
        private GeneralExchangeDataImmutable(GeneralExchangeData src, bool clone)
        {
            if (src == null)
                throw new System.NullReferenceException("GeneralExchangeData");
            _impl = clone ? src.Clone() : src;
        }

        /// <summary>
        /// Returns a new copy each time, for callers that need to edit and rewrap.
        /// </summary>
        public GeneralExchangeData CloneToMutable()
        {
            return _impl.Clone();
        }

        /// <summary>
        /// Wraps a copy, so later changes to the caller's message do not reach it. A null message gives a
        /// null wrapper.
        /// </summary>
        public static implicit operator GeneralExchangeDataImmutable?(GeneralExchangeData other)
        {
            if (other == null)
                return null;
            return new GeneralExchangeDataImmutable(other, true);
        }

        public override bool Equals(object other)
        {
            return other is GeneralExchangeDataImmutable && Equals((GeneralExchangeDataImmutable)other);
        }

        public bool Equals(GeneralExchangeDataImmutable other)
        {
            return _impl.Equals(other._impl);
        }

        /// <summary>
        /// An empty nullable gives false; otherwise the two messages are compared by field values.
        /// </summary>
        public bool Equals(GeneralExchangeDataImmutable? other)
        {
            if (!other.HasValue)
                return false;
            return _impl.Equals(other.Value._impl);
        }

        public override int GetHashCode()
        {
            // Comes from the wrapped message, consistent with Equals.
            return _impl.GetHashCode();
        }

        public override string ToString()
        {
            return _impl.ToString();
        }

        public static bool operator ==(GeneralExchangeDataImmutable left, GeneralExchangeDataImmutable right)
        {
            // Goes through Equals(object) after boxing, so == and Equals always agree.
            return object.Equals(left, right);
        }

        public static bool operator !=(GeneralExchangeDataImmutable left, GeneralExchangeDataImmutable right)
        {
            return !(left == right);
        }

        public long ExchangeId { get { return _impl.ExchangeId; } }
        public string SecurityDesc { get { return _impl.SecurityDesc; } }

        /// <summary>
        /// With both arguments null, the result has the same field values as this wrapper but holds
        /// a separate message.
        /// </summary>
        public GeneralExchangeDataImmutable with(
            long? exchange_id = null,
            string security_desc = null
        )
        {
            // For example, g.with(exchange_id: 42) sets ExchangeId to 42, keeps g's SecurityDesc,
            // and wraps the new message without cloning it again.
            return new GeneralExchangeDataImmutable(new GeneralExchangeData
            {
                ExchangeId = exchange_id ?? _impl.ExchangeId,
                SecurityDesc = security_desc ?? _impl.SecurityDesc,
            }, false);
        }
    }
}

#endregion Designer generated code
