/*
 * Defines two protobuf request messages that share one layout, a single string field number 1
 * exposed as Product, and gives each a read-only struct wrapper. Incoming bytes go through Parser
 * into MergeFrom(CodedInputStream), which fills Product and keeps any unrecognised fields in
 * _unknownFields so WriteTo can emit them again. CalculateSize and WriteTo must agree byte for
 * byte, since both skip an empty Product and then append the unknown fields. A message becomes a
 * wrapper through immutable() or the public wrapper constructor, both of which copy it first;
 * CloneToMutable copies it back out for editing. The two message types differ only in which entry
 * of the service descriptor's message list they return.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.api.index {
  #region Messages

  /// <summary>
  /// Mutable message whose only known field is Product; equality, hashing and serialization all
  /// treat an empty Product as absent.
  /// </summary>
  public sealed class RealizedDistributionRequest : pb::IMessage<RealizedDistributionRequest>, IImmutableMessage {
    /// <summary>
    /// Holds fields read from the wire whose tags this type does not recognise; it stays null until
    /// one arrives, and every method checks for null before using it.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    /// <summary>Field number for the "product" field.</summary>
    public const int ProductFieldNumber = 1;
		[global::System.Diagnostics.DebuggerNonUserCode]
    public static pb::MessageParser<RealizedDistributionRequest> Parser { get { return _parser; } }
		[global::System.Diagnostics.DebuggerNonUserCode]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::briribex.api.index.IndexServiceReflection.Descriptor.MessageTypes[0]; }
    }
		[global::System.Diagnostics.DebuggerNonUserCode]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }
    /// <summary>
    /// One shared parser; its factory gives each parse a fresh instance, so parsed messages never
    /// share state.
    /// </summary>
    private static readonly pb::MessageParser<RealizedDistributionRequest> _parser = new pb::MessageParser<RealizedDistributionRequest>(() => new RealizedDistributionRequest());
    /// <summary>
    /// Starts as the empty string rather than null, so Product is never null and Length checks
    /// below need no null guard.
    /// </summary>
    private string product_ = "";
    [global::System.Diagnostics.DebuggerNonUserCode]
    public RealizedDistributionRequest() {
    }
    [global::System.Diagnostics.DebuggerNonUserCode]
    public RealizedDistributionRequest(RealizedDistributionRequest other) : this() {
      // Strings are immutable, so sharing the reference is enough; only the unknown-field set
      // needs its own copy, so the clone does not share it with the source.
      product_ = other.product_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }
    [global::System.Diagnostics.DebuggerNonUserCode]
    public RealizedDistributionRequest Clone() {
      return new RealizedDistributionRequest(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCode]
    public string Product {
      get { return product_; }
      set {
        // Null is rejected here, which keeps the never-null rule that WriteTo, CalculateSize and
        // GetHashCode rely on; an empty string is the way to clear the field.
        product_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }
    [global::System.Diagnostics.DebuggerNonUserCode]
    public override bool Equals(object other) {
      return Equals(other as RealizedDistributionRequest);
    }
    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool Equals(RealizedDistributionRequest other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // String inequality compares contents, so two separately built requests with the same
      // product text pass this check.
      if (Product != other.Product) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override int GetHashCode() {
      int hash = 1;
      // Starting at 1 and skipping an empty Product means an empty request hashes to 1 unless it
      // has unknown fields, which matches Equals treating it as equal to any other empty request.
      if (Product.Length != 0) hash ^= Product.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override string ToString() {
      // Produces a JSON-style text of the message for logs and debugging; it is not the wire
      // format.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Product.Length != 0) {
        // Tag 10 is field number 1 shifted left by three bits with wire type 2 (length-delimited):
        // (1 << 3) | 2 = 10.
        output.WriteRawTag(10);
        output.WriteString(Product);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public int CalculateSize() {
      int size = 0;
      if (Product.Length != 0) {
        // The leading 1 counts the tag byte; ComputeStringSize adds the length prefix and the
        // UTF-8 bytes, so Product "abc" gives 1 + (1 + 3) = 5 bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Product);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(RealizedDistributionRequest other) {
      if (other == null) {
        return;
      }
      // An empty Product in the source is treated as unset and does not overwrite this one, so
      // merging cannot clear a value that is already present.
      if (other.Product.Length != 0) {
        Product = other.Product;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop; if field 1 appears more
      // than once, the last value read wins.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any tag other than 10 is copied into _unknownFields instead of being dropped, so a
            // round trip through this type keeps fields it does not know.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            Product = input.ReadString();
            break;
          }
        }
      }
    }

    pbr::MessageDescriptor IImmutableMessage.Descriptor {
      get { return Descriptor; }
    }
    /// <summary>
    /// Returns a wrapper over a private copy, so later edits to this message do not show through
    /// it.
    /// </summary>
    public RealizedDistributionRequestImmutable immutable() {return new RealizedDistributionRequestImmutable(this);}
  }

  /// <summary>
  /// Read-only view over a request: it exposes Product, equality, hashing and serialization, all
  /// forwarded to the wrapped message.
  /// </summary>
  public readonly struct RealizedDistributionRequestImmutable : IImmutableMessage {
    private readonly RealizedDistributionRequest _impl;
    public static pbr::MessageDescriptor Descriptor {
      get { return RealizedDistributionRequest.Descriptor; }
    }
    pbr::MessageDescriptor IImmutableMessage.Descriptor {
      get { return RealizedDistributionRequest.Descriptor; }
    }
    public int CalculateSize() {return _impl.CalculateSize();}
    public void WriteTo(pb::CodedOutputStream output) {_impl.WriteTo(output);}
    public RealizedDistributionRequestImmutable(RealizedDistributionRequest src) {
      if (src is null) {
        throw new global::System.NullReferenceException(
          "RealizedDistributionRequest");
      }
      // Copies the source so the caller keeps no reference that could change the wrapped value.
      _impl = src.Clone();
    }
    private RealizedDistributionRequestImmutable(RealizedDistributionRequest src, bool clone) {
      if (src is null) {
        throw new global::System.NullReferenceException(
          "RealizedDistributionRequest");
      }
      // The clone flag lets internal callers skip the copy when they pass an instance nobody else
      // holds.
      _impl = clone ? src.Clone() : src;
    }
    public RealizedDistributionRequest CloneToMutable() {return _impl.Clone();}
    public static implicit operator global::System.Nullable<RealizedDistributionRequestImmutable>(RealizedDistributionRequest other) {
      if (other is null) {
        return null;
      }
      // Wraps the given instance without copying it, so the wrapper and the caller share one
      // message and later changes to it show through the wrapper.
      return new RealizedDistributionRequestImmutable(other, clone: false);
    }
    public override bool Equals(object other) {
      // Only another wrapper of the same type can be equal; a plain RealizedDistributionRequest
      // passed as an object gives false.
      return other is RealizedDistributionRequestImmutable o && Equals(o);
    }
    public bool Equals(RealizedDistributionRequestImmutable other) {
      return _impl.Equals(other._impl);
    }
    public bool Equals(global::System.Nullable<RealizedDistributionRequestImmutable> other) {
      // A null nullable wrapper is never equal to an existing one.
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
    public static bool operator ==(RealizedDistributionRequestImmutable left, RealizedDistributionRequestImmutable right) {
      // Boxes both sides and ends up in Equals(object), so equality means equal wrapped messages,
      // not the same instance.
      return global::System.Object.Equals(left, right);
    }
    public static bool operator !=(RealizedDistributionRequestImmutable left, RealizedDistributionRequestImmutable right) {
      return !(left == right);
    }
    public string Product { get { return _impl.Product; } }
    public RealizedDistributionRequestImmutable with(string product = null) {
      // A null argument keeps the current Product, for example with() gives a copy with the same
      // product and with("x") replaces it. The new request is built from Product alone, so unknown
      // fields of the current one are not carried over; clone is false because nothing else
      // references the fresh message.
      return new RealizedDistributionRequestImmutable(new RealizedDistributionRequest {Product = product ?? _impl.Product}, clone: false);
    }
  }

  /// <summary>
  /// Same layout and behaviour as RealizedDistributionRequest, but it maps to the second message
  /// type in the service descriptor.
  /// </summary>
  public sealed class NoiseProcessRequest : pb::IMessage<NoiseProcessRequest>, IImmutableMessage {
    private pb::UnknownFieldSet _unknownFields;
    /// <summary>Field number for the "product" field.</summary>
    public const int ProductFieldNumber = 1;
		[global::System.Diagnostics.DebuggerNonUserCode]
    public static pb::MessageParser<NoiseProcessRequest> Parser { get { return _parser; } }
		[global::System.Diagnostics.DebuggerNonUserCode]
    public static pbr::MessageDescriptor Descriptor {
      // Index 1 must match this message's position in the descriptor's message list; index 0
      // belongs to RealizedDistributionRequest.
      get { return global::briribex.api.index.IndexServiceReflection.Descriptor.MessageTypes[1]; }
    }
		[global::System.Diagnostics.DebuggerNonUserCode]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }
    private static readonly pb::MessageParser<NoiseProcessRequest> _parser = new pb::MessageParser<NoiseProcessRequest>(() => new NoiseProcessRequest());
    private string product_ = "";
    [global::System.Diagnostics.DebuggerNonUserCode]
    public NoiseProcessRequest() {
    }
    [global::System.Diagnostics.DebuggerNonUserCode]
    public NoiseProcessRequest(NoiseProcessRequest other) : this() {
      product_ = other.product_;
      // The unknown-field set is copied so that merging into the clone does not affect the source.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }
    [global::System.Diagnostics.DebuggerNonUserCode]
    public NoiseProcessRequest Clone() {
      return new NoiseProcessRequest(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCode]
    public string Product {
      get { return product_; }
      set {
        // As with the other request, null is refused and an empty string stands for no product.
        product_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }
    [global::System.Diagnostics.DebuggerNonUserCode]
    public override bool Equals(object other) {
      return Equals(other as NoiseProcessRequest);
    }
    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool Equals(NoiseProcessRequest other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Product != other.Product) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override int GetHashCode() {
      int hash = 1;
      // An empty Product contributes nothing, so an empty request hashes the same as a freshly
      // constructed one.
      if (Product.Length != 0) hash ^= Product.GetHashCode();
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
      if (Product.Length != 0) {
        // Field 1 with wire type 2 gives tag 10, which must match case 10 in MergeFrom below.
        output.WriteRawTag(10);
        output.WriteString(Product);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public int CalculateSize() {
      int size = 0;
      if (Product.Length != 0) {
        // One tag byte plus length prefix and UTF-8 bytes; an empty Product adds nothing, matching
        // WriteTo, which skips it.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Product);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(NoiseProcessRequest other) {
      if (other == null) {
        return;
      }
      // Only a non-empty source value replaces this Product; unknown fields from both sides are
      // combined below.
      if (other.Product.Length != 0) {
        Product = other.Product;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognised tags are kept so that WriteTo can emit them again unchanged.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            Product = input.ReadString();
            break;
          }
        }
      }
    }

    pbr::MessageDescriptor IImmutableMessage.Descriptor {
      get { return Descriptor; }
    }
    /// <summary>
    /// Returns a wrapper over a snapshot copy of this message.
    /// </summary>
    public NoiseProcessRequestImmutable immutable() {return new NoiseProcessRequestImmutable(this);}
  }

  public readonly struct NoiseProcessRequestImmutable : IImmutableMessage {
    private readonly NoiseProcessRequest _impl;
    public static pbr::MessageDescriptor Descriptor {
      get { return NoiseProcessRequest.Descriptor; }
    }
    pbr::MessageDescriptor IImmutableMessage.Descriptor {
      get { return NoiseProcessRequest.Descriptor; }
    }
    public int CalculateSize() {return _impl.CalculateSize();}
    public void WriteTo(pb::CodedOutputStream output) {_impl.WriteTo(output);}
    public NoiseProcessRequestImmutable(NoiseProcessRequest src) {
      if (src is null) {
        throw new global::System.NullReferenceException(
          "NoiseProcessRequest");
      }
      // The public constructor always copies, so the wrapper cannot change when the caller later
      // edits src.
      _impl = src.Clone();
    }
    private NoiseProcessRequestImmutable(NoiseProcessRequest src, bool clone) {
      if (src is null) {
        throw new global::System.NullReferenceException(
          "NoiseProcessRequest");
      }
      _impl = clone ? src.Clone() : src;
    }
    public NoiseProcessRequest CloneToMutable() {return _impl.Clone();}
    public static implicit operator global::System.Nullable<NoiseProcessRequestImmutable>(NoiseProcessRequest other) {
      if (other is null) {
        return null;
      }
      // No copy is made here; the wrapper shares the caller's instance.
      return new NoiseProcessRequestImmutable(other, clone: false);
    }
    public override bool Equals(object other) {
      return other is NoiseProcessRequestImmutable o && Equals(o);
    }
    public bool Equals(NoiseProcessRequestImmutable other) {
      return _impl.Equals(other._impl);
    }
    public bool Equals(global::System.Nullable<NoiseProcessRequestImmutable> other) {
      if (other == null) {
        return false;
      }
      // Compares the wrapped messages by value through NoiseProcessRequest.Equals.
      return _impl.Equals(other.Value._impl);
    }
    public override int GetHashCode() {
      return _impl.GetHashCode();
    }
    public override string ToString() {
      return _impl.ToString();
    }
    public static bool operator ==(NoiseProcessRequestImmutable left, NoiseProcessRequestImmutable right) {
      // Boxing sends this to Equals(object), which unwraps the other side and compares the wrapped
      // messages.
      return global::System.Object.Equals(left, right);
    }
    public static bool operator !=(NoiseProcessRequestImmutable left, NoiseProcessRequestImmutable right) {
      return !(left == right);
    }
    public string Product { get { return _impl.Product; } }
    public NoiseProcessRequestImmutable with(string product = null) {
      // Builds a fresh request holding only Product, taking the current value when product is
      // null; unknown fields of the wrapped message are not copied across.
      return new NoiseProcessRequestImmutable(new NoiseProcessRequest {Product = product ?? _impl.Product}, clone: false);
    }
  }
  #endregion
}

#endregion Designer generated code
