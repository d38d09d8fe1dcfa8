/*
 * Wraps five mutable protobuf message classes in readonly structs that expose their fields
 * read-only and pass sizing, serialization, equality, hashing and text output straight to the
 * wrapped message. The public constructors keep a clone of their input. The implicit conversions
 * and the private constructor called with false keep the given instance itself. Nested message
 * fields are returned as their own wrapper types and throw when unset, so callers check the
 * matching Has property first. Each `with` method builds a fresh mutable message from its
 * arguments and the current values, then wraps it without a second clone because nothing else
 * refers to it.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
using global::System.Linq;
#region Messages
namespace briribex.api.position {

  /// <summary>Immutable version of <see cref="global::briribex.api.position.PNLUnit"/></summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public readonly partial struct PNLUnitImmutable : IImmutableMessage {
    /// <summary>
    /// The message every member reads from. Whether another holder of this instance exists depends
    /// on which constructor filled it: the public one makes a clone, while the implicit conversion
    /// and `with` store the instance they were given.
    /// </summary>
    private readonly global::briribex.api.position.PNLUnit _impl;
    /// <summary>Number of bytes required to encode this object</summary>
    public int CalculateSize() => _impl.CalculateSize();
    /// <summary>Writes this object to an output stream</summary>
    public void WriteTo(pb::CodedOutputStream output) => _impl.WriteTo(output);

    /// <summary>
    /// Taking a clone means later changes to `src` by the caller do not show through this wrapper.
    /// A null argument fails at once with a NullReferenceException carrying the message type's
    /// name.
    /// </summary>
    public PNLUnitImmutable(global::briribex.api.position.PNLUnit src) {
      if (src == null) {
        throw new global::System.NullReferenceException(nameof(PNLUnit));
      }
      _impl = src.Clone();
    }

    /// <summary>Allow efficient conversion without creating a copy</summary>
    private PNLUnitImmutable(global::briribex.api.position.PNLUnit src, bool clone) {
      if (src == null) {
        throw new global::System.NullReferenceException(nameof(PNLUnit));
      }
      // With `clone` false the wrapper shares `src`. The implicit conversion and `with` call it
      // that way: `with` builds a message no one else holds, while the conversion leaves the
      // caller with a reference to the same message.
      _impl = clone ? src.Clone() : src;
    }
    /// <summary>Get a mutable clone of this object</summary>
    public global::briribex.api.position.PNLUnit CloneToMutable() => _impl.Clone();
    /// <summary>Conversion from mutable message to immutable message</summary>
    public static implicit operator PNLUnitImmutable?(PNLUnit other) => other == null ? null : new PNLUnitImmutable(other, false);
    /// <inheritdoc />
    public static pbr::MessageDescriptor Descriptor => PNLUnit.Descriptor;
    /// <inheritdoc />
    pbr::MessageDescriptor IImmutableMessage.Descriptor => PNLUnit.Descriptor;

    /// <summary>
    /// Only a boxed PNLUnitImmutable can match. Any other type, a mutable PNLUnit included, returns
    /// false.
    /// </summary>
    public override bool Equals(object other) => other is PNLUnitImmutable immutable && Equals(immutable);
    /// <summary>
    /// Equality is the protobuf value comparison of the two wrapped messages, not a reference
    /// check, so two wrappers around separate but equal messages compare equal.
    /// </summary>
    public bool Equals(PNLUnitImmutable other) => _impl.Equals(other._impl);

    /// <summary>
    /// An empty nullable never equals a wrapper that has a value, so this returns false in that
    /// case instead of throwing.
    /// </summary>
    public bool Equals(PNLUnitImmutable? other) {
      if (!other.HasValue) {
        return false;
      }
      return _impl.Equals(other.Value._impl);
    }

    /// <summary>
    /// Delegating the hash to the wrapped message keeps it consistent with Equals, so equal
    /// wrappers hash alike in dictionaries and sets.
    /// </summary>
    public override int GetHashCode() => _impl.GetHashCode();

    public override string ToString() => _impl.ToString();

    /// <summary>
    /// Both operators go through the value-based Equals, so `!=` is exactly the negation of `==`.
    /// </summary>
    public static bool operator ==(PNLUnitImmutable left, PNLUnitImmutable right) => left.Equals(right);

    public static bool operator !=(PNLUnitImmutable left, PNLUnitImmutable right) => !(left == right);

    public int RecordId => _impl.RecordId;

    public global::briribex.api.position.PositionUnitImmutable Pos {
      get {
        // The null check runs before the conversion so an unset Pos gives a NullReferenceException
        // that names the field. Reading HasPos first avoids the exception.
        if (_impl.Pos == null) {
          throw new global::System.NullReferenceException("Pos");
        }
      return ((global::briribex.api.position.PositionUnitImmutable?) _impl.Pos).Value;
      }
    }

    /// <summary>
    /// Tells whether the Pos sub-message is set. The Pos getter throws when this is false.
    /// </summary>
    public bool HasPos => _impl.Pos != null;

    public double CashValue => _impl.CashValue;

    public global::briribex.api.position.CppOverrideImmutable CppOverride {
      get {
        // As with Pos, an unset CppOverride throws here, so check HasCppOverride before reading
        // it.
        if (_impl.CppOverride == null) {
          throw new global::System.NullReferenceException("CppOverride");
        }
      return ((global::briribex.api.position.CppOverrideImmutable?) _impl.CppOverride).Value;
      }
    }

    public bool HasCppOverride => _impl.CppOverride != null;

    public double BidPrice => _impl.BidPrice;

    public double AskPrice => _impl.AskPrice;

    public double LastPrice => _impl.LastPrice;

    public double SettlementPrice => _impl.SettlementPrice;

  /// <summary>
  /// Each argument left null keeps the current value, so a field cannot be cleared through this
  /// method. For example, `with(bid_price: 1.5)` copies RecordId, Pos, CashValue, CppOverride and
  /// the other prices from this message and replaces only BidPrice. The result is wrapped without
  /// cloning.
  /// </summary>
  public PNLUnitImmutable with(int? record_id = null, global::briribex.api.position.PositionUnit? pos = null, double? cash_value = null, global::briribex.api.position.CppOverride? cpp_override = null, double? bid_price = null, double? ask_price = null, double? last_price = null, double? settlement_price = null) => new PNLUnitImmutable(new PNLUnit {
      RecordId = record_id ?? _impl.RecordId,
      Pos = pos ?? _impl.Pos,
      CashValue = cash_value ?? _impl.CashValue,
      CppOverride = cpp_override ?? _impl.CppOverride,
      BidPrice = bid_price ?? _impl.BidPrice,
      AskPrice = ask_price ?? _impl.AskPrice,
      LastPrice = last_price ?? _impl.LastPrice,
      SettlementPrice = settlement_price ?? _impl.SettlementPrice
      }, false);
  }
}
#endregion Messages

#region Messages
namespace briribex.api.position {

  /// <summary>Immutable version of <see cref="global::briribex.api.position.AccountPNL"/></summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public readonly partial struct AccountPNLImmutable : IImmutableMessage {
    /// <summary>
    /// The AccountPNL message behind this wrapper. It is a clone when built by the public
    /// constructor and the given instance when built by conversion or `with`.
    /// </summary>
    private readonly global::briribex.api.position.AccountPNL _impl;
    /// <summary>Number of bytes required to encode this object</summary>
    public int CalculateSize() => _impl.CalculateSize();
    /// <summary>Writes this object to an output stream</summary>
    public void WriteTo(pb::CodedOutputStream output) => _impl.WriteTo(output);

    /// <summary>
    /// Clones the input, so later edits to `src` do not reach the wrapper. A null argument throws a
    /// NullReferenceException carrying the type name.
    /// </summary>
    public AccountPNLImmutable(global::briribex.api.position.AccountPNL src) {
      if (src == null) {
        throw new global::System.NullReferenceException(nameof(AccountPNL));
      }
      _impl = src.Clone();
    }

    /// <summary>Allow efficient conversion without creating a copy</summary>
    private AccountPNLImmutable(global::briribex.api.position.AccountPNL src, bool clone) {
      if (src == null) {
        throw new global::System.NullReferenceException(nameof(AccountPNL));
      }
      // With `clone` false the wrapper and the caller share one message. This path is used by the
      // implicit conversion and by `with`.
      _impl = clone ? src.Clone() : src;
    }
    /// <summary>Get a mutable clone of this object</summary>
    public global::briribex.api.position.AccountPNL CloneToMutable() => _impl.Clone();
    /// <summary>Conversion from mutable message to immutable message</summary>
    public static implicit operator AccountPNLImmutable?(AccountPNL other) => other == null ? null : new AccountPNLImmutable(other, false);
    /// <inheritdoc />
    public static pbr::MessageDescriptor Descriptor => AccountPNL.Descriptor;
    /// <inheritdoc />
    pbr::MessageDescriptor IImmutableMessage.Descriptor => AccountPNL.Descriptor;

    public override bool Equals(object other) => other is AccountPNLImmutable immutable && Equals(immutable);
    public bool Equals(AccountPNLImmutable other) => _impl.Equals(other._impl);

    /// <summary>
    /// Returns false for an empty nullable. Otherwise it compares the wrapped messages by value.
    /// </summary>
    public bool Equals(AccountPNLImmutable? other) {
      if (!other.HasValue) {
        return false;
      }
      return _impl.Equals(other.Value._impl);
    }

    public override int GetHashCode() => _impl.GetHashCode();

    public override string ToString() => _impl.ToString();

    public static bool operator ==(AccountPNLImmutable left, AccountPNLImmutable right) => left.Equals(right);

    public static bool operator !=(AccountPNLImmutable left, AccountPNLImmutable right) => !(left == right);

    public uint AccountId => _impl.AccountId;

    /// <summary>
    /// The string comes straight from the wrapped message.
    /// </summary>
    public string AccountName => _impl.AccountName;

    public double DayPnl => _impl.DayPnl;

  /// <summary>
  /// Only null means "keep". Passing an empty string for `account_name` replaces the current name
  /// with an empty one. For example, `with(day_pnl: 0)` sets DayPnl to zero and keeps AccountId and
  /// AccountName.
  /// </summary>
  public AccountPNLImmutable with(uint? account_id = null, string? account_name = null, double? day_pnl = null) => new AccountPNLImmutable(new AccountPNL {
      AccountId = account_id ?? _impl.AccountId,
      AccountName = account_name ?? _impl.AccountName,
      DayPnl = day_pnl ?? _impl.DayPnl
      }, false);
  }
}
#endregion Messages

#region Messages
namespace briribex.api.position {

  /// <summary>Immutable version of <see cref="global::briribex.api.position.ManualFill"/></summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public readonly partial struct ManualFillImmutable : IImmutableMessage {
    /// <summary>
    /// The ManualFill message behind this wrapper. It is shared with the caller when built through
    /// the implicit conversion.
    /// </summary>
    private readonly global::briribex.api.position.ManualFill _impl;
    /// <summary>Number of bytes required to encode this object</summary>
    public int CalculateSize() => _impl.CalculateSize();
    /// <summary>Writes this object to an output stream</summary>
    public void WriteTo(pb::CodedOutputStream output) => _impl.WriteTo(output);

    /// <summary>
    /// Clones `src`, so the caller may keep changing its own message without affecting this
    /// wrapper.
    /// </summary>
    public ManualFillImmutable(global::briribex.api.position.ManualFill src) {
      if (src == null) {
        throw new global::System.NullReferenceException(nameof(ManualFill));
      }
      _impl = src.Clone();
    }

    /// <summary>Allow efficient conversion without creating a copy</summary>
    private ManualFillImmutable(global::briribex.api.position.ManualFill src, bool clone) {
      if (src == null) {
        throw new global::System.NullReferenceException(nameof(ManualFill));
      }
      // Skipping the clone is only used where the caller already hands over a message, as in
      // `with` and the implicit conversion.
      _impl = clone ? src.Clone() : src;
    }
    /// <summary>Get a mutable clone of this object</summary>
    public global::briribex.api.position.ManualFill CloneToMutable() => _impl.Clone();
    /// <summary>Conversion from mutable message to immutable message</summary>
    public static implicit operator ManualFillImmutable?(ManualFill other) => other == null ? null : new ManualFillImmutable(other, false);
    /// <inheritdoc />
    public static pbr::MessageDescriptor Descriptor => ManualFill.Descriptor;
    /// <inheritdoc />
    pbr::MessageDescriptor IImmutableMessage.Descriptor => ManualFill.Descriptor;

    public override bool Equals(object other) => other is ManualFillImmutable immutable && Equals(immutable);
    public bool Equals(ManualFillImmutable other) => _impl.Equals(other._impl);

    /// <summary>
    /// An empty nullable returns false. Otherwise the two wrapped messages are compared field by
    /// field.
    /// </summary>
    public bool Equals(ManualFillImmutable? other) {
      if (!other.HasValue) {
        return false;
      }
      return _impl.Equals(other.Value._impl);
    }

    public override int GetHashCode() => _impl.GetHashCode();

    public override string ToString() => _impl.ToString();

    public static bool operator ==(ManualFillImmutable left, ManualFillImmutable right) => left.Equals(right);

    public static bool operator !=(ManualFillImmutable left, ManualFillImmutable right) => !(left == right);

    public int RecordId => _impl.RecordId;

    public uint SecurityKey => _impl.SecurityKey;

    public uint AccountId => _impl.AccountId;

    public string AccountName => _impl.AccountName;

    public uint UserId => _impl.UserId;

    public global::briribex.api.Side Side => _impl.Side;

    public long Quantity => _impl.Quantity;

    public double Price => _impl.Price;

    public global::briribex.api.position.ManualFill.Types.FillType FillType => _impl.FillType;

    /// <summary>
    /// An unset Timestamp throws a NullReferenceException naming the field instead of returning
    /// null. HasTimestamp reports whether it is set.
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

  /// <summary>
  /// Every omitted argument falls back to the current field value, so `with(quantity: 0)` sets
  /// Quantity to 0 and keeps the other nine fields, Side and FillType included. Because null means
  /// "keep", Timestamp cannot be removed this way. The new message is wrapped without another
  /// clone.
  /// </summary>
  public ManualFillImmutable with(int? record_id = null, uint? security_key = null, uint? account_id = null, string? account_name = null, uint? user_id = null, global::briribex.api.Side? side = null, long? quantity = null, double? price = null, global::briribex.api.position.ManualFill.Types.FillType? fill_type = null, global::Google.Protobuf.WellKnownTypes.Timestamp? timestamp = null) => new ManualFillImmutable(new ManualFill {
      RecordId = record_id ?? _impl.RecordId,
      SecurityKey = security_key ?? _impl.SecurityKey,
      AccountId = account_id ?? _impl.AccountId,
      AccountName = account_name ?? _impl.AccountName,
      UserId = user_id ?? _impl.UserId,
      Side = side ?? _impl.Side,
      Quantity = quantity ?? _impl.Quantity,
      Price = price ?? _impl.Price,
      FillType = fill_type ?? _impl.FillType,
      Timestamp = timestamp ?? _impl.Timestamp
      }, false);
  }
}
#endregion Messages

#region Messages
namespace briribex.api.position {

  /// <summary>Immutable version of <see cref="global::briribex.api.position.ManualFillBatch"/></summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public readonly partial struct ManualFillBatchImmutable : IImmutableMessage {
    /// <summary>
    /// The ManualFillBatch message behind this wrapper. Its repeated ManualFill list is read
    /// through the ManualFill property.
    /// </summary>
    private readonly global::briribex.api.position.ManualFillBatch _impl;
    /// <summary>Number of bytes required to encode this object</summary>
    public int CalculateSize() => _impl.CalculateSize();
    /// <summary>Writes this object to an output stream</summary>
    public void WriteTo(pb::CodedOutputStream output) => _impl.WriteTo(output);

    /// <summary>
    /// Cloning keeps later additions to or removals from the caller's list out of this wrapper.
    /// </summary>
    public ManualFillBatchImmutable(global::briribex.api.position.ManualFillBatch src) {
      if (src == null) {
        throw new global::System.NullReferenceException(nameof(ManualFillBatch));
      }
      _impl = src.Clone();
    }

    /// <summary>Allow efficient conversion without creating a copy</summary>
    private ManualFillBatchImmutable(global::briribex.api.position.ManualFillBatch src, bool clone) {
      if (src == null) {
        throw new global::System.NullReferenceException(nameof(ManualFillBatch));
      }
      // Sharing without a clone is reserved for `with` and the implicit conversion.
      _impl = clone ? src.Clone() : src;
    }
    /// <summary>Get a mutable clone of this object</summary>
    public global::briribex.api.position.ManualFillBatch CloneToMutable() => _impl.Clone();
    /// <summary>Conversion from mutable message to immutable message</summary>
    public static implicit operator ManualFillBatchImmutable?(ManualFillBatch other) => other == null ? null : new ManualFillBatchImmutable(other, false);
    /// <inheritdoc />
    public static pbr::MessageDescriptor Descriptor => ManualFillBatch.Descriptor;
    /// <inheritdoc />
    pbr::MessageDescriptor IImmutableMessage.Descriptor => ManualFillBatch.Descriptor;

    public override bool Equals(object other) => other is ManualFillBatchImmutable immutable && Equals(immutable);
    public bool Equals(ManualFillBatchImmutable other) => _impl.Equals(other._impl);

    /// <summary>
    /// An empty nullable compares unequal. Otherwise the batches compare by value, list order
    /// included.
    /// </summary>
    public bool Equals(ManualFillBatchImmutable? other) {
      if (!other.HasValue) {
        return false;
      }
      return _impl.Equals(other.Value._impl);
    }

    public override int GetHashCode() => _impl.GetHashCode();

    public override string ToString() => _impl.ToString();

    public static bool operator ==(ManualFillBatchImmutable left, ManualFillBatchImmutable right) => left.Equals(right);

    public static bool operator !=(ManualFillBatchImmutable left, ManualFillBatchImmutable right) => !(left == right);

    /// <summary>
    /// The Select is deferred, so each enumeration reads the list as it stands and wraps every
    /// element as it goes. Each element is converted through ManualFillImmutable's implicit
    /// conversion, which wraps without copying. An empty list yields an empty sequence.
    /// </summary>
    public scg::IEnumerable<global::briribex.api.position.ManualFillImmutable> ManualFill => _impl.ManualFill.Select(t0 => ((global::briribex.api.position.ManualFillImmutable?) t0).Value);

  /// <summary>
  /// A null argument keeps the current fills, while any non-null sequence replaces them entirely.
  /// For example, passing an empty array gives a batch with zero fills, not a copy of the current
  /// ones.
  /// </summary>
  public ManualFillBatchImmutable with(scg::IEnumerable<global::briribex.api.position.ManualFill>? manual_fill = null) {
    var tmp = new ManualFillBatch();
    // AddRange puts the chosen elements into a fresh list, so the new batch never shares the list
    // object of this one.
    tmp.ManualFill.AddRange(manual_fill ?? _impl.ManualFill);
        return new ManualFillBatchImmutable(tmp, false);
  }
  }
}
#endregion Messages

#region Messages
namespace briribex.api.position {

  /// <summary>Immutable version of <see cref="global::briribex.api.position.PositionServiceOpResponse"/></summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public readonly partial struct PositionServiceOpResponseImmutable : IImmutableMessage {
    /// <summary>
    /// The PositionServiceOpResponse message behind this wrapper. It is cloned by the public
    /// constructor and shared when built by conversion or `with`.
    /// </summary>
    private readonly global::briribex.api.position.PositionServiceOpResponse _impl;
    /// <summary>Number of bytes required to encode this object</summary>
    public int CalculateSize() => _impl.CalculateSize();
    /// <summary>Writes this object to an output stream</summary>
    public void WriteTo(pb::CodedOutputStream output) => _impl.WriteTo(output);

    /// <summary>
    /// Clones `src`, so later changes to the caller's response do not show through. A null argument
    /// throws with the type name.
    /// </summary>
    public PositionServiceOpResponseImmutable(global::briribex.api.position.PositionServiceOpResponse src) {
      if (src == null) {
        throw new global::System.NullReferenceException(nameof(PositionServiceOpResponse));
      }
      _impl = src.Clone();
    }

    /// <summary>Allow efficient conversion without creating a copy</summary>
    private PositionServiceOpResponseImmutable(global::briribex.api.position.PositionServiceOpResponse src, bool clone) {
      if (src == null) {
        throw new global::System.NullReferenceException(nameof(PositionServiceOpResponse));
      }
      // With `clone` false the wrapper keeps `src` itself. This path serves the implicit
      // conversion and `with`.
      _impl = clone ? src.Clone() : src;
    }
    /// <summary>Get a mutable clone of this object</summary>
    public global::briribex.api.position.PositionServiceOpResponse CloneToMutable() => _impl.Clone();
    /// <summary>Conversion from mutable message to immutable message</summary>
    public static implicit operator PositionServiceOpResponseImmutable?(PositionServiceOpResponse other) => other == null ? null : new PositionServiceOpResponseImmutable(other, false);
    /// <inheritdoc />
    public static pbr::MessageDescriptor Descriptor => PositionServiceOpResponse.Descriptor;
    /// <inheritdoc />
    pbr::MessageDescriptor IImmutableMessage.Descriptor => PositionServiceOpResponse.Descriptor;

    public override bool Equals(object other) => other is PositionServiceOpResponseImmutable immutable && Equals(immutable);
    public bool Equals(PositionServiceOpResponseImmutable other) => _impl.Equals(other._impl);

    /// <summary>
    /// Returns false when the nullable is empty. Otherwise the wrapped responses are compared by
    /// value.
    /// </summary>
    public bool Equals(PositionServiceOpResponseImmutable? other) {
      if (!other.HasValue) {
        return false;
      }
      return _impl.Equals(other.Value._impl);
    }

    public override int GetHashCode() => _impl.GetHashCode();

    public override string ToString() => _impl.ToString();

    public static bool operator ==(PositionServiceOpResponseImmutable left, PositionServiceOpResponseImmutable right) => left.Equals(right);

    public static bool operator !=(PositionServiceOpResponseImmutable left, PositionServiceOpResponseImmutable right) => !(left == right);

    public bool Ok => _impl.Ok;

    public string Msg => _impl.Msg;

  /// <summary>
  /// Either field may be overridden alone. For example, `with(ok: false)` keeps the current Msg
  /// text and sets only Ok. Passing null for both yields a new message equal to this one.
  /// </summary>
  public PositionServiceOpResponseImmutable with(bool? ok = null, string? msg = null) => new PositionServiceOpResponseImmutable(new PositionServiceOpResponse {
      Ok = ok ?? _impl.Ok,
      Msg = msg ?? _impl.Msg
      }, false);
  }
}
#endregion Messages
#endregion Designer generated code
