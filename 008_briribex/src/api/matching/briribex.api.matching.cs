/*
 * Read-only value wrappers around the matching API's protobuf messages, covering engine removal,
 * trade adjustment and the block-trade create, response, cancel and execute messages with their
 * entries. Each struct holds one message instance. It passes size, serialization, equality,
 * hashing and text straight to that message and exposes the message's fields as get-only
 * properties. An instance comes from the public constructor, which clones, from the implicit
 * conversion, which takes the given instance as is, or from a with call, which builds a fresh
 * message from the current fields plus any non-null overrides. CloneToMutable hands back an
 * editable copy.
 */
using System.Linq;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

namespace briribex.api.matching {

    /// <summary>
    /// Holds a RemoveMatchingEngineRequest whose only field is the venue. Only the two constructors
    /// assign _impl, and both throw NullReferenceException naming the message type when given null.
    /// </summary>
    public readonly struct RemoveMatchingEngineRequestImmutable : IImmutableMessage {
        /// <summary>
        /// Static, so the schema can be reached without an instance. It is the same descriptor the
        /// explicit interface member below returns.
        /// </summary>
        public static pbr::MessageDescriptor Descriptor => global::briribex.api.matching.RemoveMatchingEngineRequest.Descriptor;
        pbr::MessageDescriptor IImmutableMessage.Descriptor => global::briribex.api.matching.RemoveMatchingEngineRequest.Descriptor;
        /// <summary>
        /// The wrapped message. No member of this struct writes to it after construction, so every
        /// read and every serialization sees the same field values.
        /// </summary>
        private readonly global::briribex.api.matching.RemoveMatchingEngineRequest _impl;

        /// <summary>
        /// Size and bytes come from the wrapped message, so the encoding is identical to
        /// serializing the mutable message directly.
        /// </summary>
        public int CalculateSize() => _impl.CalculateSize();

        public void WriteTo(pb::CodedOutputStream output) => _impl.WriteTo(output);

        /// <summary>
        /// Clones src, so edits the caller later makes to src do not show through this wrapper.
        /// </summary>
        public RemoveMatchingEngineRequestImmutable(global::briribex.api.matching.RemoveMatchingEngineRequest src) {
            if (src == null) {
                throw new global::System.NullReferenceException("RemoveMatchingEngineRequest");
            }
            _impl = src.Clone();
        }

        /// <summary>
        /// Private path for a message that is freshly built or handed over. Passing clone false
        /// skips the copy.
        /// </summary>
        private RemoveMatchingEngineRequestImmutable(global::briribex.api.matching.RemoveMatchingEngineRequest src, bool clone) {
            if (src == null) {
                throw new global::System.NullReferenceException("RemoveMatchingEngineRequest");
            }
            _impl = clone ? src.Clone() : src;
        }

        /// <summary>
        /// Returns a separate copy. Editing it leaves this wrapper unchanged, and the edited copy
        /// can be wrapped again through the public constructor.
        /// </summary>
        public global::briribex.api.matching.RemoveMatchingEngineRequest CloneToMutable() => _impl.Clone();

        /// <summary>
        /// A null message maps to an empty nullable instead of throwing. A non-null one is passed
        /// with clone false, so the wrapper refers to the same instance as other, not a copy.
        /// </summary>
        public static implicit operator RemoveMatchingEngineRequestImmutable?(global::briribex.api.matching.RemoveMatchingEngineRequest other) {
            if (other == null) { return null; }
            return new RemoveMatchingEngineRequestImmutable(other, false);
        }

        /// <summary>
        /// A boxed nullable that has a value boxes as the plain struct, so it matches here. Any
        /// other type, or null, gives false.
        /// </summary>
        public override bool Equals(object other) => other is RemoveMatchingEngineRequestImmutable o2 && Equals(o2);

        /// <summary>
        /// Uses the protobuf message's field-by-field equality, not reference identity, so two
        /// wrappers built from separate but equal messages are equal.
        /// </summary>
        public bool Equals(RemoveMatchingEngineRequestImmutable other) => _impl.Equals(other._impl);

        /// <summary>
        /// An empty nullable always compares unequal. One with a value defers to the same message
        /// equality.
        /// </summary>
        public bool Equals(RemoveMatchingEngineRequestImmutable? other) {
            if (!other.HasValue) { return false; }
            return _impl.Equals(other.Value._impl);
        }

        /// <summary>
        /// Taken from the wrapped message, so it agrees with Equals: equal field values give equal
        /// hashes.
        /// </summary>
        public override int GetHashCode() => _impl.GetHashCode();

        public override string ToString() => _impl.ToString();

        /// <summary>
        /// object.Equals boxes both operands and reaches Equals(object) above, so == compares field
        /// values.
        /// </summary>
        public static bool operator ==(RemoveMatchingEngineRequestImmutable left, RemoveMatchingEngineRequestImmutable right) => object.Equals(left, right);

        public static bool operator !=(RemoveMatchingEngineRequestImmutable left, RemoveMatchingEngineRequestImmutable right) => !(left == right);

        public global::briribex.api.Venue Venue => _impl.Venue;

        /// <summary>
        /// Builds a fresh message, and a null argument keeps the current value. For example, with()
        /// copies Venue unchanged, while with(venue: v) replaces it. Clone false is enough because
        /// _obj is never reachable from outside this method.
        /// </summary>
        public RemoveMatchingEngineRequestImmutable with(global::briribex.api.Venue? venue = null) {
            global::briribex.api.matching.RemoveMatchingEngineRequest _obj = new global::briribex.api.matching.RemoveMatchingEngineRequest();
            _obj.Venue = venue ?? _impl.Venue;
            return new RemoveMatchingEngineRequestImmutable(_obj, false);
        }
    }

