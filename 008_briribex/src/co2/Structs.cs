/*
 * Wraps five protobuf message types in read-only value structs so they can be passed around
 * without callers editing them. Each struct holds one message in _impl and forwards size,
 * serialization, equality, hashing, text and field reads to it, turning nested and repeated
 * message fields into the matching wrapper types. The public constructor stores a clone, while the
 * implicit conversion and the with methods store the given or newly built message without cloning.
 * Changes go through with, which builds a fresh message from the arguments and the current values,
 * or through CloneToMutable, which hands out an editable copy.
 */
using System.Linq;

namespace briribex.co2 {
    /// <summary>
    /// Value-type view of a SecurityChannel message. Copying the struct copies only the reference
    /// in _impl, so copies share one message. A default instance holds no message, and members that
    /// read _impl then throw NullReferenceException.
    /// </summary>
    public readonly struct SecurityChannelImmutable : briribex.api.IImmutableMessage {
        /// <summary>
        /// The wrapped message. No member of this struct writes to it after construction, so its
        /// fields change only if code holding the same instance edits it.
        /// </summary>
        private readonly SecurityChannel _impl;

        /// <summary>
        /// Static so callers can reach the message schema without an instance; it returns the same
        /// descriptor as the interface member below.
        /// </summary>
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
            get { return SecurityChannel.Descriptor; }
        }
        /// <summary>
        /// Explicit interface implementation: through IImmutableMessage the descriptor is read on
        /// an instance, but it still ignores _impl, so it also works on a default instance.
        /// </summary>
        Google.Protobuf.Reflection.MessageDescriptor briribex.api.IImmutableMessage.Descriptor {
            get { return SecurityChannel.Descriptor; }
        }

        /// <summary>
        /// Size and serialization forward to the wrapped message, so writing a wrapper yields the
        /// same bytes as writing the message it holds.
        /// </summary>
        public int CalculateSize() { return _impl.CalculateSize(); }
        public void WriteTo(Google.Protobuf.CodedOutputStream output) { _impl.WriteTo(output); }

        /// <summary>
        /// Takes a clone, so later edits to src do not reach this value. A null src fails at once
        /// with a NullReferenceException carrying the type name, rather than at the first member
        /// call.
        /// </summary>
        public SecurityChannelImmutable(SecurityChannel src) {
            if (src==null) {
                throw new System.NullReferenceException("SecurityChannel");
            }
            _impl = src.Clone();
        }

        /// <summary>
        /// The clone flag lets internal callers skip the copy when they own a message nothing else
        /// holds; every call to it in this struct passes false.
        /// </summary>
        private SecurityChannelImmutable(SecurityChannel src, bool clone) {
            if (src==null) {
                throw new System.NullReferenceException("SecurityChannel");
            }
            _impl = clone ? src.Clone() : src;
        }

        /// <summary>
        /// Returns a fresh copy, so edits to the result leave this value unchanged; wrap the edited
        /// copy again with the public constructor.
        /// </summary>
        public SecurityChannel CloneToMutable() { return _impl.Clone(); }

        /// <summary>
        /// Maps a null message to an empty nullable wrapper instead of throwing. It does not clone,
        /// so the wrapper shares the caller's instance and shows any later edits made through that
        /// instance.
        /// </summary>
        public static implicit operator SecurityChannelImmutable?(SecurityChannel other) => other==null ? (SecurityChannelImmutable?)null : new SecurityChannelImmutable(other, false);

        /// <summary>
        /// Only a boxed SecurityChannelImmutable can be equal; any other object, including null or
        /// a mutable SecurityChannel, gives false before _impl is touched.
        /// </summary>
        public override bool Equals(object other) { return other is SecurityChannelImmutable && Equals((SecurityChannelImmutable)other); }

        /// <summary>
        /// Equality is decided by the wrapped messages' own Equals, which for generated protobuf
        /// messages compares field values, so wrappers around distinct but identical messages are
        /// equal.
        /// </summary>
        public bool Equals(SecurityChannelImmutable other) { return _impl.Equals(other._impl); }

        /// <summary>
        /// An empty nullable is never equal to this value.
        /// </summary>
        public bool Equals(SecurityChannelImmutable? other) {
            if (!other.HasValue) { return false; }
            return _impl.Equals(other.Value._impl);
        }

