/*
 * Wraps three generated protobuf messages in read-only structs so order data can be passed around
 * without callers editing it. Each struct holds one private message. The public constructor and
 * the implicit conversion clone the caller's message, and CloneToMutable hands out a fresh copy.
 * Size, serialization, equality, hashing and text all delegate to that message. The with methods
 * build a new message from scratch, take each field from an argument or from the current value,
 * and wrap it without a second clone. A default-initialized struct holds a null message, so every
 * instance member throws on it.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
using System;

namespace briribex.api.orderman {

// Immutable, read-only version of DynamicOrderStruct.
public readonly struct DynamicOrderStructImmutable : IImmutableMessage {
  /// <summary>
  /// Set only by the constructors; every path that takes a message from outside clones it first.
  /// </summary>
  private readonly DynamicOrderStruct _impl;

  /// <summary>
  /// Static so the type can be described without an instance; it is the mutable message's
  /// descriptor, so reflection code treats both types alike.
  /// </summary>
  public static pbr::MessageDescriptor Descriptor {
    get { return DynamicOrderStruct.Descriptor; }
  }

  /// <summary>
  /// Exposes the same descriptor through IImmutableMessage for code that holds only the interface.
  /// </summary>
  pbr::MessageDescriptor IImmutableMessage.Descriptor {
    get { return DynamicOrderStruct.Descriptor; }
  }

  /// <summary>
  /// Delegating keeps the serialized bytes identical to those of the wrapped message.
  /// </summary>
  public int CalculateSize() { return _impl.CalculateSize(); }
  public void WriteTo(pb::CodedOutputStream output) { _impl.WriteTo(output); }

  /// <summary>
  /// Clones the argument so later edits to the caller's message do not show through; null throws
  /// rather than yielding a wrapper with no message.
  /// </summary>
  public DynamicOrderStructImmutable(DynamicOrderStruct src) {
    if (src == null) {
      throw new System.NullReferenceException("DynamicOrderStruct");
    }
    _impl = src.Clone();
  }

  /// <summary>
  /// Lets with skip the copy for a message it has just built; clone is true for messages from
  /// outside.
  /// </summary>
  private DynamicOrderStructImmutable(DynamicOrderStruct src, bool clone) {
    if (src == null) {
      throw new System.NullReferenceException("DynamicOrderStruct");
    }
    _impl = clone ? src.Clone() : src;
  }

  /// <summary>
  /// Returns a new copy on each call, so edits to the result do not reach this value.
  /// </summary>
  public DynamicOrderStruct CloneToMutable() { return _impl.Clone(); }

  /// <summary>
  /// A null message converts to a null nullable struct instead of throwing as the public
  /// constructor does; a non-null message is cloned.
  /// </summary>
  public static implicit operator DynamicOrderStructImmutable?(DynamicOrderStruct other) {
    if (other == null) {
      return null;
    }
    return new DynamicOrderStructImmutable(other, clone: true);
  }

  /// <summary>
  /// Null and any object that is not a boxed DynamicOrderStructImmutable compare unequal.
  /// </summary>
  public override bool Equals(object other) {
    return other is DynamicOrderStructImmutable && Equals((DynamicOrderStructImmutable) other);
  }

  public bool Equals(DynamicOrderStructImmutable other) {
    return _impl.Equals(other._impl);
  }

  /// <summary>
  /// A nullable without a value returns false; otherwise the wrapped messages are compared.
  /// </summary>
  public bool Equals(DynamicOrderStructImmutable? other) {
    if (other == null) {
      return false;
    }
    return _impl.Equals(other.Value._impl);
  }

  /// <summary>
  /// Hashes the wrapped message, so values that Equals finds equal hash alike.
  /// </summary>
  public override int GetHashCode() {
    return _impl.GetHashCode();
  }

  public override string ToString() {
    return _impl.ToString();
  }

  /// <summary>
  /// object.Equals boxes both sides and lands in the Equals override, so == compares content rather
  /// than identity.
  /// </summary>
  public static bool operator ==(DynamicOrderStructImmutable left, DynamicOrderStructImmutable right) {
    return object.Equals(left, right);
  }

  public static bool operator !=(DynamicOrderStructImmutable left, DynamicOrderStructImmutable right) {
    return !(left == right);
  }


  public scg::IReadOnlyDictionary<string, DynamicOrderParam> Field {
    get { return _impl.Field; }
  }


  /// <summary>
  /// Picks the new map's entries by precedence: field if given, else field_mut, else the current
  /// entries, so field_mut is ignored when both are passed. An empty dictionary yields an empty
  /// map, while null keeps the current one. Example: with() gives an equal copy, and with(field: d)
  /// holds exactly d's entries.
  /// </summary>
  public DynamicOrderStructImmutable with(
    scg::IReadOnlyDictionary<string, DynamicOrderParam> field = null,
    scg::IDictionary<string, DynamicOrderParam> field_mut = null) {

    var dest = new DynamicOrderStruct();
    if (field != null) {
      // Entries are added one by one because a read-only dictionary cannot be passed to the map's
      // bulk Add, which takes an IDictionary.
      foreach (var item in field) {
        dest.Field.Add(item.Key, item.Value);
      }
    } else if (field_mut != null) {
      dest.Field.Add(field_mut);
    } else {
      dest.Field.Add(_impl.Field);
    }

    // dest is local and referenced nowhere else, so it is wrapped without a clone.
    return new DynamicOrderStructImmutable(dest, clone: false);
  }
}

// Immutable, read-only version of DynamicOrderEnumerated.
public readonly struct DynamicOrderEnumeratedImmutable : IImmutableMessage {
  /// <summary>
  /// Same wrapping and cloning rules as DynamicOrderStructImmutable, around a message with one
  /// string field.
  /// </summary>
  private readonly DynamicOrderEnumerated _impl;

  public static pbr::MessageDescriptor Descriptor {
    get { return DynamicOrderEnumerated.Descriptor; }
  }

  pbr::MessageDescriptor IImmutableMessage.Descriptor {
    get { return DynamicOrderEnumerated.Descriptor; }
  }

  public int CalculateSize() { return _impl.CalculateSize(); }
  public void WriteTo(pb::CodedOutputStream output) { _impl.WriteTo(output); }

  public DynamicOrderEnumeratedImmutable(DynamicOrderEnumerated src) {
    if (src == null) {
      throw new System.NullReferenceException("DynamicOrderEnumerated");
    }
    _impl = src.Clone();
  }

  private DynamicOrderEnumeratedImmutable(DynamicOrderEnumerated src, bool clone) {
    if (src == null) {
      throw new System.NullReferenceException("DynamicOrderEnumerated");
    }
    _impl = clone ? src.Clone() : src;
  }

  public DynamicOrderEnumerated CloneToMutable() { return _impl.Clone(); }

  public static implicit operator DynamicOrderEnumeratedImmutable?(DynamicOrderEnumerated other) {
    if (other == null) {
      return null;
    }
    return new DynamicOrderEnumeratedImmutable(other, clone: true);
  }

  public override bool Equals(object other) {
    return other is DynamicOrderEnumeratedImmutable && Equals((DynamicOrderEnumeratedImmutable) other);
  }

  public bool Equals(DynamicOrderEnumeratedImmutable other) {
    return _impl.Equals(other._impl);
  }

  public bool Equals(DynamicOrderEnumeratedImmutable? other) {
    if (other == null) {
      return false;
    }
    return _impl.Equals(other.Value._impl);
  }

  public override int GetHashCode() {
    return _impl.GetHashCode();
  }

  public override string ToString() {
    return _impl.ToString();
  }

  public static bool operator ==(DynamicOrderEnumeratedImmutable left, DynamicOrderEnumeratedImmutable right) {
    return object.Equals(left, right);
  }

  public static bool operator !=(DynamicOrderEnumeratedImmutable left, DynamicOrderEnumeratedImmutable right) {
    return !(left == right);
  }


  public string EnumValue {
    get { return _impl.EnumValue; }
  }


  /// <summary>
  /// A null argument keeps the current EnumValue and any non-null string replaces it, so this
  /// method cannot clear the field to null; with() alone returns an equal copy.
  /// </summary>
  public DynamicOrderEnumeratedImmutable with(
    string enum_value = null) {

    var dest = new DynamicOrderEnumerated();
    dest.EnumValue = enum_value ?? _impl.EnumValue;
    return new DynamicOrderEnumeratedImmutable(dest, clone: false);
  }
}

// Immutable, read-only version of DynamicOrderState.
public readonly struct DynamicOrderStateImmutable : IImmutableMessage {
  /// <summary>
  /// Same wrapping and cloning rules as DynamicOrderStructImmutable, around a message whose only
  /// field is the CustomState map.
  /// </summary>
  private readonly DynamicOrderState _impl;

  public static pbr::MessageDescriptor Descriptor {
    get { return DynamicOrderState.Descriptor; }
  }

  pbr::MessageDescriptor IImmutableMessage.Descriptor {
    get { return DynamicOrderState.Descriptor; }
  }

  public int CalculateSize() { return _impl.CalculateSize(); }
  public void WriteTo(pb::CodedOutputStream output) { _impl.WriteTo(output); }

  public DynamicOrderStateImmutable(DynamicOrderState src) {
    if (src == null) {
      throw new System.NullReferenceException("DynamicOrderState");
    }
    _impl = src.Clone();
  }

  private DynamicOrderStateImmutable(DynamicOrderState src, bool clone) {
    if (src == null) {
      throw new System.NullReferenceException("DynamicOrderState");
    }
    _impl = clone ? src.Clone() : src;
  }

  public DynamicOrderState CloneToMutable() { return _impl.Clone(); }

  public static implicit operator DynamicOrderStateImmutable?(DynamicOrderState other) {
    if (other == null) {
      return null;
    }
    return new DynamicOrderStateImmutable(other, clone: true);
  }

  public override bool Equals(object other) {
    return other is DynamicOrderStateImmutable && Equals((DynamicOrderStateImmutable) other);
  }

  public bool Equals(DynamicOrderStateImmutable other) {
    return _impl.Equals(other._impl);
  }

  public bool Equals(DynamicOrderStateImmutable? other) {
    if (other == null) {
      return false;
    }
    return _impl.Equals(other.Value._impl);
  }

  public override int GetHashCode() {
    return _impl.GetHashCode();
  }

  public override string ToString() {
    return _impl.ToString();
  }

  public static bool operator ==(DynamicOrderStateImmutable left, DynamicOrderStateImmutable right) {
    return object.Equals(left, right);
  }

  public static bool operator !=(DynamicOrderStateImmutable left, DynamicOrderStateImmutable right) {
    return !(left == right);
  }


  public scg::IReadOnlyDictionary<string, DynamicOrderParam> CustomState {
    get { return _impl.CustomState; }
  }


  /// <summary>
  /// Same precedence as DynamicOrderStructImmutable.with: custom_state first, then
  /// custom_state_mut, then the current CustomState entries.
  /// </summary>
  public DynamicOrderStateImmutable with(
    scg::IReadOnlyDictionary<string, DynamicOrderParam> custom_state = null,
    scg::IDictionary<string, DynamicOrderParam> custom_state_mut = null) {

    var dest = new DynamicOrderState();
    if (custom_state != null) {
      foreach (var item in custom_state) {
        dest.CustomState.Add(item.Key, item.Value);
      }
    } else if (custom_state_mut != null) {
      dest.CustomState.Add(custom_state_mut);
    } else {
      // Copies the current entries into the fresh map so the result starts equal to this value.
      dest.CustomState.Add(_impl.CustomState);
    }

    return new DynamicOrderStateImmutable(dest, clone: false);
  }
}

}  // namespace briribex.api.orderman
