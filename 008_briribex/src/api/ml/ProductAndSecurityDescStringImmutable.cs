/*
 * Wraps a mutable ProductAndSecurityDescString protobuf message in a read-only struct that serves
 * as an IImmutableMessage. Sizing, serialization, equality, hashing and text all forward to the
 * wrapped message. Copies are taken when a message enters through the public constructor and when
 * it leaves through CloneToMutable.
 */
#pragma warning disable CS1591
#pragma warning disable CS0612
#pragma warning disable 1591, 0612
#region Designer generated code
using pb = global::Google.Protobuf;
namespace briribex.api.ml {
  public readonly struct ProductAndSecurityDescStringImmutable : IImmutableMessage {
    /// <summary>
    /// Null only in a default-initialized struct, since every constructor path sets it; calling
    /// members on such a value throws NullReferenceException.
    /// </summary>
    private readonly ProductAndSecurityDescString _impl;
    /// <summary>Descriptor for this message.</summary>
    public static pb::Reflection.MessageDescriptor Descriptor {
      get { return global::briribex.api.ml.ProductAndSecurityDescString.Descriptor; }
    }
    pb::Reflection.MessageDescriptor IImmutableMessage.Descriptor => Descriptor;
    public int CalculateSize() {
      return _impl.CalculateSize();
    }
    public void WriteTo(pb::CodedOutputStream output) {
      _impl.WriteTo(output);
    }
    /// <summary>
    /// Stores a clone, so later edits the caller makes to src cannot change this value.
    /// </summary>
    public ProductAndSecurityDescStringImmutable(ProductAndSecurityDescString src) {
      if(ReferenceEquals(src, null)) throw new global::System.NullReferenceException("ProductAndSecurityDescString");
      _impl = src.Clone();
    }
    /// <summary>
    /// With clone false the wrapper shares the caller's instance.
    /// </summary>
    private ProductAndSecurityDescStringImmutable(ProductAndSecurityDescString src, bool clone) {
      if(ReferenceEquals(src, null)) throw new global::System.NullReferenceException("ProductAndSecurityDescString");
      _impl = clone ? src.Clone() : src;
    }
    public ProductAndSecurityDescString CloneToMutable() {
      return _impl.Clone();
    }
    /// <summary>
    /// A null source gives a null nullable wrapper; otherwise the source is wrapped without
    /// cloning, so the object is shared.
    /// </summary>
    public static implicit operator ProductAndSecurityDescStringImmutable?(ProductAndSecurityDescString other) {
      return other is null ? (ProductAndSecurityDescStringImmutable?)null : new ProductAndSecurityDescStringImmutable(other, false);
    }
    public override bool Equals(object other) {
      return other is ProductAndSecurityDescStringImmutable && Equals((ProductAndSecurityDescStringImmutable)other);
    }
    public bool Equals(ProductAndSecurityDescStringImmutable other) {
      return _impl.Equals(other._impl);
    }
    public bool Equals(ProductAndSecurityDescStringImmutable? other) {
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
    /// Resolves to object.Equals, which boxes both sides, reaches the Equals(object) override and
    /// compares the wrapped messages.
    /// </summary>
    public static bool operator ==(ProductAndSecurityDescStringImmutable left, ProductAndSecurityDescStringImmutable right) {
      return Equals(left, right);
    }
    public static bool operator !=(ProductAndSecurityDescStringImmutable left, ProductAndSecurityDescStringImmutable right) {
      return !(left == right);
    }
    /// <summary>
    /// Ignores the current contents and wraps a fresh empty message, which needs no clone because
    /// nothing else holds it.
    /// </summary>
    public ProductAndSecurityDescStringImmutable @with() {
      return new ProductAndSecurityDescStringImmutable(new ProductAndSecurityDescString(), false);
    }
  }
  #endregion
}
