/*
 * Defines a protocol buffer message with one optional nested Product in field 1, plus a readonly
 * struct wrapper that gives a read-only view of it. The mutable class parses itself from a
 * CodedInputStream, writes and sizes itself, merges, clones and compares by value. It keeps any
 * fields it does not recognize so they survive a read-and-write round trip. The struct holds a
 * private VolTermQuery and forwards sizing, writing, equality and ToString to it. Its public
 * constructor and CloneToMutable make copies, while the implicit conversion and @with wrap an
 * instance without copying it.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#pragma warning disable 1591, 0612, 3021
#region Designer generated code
namespace briribex.api.analytics {
  public sealed class VolTermQuery : pb::IMessage<VolTermQuery>
      , pb::IMessage
      , IImmutableMessage {
    /// <summary>
    /// The factory creates empty instances, which MergeFrom(CodedInputStream) then fills while
    /// parsing.
    /// </summary>
    private static readonly pb::MessageParser<VolTermQuery> _parser = new pb::MessageParser<VolTermQuery>(() => new VolTermQuery());
    /// <summary>
    /// Holds fields read under tags this class does not know. It stays null until one is met, and
    /// it is written back after Product.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<VolTermQuery> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Index 2 selects the third message type in the file descriptor exposed by
      // VolServiceReflection, so it must match the declaration order there.
      get { return global::briribex.api.analytics.VolServiceReflection.Descriptor.MessageTypes[2]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public VolTermQuery() {
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public VolTermQuery(VolTermQuery other) : this() {
      // Makes a deep copy: the product is cloned, so edits to the copy's Product do not reach the
      // source.
      product_ = other.product_ != null ? other.product_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public VolTermQuery Clone() {
      return new VolTermQuery(this);
    }

    /// <summary>Field number for the "product" field.</summary>
    public const int ProductFieldNumber = 1;
    private global::briribex.api.Product product_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::briribex.api.Product Product {
      get { return product_; }
      set {
        product_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as VolTermQuery);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(VolTermQuery other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two null Products as equal and one null as unequal before it calls
      // Product's own Equals.
      if (!object.Equals(Product, other.Product)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each part that is set. A message with no product and
      // no unknown fields hashes to 1.
      int hash = 1;
      if (product_ != null) hash ^= Product.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      if (product_ != null) {
        // The tag is 10, which is field number 1 shifted left three bits and ORed with wire type 2
        // (length-delimited): (1<<3)|2 = 10.
        output.WriteRawTag(10);
        output.WriteMessage(Product);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (product_ != null) {
        // Counts one byte for tag 10, plus what ComputeMessageSize returns for the length prefix
        // and the nested bytes. This must agree with what WriteTo emits.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Product);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(VolTermQuery other) {
      if (other == null) {
        return;
      }
      // A set product is merged field by field into the existing one rather than replacing it. A
      // product left unset in other leaves this product untouched.
      if (other.product_ != null) {
        if (product_ == null) {
          product_ = new global::briribex.api.Product();
        }
        Product.MergeFrom(other.Product);
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognized tags are kept rather than dropped, so WriteTo emits them again.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            // If field 1 appears more than once, each later occurrence merges into the same
            // Product instance.
            if (product_ == null) {
              product_ = new global::briribex.api.Product();
            }
            input.ReadMessage(product_);
            break;
          }
        }
      }
    }

    pbr::MessageDescriptor IImmutableMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    ///  Returns the immutable version of this VolTermQuery.
    ///  Modifying the returned immutable doesn't affect this VolTermQuery.
    /// </summary>
    public VolTermQueryImmutable immutable() { return new VolTermQueryImmutable(this); }
  }
}

namespace briribex.api.analytics {
  public readonly struct VolTermQueryImmutable : IImmutableMessage {

    public static pbr::MessageDescriptor Descriptor {
      get { return VolTermQuery.Descriptor; }
    }

    pbr::MessageDescriptor IImmutableMessage.Descriptor {
      get { return VolTermQuery.Descriptor; }
    }

    public int CalculateSize() {
      return _impl.CalculateSize();
    }

    public void WriteTo(pb::CodedOutputStream output) {
      _impl.WriteTo(output);
    }
    private readonly VolTermQuery _impl;
    
    public VolTermQueryImmutable(VolTermQuery src) {
      if (src == null) { throw new global::System.NullReferenceException("VolTermQuery"); }
      // Clones so that later changes to src do not show through this wrapper.
      _impl = src.Clone();
    }
    
    private VolTermQueryImmutable(VolTermQuery src, bool clone) {
      if (src == null) { throw new global::System.NullReferenceException("VolTermQuery"); }
      // Passing clone as false shares src directly. The implicit conversion and @with use this
      // path.
      _impl = clone ? src.Clone() : src;
    }
    
    /// <summary>
    ///  Returns a mutable instance with the same state as this immutable,
    ///  with a deep copy.
    /// </summary>
    public VolTermQuery CloneToMutable() {
      return _impl.Clone();
    }

    public static implicit operator VolTermQueryImmutable?(VolTermQuery other) {
      if (other == null) { return null; }
      // Wraps without copying, so changes made afterwards through the caller's own reference to
      // other are visible through the result.
      return new VolTermQueryImmutable(other, false);
    }
    
    public override bool Equals(object other) {
      return other is VolTermQueryImmutable impl && Equals(impl);
    }
    
    public bool Equals(VolTermQueryImmutable other) {
      return _impl.Equals(other._impl);
    }

    public bool Equals(VolTermQueryImmutable? other) {
      // A nullable with no value never equals this instance.
      if (other == null) { return false; }
      return _impl.Equals(other.Value._impl);
    }
    
    public override int GetHashCode() {
      return _impl.GetHashCode();
    }
    
    public override string ToString() {
      return _impl.ToString();
    }
    
    public static bool operator ==(VolTermQueryImmutable left, VolTermQueryImmutable right) {
      // Object.Equals boxes both operands and goes through Equals(object), so the comparison is by
      // message value, not by reference.
      return global::System.Object.Equals(left, right);
    }
    
    public static bool operator !=(VolTermQueryImmutable left, VolTermQueryImmutable right) {
      return !(left == right);
    }

    public ProductImmutable Product {
      get {
        // Throws when no product is set, so callers should check HasProduct first.
        if (_impl.Product == null) {
          throw new global::System.NullReferenceException("Product");
        }
        // Value is read only after the null check above has passed.
        ProductImmutable? product = _impl.Product;
        return product.Value;
      }
    }
    public bool HasProduct {
      get { return _impl.Product != null; }
    }

    public VolTermQueryImmutable @with(Product product = null) {
      // Passing null keeps the current Product, so @with cannot clear it. The existing Product
      // instance is reused rather than copied, and unknown fields are not carried into the new
      // message.
      return new VolTermQueryImmutable(new VolTermQuery {
        Product = product ?? _impl.Product,
      }, clone: false);
    }
    
  }
}

#endregion Designer generated code
