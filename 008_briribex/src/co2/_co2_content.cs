/*
 * Two read-only value wrappers around mutable protobuf option messages: one for nine content
 * flags, one for four correction flags. Each struct holds one message in a field and passes size,
 * serialization, equality, hashing, text and flag reads on to it. A mutable copy is available on
 * request. Changed values come from with, which builds a fresh message and wraps it. A default
 * value of either struct holds no message, so any member that touches it throws.
 */
namespace briribex.co2 {
  public readonly struct ContentOptionsImmutable : briribex.api.IImmutableMessage {
    /// <summary>
    /// The wrapped message; it is never modified through this struct and is only handed out as a
    /// clone.
    /// </summary>
    private readonly ContentOptions _impl;
    /// <summary>
    /// The static descriptor serves callers with only the type; the explicit interface property
    /// below returns the same descriptor for callers with only an IImmutableMessage.
    /// </summary>
    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor { get { return global::briribex.co2.ContentOptions.Descriptor; } }
    Google.Protobuf.Reflection.MessageDescriptor briribex.api.IImmutableMessage.Descriptor { get { return global::briribex.co2.ContentOptions.Descriptor; } }
    public int CalculateSize() { return _impl.CalculateSize(); }
    /// <summary>
    /// Serialization writes the wrapped message as is, so the bytes match those of the mutable
    /// original at wrap time.
    /// </summary>
    public void WriteTo(Google.Protobuf.CodedOutputStream output) { _impl.WriteTo(output); }
    public ContentOptionsImmutable(global::briribex.co2.ContentOptions src) {
      // A null source is rejected with NullReferenceException naming the message type, rather than
      // ArgumentNullException.
      if (src == null) throw new System.NullReferenceException("ContentOptions");
      // Copying here means later edits to the caller's instance cannot change this value.
      _impl = src.Clone();
    }
    /// <summary>
    /// Takes clone=false only where the message is freshly built or, in the implicit conversion,
    /// given by the caller; the flag skips a copy.
    /// </summary>
    private ContentOptionsImmutable(global::briribex.co2.ContentOptions src, bool clone) {
      if (src == null) throw new System.NullReferenceException("ContentOptions");
      _impl = clone ? src.Clone() : src;
    }
    /// <summary>
    /// Returns a clone, so edits to the result leave this value unchanged.
    /// </summary>
    public global::briribex.co2.ContentOptions CloneToMutable() {
      return _impl.Clone();
    }
    /// <summary>Conversion from a mutable ContentOptions.</summary>
    /// <param name="other">null allowed.</param>
    public static implicit operator System.Nullable<global::briribex.co2.ContentOptionsImmutable>(global::briribex.co2.ContentOptions other) {
      if (other == null) {
        return null;
      } else {
        return new global::briribex.co2.ContentOptionsImmutable(other, false)
;      }
    }
    /// <summary>
    /// Matches only a boxed ContentOptionsImmutable; a boxed Nullable with a value boxes to that
    /// type too, so it also matches.
    /// </summary>
    public override bool Equals(object other) {
      return (other is ContentOptionsImmutable && Equals((ContentOptionsImmutable)other));
    }
    public bool Equals(ContentOptionsImmutable other) {
      // Equality is the message's own field-by-field comparison, not reference identity of the two
      // wrapped instances.
      return _impl.Equals(other._impl);
    }
    public bool Equals(System.Nullable<global::briribex.co2.ContentOptionsImmutable> other) {
      // An empty Nullable never equals a value, since this side always holds one.
      if (!(other != null)) return false;
      return
        _impl.Equals(other.Value._impl)
      ;
    }
    /// <summary>
    /// Hashing uses the same message as Equals, so equal values give equal hashes.
    /// </summary>
    public override int GetHashCode() {
      return _impl.GetHashCode();
    }
    public override string ToString() {
      return _impl.ToString();
    }
    /// <summary>
    /// object.Equals boxes both sides and reaches Equals(object), then the message comparison
    /// above.
    /// </summary>
    public static bool operator ==(ContentOptionsImmutable left, ContentOptionsImmutable right) {
      return object.Equals(left, right);
    }
    public static bool operator !=(ContentOptionsImmutable left, ContentOptionsImmutable right) {
      return !(left == right);
    }

    /// <summary>
    /// Each Has property reads straight from the wrapped message.
    /// </summary>
    public bool HasMbpBooks { get { return _impl.HasMbpBooks; } }
    public bool HasMboFixedBooks { get { return _impl.HasMboFixedBooks; } }
    public bool HasTrades { get { return _impl.HasTrades; } }
    public bool HasMbpIncrements { get { return _impl.HasMbpIncrements; } }
    public bool HasMboIncrements { get { return _impl.HasMboIncrements; } }
    public bool HasMbpSnapshots { get { return _impl.HasMbpSnapshots; } }
    public bool HasMboSnapshots { get { return _impl.HasMboSnapshots; } }
    public bool HasStatSession { get { return _impl.HasStatSession; } }
    public bool HasStatDaily { get { return _impl.HasStatDaily; } }
    /// <summary>
    /// A null argument keeps the current flag and a non-null one replaces it. For example,
    /// with(has_trades: false) on a value with all nine flags true gives a value with eight true
    /// and HasTrades false. The original is left unchanged.
    /// </summary>
    public ContentOptionsImmutable with(
        bool? has_mbp_books = null,
        bool? has_mbo_fixed_books = null,
        bool? has_trades = null,
        bool? has_mbp_increments = null,
        bool? has_mbo_increments = null,
        bool? has_mbp_snapshots = null,
        bool? has_mbo_snapshots = null,
        bool? has_stat_session = null,
        bool? has_stat_daily = null) {
      // The new message starts empty and receives only the nine flags assigned below.
      var clone = new global::briribex.co2.ContentOptions();
      clone.HasMbpBooks = has_mbp_books != null ? has_mbp_books.GetValueOrDefault() : _impl.HasMbpBooks;
      clone.HasMboFixedBooks = has_mbo_fixed_books != null ? has_mbo_fixed_books.GetValueOrDefault() : _impl.HasMboFixedBooks;
      clone.HasTrades = has_trades != null ? has_trades.GetValueOrDefault() : _impl.HasTrades;
      clone.HasMbpIncrements = has_mbp_increments != null ? has_mbp_increments.GetValueOrDefault() : _impl.HasMbpIncrements;
      clone.HasMboIncrements = has_mbo_increments != null ? has_mbo_increments.GetValueOrDefault() : _impl.HasMboIncrements;
      clone.HasMbpSnapshots = has_mbp_snapshots != null ? has_mbp_snapshots.GetValueOrDefault() : _impl.HasMbpSnapshots;
      clone.HasMboSnapshots = has_mbo_snapshots != null ? has_mbo_snapshots.GetValueOrDefault() : _impl.HasMboSnapshots;
      clone.HasStatSession = has_stat_session != null ? has_stat_session.GetValueOrDefault() : _impl.HasStatSession;
      clone.HasStatDaily = has_stat_daily != null ? has_stat_daily.GetValueOrDefault() : _impl.HasStatDaily;
      // No copy is needed: the new message is not reachable from anywhere else.
      return new global::briribex.co2.ContentOptionsImmutable(clone, false);
    }
  }
  /// <summary>
  /// Same pattern as ContentOptionsImmutable, wrapping a message with four correction flags.
  /// </summary>
  public readonly struct MBOCorrectionOptionsImmutable : briribex.api.IImmutableMessage {
    private readonly MBOCorrectionOptions _impl;
    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor { get { return global::briribex.co2.MBOCorrectionOptions.Descriptor; } }
    Google.Protobuf.Reflection.MessageDescriptor briribex.api.IImmutableMessage.Descriptor { get { return global::briribex.co2.MBOCorrectionOptions.Descriptor; } }
    public int CalculateSize() { return _impl.CalculateSize(); }
    public void WriteTo(Google.Protobuf.CodedOutputStream output) { _impl.WriteTo(output); }
    public MBOCorrectionOptionsImmutable(global::briribex.co2.MBOCorrectionOptions src) {
      if (src == null) throw new System.NullReferenceException("MBOCorrectionOptions");
      // Copying shields this value from later changes to the caller's instance.
      _impl = src.Clone();
    }
    private MBOCorrectionOptionsImmutable(global::briribex.co2.MBOCorrectionOptions src, bool clone) {
      if (src == null) throw new System.NullReferenceException("MBOCorrectionOptions");
      _impl = clone ? src.Clone() : src;
    }
    public global::briribex.co2.MBOCorrectionOptions CloneToMutable() {
      return _impl.Clone();
    }
    /// <summary>Conversion from a mutable MBOCorrectionOptions.</summary>
    /// <param name="other">null allowed.</param>
    public static implicit operator System.Nullable<global::briribex.co2.MBOCorrectionOptionsImmutable>(global::briribex.co2.MBOCorrectionOptions other) {
      if (other == null) {
        return null;
      } else {
        return new global::briribex.co2.MBOCorrectionOptionsImmutable(other, false)
;      }
    }
    public override bool Equals(object other) {
      return (other is MBOCorrectionOptionsImmutable && Equals((MBOCorrectionOptionsImmutable)other));
    }
    public bool Equals(MBOCorrectionOptionsImmutable other) {
      // Compares the two wrapped messages by field value.
      return _impl.Equals(other._impl);
    }
    public bool Equals(System.Nullable<global::briribex.co2.MBOCorrectionOptionsImmutable> other) {
      if (!(other != null)) return false;
      return
        _impl.Equals(other.Value._impl)
      ;
    }
    public override int GetHashCode() {
      return _impl.GetHashCode();
    }
    public override string ToString() {
      return _impl.ToString();
    }
    public static bool operator ==(MBOCorrectionOptionsImmutable left, MBOCorrectionOptionsImmutable right) {
      // Boxes both values, so it reaches the message comparison through Equals(object).
      return object.Equals(left, right);
    }
    public static bool operator !=(MBOCorrectionOptionsImmutable left, MBOCorrectionOptionsImmutable right) {
      return !(left == right);
    }

    public bool ByMboOppositeSide { get { return _impl.ByMboOppositeSide; } }
    public bool ByMbpOppositeSide { get { return _impl.ByMbpOppositeSide; } }
    public bool ByMbpSameSide { get { return _impl.ByMbpSameSide; } }
    public bool ByTrades { get { return _impl.ByTrades; } }
    /// <summary>
    /// The same null-keeps, value-replaces rule applies to the four flags. For example,
    /// with(by_trades: true) keeps the three by-side flags and sets ByTrades true.
    /// </summary>
    public MBOCorrectionOptionsImmutable with(
        bool? by_mbo_opposite_side = null,
        bool? by_mbp_opposite_side = null,
        bool? by_mbp_same_side = null,
        bool? by_trades = null) {
      var clone = new global::briribex.co2.MBOCorrectionOptions();
      clone.ByMboOppositeSide = by_mbo_opposite_side != null ? by_mbo_opposite_side.GetValueOrDefault() : _impl.ByMboOppositeSide;
      clone.ByMbpOppositeSide = by_mbp_opposite_side != null ? by_mbp_opposite_side.GetValueOrDefault() : _impl.ByMbpOppositeSide;
      clone.ByMbpSameSide = by_mbp_same_side != null ? by_mbp_same_side.GetValueOrDefault() : _impl.ByMbpSameSide;
      clone.ByTrades = by_trades != null ? by_trades.GetValueOrDefault() : _impl.ByTrades;
      // Wraps the fresh message without a further copy.
      return new global::briribex.co2.MBOCorrectionOptionsImmutable(clone, false);
    }
  }
}
