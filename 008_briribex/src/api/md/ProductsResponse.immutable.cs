using pbc = global::Google.Protobuf.Collections;
using pbd = global::Google.Protobuf.Reflection;
using pbr = global::Google.Protobuf;
using scg = global::System.Collections.Generic;

#pragma warning disable 1591, 0612, 3021

namespace briribex.api.md {

  /// <summary>
  /// Wrapper over a ProductsResponse. A default(ProductsResponseImmutable) holds no message and
  /// throws on use.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public readonly struct ProductsResponseImmutable: global::Google.Protobuf.IImmutableMessage {
    private readonly briribex.api.md.ProductsResponse _impl;

    public static pbd::MessageDescriptor Descriptor {
      get { return global::briribex.api.md.ProductsResponse.Descriptor; }
    }

    pbd::MessageDescriptor pbr::IImmutableMessage.Descriptor {
      get { return global::briribex.api.md.ProductsResponse.Descriptor; }
    }

    public int CalculateSize() {
      return _impl.CalculateSize();
    }

    public void WriteTo(pbr::CodedOutputStream output) {
      _impl.WriteTo(output);
    }

    public ProductsResponseImmutable(global::briribex.api.md.ProductsResponse src) {
      if (src == null) {
        throw new global::System.NullReferenceException("ProductsResponse");
      }
      _impl = src.Clone();
    }

    private ProductsResponseImmutable(global::briribex.api.md.ProductsResponse src, bool clone) {
      if (src == null) {
        throw new global::System.NullReferenceException("ProductsResponse");
      }
      _impl = clone
        ? src.Clone()
        : src;
    }

    public global::briribex.api.md.ProductsResponse CloneToMutable() {
      return _impl.Clone();
    }

    /// <summary>
    /// A null message yields a null wrapper. A non-null message is wrapped without copying.
    /// </summary>
    public static implicit operator ProductsResponseImmutable?(
        global::briribex.api.md.ProductsResponse other) {
      if (other == null)
        return null;
      return new ProductsResponseImmutable(other, clone: false);
    }

    public override bool Equals(object other) {
      return other is ProductsResponseImmutable &&
          Equals((ProductsResponseImmutable)other);
    }

    public bool Equals(ProductsResponseImmutable other) {
      return _impl.Equals(other._impl);
    }

    public bool Equals(ProductsResponseImmutable? other) {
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
        ProductsResponseImmutable left, ProductsResponseImmutable right) {
      return object.Equals(left, right);
    }

    public static bool operator !=(
        ProductsResponseImmutable left, ProductsResponseImmutable right) {
      return !(left == right);
    }

    /// <summary>
    /// This is lazy: each enumeration walks _impl.Product again and wraps each element without
    /// copying it.
    /// </summary>
    public scg::IEnumerable<global::briribex.api.ProductImmutable> Product { get {
      return System.Linq.Enumerable.Select(_impl.Product, t =>  {
        return ((global::briribex.api.ProductImmutable?)t).Value;
      });
    } }

    /// <summary>
    /// Null keeps the current list. Any other sequence replaces it, so an empty array yields zero
    /// products. Unknown fields are dropped.
    /// </summary>
    public global::briribex.api.md.ProductsResponseImmutable with(
        scg::IEnumerable<global::briribex.api.Product> product = null) {
      var lhs = new global::briribex.api.md.ProductsResponse();
      // AddRange copies the element references into the new list. A null element throws
      // ArgumentNullException.
      lhs.Product.AddRange(product ?? _impl.Product);
      // lhs is built here and shared with no one, so it is not copied again.
      return new ProductsResponseImmutable(lhs, clone: false);
    }
  }

}

#pragma warning restore 1591, 0612, 3021
