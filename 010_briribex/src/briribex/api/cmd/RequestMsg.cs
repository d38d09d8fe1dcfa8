/*
 * Wraps four protobuf message types in read-only structs so that request data can be passed around
 * without being changed. Each wrapper holds one message instance and forwards size calculation,
 * serialization, equality, hashing and text output to it. Its getters never hand back the mutable
 * object. The public constructor stores a deep clone, but the implicit conversion and every `with`
 * method store the instance they are given without copying it. Changes go through `with`, which
 * builds a new message from the arguments plus the current values, while CloneToMutable hands out
 * a separate editable copy.
 */
using System.Linq;

namespace briribex.api.cmd {
/// <summary>
/// Every member reads _impl, so a default value of this struct, whose field is null, throws
/// NullReferenceException from any of them.
/// </summary>
public readonly struct UdsComboImmutable
      : briribex.api.IImmutableMessage {
    /// <summary>
    /// This field is never reassigned after construction, so the wrapper stays unchanged only while
    /// no other code holds a reference that can edit this message.
    /// </summary>
    private readonly UdsCombo _impl;

    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
      get { return UdsCombo.Descriptor; }
    }
    Google.Protobuf.Reflection.MessageDescriptor briribex.api.IImmutableMessage.Descriptor {
      get { return UdsCombo.Descriptor; }
    }
    public int CalculateSize() { return _impl.CalculateSize(); }
    public void WriteTo(Google.Protobuf.CodedOutputStream output) { _impl.WriteTo(output); }
    /// <summary>
    /// Clones src so that later edits to it do not show through this wrapper; a null src throws
    /// NullReferenceException with the type name as its message.
    /// </summary>
    public UdsComboImmutable(UdsCombo src) {
      if (src == null) throw new System.NullReferenceException("UdsCombo");
      _impl = src.Clone();
    }
    /// <summary>
    /// Private path for a message that was just built here or handed over by the implicit
    /// conversion, where clone can be false to skip the copy.
    /// </summary>
    UdsComboImmutable(UdsCombo src, bool clone) {
      if (src == null) throw new System.NullReferenceException("UdsCombo");
      _impl = clone ? src.Clone() : src;
    }

    public UdsCombo CloneToMutable() { return _impl.Clone(); }

    /// <summary>
    /// Shares other rather than cloning it, so the caller must not edit other afterwards or the
    /// wrapper's contents change too; a null message converts to a null wrapper instead of
    /// throwing.
    /// </summary>
    public static implicit operator UdsComboImmutable?(UdsCombo other) {
      if (other == null) return null;
      return new UdsComboImmutable(other, false);
    }

    /// <summary>
    /// Boxed values of other types, including null, compare unequal; a matching value falls through
    /// to protobuf field-by-field equality on the wrapped messages.
    /// </summary>
    public override bool Equals(object other) {
      return other is UdsComboImmutable && Equals((UdsComboImmutable)other);
    }

    public bool Equals(UdsComboImmutable other) {
      return _impl.Equals(other._impl);
    }

    /// <summary>
    /// A null nullable returns false rather than throwing.
    /// </summary>
    public bool Equals(UdsComboImmutable? other) {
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
    /// object.Equals boxes both operands and reaches the Equals(object) override, so == always
    /// agrees with Equals.
    /// </summary>
    public static bool operator ==(UdsComboImmutable left, UdsComboImmutable right) {
      return object.Equals(left, right);
    }

    public static bool operator !=(UdsComboImmutable left, UdsComboImmutable right) {
      return !(left == right);
    }


    /// <summary>
    /// Evaluated lazily on each enumeration, converting the stored legs one by one.
    /// </summary>
    public System.Collections.Generic.IEnumerable<UdsComboLegImmutable> Legs { get { return _impl.Legs.Select(t => (UdsComboLegImmutable)t); } }

    /// <summary>
    /// Passing null for legs copies this message's legs, while an empty sequence yields a combo
    /// with no legs. Either way the new message holds the same leg objects, this one's or the
    /// caller's, not copies.
    /// </summary>
    public UdsComboImmutable with(
      System.Collections.Generic.IEnumerable<UdsComboLeg> legs = null
    ) {
      UdsCombo res = new UdsCombo();
      res.Legs.AddRange(legs ?? _impl.Legs);
      return new UdsComboImmutable(res, false);
    }
}
/// <summary>
/// Same wrapping and equality rules as UdsComboImmutable, over a single leg with a security, a
/// price and a delta.
/// </summary>
public readonly struct UdsCoveredLegImmutable
      : briribex.api.IImmutableMessage {
    private readonly UdsCoveredLeg _impl;

    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
      get { return UdsCoveredLeg.Descriptor; }
    }
    Google.Protobuf.Reflection.MessageDescriptor briribex.api.IImmutableMessage.Descriptor {
      get { return UdsCoveredLeg.Descriptor; }
    }
    public int CalculateSize() { return _impl.CalculateSize(); }
    public void WriteTo(Google.Protobuf.CodedOutputStream output) { _impl.WriteTo(output); }
    public UdsCoveredLegImmutable(UdsCoveredLeg src) {
      if (src == null) throw new System.NullReferenceException("UdsCoveredLeg");
      _impl = src.Clone();
    }
    UdsCoveredLegImmutable(UdsCoveredLeg src, bool clone) {
      if (src == null) throw new System.NullReferenceException("UdsCoveredLeg");
      _impl = clone ? src.Clone() : src;
    }

