/*
 * Holds position-limit settings as a protobuf message (an enforce flag, long and short limits
 * applying to all products, and a repeated list of per-product limit entries) and reads and writes
 * them in the protobuf binary format. The list is readonly and never null, so unlike the scalars
 * it is always processed by Clone, Equals, GetHashCode, WriteTo and CalculateSize, each of which
 * leaves per-element tags to one shared codec. Merging appends list entries rather than replacing
 * them, while each scalar is overwritten only by a non-default value.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

namespace briribex.api.admin {

  public sealed class ProductPositionLimits : pb::IMessage<ProductPositionLimits>, IImmutableMessage
  {
    private static readonly pb::MessageParser<ProductPositionLimits> _parser = new pb::MessageParser<ProductPositionLimits>(() => new ProductPositionLimits());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ProductPositionLimits> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looked up by position 4 in the reflection class's message list.
      get { return AdminServiceReflection.Descriptor.MessageTypes[4]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ProductPositionLimits() {}

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ProductPositionLimits(ProductPositionLimits other) : this() {
      enforce_ = other.enforce_;
      allProductsLongLimit_ = other.allProductsLongLimit_;
      allProductsShortLimit_ = other.allProductsShortLimit_;
      // Cloned unconditionally because productLimits_ is never null; RepeatedField.Clone also
      // clones each element message, so the copy's entries are independent of the source's.
      productLimits_ = other.productLimits_.Clone();
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ProductPositionLimits Clone() {
      return new ProductPositionLimits(this);
    }

    /// <summary>Field number for the "enforce" field.</summary>
    public const int EnforceFieldNumber = 1;
    private bool enforce_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Enforce {
      get { return enforce_; }
      set {
        enforce_ = value;
      }
    }

    /// <summary>Field number for the "all_products_long_limit" field.</summary>
    public const int AllProductsLongLimitFieldNumber = 2;
    /// <summary>
    /// Signed int32, so a negative limit is encoded as a ten-byte varint; for example, -1 costs 1 +
    /// 10 = 11 bytes in CalculateSize.
    /// </summary>
    private int allProductsLongLimit_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int AllProductsLongLimit {
      get { return allProductsLongLimit_; }
      set {
        allProductsLongLimit_ = value;
      }
    }

    /// <summary>Field number for the "all_products_short_limit" field.</summary>
    public const int AllProductsShortLimitFieldNumber = 3;
    private int allProductsShortLimit_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int AllProductsShortLimit {
      get { return allProductsShortLimit_; }
      set {
        allProductsShortLimit_ = value;
      }
    }

    /// <summary>Field number for the "product_limits" field.</summary>
    public const int ProductLimitsFieldNumber = 4;
    /// <summary>
    /// Tag 34 is field 4 with wire type 2; each element becomes its own tagged, length-prefixed
    /// entry, and the same codec is used for reading, writing and sizing so all three agree.
    /// </summary>
    private static readonly pb::FieldCodec<global::briribex.api.admin.ProductPositionLimit> _repeated_productLimits_codec
        = pb::FieldCodec.ForMessage(34, global::briribex.api.admin.ProductPositionLimit.Parser);
    /// <summary>
    /// Readonly with a getter-only property, so callers change the contents through the list's own
    /// methods but can never swap or null the list itself.
    /// </summary>
    private readonly pbc::RepeatedField<global::briribex.api.admin.ProductPositionLimit> productLimits_ = new pbc::RepeatedField<global::briribex.api.admin.ProductPositionLimit>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::briribex.api.admin.ProductPositionLimit> ProductLimits {
      get { return productLimits_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ProductPositionLimits);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ProductPositionLimits other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Enforce != other.Enforce) return false;
      if (AllProductsLongLimit != other.AllProductsLongLimit) return false;
      if (AllProductsShortLimit != other.AllProductsShortLimit) return false;
      // Lists match only when they have the same count and pairwise-equal entries in the same
      // order.
      if(!productLimits_.Equals(other.productLimits_)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (Enforce != false) hash ^= Enforce.GetHashCode();
      if (AllProductsLongLimit != 0) hash ^= AllProductsLongLimit.GetHashCode();
      if (AllProductsShortLimit != 0) hash ^= AllProductsShortLimit.GetHashCode();
      // The list's hash is always mixed in; every empty list hashes alike, which keeps the result
      // consistent with Equals.
      hash ^= productLimits_.GetHashCode();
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
      if (Enforce != false) {
        output.WriteRawTag(8);
        output.WriteBool(Enforce);
      }
      if (AllProductsLongLimit != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(AllProductsLongLimit);
      }
      if (AllProductsShortLimit != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(AllProductsShortLimit);
      }
      // Writes nothing for an empty list; otherwise it writes one tag-34 record per element, after
      // the scalar fields.
      productLimits_.WriteTo(output, _repeated_productLimits_codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Enforce != false) {
        size += 1 + 1;
      }
      if (AllProductsLongLimit != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AllProductsLongLimit);
      }
      if (AllProductsShortLimit != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AllProductsShortLimit);
      }
      size += productLimits_.CalculateSize(_repeated_productLimits_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ProductPositionLimits other) {
      if (other == null) {
        return;
      }
      if (other.Enforce != false) {
        Enforce = other.Enforce;
      }
      if (other.AllProductsLongLimit != 0) {
        AllProductsLongLimit = other.AllProductsLongLimit;
      }
      if (other.AllProductsShortLimit != 0) {
        AllProductsShortLimit = other.AllProductsShortLimit;
      }
      // Source entries are appended after the existing ones, so merging the same limits twice
      // duplicates every entry.
      productLimits_.Add(other.productLimits_);
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            continue;
          case 8: {
            Enforce = input.ReadBool();
            break;
          }
          case 16: {
            AllProductsLongLimit = input.ReadInt32();
            break;
          }
          case 24: {
            AllProductsShortLimit = input.ReadInt32();
            break;
          }
          case 34: {
            // Each tag-34 occurrence carries one element, which AddEntriesFrom parses and appends,
            // so entries keep their stream order and earlier ones are never replaced.
            productLimits_.AddEntriesFrom(input, _repeated_productLimits_codec);
            break;
          }
        }
      }
    }

    pbr::MessageDescriptor IImmutableMessage.Descriptor {
      get { return Descriptor; }
    }
    /// <summary>
    /// Builds a new ProductPositionLimitsImmutable from this instance on every call.
    /// </summary>
    public ProductPositionLimitsImmutable immutable() {
        return new ProductPositionLimitsImmutable(this);
    }
  }
  }

#endregion Designer generated code