    /// <summary>
    /// Wraps a TradeAdjustRequest, which carries the venue, security description, original order
    /// id, timestamp, new price and quantity. Construction, conversion and equality follow the same
    /// rules as the struct above.
    /// </summary>
    public readonly struct TradeAdjustRequestImmutable : IImmutableMessage {
        public static pbr::MessageDescriptor Descriptor => global::briribex.api.matching.TradeAdjustRequest.Descriptor;
        pbr::MessageDescriptor IImmutableMessage.Descriptor => global::briribex.api.matching.TradeAdjustRequest.Descriptor;
        private readonly global::briribex.api.matching.TradeAdjustRequest _impl;

        public int CalculateSize() => _impl.CalculateSize();

        public void WriteTo(pb::CodedOutputStream output) => _impl.WriteTo(output);

        public TradeAdjustRequestImmutable(global::briribex.api.matching.TradeAdjustRequest src) {
            if (src == null) {
                throw new global::System.NullReferenceException("TradeAdjustRequest");
            }
            _impl = src.Clone();
        }

        private TradeAdjustRequestImmutable(global::briribex.api.matching.TradeAdjustRequest src, bool clone) {
            if (src == null) {
                throw new global::System.NullReferenceException("TradeAdjustRequest");
            }
            _impl = clone ? src.Clone() : src;
        }

        public global::briribex.api.matching.TradeAdjustRequest CloneToMutable() => _impl.Clone();

        public static implicit operator TradeAdjustRequestImmutable?(global::briribex.api.matching.TradeAdjustRequest other) {
            if (other == null) { return null; }
            // The resulting wrapper refers to the same instance as other, so later edits to other
            // show through it.
            return new TradeAdjustRequestImmutable(other, false);
        }

        public override bool Equals(object other) => other is TradeAdjustRequestImmutable o2 && Equals(o2);

        public bool Equals(TradeAdjustRequestImmutable other) => _impl.Equals(other._impl);

        public bool Equals(TradeAdjustRequestImmutable? other) {
            if (!other.HasValue) { return false; }
            return _impl.Equals(other.Value._impl);
        }

        public override int GetHashCode() => _impl.GetHashCode();

        public override string ToString() => _impl.ToString();

        public static bool operator ==(TradeAdjustRequestImmutable left, TradeAdjustRequestImmutable right) => object.Equals(left, right);

        /// <summary>
        /// Defined as the negation of ==, so the two operators always give opposite answers.
        /// </summary>
        public static bool operator !=(TradeAdjustRequestImmutable left, TradeAdjustRequestImmutable right) => !(left == right);

        public global::briribex.api.Venue Venue => _impl.Venue;

        public string SecurityDesc => _impl.SecurityDesc;

        public string OriginalOrderId => _impl.OriginalOrderId;

        /// <summary>
        /// Throws NullReferenceException when the message carries no timestamp. A protobuf message
        /// field is null when unset, so call HasTimestamp first.
        /// </summary>
        public global::Google.Protobuf.WellKnownTypes.Timestamp Timestamp {
              get {
                    if (_impl.Timestamp == null) {
                      throw new global::System.NullReferenceException("Timestamp");
                    }
                    return _impl.Timestamp;
                  }
            }

        /// <summary>
        /// True only when a Timestamp message is present. This is the test to make before reading
        /// Timestamp.
        /// </summary>
        public bool HasTimestamp => _impl.Timestamp != null;

        public double NewPrice => _impl.NewPrice;

        public uint Quantity => _impl.Quantity;

        /// <summary>
        /// Nullable value parameters let a caller set zero explicitly. For example, with(new_price:
        /// 0.0) sets NewPrice to 0, while leaving it out keeps the old price. For the strings, null
        /// keeps the current text and "" sets it empty. A null timestamp always keeps the current
        /// one, so this method cannot remove a timestamp that is present.
        /// </summary>
        public TradeAdjustRequestImmutable with(global::briribex.api.Venue? venue = null, string security_desc = null, string original_order_id = null, global::Google.Protobuf.WellKnownTypes.Timestamp timestamp = null, double? new_price = null, uint? quantity = null) {
            global::briribex.api.matching.TradeAdjustRequest _obj = new global::briribex.api.matching.TradeAdjustRequest();
            _obj.Venue = venue ?? _impl.Venue;
            _obj.SecurityDesc = security_desc ?? _impl.SecurityDesc;
            _obj.OriginalOrderId = original_order_id ?? _impl.OriginalOrderId;
            // When neither the argument nor the current message has a timestamp, this assigns
            // null. The field then stays unset, and HasTimestamp on the result is false.
            _obj.Timestamp = timestamp ?? _impl.Timestamp;
            _obj.NewPrice = new_price ?? _impl.NewPrice;
            _obj.Quantity = quantity ?? _impl.Quantity;
            return new TradeAdjustRequestImmutable(_obj, false);
        }
    }