    public UdsCoveredLeg CloneToMutable() { return _impl.Clone(); }

    public static implicit operator UdsCoveredLegImmutable?(UdsCoveredLeg other) {
      if (other == null) return null;
      return new UdsCoveredLegImmutable(other, false);
    }

    public override bool Equals(object other) {
      return other is UdsCoveredLegImmutable && Equals((UdsCoveredLegImmutable)other);
    }

    public bool Equals(UdsCoveredLegImmutable other) {
      return _impl.Equals(other._impl);
    }

    public bool Equals(UdsCoveredLegImmutable? other) {
      if (other == null) return false;
      return _impl.Equals(other.Value._impl);
    }
    public override int GetHashCode() {
      return _impl.GetHashCode();
    }

    public override string ToString() {
      return _impl.ToString();
    }

    public static bool operator ==(UdsCoveredLegImmutable left, UdsCoveredLegImmutable right) {
      return object.Equals(left, right);
    }

    public static bool operator !=(UdsCoveredLegImmutable left, UdsCoveredLegImmutable right) {
      return !(left == right);
    }

    public string Security { get { return _impl.Security; } }

    public double Price { get { return (double)_impl.Price; } }

    public double Delta { get { return (double)_impl.Delta; } }

    /// <summary>
    /// Each null argument keeps the current value, so with(price: 101.5) returns a leg with the
    /// same security and delta and the new price; null always means keep, so a field cannot be
    /// cleared through this method.
    /// </summary>
    public UdsCoveredLegImmutable with(
      string security = null,
      double? price = null,
      double? delta = null
    ) {
      UdsCoveredLeg res = new UdsCoveredLeg {
        Security = security ?? _impl.Security,
        Price = price ?? _impl.Price,
        Delta = delta ?? _impl.Delta,
      };
      return new UdsCoveredLegImmutable(res, false);
    }
}
/// <summary>
/// Same rules again, for an option name and its list of covered legs.
/// </summary>
public readonly struct UdsCoveredImmutable
      : briribex.api.IImmutableMessage {
    private readonly UdsCovered _impl;

    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
      get { return UdsCovered.Descriptor; }
    }
    Google.Protobuf.Reflection.MessageDescriptor briribex.api.IImmutableMessage.Descriptor {
      get { return UdsCovered.Descriptor; }
    }
    public int CalculateSize() { return _impl.CalculateSize(); }
    public void WriteTo(Google.Protobuf.CodedOutputStream output) { _impl.WriteTo(output); }
    public UdsCoveredImmutable(UdsCovered src) {
      if (src == null) throw new System.NullReferenceException("UdsCovered");
      _impl = src.Clone();
    }
    UdsCoveredImmutable(UdsCovered src, bool clone) {
      if (src == null) throw new System.NullReferenceException("UdsCovered");
      _impl = clone ? src.Clone() : src;
    }

    public UdsCovered CloneToMutable() { return _impl.Clone(); }

    public static implicit operator UdsCoveredImmutable?(UdsCovered other) {
      if (other == null) return null;
      return new UdsCoveredImmutable(other, false);
    }

    public override bool Equals(object other) {
      return other is UdsCoveredImmutable && Equals((UdsCoveredImmutable)other);
    }

    public bool Equals(UdsCoveredImmutable other) {
      return _impl.Equals(other._impl);
    }

    public bool Equals(UdsCoveredImmutable? other) {
      if (other == null) return false;
      return _impl.Equals(other.Value._impl);
    }
    public override int GetHashCode() {
      return _impl.GetHashCode();
    }

    public override string ToString() {
      return _impl.ToString();
    }

    public static bool operator ==(UdsCoveredImmutable left, UdsCoveredImmutable right) {
      return object.Equals(left, right);
    }

    public static bool operator !=(UdsCoveredImmutable left, UdsCoveredImmutable right) {
      return !(left == right);
    }

    public string Option { get { return _impl.Option; } }

    /// <summary>
    /// Each leg goes through the implicit conversion above, so the yielded wrappers share the
    /// stored leg objects rather than copying them.
    /// </summary>
    public System.Collections.Generic.IEnumerable<UdsCoveredLegImmutable> Legs { get { return _impl.Legs.Select(t => (UdsCoveredLegImmutable)t); } }

    /// <summary>
    /// option and legs default independently, so with(legs: new UdsCoveredLeg[0]) keeps the option
    /// and empties the list.
    /// </summary>
    public UdsCoveredImmutable with(
      string option = null,
      System.Collections.Generic.IEnumerable<UdsCoveredLeg> legs = null
    ) {
      UdsCovered res = new UdsCovered {
        Option = option ?? _impl.Option,
      };
      res.Legs.AddRange(legs ?? _impl.Legs);
      return new UdsCoveredImmutable(res, false);
    }
}
/// <summary>
/// Same rules for a test record whose Combo and Covered fields are alternatives, with UdsCase
/// reporting which one is set.
/// </summary>
public readonly struct UdsTestImmutable
      : briribex.api.IImmutableMessage {
    private readonly UdsTest _impl;

    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
      get { return UdsTest.Descriptor; }
    }
    Google.Protobuf.Reflection.MessageDescriptor briribex.api.IImmutableMessage.Descriptor {
      get { return UdsTest.Descriptor; }
    }
    public int CalculateSize() { return _impl.CalculateSize(); }
    public void WriteTo(Google.Protobuf.CodedOutputStream output) { _impl.WriteTo(output); }
    public UdsTestImmutable(UdsTest src) {
      if (src == null) throw new System.NullReferenceException("UdsTest");
      _impl = src.Clone();
    }
    UdsTestImmutable(UdsTest src, bool clone) {
      if (src == null) throw new System.NullReferenceException("UdsTest");
      _impl = clone ? src.Clone() : src;
    }

    public UdsTest CloneToMutable() { return _impl.Clone(); }

    public static implicit operator UdsTestImmutable?(UdsTest other) {
      if (other == null) return null;
      return new UdsTestImmutable(other, false);
    }

    public override bool Equals(object other) {
      return other is UdsTestImmutable && Equals((UdsTestImmutable)other);
    }

    public bool Equals(UdsTestImmutable other) {
      return _impl.Equals(other._impl);
    }

    public bool Equals(UdsTestImmutable? other) {
      if (other == null) return false;
      return _impl.Equals(other.Value._impl);
    }
    public override int GetHashCode() {
      return _impl.GetHashCode();
    }

    public override string ToString() {
      return _impl.ToString();
    }

    public static bool operator ==(UdsTestImmutable left, UdsTestImmutable right) {
      return object.Equals(left, right);
    }

    public static bool operator !=(UdsTestImmutable left, UdsTestImmutable right) {
      return !(left == right);
    }

    public string Description { get { return _impl.Description; } }

    public bool Success { get { return _impl.Success; } }

    public string User { get { return _impl.User; } }

    public string Account { get { return _impl.Account; } }

    /// <summary>
    /// Throws when Combo is unset, including when Covered is the one set, so check HasCombo or
    /// UdsCase first.
    /// </summary>
    public UdsComboImmutable Combo { get { if (_impl.Combo == null) throw new System.NullReferenceException("Combo"); return (UdsComboImmutable)_impl.Combo; } }
    public bool HasCombo { get { return _impl.Combo != null; } }

    /// <summary>
    /// Same guard as Combo; test HasCovered before reading.
    /// </summary>
    public UdsCoveredImmutable Covered { get { if (_impl.Covered == null) throw new System.NullReferenceException("Covered"); return (UdsCoveredImmutable)_impl.Covered; } }
    public bool HasCovered { get { return _impl.Covered != null; } }

    public UdsTest.UdsOneofCase UdsCase { get { return _impl.UdsCase; } }

    /// <summary>
    /// success is a nullable bool, so an explicit false replaces a stored true; the string fields
    /// keep their current values when passed null.
    /// </summary>
    public UdsTestImmutable with(
      string description = null,
      bool? success = null,
      string user = null,
      string account = null,
      UdsCombo combo = null,
      UdsCovered covered = null
    ) {
      UdsTest res = new UdsTest {
        Description = description ?? _impl.Description,
        Success = success ?? _impl.Success,
        User = user ?? _impl.User,
        Account = account ?? _impl.Account,
      };
      // Sets at most one of the two alternatives, in this order: a new covered, then a new combo,
      // then the current combo, then the current covered. On a value holding Covered, with(combo:
      // c) switches it to c, while with(covered: v, combo: c) keeps only v. Neither alternative
      // can be cleared here, and a carried-over message is shared, not cloned.
      if (covered != null) res.Covered = covered;
      else if (combo != null) res.Combo = combo;
      else if (_impl.Combo != null) res.Combo = _impl.Combo;
      else if (_impl.Covered != null) res.Covered = _impl.Covered;
      return new UdsTestImmutable(res, false);
    }
}
}
