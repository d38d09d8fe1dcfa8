/*
 * Read-only struct around a ProductsRequest protobuf message that exposes no field getters. The
 * public constructor clones its argument, the implicit conversion wraps without copying, and
 * CloneToMutable returns a deep copy. Size, serialization, equality, hashing and text are those of
 * the wrapped message.
 */
using pbc = global::Google.Protobuf.Collections;
using pbd = global::Google.Protobuf.Reflection;
using pbr = global::Google.Protobuf;
using scg = global::System.Collections.Generic;

#pragma warning disable 1591, 0612, 3021

namespace briribex.api.md {

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public readonly struct ProductsRequestImmutable: global::briribex.api.IImmutableMessage {
    /// <summary>
    /// Set once by a constructor; every other member only reads it.
    /// </summary>
    private readonly briribex.api.md.ProductsRequest _impl;

    public static pbd::MessageDescriptor Descriptor {
      get { return global::briribex.api.md.ProductsRequest.Descriptor; }
    }

    pbd::MessageDescriptor global::briribex.api.IImmutableMessage.Descriptor {
      get { return global::briribex.api.md.ProductsRequest.Descriptor; }
    }

    public int CalculateSize() {
      return _impl.CalculateSize();
    }

    public void WriteTo(pbr::CodedOutputStream output) {
      _impl.WriteTo(output);
    }

    public ProductsRequestImmutable(global::briribex.api.md.ProductsRequest src) {
      if (src == null) {
        throw new global::System.NullReferenceException("ProductsRequest");
      }
      _impl = src.Clone();
    }

    private ProductsRequestImmutable(global::briribex.api.md.ProductsRequest src, bool clone) {
      if (src == null) {
        throw new global::System.NullReferenceException("ProductsRequest");
      }
      _impl = clone
        ? src.Clone()
        : src;
    }

    public global::briribex.api.md.ProductsRequest CloneToMutable() {
      return _impl.Clone();
    }

    /// <summary>
    /// Returns null for null input. Otherwise the wrapper takes other as it is, so later edits to
    /// other are seen through it.
    /// </summary>
    public static implicit operator ProductsRequestImmutable?(
        global::briribex.api.md.ProductsRequest other) {
      if (other == null)
        return null;
      return new ProductsRequestImmutable(other, clone: false);
    }

    public override bool Equals(object other) {
      return other is ProductsRequestImmutable &&
          Equals((ProductsRequestImmutable)other);
    }

    public bool Equals(ProductsRequestImmutable other) {
      return _impl.Equals(other._impl);
    }

    /// <summary>
    /// A null nullable never equals a value, so this returns false rather than throwing.
    /// </summary>
    public bool Equals(ProductsRequestImmutable? other) {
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

    public static bool operator ==(
        ProductsRequestImmutable left, ProductsRequestImmutable right) {
      return object.Equals(left, right);
    }

    public static bool operator !=(
        ProductsRequestImmutable left, ProductsRequestImmutable right) {
      return !(left == right);
    }

    /// <summary>
    /// With no parameters, this ignores the current contents and always returns a wrapper over a
    /// new, empty message.
    /// </summary>
    public global::briribex.api.md.ProductsRequestImmutable with(
        ) {
      var lhs = new global::briribex.api.md.ProductsRequest();
      return new ProductsRequestImmutable(lhs, clone: false);
    }
  }

}

#pragma warning restore 1591, 0612, 3021