    /// <summary>
    /// Wraps one block-trade leg: instrument name, side, amount and price. It is the element type
    /// of the Trades sequences in the create and execution wrappers below.
    /// </summary>
    public readonly struct BlockTradeEntryImmutable : IImmutableMessage {
        public static pbr::MessageDescriptor Descriptor => global::briribex.api.matching.BlockTradeEntry.Descriptor;
        pbr::MessageDescriptor IImmutableMessage.Descriptor => global::briribex.api.matching.BlockTradeEntry.Descriptor;
        private readonly global::briribex.api.matching.BlockTradeEntry _impl;

        public int CalculateSize() => _impl.CalculateSize();

        public void WriteTo(pb::CodedOutputStream output) => _impl.WriteTo(output);

        public BlockTradeEntryImmutable(global::briribex.api.matching.BlockTradeEntry src) {
            if (src == null) {
                throw new global::System.NullReferenceException("BlockTradeEntry");
            }
            _impl = src.Clone();
        }

        private BlockTradeEntryImmutable(global::briribex.api.matching.BlockTradeEntry src, bool clone) {
            if (src == null) {
                throw new global::System.NullReferenceException("BlockTradeEntry");
            }
            _impl = clone ? src.Clone() : src;
        }

        public global::briribex.api.matching.BlockTradeEntry CloneToMutable() => _impl.Clone();

        public static implicit operator BlockTradeEntryImmutable?(global::briribex.api.matching.BlockTradeEntry other) {
            if (other == null) { return null; }
            // The Trades properties below reach this operator through their cast, so each yielded
            // entry wrapper shares its message with the parent's list.
            return new BlockTradeEntryImmutable(other, false);
        }

        public override bool Equals(object other) => other is BlockTradeEntryImmutable o2 && Equals(o2);

        public bool Equals(BlockTradeEntryImmutable other) => _impl.Equals(other._impl);

        public bool Equals(BlockTradeEntryImmutable? other) {
            if (!other.HasValue) { return false; }
            return _impl.Equals(other.Value._impl);
        }

        public override int GetHashCode() => _impl.GetHashCode();

        public override string ToString() => _impl.ToString();

        public static bool operator ==(BlockTradeEntryImmutable left, BlockTradeEntryImmutable right) => object.Equals(left, right);

        public static bool operator !=(BlockTradeEntryImmutable left, BlockTradeEntryImmutable right) => !(left == right);

        public string InstrumentName => _impl.InstrumentName;

        public global::briribex.api.Side Side => _impl.Side;

        public uint Amount => _impl.Amount;

        public double Price => _impl.Price;

        /// <summary>
        /// Only null means keep, so a caller can pass 0 or the enum's zero member explicitly. For
        /// example, with(amount: 5) on an entry with Amount 10 gives Amount 5 and keeps the same
        /// instrument, side and price.
        /// </summary>
        public BlockTradeEntryImmutable with(string instrument_name = null, global::briribex.api.Side? side = null, uint? amount = null, double? price = null) {
            global::briribex.api.matching.BlockTradeEntry _obj = new global::briribex.api.matching.BlockTradeEntry();
            _obj.InstrumentName = instrument_name ?? _impl.InstrumentName;
            _obj.Side = side ?? _impl.Side;
            _obj.Amount = amount ?? _impl.Amount;
            _obj.Price = price ?? _impl.Price;
            return new BlockTradeEntryImmutable(_obj, false);
        }
    }

