/*
 * Gives a ProductString protobuf message a read-only struct form usable as an IImmutableMessage,
 * forwarding sizing, writing, equality, hashing and ToString to the held message. Messages enter
 * through a cloning constructor, a non-cloning implicit conversion or @with, and leave as copies
 * through CloneToMutable.
 */
#pragma warning disable CS1591
#pragma warning disable CS0612
#pragma warning disable 1591, 0612
#region Designer generated code
using pb = global::Google.Protobuf;
namespace briribex.api.ml {
  public readonly struct ProductStringImmutable : IImmutableMessage {
    private readonly ProductString _impl;
    /// <summary>Descriptor for this message.</summary>
    public static pb::Reflection.MessageDescriptor Descriptor {
      get { return global::briribex.api.ml.ProductString.Descriptor; }
    }
    pb::Reflection.MessageDescriptor IImmutableMessage.Descriptor => Descriptor;
    public int CalculateSize() {
      return _impl.CalculateSize();
    }
    public void WriteTo(pb::CodedOutputStream output) {
      _impl.WriteTo(output);
    }
    /// <summary>
    /// Throws NullReferenceException naming the type when src is null; otherwise it stores a clone,
    /// so the caller's object stays independent.
    /// </summary>
    public ProductStringImmutable(ProductString src) {
      if(ReferenceEquals(src, null)) throw new global::System.NullReferenceException("ProductString");
      _impl = src.Clone();
    }
    private ProductStringImmutable(ProductString src, bool clone) {
      if(ReferenceEquals(src, null)) throw new global::System.NullReferenceException("ProductString");
      _impl = clone ? src.Clone() : src;
    }
    /// <summary>
    /// Returns a copy, so changes made to it never reach the wrapped message.
    /// </summary>
    public ProductString CloneToMutable() {
      return _impl.Clone();
    }
    /// <summary>
    /// There is no clone here: the wrapper shares the given instance, so edits made to it
    /// afterwards show through.
    /// </summary>
    public static implicit operator ProductStringImmutable?(ProductString other) {
      return other is null ? (ProductStringImmutable?)null : new ProductStringImmutable(other, false);
    }
    public override bool Equals(object other) {
      return other is ProductStringImmutable && Equals((ProductStringImmutable)other);
    }
    public bool Equals(ProductStringImmutable other) {
      return _impl.Equals(other._impl);
    }
    /// <summary>
    /// A nullable with no value compares unequal.
    /// </summary>
    public bool Equals(ProductStringImmutable? other) {
      if (!other.HasValue) return false;
      unchecked { return _impl.Equals(other.Value._impl); }
    }
    public override int GetHashCode() {
      return _impl.GetHashCode();
    }
    public override string ToString() {
      return _impl.ToString();
    }
    /// <summary>
    /// Resolves to object.Equals, which reaches the Equals(object) override and then the wrapped
    /// messages' equality.
    /// </summary>
    public static bool operator ==(ProductStringImmutable left, ProductStringImmutable right) {
      return Equals(left, right);
    }
    public static bool operator !=(ProductStringImmutable left, ProductStringImmutable right) {
      return !(left == right);
    }
    /// <summary>
    /// Builds from a new empty message, whatever this value holds.
    /// </summary>
    public ProductStringImmutable @with() {
      return new ProductStringImmutable(new ProductString(), false);
    }
  }
  #endregion
}
