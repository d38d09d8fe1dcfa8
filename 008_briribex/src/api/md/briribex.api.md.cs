#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.api.md {

  #region Messages
  public sealed class ProductEntry : pb::IMessage<ProductEntry>, pb::IMessage, briribex.api.md.IImmutableMessage
      {
    private static readonly pb::MessageParser<ProductEntry> _parser = new pb::MessageParser<ProductEntry>(() => new ProductEntry());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pb::MessageParser<ProductEntry> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pbr::MessageDescriptor Descriptor {
      // This relies on ProductEntry being the first message type in the file descriptor.
      get { return global::briribex.api.md.MarketDataServiceReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public ProductEntry() {
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public ProductEntry(ProductEntry other) : this() {
      productId_ = other.productId_;
      // Product is cloned so that changes made through the copy do not reach the source message.
      product_ = other.product_ != null ? other.product_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public ProductEntry Clone() {
      return new ProductEntry(this);
    }

    /// <summary>Field number for the "product_id" field.</summary>
    public const int ProductIdFieldNumber = 1;
    private uint productId_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public uint ProductId {
      get { return productId_; }
      set {
        productId_ = value;
      }
    }

    /// <summary>Field number for the "product" field.</summary>
    public const int ProductFieldNumber = 10;
    private global::briribex.api.Product product_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::briribex.api.Product Product {
      get { return product_; }
      set {
        product_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override bool Equals(object other) {
      return Equals(other as ProductEntry);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool Equals(ProductEntry other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (ProductId != other.ProductId) return false;
      if (!object.Equals(Product, other.Product)) return false;
      // Unknown fields count toward equality, so two messages with the same known fields can still
      // differ.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override int GetHashCode() {
      int hash = 1;
      if (ProductId != 0) hash ^= ProductId.GetHashCode();
      if (product_ != null) hash ^= Product.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void WriteTo(pb::CodedOutputStream output) {
      if (ProductId != 0) {
        // Tag 8 is field 1 with wire type 0 (varint): (1 << 3) | 0 = 8. Zero is the default and is
        // never written.
        output.WriteRawTag(8);
        output.WriteUInt32(ProductId);
      }
      if (product_ != null) {
        // Tag 82 is field 10 with wire type 2 (length-delimited): (10 << 3) | 2 = 82.
        output.WriteRawTag(82);
        output.WriteMessage(Product);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public int CalculateSize() {
      int size = 0;
      if (ProductId != 0) {
        // Both tags are below 128, so each takes one byte. This must skip exactly what WriteTo
        // skips, or the size will not match the bytes written.
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(ProductId);
      }
      if (product_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Product);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(ProductEntry other) {
      if (other == null) {
        return;
      }
      // A zero in the other message leaves this value unchanged, because an explicit zero cannot
      // be told apart from an unset field.
      if (other.ProductId != 0) {
        ProductId = other.ProductId;
      }
      if (other.product_ != null) {
        if (product_ == null) {
          Product = new global::briribex.api.Product();
        }
        Product.MergeFrom(other.Product);
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognised tags are kept so WriteTo can write them back out.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            ProductId = input.ReadUInt32();
            break;
          }
          // A repeated field 10 merges into the existing Product instead of replacing it. A
          // repeated field 1 keeps the last value read.
          case 82: {
            if (product_ == null) {
              product_ = new global::briribex.api.Product();
            }
            input.ReadMessage(product_);
            break;
          }
        }
      }
    }

    pbr::MessageDescriptor briribex.api.md.IImmutableMessage.Descriptor {
      get { return Descriptor; }
    }

    public briribex.api.md.ProductEntryImmutable immutable()
    {
      return new briribex.api.md.ProductEntryImmutable( this);
    }


  }

  #endregion

}

#endregion Designer generated code