    /// <summary>
    /// Wraps a BlockTradeCreate, which carries a timestamp, shared secret, creator account name and
    /// a repeated list of entries.
    /// </summary>
    public readonly struct BlockTradeCreateImmutable : IImmutableMessage {
        public static pbr::MessageDescriptor Descriptor => global::briribex.api.matching.BlockTradeCreate.Descriptor;
        pbr::MessageDescriptor IImmutableMessage.Descriptor => global::briribex.api.matching.BlockTradeCreate.Descriptor;
        private readonly global::briribex.api.matching.BlockTradeCreate _impl;

        public int CalculateSize() => _impl.CalculateSize();

        public void WriteTo(pb::CodedOutputStream output) => _impl.WriteTo(output);

        public BlockTradeCreateImmutable(global::briribex.api.matching.BlockTradeCreate src) {
            if (src == null) {
                throw new global::System.NullReferenceException("BlockTradeCreate");
            }
            _impl = src.Clone();
        }

        private BlockTradeCreateImmutable(global::briribex.api.matching.BlockTradeCreate src, bool clone) {
            if (src == null) {
                throw new global::System.NullReferenceException("BlockTradeCreate");
            }
            _impl = clone ? src.Clone() : src;
        }

        public global::briribex.api.matching.BlockTradeCreate CloneToMutable() => _impl.Clone();

        public static implicit operator BlockTradeCreateImmutable?(global::briribex.api.matching.BlockTradeCreate other) {
            if (other == null) { return null; }
            return new BlockTradeCreateImmutable(other, false);
        }

        public override bool Equals(object other) => other is BlockTradeCreateImmutable o2 && Equals(o2);

        public bool Equals(BlockTradeCreateImmutable other) => _impl.Equals(other._impl);

        public bool Equals(BlockTradeCreateImmutable? other) {
            if (!other.HasValue) { return false; }
            return _impl.Equals(other.Value._impl);
        }

        public override int GetHashCode() => _impl.GetHashCode();

        public override string ToString() => _impl.ToString();

        public static bool operator ==(BlockTradeCreateImmutable left, BlockTradeCreateImmutable right) => object.Equals(left, right);

        public static bool operator !=(BlockTradeCreateImmutable left, BlockTradeCreateImmutable right) => !(left == right);

        /// <summary>
        /// Throws NullReferenceException when no timestamp is set. HasTimestamp reports whether one
        /// is present.
        /// </summary>
        public global::Google.Protobuf.WellKnownTypes.Timestamp Timestamp {
              get {
                    if (_impl.Timestamp == null) {
                      throw new global::System.NullReferenceException("Timestamp");
                    }
                    return _impl.Timestamp;
                  }
            }

        public bool HasTimestamp => _impl.Timestamp != null;

        public string SharedSecret => _impl.SharedSecret;

        public string CreatorAccountName => _impl.CreatorAccountName;

        /// <summary>
        /// The Select is lazy, so each enumeration wraps the current entries again. Each element
        /// goes through the implicit conversion and is then unwrapped from the nullable, so each
        /// wrapper refers to the entry held in this message, not a copy.
        /// </summary>
        public scg::IEnumerable<global::briribex.api.matching.BlockTradeEntryImmutable> Trades => _impl.Trades.Select(t => (global::briribex.api.matching.BlockTradeEntryImmutable)t);

        /// <summary>
        /// The trades parameter takes mutable entries, not wrappers. A wrapper's entry can be
        /// turned back into one with CloneToMutable.
        /// </summary>
        public BlockTradeCreateImmutable with(global::Google.Protobuf.WellKnownTypes.Timestamp timestamp = null, string shared_secret = null, string creator_account_name = null, scg::IEnumerable<global::briribex.api.matching.BlockTradeEntry> trades = null) {
            global::briribex.api.matching.BlockTradeCreate _obj = new global::briribex.api.matching.BlockTradeCreate();
            _obj.Timestamp = timestamp ?? _impl.Timestamp;
            _obj.SharedSecret = shared_secret ?? _impl.SharedSecret;
            _obj.CreatorAccountName = creator_account_name ?? _impl.CreatorAccountName;
            // The fresh message starts with an empty list, so AddRange fills it exactly once. A
            // null argument copies the current entries. An empty sequence is not null, so
            // with(trades: new BlockTradeEntry[0]) yields a message with no entries.
            _obj.Trades.AddRange(trades ?? _impl.Trades);
            return new BlockTradeCreateImmutable(_obj, false);
        }
    }