        /// <summary>
        /// The hash comes from the message, so it agrees with Equals above: equal messages give
        /// equal hashes.
        /// </summary>
        public override int GetHashCode() { return _impl.GetHashCode(); }

        public override string ToString() { return _impl.ToString(); }

        /// <summary>
        /// object.Equals boxes both operands and, since neither box is null, calls Equals(object)
        /// on left, which unboxes right and compares the messages.
        /// </summary>
        public static bool operator ==(SecurityChannelImmutable left, SecurityChannelImmutable right) => object.Equals(left, right);

        public static bool operator !=(SecurityChannelImmutable left, SecurityChannelImmutable right) => !(left == right);


        /// <summary>
        /// Each property below reads straight through to _impl on every access, so it reflects the
        /// message's current value rather than a snapshot.
        /// </summary>
        public ulong Time => _impl.Time;

        public briribex.api.SecurityType Type => _impl.Type;

        public briribex.api.Venue Exchange => _impl.Exchange;

        public string Symbol => _impl.Symbol;

        public long TradeCursor => _impl.TradeCursor;

        public long RfqCursor => _impl.RfqCursor;

        public ulong SegmentId => _impl.SegmentId;

        public bool Entitled => _impl.Entitled;

        public ulong TransactTime => _impl.TransactTime;

        public ulong SendingTime => _impl.SendingTime;

        public uint SeqNumBeg => _impl.SeqNumBeg;

        public uint SeqNumEnd => _impl.SeqNumEnd;

        public uint SeqNumMis => _impl.SeqNumMis;

