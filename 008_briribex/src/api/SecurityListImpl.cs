/*
 * Defines the SecurityList protobuf message, which holds a repeated Security field, and read-only
 * struct wrappers around four other messages. SecurityList decodes tag by tag from a
 * CodedInputStream. Field 1 entries go into its list, and every other field goes into an
 * unknown-field set that WriteTo writes back after the list, so unrecognised data survives a round
 * trip. Each wrapper struct holds one message instance and forwards size, serialization, equality,
 * hashing and field reads to it. Changes are made through with(), which builds a new message and
 * wraps it. The public wrapper constructors and CloneToMutable copy the message, but the implicit
 * conversions wrap the caller's instance without copying it.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using System.Collections.Immutable;

namespace briribex.api {
  /// <summary>
  /// The protocol buffer message SecurityList.
  /// </summary>
  public sealed class SecurityList : pb::IMessage<SecurityList>, System.IEquatable<SecurityList>, pb::IDeepCloneable<SecurityList>, IImmutableMessage {
    /// <summary>
    /// The parser starts each decode from a fresh, empty SecurityList made by this factory, then
    /// fills it through MergeFrom(CodedInputStream).
    /// </summary>
    static readonly pb::MessageParser<SecurityList> _parser = new pb::MessageParser<SecurityList>(() => new SecurityList());
    /// <summary>
    /// Holds fields read from the wire whose tags this class does not recognise. It stays null
    /// until one is seen, so each use either null-checks it or passes it to an UnknownFieldSet
    /// helper that accepts null.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SecurityList> Parser { get { return _parser; } }

    /// <summary>
    /// Tag 10 is field number 1 shifted left three bits, combined with wire type 2
    /// (length-delimited): (1 &lt;&lt; 3) | 2 = 10. The same codec writes each element and reads
    /// entries when MergeFrom meets tag 10.
    /// </summary>
    static readonly pb::FieldCodec<global::briribex.api.Security> _repeated_security_codec
        = pb::FieldCodec.ForMessage(10, global::briribex.api.Security.Parser);
    /// <summary>
    /// Readonly, so outside the constructors the list object is never replaced. Callers change its
    /// contents through the Security property.
    /// </summary>
    private readonly pbc::RepeatedField<global::briribex.api.Security> security_ = new pbc::RepeatedField<global::briribex.api.Security>();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SecurityList() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SecurityList(SecurityList other) : this() {
      // Cloning a RepeatedField of messages deep-clones each element, so edits to the copy's
      // entries do not reach the source.
      security_ = other.security_.Clone();
      // Yields null when the source has no unknown fields, which keeps the copy's null checks
      // consistent.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SecurityList Clone() {
      return new SecurityList(this);
    }

    /// <summary>Field number for the "security" field.</summary>
    public const int SecurityFieldNumber = 1;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::briribex.api.Security> Security {
      get { return security_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // The `as` cast yields null for any other type, and the typed overload treats null as not
      // equal.
      return Equals(other as SecurityList);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SecurityList other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // RepeatedField equality compares the counts and then the elements pairwise in order, so the
      // same securities in a different order are unequal.
      if (!security_.Equals(other.security_)) return false;
      // The static object.Equals treats two null unknown-field sets as equal, so two messages with
      // no unknown data still match.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // The hash starts at 1 and XORs in the list hash, plus the unknown-field hash when one
      // exists, which matches the parts that Equals compares.
      int hash = 1;
      hash ^= security_.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Known fields are written first, then unknown ones. CalculateSize must sum the same parts,
      // or a length prefix computed from it would not match the bytes written.
      security_.WriteTo(output, _repeated_security_codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // Each element costs its tag, a length varint and its own size. For example, a 20-byte
      // Security adds 1 + 1 + 20 = 22.
      size += security_.CalculateSize(_repeated_security_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SecurityList other) {
      if (other == null) {
        return;
      }
      // Appends the other message's entries after the existing ones rather than replacing them.
      // Merging a list of 2 into a list of 3 leaves 5.
      security_.Add(other.security_);
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at end of input, which ends the loop. Each pass consumes exactly one
      // field.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // For an unrecognised tag, the field's data is read past and saved so WriteTo can emit
            // it again.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            // Reads one length-delimited Security per tag-10 occurrence and appends it, so
            // repeated occurrences accumulate.
            security_.AddEntriesFrom(input, _repeated_security_codec);
            break;
          }
        }
      }
    }

    #region ImmutableMessage

    MessageDescriptor IImmutableMessage.Descriptor => Descriptor;
    
    
    /// <summary>
    /// Hands this message to the SecurityListImmutable constructor to produce the read-only form.
    /// </summary>
    public SecurityListImmutable immutable() => new SecurityListImmutable(this);

    #endregion

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static MessageDescriptor Descriptor { get => global::briribex.api.SecurityReflection.Descriptor.MessageTypes[16]; }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    MessageDescriptor pb::IMessage.Descriptor => Descriptor;
  }

  /// <summary>
  /// The immutable protocol buffer message GLBXExchangeData.
  /// </summary>
  public readonly struct GLBXExchangeDataImmutable : IImmutableMessage {
    /// <summary>
    /// This is the wrapper's only state, and every member reads or forwards through it. Callers
    /// receive it only as a copy, through CloneToMutable.
    /// </summary>
    private readonly GLBXExchangeData _impl;

    #region Static method
    public static MessageDescriptor Descriptor { get => GLBXExchangeData.Descriptor; }

    MessageDescriptor IImmutableMessage.Descriptor => GLBXExchangeData.Descriptor;
    #endregion
    #region Serialization

    public int CalculateSize() => _impl.CalculateSize();

    public void WriteTo(pb::CodedOutputStream output) {
      _impl.WriteTo(output);
    }
    #endregion
    #region construction

    public GLBXExchangeDataImmutable(GLBXExchangeData src) {
      // A null source is rejected by throwing, with the message type name as the exception text.
      if (src == null) throw new System.NullReferenceException(nameof(GLBXExchangeData));
      // Copies the source, so later changes the caller makes to src do not show through this
      // wrapper.
      _impl = src.Clone();
    }

    /// <summary>
    /// A private path that takes src as-is when clone is false. It is used where the wrapper can
    /// own an instance nobody else holds.
    /// </summary>
    GLBXExchangeDataImmutable(GLBXExchangeData src, bool clone) {
      if (src == null) throw new System.NullReferenceException(nameof(GLBXExchangeData));
      _impl = clone ? src.Clone() : src;
    }
    #endregion
    #region cast

    /// <summary>
    /// Returns an independent copy, so editing it leaves this wrapper unchanged.
    /// </summary>
    public GLBXExchangeData CloneToMutable() => _impl.Clone();

    /// <summary>
    /// Returns a nullable wrapper, so a null message converts to null instead of throwing. A
    /// non-null message is wrapped without copying, so later edits to it are visible through the
    /// wrapper.
    /// </summary>
    public static implicit operator GLBXExchangeDataImmutable? (GLBXExchangeData other) {
      if (other == null) return null;
      return new GLBXExchangeDataImmutable(other, false);
    }
    #endregion
    #region equal
    public override bool Equals(object other) {
     // A boxed value of another type, or null, fails the `is` test and gives false.
     return other is GLBXExchangeDataImmutable && Equals((GLBXExchangeDataImmutable)other);
    }

    public bool Equals(GLBXExchangeDataImmutable other) {
        return _impl.Equals(other._impl);
    }

    /// <summary>
    /// A null nullable compares unequal; otherwise the underlying messages are compared.
    /// </summary>
    public bool Equals(GLBXExchangeDataImmutable? other) {
      if (other == null) return false;
      return _impl.Equals(other.Value._impl);
    }

    public override int GetHashCode() {
        return _impl.GetHashCode();
    }

    public override string ToString() {
        return _impl.ToString();
    }

    /// <summary>
    /// object.Equals boxes both operands and dispatches to Equals(object), so == compares the
    /// wrapped messages' contents, not their references.
    /// </summary>
    public static bool operator ==(GLBXExchangeDataImmutable left, GLBXExchangeDataImmutable right) {
        return object.Equals(left, right);
    }
    public static bool operator !=(GLBXExchangeDataImmutable left, GLBXExchangeDataImmutable right) {
        return !(left == right);
    }
    #endregion

    #region Accessors

    public ulong ExchangeId => _impl.ExchangeId;
    public string SecurityDesc => _impl.SecurityDesc;
    public string CfiCode => _impl.CfiCode;
    public string CmeSymbol => _impl.CmeSymbol;
    public uint DoNotUseMainFraction => _impl.DoNotUseMainFraction;
    public uint DoNotUseSubFraction => _impl.DoNotUseSubFraction;
    public uint DoNotUsePriceDisplayFormat => _impl.DoNotUsePriceDisplayFormat;
    public uint MarketSegmentId => _impl.MarketSegmentId;

    /// <summary>
    /// Creates an immutable protocol buffer message GLBXExchangeData based on the current data with the indicated modifications.
    /// </summary>
    public GLBXExchangeDataImmutable with(ulong? exchange_id = null, string security_desc = null, string cfi_code = null, string cme_symbol = null, uint? do_not_use_main_fraction = null, uint? do_not_use_sub_fraction = null, uint? do_not_use_price_display_format = null, uint? market_segment_id = null) {
      // Built from a fresh message, so only the eight listed fields carry over, and any unknown
      // fields in _impl are left behind.
      var clone = new GLBXExchangeData();
      // A null argument keeps the current value through ??. To set zero, pass 0 explicitly:
      // with(market_segment_id: 0) on a message with segment 12 yields segment 0 and the other
      // fields unchanged.
      clone.ExchangeId = exchange_id ?? _impl.ExchangeId;
      clone.SecurityDesc = security_desc ?? _impl.SecurityDesc;
      clone.CfiCode = cfi_code ?? _impl.CfiCode;
      clone.CmeSymbol = cme_symbol ?? _impl.CmeSymbol;
      clone.DoNotUseMainFraction = do_not_use_main_fraction ?? _impl.DoNotUseMainFraction;
      clone.DoNotUseSubFraction = do_not_use_sub_fraction ?? _impl.DoNotUseSubFraction;
      clone.DoNotUsePriceDisplayFormat = do_not_use_price_display_format ?? _impl.DoNotUsePriceDisplayFormat;
      clone.MarketSegmentId = market_segment_id ?? _impl.MarketSegmentId;
      // No copy is needed, because clone was created here and no other reference to it exists.
      return new GLBXExchangeDataImmutable(clone, false);
    }
    #endregion
  }

  /// <summary>
  /// The immutable protocol buffer message CBOEExchangeData.
  /// </summary>
  public readonly struct CBOEExchangeDataImmutable : IImmutableMessage {
    private readonly CBOEExchangeData _impl;

    #region Static method
    public static MessageDescriptor Descriptor { get => CBOEExchangeData.Descriptor; }

    MessageDescriptor IImmutableMessage.Descriptor => CBOEExchangeData.Descriptor;
    #endregion
    #region Serialization

    public int CalculateSize() => _impl.CalculateSize();

    public void WriteTo(pb::CodedOutputStream output) {
      _impl.WriteTo(output);
    }
    #endregion
    #region construction

    /// <summary>
    /// Copies the source, so the wrapper is unaffected by later edits to src.
    /// </summary>
    public CBOEExchangeDataImmutable(CBOEExchangeData src) {
      if (src == null) throw new System.NullReferenceException(nameof(CBOEExchangeData));
      _impl = src.Clone();
    }

    CBOEExchangeDataImmutable(CBOEExchangeData src, bool clone) {
      if (src == null) throw new System.NullReferenceException(nameof(CBOEExchangeData));
      // When clone is false, src is shared rather than copied.
      _impl = clone ? src.Clone() : src;
    }
    #endregion
    #region cast

    public CBOEExchangeData CloneToMutable() => _impl.Clone();

    public static implicit operator CBOEExchangeDataImmutable? (CBOEExchangeData other) {
      // A null message converts to a null wrapper. A non-null one is wrapped without copying, so
      // it shares the caller's instance.
      if (other == null) return null;
      return new CBOEExchangeDataImmutable(other, false);
    }
    #endregion
    #region equal
    public override bool Equals(object other) {
     return other is CBOEExchangeDataImmutable && Equals((CBOEExchangeDataImmutable)other);
    }

    public bool Equals(CBOEExchangeDataImmutable other) {
        return _impl.Equals(other._impl);
    }

    public bool Equals(CBOEExchangeDataImmutable? other) {
      if (other == null) return false;
      return _impl.Equals(other.Value._impl);
    }

    public override int GetHashCode() {
        return _impl.GetHashCode();
    }

    public override string ToString() {
        return _impl.ToString();
    }

    /// <summary>
    /// Boxes both operands and compares the wrapped messages by content through Equals(object).
    /// </summary>
    public static bool operator ==(CBOEExchangeDataImmutable left, CBOEExchangeDataImmutable right) {
        return object.Equals(left, right);
    }
    public static bool operator !=(CBOEExchangeDataImmutable left, CBOEExchangeDataImmutable right) {
        return !(left == right);
    }
    #endregion

    #region Accessors

    public long ExchangeId => _impl.ExchangeId;
    public string SecurityDesc => _impl.SecurityDesc;
    public int ClassKey => _impl.ClassKey;

    /// <summary>
    /// Creates an immutable protocol buffer message CBOEExchangeData based on the current data with the indicated modifications.
    /// </summary>
    public CBOEExchangeDataImmutable with(long? exchange_id = null, string security_desc = null, int? class_key = null) {
      // Starts from an empty message and fills all three fields. For example, with(class_key: 5)
      // on ExchangeId 7 and ClassKey 3 gives ExchangeId 7 and ClassKey 5, with SecurityDesc
      // unchanged.
      var clone = new CBOEExchangeData();
      clone.ExchangeId = exchange_id ?? _impl.ExchangeId;
      clone.SecurityDesc = security_desc ?? _impl.SecurityDesc;
      clone.ClassKey = class_key ?? _impl.ClassKey;
      // The freshly built message is owned only by the new wrapper, so it is wrapped without
      // copying.
      return new CBOEExchangeDataImmutable(clone, false);
    }
    #endregion
  }

  /// <summary>
  /// The immutable protocol buffer message CBOECFEExchangeData.
  /// </summary>
  public readonly struct CBOECFEExchangeDataImmutable : IImmutableMessage {
    private readonly CBOECFEExchangeData _impl;

    #region Static method
    public static MessageDescriptor Descriptor { get => CBOECFEExchangeData.Descriptor; }

    MessageDescriptor IImmutableMessage.Descriptor => CBOECFEExchangeData.Descriptor;
    #endregion
    #region Serialization

    public int CalculateSize() => _impl.CalculateSize();

    public void WriteTo(pb::CodedOutputStream output) {
      _impl.WriteTo(output);
    }
    #endregion
    #region construction

    public CBOECFEExchangeDataImmutable(CBOECFEExchangeData src) {
      if (src == null) throw new System.NullReferenceException(nameof(CBOECFEExchangeData));
      // Copying means the wrapper's view cannot change through the caller's src.
      _impl = src.Clone();
    }

    CBOECFEExchangeDataImmutable(CBOECFEExchangeData src, bool clone) {
      if (src == null) throw new System.NullReferenceException(nameof(CBOECFEExchangeData));
      _impl = clone ? src.Clone() : src;
    }
    #endregion
    #region cast

    public CBOECFEExchangeData CloneToMutable() => _impl.Clone();

    public static implicit operator CBOECFEExchangeDataImmutable? (CBOECFEExchangeData other) {
      // A null message maps to null rather than throwing. A non-null one is shared, not copied.
      if (other == null) return null;
      return new CBOECFEExchangeDataImmutable(other, false);
    }
    #endregion
    #region equal
    public override bool Equals(object other) {
     return other is CBOECFEExchangeDataImmutable && Equals((CBOECFEExchangeDataImmutable)other);
    }

    public bool Equals(CBOECFEExchangeDataImmutable other) {
        return _impl.Equals(other._impl);
    }

    public bool Equals(CBOECFEExchangeDataImmutable? other) {
      if (other == null) return false;
      return _impl.Equals(other.Value._impl);
    }

    public override int GetHashCode() {
        return _impl.GetHashCode();
    }

    public override string ToString() {
        return _impl.ToString();
    }

    /// <summary>
    /// Equality works by content through boxed Equals(object), so two wrappers over distinct but
    /// equal messages compare equal.
    /// </summary>
    public static bool operator ==(CBOECFEExchangeDataImmutable left, CBOECFEExchangeDataImmutable right) {
        return object.Equals(left, right);
    }
    public static bool operator !=(CBOECFEExchangeDataImmutable left, CBOECFEExchangeDataImmutable right) {
        return !(left == right);
    }
    #endregion

    #region Accessors

    public long ExchangeId => _impl.ExchangeId;
    public string SecurityDesc => _impl.SecurityDesc;
    public int ClassKey => _impl.ClassKey;

    /// <summary>
    /// Creates an immutable protocol buffer message CBOECFEExchangeData based on the current data with the indicated modifications.
    /// </summary>
    public CBOECFEExchangeDataImmutable with(long? exchange_id = null, string security_desc = null, int? class_key = null) {
      // Only ExchangeId, SecurityDesc and ClassKey are carried over; a null argument keeps the
      // current value through ??.
      var clone = new CBOECFEExchangeData();
      clone.ExchangeId = exchange_id ?? _impl.ExchangeId;
      clone.SecurityDesc = security_desc ?? _impl.SecurityDesc;
      clone.ClassKey = class_key ?? _impl.ClassKey;
      // Wraps the new message directly, because no other reference to it exists.
      return new CBOECFEExchangeDataImmutable(clone, false);
    }
    #endregion
  }

  /// <summary>
  /// The immutable protocol buffer message FutureContract.
  /// </summary>
  public readonly struct FutureContractImmutable : IImmutableMessage {
    private readonly FutureContract _impl;

    #region Static method
    public static MessageDescriptor Descriptor { get => FutureContract.Descriptor; }

    MessageDescriptor IImmutableMessage.Descriptor => FutureContract.Descriptor;
    #endregion
    #region Serialization

    public int CalculateSize() => _impl.CalculateSize();

    public void WriteTo(pb::CodedOutputStream output) {
      _impl.WriteTo(output);
    }
    #endregion
    #region construction

    public FutureContractImmutable(FutureContract src) {
      if (src == null) throw new System.NullReferenceException(nameof(FutureContract));
      // Copies src, so the wrapper keeps the values it had at construction.
      _impl = src.Clone();
    }

    FutureContractImmutable(FutureContract src, bool clone) {
      if (src == null) throw new System.NullReferenceException(nameof(FutureContract));
      _impl = clone ? src.Clone() : src;
    }
    #endregion
    #region cast

    /// <summary>
    /// Gives callers an editable, independent copy; turning it back into a wrapper needs the
    /// constructor or the implicit conversion.
    /// </summary>
    public FutureContract CloneToMutable() => _impl.Clone();

    public static implicit operator FutureContractImmutable? (FutureContract other) {
      // A null message becomes a null wrapper. Otherwise the caller's instance is shared without
      // copying.
      if (other == null) return null;
      return new FutureContractImmutable(other, false);
    }
    #endregion
    #region equal
    public override bool Equals(object other) {
     return other is FutureContractImmutable && Equals((FutureContractImmutable)other);
    }

    public bool Equals(FutureContractImmutable other) {
        return _impl.Equals(other._impl);
    }

    public bool Equals(FutureContractImmutable? other) {
      if (other == null) return false;
      return _impl.Equals(other.Value._impl);
    }

    public override int GetHashCode() {
        return _impl.GetHashCode();
    }

    public override string ToString() {
        return _impl.ToString();
    }

    /// <summary>
    /// Compares the wrapped messages' contents through boxed Equals(object).
    /// </summary>
    public static bool operator ==(FutureContractImmutable left, FutureContractImmutable right) {
        return object.Equals(left, right);
    }
    public static bool operator !=(FutureContractImmutable left, FutureContractImmutable right) {
        return !(left == right);
    }
    #endregion

    #region Accessors

    public uint ExpirationYear => _impl.ExpirationYear;
    public uint ExpirationMonth => _impl.ExpirationMonth;
    public uint ExpirationDay => _impl.ExpirationDay;
    public ulong ExpirationTime => _impl.ExpirationTime;

    /// <summary>
    /// Creates an immutable protocol buffer message FutureContract based on the current data with the indicated modifications.
    /// </summary>
    public FutureContractImmutable with(uint? expiration_year = null, uint? expiration_month = null, uint? expiration_day = null, ulong? expiration_time = null) {
      // A fresh message receives the four expiration fields, and unknown fields from _impl are not
      // copied.
      var clone = new FutureContract();
      // For example, with(expiration_month: 6) on year 2030, month 3 and day 15 keeps the year and
      // day and sets the month to 6; passing 0 sets zero rather than keeping the old value.
      clone.ExpirationYear = expiration_year ?? _impl.ExpirationYear;
      clone.ExpirationMonth = expiration_month ?? _impl.ExpirationMonth;
      clone.ExpirationDay = expiration_day ?? _impl.ExpirationDay;
      clone.ExpirationTime = expiration_time ?? _impl.ExpirationTime;
      // The new message has no other owner, so it is wrapped without a further copy.
      return new FutureContractImmutable(clone, false);
    }
    #endregion
  }
}