    /// <summary>
    /// Wraps a BlockTradeResponse, which carries a success flag, message text, timestamp and
    /// signature.
    /// </summary>
    public readonly struct BlockTradeResponseImmutable : IImmutableMessage {
        public static pbr::MessageDescriptor Descriptor => global::briribex.api.matching.BlockTradeResponse.Descriptor;
        pbr::MessageDescriptor IImmutableMessage.Descriptor => global::briribex.api.matching.BlockTradeResponse.Descriptor;
        private readonly global::briribex.api.matching.BlockTradeResponse _impl;

        public int CalculateSize() => _impl.CalculateSize();

        public void WriteTo(pb::CodedOutputStream output) => _impl.WriteTo(output);

        public BlockTradeResponseImmutable(global::briribex.api.matching.BlockTradeResponse src) {
            if (src == null) {
                throw new global::System.NullReferenceException("BlockTradeResponse");
            }
            _impl = src.Clone();
        }

        private BlockTradeResponseImmutable(global::briribex.api.matching.BlockTradeResponse src, bool clone) {
            if (src == null) {
                throw new global::System.NullReferenceException("BlockTradeResponse");
            }
            _impl = clone ? src.Clone() : src;
        }

        public global::briribex.api.matching.BlockTradeResponse CloneToMutable() => _impl.Clone();

        public static implicit operator BlockTradeResponseImmutable?(global::briribex.api.matching.BlockTradeResponse other) {
            if (other == null) { return null; }
            return new BlockTradeResponseImmutable(other, false);
        }

        public override bool Equals(object other) => other is BlockTradeResponseImmutable o2 && Equals(o2);

        public bool Equals(BlockTradeResponseImmutable other) => _impl.Equals(other._impl);

        public bool Equals(BlockTradeResponseImmutable? other) {
            if (!other.HasValue) { return false; }
            return _impl.Equals(other.Value._impl);
        }

        public override int GetHashCode() => _impl.GetHashCode();

        public override string ToString() => _impl.ToString();

        public static bool operator ==(BlockTradeResponseImmutable left, BlockTradeResponseImmutable right) => object.Equals(left, right);

        public static bool operator !=(BlockTradeResponseImmutable left, BlockTradeResponseImmutable right) => !(left == right);

        public bool Success => _impl.Success;

        public string Msg => _impl.Msg;

        /// <summary>
        /// Throws NullReferenceException when the response has no timestamp. Check HasTimestamp
        /// before reading it.
        /// </summary>
        public global::Google.Protobuf.WellKnownTypes.Timestamp Timestamp {
              get {
                    if (_impl.Timestamp == null) {
                      throw new global::System.NullReferenceException("Timestamp");
                    }
                    return _impl.Timestamp;
                  }
            }

        public bool HasTimestamp => _impl.Timestamp != null;

        public string Signature => _impl.Signature;

        /// <summary>
        /// success is a bool?, so with(success: false) stores false. Only a null argument keeps the
        /// current flag.
        /// </summary>
        public BlockTradeResponseImmutable with(bool? success = null, string msg = null, global::Google.Protobuf.WellKnownTypes.Timestamp timestamp = null, string signature = null) {
            global::briribex.api.matching.BlockTradeResponse _obj = new global::briribex.api.matching.BlockTradeResponse();
            _obj.Success = success ?? _impl.Success;
            _obj.Msg = msg ?? _impl.Msg;
            _obj.Timestamp = timestamp ?? _impl.Timestamp;
            _obj.Signature = signature ?? _impl.Signature;
            return new BlockTradeResponseImmutable(_obj, false);
        }
    }

