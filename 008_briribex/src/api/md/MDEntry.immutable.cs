/*
 * Wraps a protobuf MDEntry message in a read-only struct whose fields can be read only through
 * getters. The public constructor deep-copies its argument with Clone. The implicit conversion and
 * with() wrap an instance without copying, so that instance passes to the wrapper. Nested messages
 * come back as their own read-only wrappers, each guarded by a Has* property. Size, serialization,
 * equality, hashing and text all come from the wrapped message, and with() builds a changed copy
 * field by field.
 */
using pbc = global::Google.Protobuf.Collections;
using pbd = global::Google.Protobuf.Reflection;
using pbr = global::Google.Protobuf;
using scg = global::System.Collections.Generic;

#pragma warning disable 1591, 0612, 3021

namespace briribex.api.md {

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public readonly struct MDEntryImmutable: global::briribex.api.IImmutableMessage {
    /// <summary>
    /// Both constructors reject null, so this is set for any value built through them, and no
    /// member of the struct writes to it afterwards.
    /// </summary>
    private readonly briribex.api.md.MDEntry _impl;

    public static pbd::MessageDescriptor Descriptor {
      get { return global::briribex.api.md.MDEntry.Descriptor; }
    }

    pbd::MessageDescriptor global::briribex.api.IImmutableMessage.Descriptor {
      get { return global::briribex.api.md.MDEntry.Descriptor; }
    }

    public int CalculateSize() {
      return _impl.CalculateSize();
    }

    public void WriteTo(pbr::CodedOutputStream output) {
      _impl.WriteTo(output);
    }

    /// <summary>
    /// Clones src so that later edits the caller makes to src do not reach this value.
    /// </summary>
    public MDEntryImmutable(global::briribex.api.md.MDEntry src) {
      if (src == null) {
        throw new global::System.NullReferenceException("MDEntry");
      }
      _impl = src.Clone();
    }

    /// <summary>
    /// The conversion operator and with() call this with clone false and hand over an instance
    /// without copying it.
    /// </summary>
    private MDEntryImmutable(global::briribex.api.md.MDEntry src, bool clone) {
      if (src == null) {
        throw new global::System.NullReferenceException("MDEntry");
      }
      _impl = clone
        ? src.Clone()
        : src;
    }

    /// <summary>
    /// Returns a fresh deep copy, so edits to the result leave this value unchanged.
    /// </summary>
    public global::briribex.api.md.MDEntry CloneToMutable() {
      return _impl.Clone();
    }

    /// <summary>
    /// Null maps to a null nullable rather than an exception. A non-null message is wrapped without
    /// copying, so the caller and the wrapper share it, and later edits to that message show
    /// through the wrapper.
    /// </summary>
    public static implicit operator MDEntryImmutable?(
        global::briribex.api.md.MDEntry other) {
      if (other == null)
        return null;
      return new MDEntryImmutable(other, clone: false);
    }

    public override bool Equals(object other) {
      return other is MDEntryImmutable &&
          Equals((MDEntryImmutable)other);
    }

    /// <summary>
    /// Equality is that of the wrapped messages, so two wrappers over separately built messages
    /// with the same field values compare equal.
    /// </summary>
    public bool Equals(MDEntryImmutable other) {
      return _impl.Equals(other._impl);
    }

    public bool Equals(MDEntryImmutable? other) {
      if (other == null)
        return false;
      return _impl.Equals(other.Value._impl);
    }

    public override int GetHashCode() {
      return _impl.GetHashCode();
    }

    public override string ToString() {
      return _impl.ToString();
    }

    /// <summary>
    /// object.Equals boxes both sides and lands in Equals(object), then in
    /// Equals(MDEntryImmutable), so this compares content, not references.
    /// </summary>
    public static bool operator ==(
        MDEntryImmutable left, MDEntryImmutable right) {
      return object.Equals(left, right);
    }

    public static bool operator !=(
        MDEntryImmutable left, MDEntryImmutable right) {
      return !(left == right);
    }

    /// <summary>
    /// Throws NullReferenceException naming the field when Id is unset, so test HasId first. The
    /// cast uses MDEntryIDImmutable's implicit conversion, so the result shares the nested message
    /// instead of copying it.
    /// </summary>
    public global::briribex.api.md.MDEntryIDImmutable Id {
      get {
        if (_impl.Id == null) {
          throw new global::System.NullReferenceException("Id");
        }
        return ((global::briribex.api.md.MDEntryIDImmutable?)_impl.Id).Value;
      }
    }
    public bool HasId {
      get { return _impl.Id != null; }
    }

    public global::briribex.co2.SecurityStatus FeedStatus { get {
      return _impl.FeedStatus;
    } }

    /// <summary>
    /// Same guard as Id: it throws naming the field when DirectMbp is unset, so callers test
    /// HasDirectMbp first.
    /// </summary>
    public global::briribex.co2.BookMessageImmutable DirectMbp {
      get {
        if (_impl.DirectMbp == null) {
          throw new global::System.NullReferenceException("DirectMbp");
        }
        return ((global::briribex.co2.BookMessageImmutable?)_impl.DirectMbp).Value;
      }
    }
    public bool HasDirectMbp {
      get { return _impl.DirectMbp != null; }
    }

    public global::briribex.co2.BookMessageImmutable ImpliedMbp {
      get {
        if (_impl.ImpliedMbp == null) {
          throw new global::System.NullReferenceException("ImpliedMbp");
        }
        return ((global::briribex.co2.BookMessageImmutable?)_impl.ImpliedMbp).Value;
      }
    }
    public bool HasImpliedMbp {
      get { return _impl.ImpliedMbp != null; }
    }

    public global::briribex.co2.TradeMessageImmutable LastTrade {
      get {
        if (_impl.LastTrade == null) {
          throw new global::System.NullReferenceException("LastTrade");
        }
        return ((global::briribex.co2.TradeMessageImmutable?)_impl.LastTrade).Value;
      }
    }
    public bool HasLastTrade {
      get { return _impl.LastTrade != null; }
    }

    public global::briribex.co2.LevelStatsMessageImmutable BidStats {
      get {
        if (_impl.BidStats == null) {
          throw new global::System.NullReferenceException("BidStats");
        }
        return ((global::briribex.co2.LevelStatsMessageImmutable?)_impl.BidStats).Value;
      }
    }
    public bool HasBidStats {
      get { return _impl.BidStats != null; }
    }

    public global::briribex.co2.LevelStatsMessageImmutable AskStats {
      get {
        if (_impl.AskStats == null) {
          throw new global::System.NullReferenceException("AskStats");
        }
        return ((global::briribex.co2.LevelStatsMessageImmutable?)_impl.AskStats).Value;
      }
    }
    public bool HasAskStats {
      get { return _impl.AskStats != null; }
    }

    public global::briribex.co2.MiscMessageImmutable Misc {
      get {
        if (_impl.Misc == null) {
          throw new global::System.NullReferenceException("Misc");
        }
        return ((global::briribex.co2.MiscMessageImmutable?)_impl.Misc).Value;
      }
    }
    public bool HasMisc {
      get { return _impl.Misc != null; }
    }

    /// <summary>
    /// A null argument keeps the current value and a non-null one replaces it, so this method can
    /// overwrite a field but cannot clear it. Message fields are assigned by reference, so the new
    /// entry shares them with this one or with the caller's arguments.
    /// </summary>
    public global::briribex.api.md.MDEntryImmutable with(
        global::briribex.api.md.MDEntryID id = null,
        global::briribex.co2.SecurityStatus? feed_status = null,
        global::briribex.co2.BookMessage direct_mbp = null,
        global::briribex.co2.BookMessage implied_mbp = null,
        global::briribex.co2.TradeMessage last_trade = null,
        global::briribex.co2.LevelStatsMessage bid_stats = null,
        global::briribex.co2.LevelStatsMessage ask_stats = null,
        global::briribex.co2.MiscMessage misc = null) {
      var lhs = new global::briribex.api.md.MDEntry {
        Id = id ?? _impl.Id,
      };
      // HasValue decides, not a comparison with the default, so passing the enum's zero value
      // still replaces the current status.
      lhs.FeedStatus = !feed_status.HasValue
          ? _impl.FeedStatus
          : feed_status.GetValueOrDefault();
      lhs.DirectMbp = direct_mbp ?? _impl.DirectMbp;
      lhs.ImpliedMbp = implied_mbp ?? _impl.ImpliedMbp;
      lhs.LastTrade = last_trade ?? _impl.LastTrade;
      lhs.BidStats = bid_stats ?? _impl.BidStats;
      lhs.AskStats = ask_stats ?? _impl.AskStats;
      lhs.Misc = misc ?? _impl.Misc;
      // lhs is new and referenced only here, so it is wrapped without a second copy.
      return new MDEntryImmutable(lhs, clone: false);
    }
  }

}

#pragma warning restore 1591, 0612, 3021