        /// <summary>
        /// Builds a new message rather than changing this one. A null argument keeps the current
        /// field and a non-null one replaces it, so nullable scalars can still set zero or false:
        /// with(entitled: false) yields Entitled false while the other twelve fields copy over. A
        /// null symbol therefore keeps the current Symbol rather than clearing it.
        /// </summary>
        public SecurityChannelImmutable with(ulong? time=null, briribex.api.SecurityType? type=null, briribex.api.Venue? exchange=null, string symbol=null, long? trade_cursor=null, long? rfq_cursor=null, ulong? segment_id=null, bool? entitled=null, ulong? transact_time=null, ulong? sending_time=null, uint? seq_num_beg=null, uint? seq_num_end=null, uint? seq_num_mis=null) {
            var msg = new SecurityChannel();
            msg.Time = time ?? _impl.Time;
            msg.Type = type ?? _impl.Type;
            msg.Exchange = exchange ?? _impl.Exchange;
            msg.Symbol = symbol ?? _impl.Symbol;
            msg.TradeCursor = trade_cursor ?? _impl.TradeCursor;
            msg.RfqCursor = rfq_cursor ?? _impl.RfqCursor;
            msg.SegmentId = segment_id ?? _impl.SegmentId;
            msg.Entitled = entitled ?? _impl.Entitled;
            msg.TransactTime = transact_time ?? _impl.TransactTime;
            msg.SendingTime = sending_time ?? _impl.SendingTime;
            msg.SeqNumBeg = seq_num_beg ?? _impl.SeqNumBeg;
            msg.SeqNumEnd = seq_num_end ?? _impl.SeqNumEnd;
            msg.SeqNumMis = seq_num_mis ?? _impl.SeqNumMis;
            // The new message is referenced only here, so wrapping it without a clone is enough to
            // keep it unshared.
            return new SecurityChannelImmutable(msg, false);
        }
    }

    /// <summary>
    /// Same wrapper pattern as above, around MDRequest, with one repeated field exposed as a
    /// sequence of wrappers.
    /// </summary>
    public readonly struct MDRequestImmutable : briribex.api.IImmutableMessage {
        private readonly MDRequest _impl;

        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
            get { return MDRequest.Descriptor; }
        }
        Google.Protobuf.Reflection.MessageDescriptor briribex.api.IImmutableMessage.Descriptor {
            get { return MDRequest.Descriptor; }
        }

        public int CalculateSize() { return _impl.CalculateSize(); }
        public void WriteTo(Google.Protobuf.CodedOutputStream output) { _impl.WriteTo(output); }

        public MDRequestImmutable(MDRequest src) {
            if (src==null) {
                throw new System.NullReferenceException("MDRequest");
            }
            _impl = src.Clone();
        }

        private MDRequestImmutable(MDRequest src, bool clone) {
            if (src==null) {
                throw new System.NullReferenceException("MDRequest");
            }
            _impl = clone ? src.Clone() : src;
        }

        public MDRequest CloneToMutable() { return _impl.Clone(); }

        public static implicit operator MDRequestImmutable?(MDRequest other) => other==null ? (MDRequestImmutable?)null : new MDRequestImmutable(other, false);

        public override bool Equals(object other) { return other is MDRequestImmutable && Equals((MDRequestImmutable)other); }

        public bool Equals(MDRequestImmutable other) { return _impl.Equals(other._impl); }

        public bool Equals(MDRequestImmutable? other) {
            if (!other.HasValue) { return false; }
            return _impl.Equals(other.Value._impl);
        }

        public override int GetHashCode() { return _impl.GetHashCode(); }

        public override string ToString() { return _impl.ToString(); }

        public static bool operator ==(MDRequestImmutable left, MDRequestImmutable right) => object.Equals(left, right);

        public static bool operator !=(MDRequestImmutable left, MDRequestImmutable right) => !(left == right);


        /// <summary>
        /// Lazy projection: each enumeration walks the live Channels list and wraps every element
        /// through the implicit conversion, which does not clone, so the yielded values share the
        /// list's element objects. The nullable step exists only to use that conversion; .Value
        /// then unwraps it and would throw on a null element.
        /// </summary>
        public System.Collections.Generic.IEnumerable<SecurityChannelImmutable> Channels => _impl.Channels.Select(t => (SecurityChannelImmutable?)t).Select(t => t.Value);

        public string Host => _impl.Host;

        public uint Flags => _impl.Flags;

        public MDRequest.Types.Discover DiscoverNewChannels => _impl.DiscoverNewChannels;

        /// <summary>
        /// A null channels keeps the current list, while an empty sequence yields a request with no
        /// channels, because the list is rebuilt from whichever sequence is chosen.
        /// </summary>
        public MDRequestImmutable with(System.Collections.Generic.IEnumerable<SecurityChannel> channels=null, string host=null, uint? flags=null, MDRequest.Types.Discover? discover_new_channels=null) {
            var msg = new MDRequest();
            // The fresh message's list starts empty, so AddRange here fully replaces the channels
            // instead of appending to the old ones.
            msg.Channels.AddRange(channels ?? _impl.Channels);
            msg.Host = host ?? _impl.Host;
            msg.Flags = flags ?? _impl.Flags;
            // The enum is taken as nullable so that its zero value can still be passed in to set
            // it.
            msg.DiscoverNewChannels = discover_new_channels ?? _impl.DiscoverNewChannels;
            return new MDRequestImmutable(msg, false);
        }
    }

    /// <summary>
    /// Wrapper for CheckPoint; it holds only scalar fields, so its getters return values with no
    /// nested conversion.
    /// </summary>
    public readonly struct CheckPointImmutable : briribex.api.IImmutableMessage {
        private readonly CheckPoint _impl;

        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
            get { return CheckPoint.Descriptor; }
        }
        Google.Protobuf.Reflection.MessageDescriptor briribex.api.IImmutableMessage.Descriptor {
            get { return CheckPoint.Descriptor; }
        }

        public int CalculateSize() { return _impl.CalculateSize(); }
        public void WriteTo(Google.Protobuf.CodedOutputStream output) { _impl.WriteTo(output); }

        public CheckPointImmutable(CheckPoint src) {
            if (src==null) {
                throw new System.NullReferenceException("CheckPoint");
            }
            _impl = src.Clone();
        }

        private CheckPointImmutable(CheckPoint src, bool clone) {
            if (src==null) {
                throw new System.NullReferenceException("CheckPoint");
            }
            _impl = clone ? src.Clone() : src;
        }

        public CheckPoint CloneToMutable() { return _impl.Clone(); }

        public static implicit operator CheckPointImmutable?(CheckPoint other) => other==null ? (CheckPointImmutable?)null : new CheckPointImmutable(other, false);

        public override bool Equals(object other) { return other is CheckPointImmutable && Equals((CheckPointImmutable)other); }

        public bool Equals(CheckPointImmutable other) { return _impl.Equals(other._impl); }

        public bool Equals(CheckPointImmutable? other) {
            if (!other.HasValue) { return false; }
            return _impl.Equals(other.Value._impl);
        }

        public override int GetHashCode() { return _impl.GetHashCode(); }

        public override string ToString() { return _impl.ToString(); }

        public static bool operator ==(CheckPointImmutable left, CheckPointImmutable right) => object.Equals(left, right);

        public static bool operator !=(CheckPointImmutable left, CheckPointImmutable right) => !(left == right);


        public ulong PacketTimestamp => _impl.PacketTimestamp;

        public uint SeqNum => _impl.SeqNum;

        public uint RptSeq => _impl.RptSeq;

        /// <summary>
        /// Example: on a checkpoint with PacketTimestamp 100, SeqNum 5 and RptSeq 9, with(seq_num:
        /// 6) returns one holding 100, 6 and 9, while the original still reads 5.
        /// </summary>
        public CheckPointImmutable with(ulong? packet_timestamp=null, uint? seq_num=null, uint? rpt_seq=null) {
            var msg = new CheckPoint();
            msg.PacketTimestamp = packet_timestamp ?? _impl.PacketTimestamp;
            msg.SeqNum = seq_num ?? _impl.SeqNum;
            msg.RptSeq = rpt_seq ?? _impl.RptSeq;
            return new CheckPointImmutable(msg, false);
        }
    }

    /// <summary>
    /// Wrapper for ChannelUpdate, whose optional sub-messages each come with a getter and a Has
    /// check, alongside two repeated increment lists and several scalars.
    /// </summary>
    public readonly struct ChannelUpdateImmutable : briribex.api.IImmutableMessage {
        private readonly ChannelUpdate _impl;

        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
            get { return ChannelUpdate.Descriptor; }
        }
        Google.Protobuf.Reflection.MessageDescriptor briribex.api.IImmutableMessage.Descriptor {
            get { return ChannelUpdate.Descriptor; }
        }

        public int CalculateSize() { return _impl.CalculateSize(); }
        public void WriteTo(Google.Protobuf.CodedOutputStream output) { _impl.WriteTo(output); }

        public ChannelUpdateImmutable(ChannelUpdate src) {
            if (src==null) {
                throw new System.NullReferenceException("ChannelUpdate");
            }
            _impl = src.Clone();
        }

        private ChannelUpdateImmutable(ChannelUpdate src, bool clone) {
            if (src==null) {
                throw new System.NullReferenceException("ChannelUpdate");
            }
            _impl = clone ? src.Clone() : src;
        }

        public ChannelUpdate CloneToMutable() { return _impl.Clone(); }

        public static implicit operator ChannelUpdateImmutable?(ChannelUpdate other) => other==null ? (ChannelUpdateImmutable?)null : new ChannelUpdateImmutable(other, false);

        public override bool Equals(object other) { return other is ChannelUpdateImmutable && Equals((ChannelUpdateImmutable)other); }

        public bool Equals(ChannelUpdateImmutable other) { return _impl.Equals(other._impl); }

        public bool Equals(ChannelUpdateImmutable? other) {
            if (!other.HasValue) { return false; }
            return _impl.Equals(other.Value._impl);
        }

        public override int GetHashCode() { return _impl.GetHashCode(); }

        public override string ToString() { return _impl.ToString(); }

        public static bool operator ==(ChannelUpdateImmutable left, ChannelUpdateImmutable right) => object.Equals(left, right);

        public static bool operator !=(ChannelUpdateImmutable left, ChannelUpdateImmutable right) => !(left == right);


        public uint Key => _impl.Key;

        /// <summary>
        /// Throws NullReferenceException when the sub-message is unset instead of returning a
        /// default, so check HasSecurity first; when it is set, the getter converts through the
        /// nullable wrapper conversion and unwraps the result.
        /// </summary>
        public briribex.api.SecurityImmutable Security { get {
            if (_impl.Security == null) { throw new System.NullReferenceException("Security"); }
            return ((briribex.api.SecurityImmutable?)_impl.Security).Value;
        }}
        public bool HasSecurity { get { return _impl.Security != null; }}
        /// <summary>
        /// Direct and Implied share the BookMessage type and its wrapper but read separate fields
        /// of the message.
        /// </summary>
        public BookMessageImmutable Direct { get {
            if (_impl.Direct == null) { throw new System.NullReferenceException("Direct"); }
            return ((BookMessageImmutable?)_impl.Direct).Value;
        }}
        public bool HasDirect { get { return _impl.Direct != null; }}
        public BookMessageImmutable Implied { get {
            if (_impl.Implied == null) { throw new System.NullReferenceException("Implied"); }
            return ((BookMessageImmutable?)_impl.Implied).Value;
        }}
        public bool HasImplied { get { return _impl.Implied != null; }}
        public MiscMessageImmutable Misc { get {
            if (_impl.Misc == null) { throw new System.NullReferenceException("Misc"); }
            return ((MiscMessageImmutable?)_impl.Misc).Value;
        }}
        public bool HasMisc { get { return _impl.Misc != null; }}
        public TradeMessageImmutable LastTrade { get {
            if (_impl.LastTrade == null) { throw new System.NullReferenceException("LastTrade"); }
            return ((TradeMessageImmutable?)_impl.LastTrade).Value;
        }}
        public bool HasLastTrade { get { return _impl.LastTrade != null; }}
        public TopBookMessageImmutable Bbo { get {
            if (_impl.Bbo == null) { throw new System.NullReferenceException("Bbo"); }
            return ((TopBookMessageImmutable?)_impl.Bbo).Value;
        }}
        public bool HasBbo { get { return _impl.Bbo != null; }}

        /// <summary>
        /// Status has no Has check or null guard because it is a value type, not a sub-message.
        /// </summary>
        public SecurityStatus Status => _impl.Status;

        public MBOFixedBookImmutable MboFixedBook { get {
            if (_impl.MboFixedBook == null) { throw new System.NullReferenceException("MboFixedBook"); }
            return ((MBOFixedBookImmutable?)_impl.MboFixedBook).Value;
        }}
        public bool HasMboFixedBook { get { return _impl.MboFixedBook != null; }}
        public TradesSummaryImmutable TradesSummary { get {
            if (_impl.TradesSummary == null) { throw new System.NullReferenceException("TradesSummary"); }
            return ((TradesSummaryImmutable?)_impl.TradesSummary).Value;
        }}
        public bool HasTradesSummary { get { return _impl.TradesSummary != null; }}

        /// <summary>
        /// Both increment lists are lazy wrapping projections like Channels in MDRequestImmutable,
        /// rebuilt on each enumeration from the live lists.
        /// </summary>
        public System.Collections.Generic.IEnumerable<MBPPriceLevelUpdateImmutable> MbpIncrements => _impl.MbpIncrements.Select(t => (MBPPriceLevelUpdateImmutable?)t).Select(t => t.Value);

        public System.Collections.Generic.IEnumerable<MBOOrderUpdateImmutable> MboIncrements => _impl.MboIncrements.Select(t => (MBOOrderUpdateImmutable?)t).Select(t => t.Value);

        public CheckPointImmutable Checkpoint { get {
            if (_impl.Checkpoint == null) { throw new System.NullReferenceException("Checkpoint"); }
            return ((CheckPointImmutable?)_impl.Checkpoint).Value;
        }}
        public bool HasCheckpoint { get { return _impl.Checkpoint != null; }}

        public uint RptSeq => _impl.RptSeq;

        public uint RptSeqMis => _impl.RptSeqMis;

        public ulong TransactTime => _impl.TransactTime;

        /// <summary>
        /// Same keep-or-replace rule as the other with methods. For sub-messages, null keeps the
        /// current one, so a with call cannot remove a set Security, Direct or other nested
        /// message; only a non-null argument changes it. The increment lists are rebuilt, so an
        /// empty sequence drops them while null keeps them.
        /// </summary>
        public ChannelUpdateImmutable with(uint? key=null, briribex.api.Security security=null, BookMessage direct=null, BookMessage implied=null, MiscMessage misc=null, TradeMessage last_trade=null, TopBookMessage bbo=null, SecurityStatus? status=null, MBOFixedBook mbo_fixed_book=null, TradesSummary trades_summary=null, System.Collections.Generic.IEnumerable<MBPPriceLevelUpdate> mbp_increments=null, System.Collections.Generic.IEnumerable<MBOOrderUpdate> mbo_increments=null, CheckPoint checkpoint=null, uint? rpt_seq=null, uint? rpt_seq_mis=null, ulong? transact_time=null) {
            var msg = new ChannelUpdate();
            msg.Key = key ?? _impl.Key;
            msg.Security = security ?? _impl.Security;
            msg.Direct = direct ?? _impl.Direct;
            msg.Implied = implied ?? _impl.Implied;
            msg.Misc = misc ?? _impl.Misc;
            msg.LastTrade = last_trade ?? _impl.LastTrade;
            msg.Bbo = bbo ?? _impl.Bbo;
            msg.Status = status ?? _impl.Status;
            msg.MboFixedBook = mbo_fixed_book ?? _impl.MboFixedBook;
            msg.TradesSummary = trades_summary ?? _impl.TradesSummary;
            msg.MbpIncrements.AddRange(mbp_increments ?? _impl.MbpIncrements);
            msg.MboIncrements.AddRange(mbo_increments ?? _impl.MboIncrements);
            msg.Checkpoint = checkpoint ?? _impl.Checkpoint;
            msg.RptSeq = rpt_seq ?? _impl.RptSeq;
            msg.RptSeqMis = rpt_seq_mis ?? _impl.RptSeqMis;
            msg.TransactTime = transact_time ?? _impl.TransactTime;
            return new ChannelUpdateImmutable(msg, false);
        }
    }

    /// <summary>
    /// Wrapper for ChannelSnapshot, a list of ChannelUpdate messages, which nests the ChannelUpdate
    /// wrapper above.
    /// </summary>
    public readonly struct ChannelSnapshotImmutable : briribex.api.IImmutableMessage {
        private readonly ChannelSnapshot _impl;

        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
            get { return ChannelSnapshot.Descriptor; }
        }
        Google.Protobuf.Reflection.MessageDescriptor briribex.api.IImmutableMessage.Descriptor {
            get { return ChannelSnapshot.Descriptor; }
        }

        public int CalculateSize() { return _impl.CalculateSize(); }
        public void WriteTo(Google.Protobuf.CodedOutputStream output) { _impl.WriteTo(output); }

        public ChannelSnapshotImmutable(ChannelSnapshot src) {
            if (src==null) {
                throw new System.NullReferenceException("ChannelSnapshot");
            }
            _impl = src.Clone();
        }

        private ChannelSnapshotImmutable(ChannelSnapshot src, bool clone) {
            if (src==null) {
                throw new System.NullReferenceException("ChannelSnapshot");
            }
            _impl = clone ? src.Clone() : src;
        }

        public ChannelSnapshot CloneToMutable() { return _impl.Clone(); }

        public static implicit operator ChannelSnapshotImmutable?(ChannelSnapshot other) => other==null ? (ChannelSnapshotImmutable?)null : new ChannelSnapshotImmutable(other, false);

        public override bool Equals(object other) { return other is ChannelSnapshotImmutable && Equals((ChannelSnapshotImmutable)other); }

        public bool Equals(ChannelSnapshotImmutable other) { return _impl.Equals(other._impl); }

        public bool Equals(ChannelSnapshotImmutable? other) {
            if (!other.HasValue) { return false; }
            return _impl.Equals(other.Value._impl);
        }

        public override int GetHashCode() { return _impl.GetHashCode(); }

        public override string ToString() { return _impl.ToString(); }

        public static bool operator ==(ChannelSnapshotImmutable left, ChannelSnapshotImmutable right) => object.Equals(left, right);

        public static bool operator !=(ChannelSnapshotImmutable left, ChannelSnapshotImmutable right) => !(left == right);


        /// <summary>
        /// Yields one ChannelUpdateImmutable per snapshot entry without cloning, so the Has checks
        /// and sub-message getters on each one see the entries inside this snapshot.
        /// </summary>
        public System.Collections.Generic.IEnumerable<ChannelUpdateImmutable> Snapshots => _impl.Snapshots.Select(t => (ChannelUpdateImmutable?)t).Select(t => t.Value);

        /// <summary>
        /// With no argument, the result holds a new list built from the current snapshots and
        /// compares equal to this value.
        /// </summary>
        public ChannelSnapshotImmutable with(System.Collections.Generic.IEnumerable<ChannelUpdate> snapshots=null) {
            var msg = new ChannelSnapshot();
            msg.Snapshots.AddRange(snapshots ?? _impl.Snapshots);
            return new ChannelSnapshotImmutable(msg, false);
        }
    }
}