    /// <summary>
    /// Wraps a BlockTradeCancelRequest, whose only field is the signature string.
    /// </summary>
    public readonly struct BlockTradeCancelRequestImmutable : IImmutableMessage {
        public static pbr::MessageDescriptor Descriptor => global::briribex.api.matching.BlockTradeCancelRequest.Descriptor;
        pbr::MessageDescriptor IImmutableMessage.Descriptor => global::briribex.api.matching.BlockTradeCancelRequest.Descriptor;
        private readonly global::briribex.api.matching.BlockTradeCancelRequest _impl;

        public int CalculateSize() => _impl.CalculateSize();

        public void WriteTo(pb::CodedOutputStream output) => _impl.WriteTo(output);

        public BlockTradeCancelRequestImmutable(global::briribex.api.matching.BlockTradeCancelRequest src) {
            if (src == null) {
                throw new global::System.NullReferenceException("BlockTradeCancelRequest");
            }
            _impl = src.Clone();
        }

        private BlockTradeCancelRequestImmutable(global::briribex.api.matching.BlockTradeCancelRequest src, bool clone) {
            if (src == null) {
                throw new global::System.NullReferenceException("BlockTradeCancelRequest");
            }
            _impl = clone ? src.Clone() : src;
        }

        public global::briribex.api.matching.BlockTradeCancelRequest CloneToMutable() => _impl.Clone();

        public static implicit operator BlockTradeCancelRequestImmutable?(global::briribex.api.matching.BlockTradeCancelRequest other) {
            if (other == null) { return null; }
            return new BlockTradeCancelRequestImmutable(other, false);
        }

        public override bool Equals(object other) => other is BlockTradeCancelRequestImmutable o2 && Equals(o2);

        public bool Equals(BlockTradeCancelRequestImmutable other) => _impl.Equals(other._impl);

        public bool Equals(BlockTradeCancelRequestImmutable? other) {
            if (!other.HasValue) { return false; }
            return _impl.Equals(other.Value._impl);
        }

        public override int GetHashCode() => _impl.GetHashCode();

        public override string ToString() => _impl.ToString();

        public static bool operator ==(BlockTradeCancelRequestImmutable left, BlockTradeCancelRequestImmutable right) => object.Equals(left, right);

        public static bool operator !=(BlockTradeCancelRequestImmutable left, BlockTradeCancelRequestImmutable right) => !(left == right);

        public string Signature => _impl.Signature;

        /// <summary>
        /// With its single field, with() called with no argument yields a new message that is equal
        /// to this one under Equals but is a distinct instance.
        /// </summary>
        public BlockTradeCancelRequestImmutable with(string signature = null) {
            global::briribex.api.matching.BlockTradeCancelRequest _obj = new global::briribex.api.matching.BlockTradeCancelRequest();
            _obj.Signature = signature ?? _impl.Signature;
            return new BlockTradeCancelRequestImmutable(_obj, false);
        }
    }

    /// <summary>
    /// Wraps a BlockTradeExecution, which carries a timestamp, shared secret, acceptor account
    /// name, a repeated list of entries and the counterparty signature.
    /// </summary>
    public readonly struct BlockTradeExecutionImmutable : IImmutableMessage {
        public static pbr::MessageDescriptor Descriptor => global::briribex.api.matching.BlockTradeExecution.Descriptor;
        pbr::MessageDescriptor IImmutableMessage.Descriptor => global::briribex.api.matching.BlockTradeExecution.Descriptor;
        private readonly global::briribex.api.matching.BlockTradeExecution _impl;

        public int CalculateSize() => _impl.CalculateSize();

        public void WriteTo(pb::CodedOutputStream output) => _impl.WriteTo(output);

        public BlockTradeExecutionImmutable(global::briribex.api.matching.BlockTradeExecution src) {
            if (src == null) {
                throw new global::System.NullReferenceException("BlockTradeExecution");
            }
            _impl = src.Clone();
        }

        private BlockTradeExecutionImmutable(global::briribex.api.matching.BlockTradeExecution src, bool clone) {
            if (src == null) {
                throw new global::System.NullReferenceException("BlockTradeExecution");
            }
            _impl = clone ? src.Clone() : src;
        }

        public global::briribex.api.matching.BlockTradeExecution CloneToMutable() => _impl.Clone();

        public static implicit operator BlockTradeExecutionImmutable?(global::briribex.api.matching.BlockTradeExecution other) {
            if (other == null) { return null; }
            return new BlockTradeExecutionImmutable(other, false);
        }

        public override bool Equals(object other) => other is BlockTradeExecutionImmutable o2 && Equals(o2);

        public bool Equals(BlockTradeExecutionImmutable other) => _impl.Equals(other._impl);

        public bool Equals(BlockTradeExecutionImmutable? other) {
            if (!other.HasValue) { return false; }
            return _impl.Equals(other.Value._impl);
        }

        public override int GetHashCode() => _impl.GetHashCode();

        public override string ToString() => _impl.ToString();

        public static bool operator ==(BlockTradeExecutionImmutable left, BlockTradeExecutionImmutable right) => object.Equals(left, right);

        public static bool operator !=(BlockTradeExecutionImmutable left, BlockTradeExecutionImmutable right) => !(left == right);

        /// <summary>
        /// Throws NullReferenceException when the execution has no timestamp. HasTimestamp tells
        /// whether reading it is possible.
        /// </summary>
        public global::Google.Protobuf.WellKnownTypes.Timestamp Timestamp {
              get {
                    if (_impl.Timestamp == null) {
                      throw new global::System.NullReferenceException("Timestamp");
                    }
                    return _impl.Timestamp;
                  }
            }

        public bool HasTimestamp => _impl.Timestamp != null;

        public string SharedSecret => _impl.SharedSecret;

        public string AcceptorAccountName => _impl.AcceptorAccountName;

        /// <summary>
        /// Built the same way as the Trades property of the create wrapper, so the entries are
        /// wrapped lazily on each enumeration and share their messages with this one.
        /// </summary>
        public scg::IEnumerable<global::briribex.api.matching.BlockTradeEntryImmutable> Trades => _impl.Trades.Select(t => (global::briribex.api.matching.BlockTradeEntryImmutable)t);

        public string CounterpartySignature => _impl.CounterpartySignature;

        /// <summary>
        /// Named arguments let a caller replace one field alone. For example,
        /// with(counterparty_signature: s) keeps the timestamp, secret, acceptor and entries.
        /// </summary>
        public BlockTradeExecutionImmutable with(global::Google.Protobuf.WellKnownTypes.Timestamp timestamp = null, string shared_secret = null, string acceptor_account_name = null, scg::IEnumerable<global::briribex.api.matching.BlockTradeEntry> trades = null, string counterparty_signature = null) {
            global::briribex.api.matching.BlockTradeExecution _obj = new global::briribex.api.matching.BlockTradeExecution();
            _obj.Timestamp = timestamp ?? _impl.Timestamp;
            _obj.SharedSecret = shared_secret ?? _impl.SharedSecret;
            _obj.AcceptorAccountName = acceptor_account_name ?? _impl.AcceptorAccountName;
            // Fills the fresh, empty list once. A null argument copies the current entries, while
            // an empty sequence leaves the list empty.
            _obj.Trades.AddRange(trades ?? _impl.Trades);
            _obj.CounterpartySignature = counterparty_signature ?? _impl.CounterpartySignature;
            return new BlockTradeExecutionImmutable(_obj, false);
        }
    }
}
