/*
 * Presents a VolumeDistributionResponse protobuf message as a read-only struct, forwarding
 * equality, hashing, text, size and serialization to the held instance. Success, ErrorMessage,
 * Status and NextRequestDelay read straight through. Distribution is wrapped as
 * VolumeDistributionImmutable and throws when unset, so HasDistribution is checked first. with
 * builds a new response from its arguments and the current values.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.api.md {
  public readonly struct VolumeDistributionResponseImmutable: IImmutableMessage {
    readonly VolumeDistributionResponse _impl;

    public VolumeDistributionResponseImmutable(VolumeDistributionResponse src) {
      if (src == null)
        throw new global::System.NullReferenceException("VolumeDistributionResponse");
      // Detaches from src by copying it, so the caller can go on editing src.
      _impl = src.Clone();
    }

    private VolumeDistributionResponseImmutable(VolumeDistributionResponse src, bool clone) {
      if (src == null)
        throw new global::System.NullReferenceException("VolumeDistributionResponse");
      // Takes src as is when clone is false, which suits a message the caller has just built.
      _impl = clone ? src.Clone() : src;
    }

    public VolumeDistributionResponse CloneToMutable() {
      return _impl.Clone();
    }

    /// <summary>
    /// Shares the caller's instance instead of copying it. A null message gives a null wrapper.
    /// </summary>
    public static implicit operator VolumeDistributionResponseImmutable?(VolumeDistributionResponse other) {
      if (other != null)
        return new VolumeDistributionResponseImmutable(other, false);
      else
        return null;
    }

    #region Standard methods
    public override bool Equals(object? other) {
      return other is VolumeDistributionResponseImmutable obj && Equals(obj);
    }

    public bool Equals(VolumeDistributionResponseImmutable other) {
      return _impl.Equals(other._impl);
    }

    /// <summary>
    /// A null argument is never equal; otherwise the content decides.
    /// </summary>
    public bool Equals(VolumeDistributionResponseImmutable? other) {
      return other != null && Equals(other.Value);
    }

    public override int GetHashCode() {
      return _impl.GetHashCode();
    }

    public override string ToString() {
      return _impl.ToString();
    }

    /// <summary>
    /// Boxes both values so that object.Equals calls the Equals(object) override and compares
    /// content.
    /// </summary>
    public static bool operator ==(VolumeDistributionResponseImmutable left, VolumeDistributionResponseImmutable right) {
      return object.Equals(left, right);
    }
    public static bool operator !=(VolumeDistributionResponseImmutable left, VolumeDistributionResponseImmutable right) {
      return !(left == right);
    }
    #endregion

    public static pbr::MessageDescriptor Descriptor {
      get { return VolumeDistributionResponse.Descriptor; }
    }

    pbr::MessageDescriptor IImmutableMessage.Descriptor {
      get { return VolumeDistributionResponse.Descriptor; }
    }

    public int CalculateSize() {
      return _impl.CalculateSize();
    }

    public void WriteTo(pb::CodedOutputStream output) {
      _impl.WriteTo(output);
    }

    public bool Success {
      get { return _impl.Success; }
    }

    public VolumeDistributionImmutable Distribution {
      get {
        if (_impl.Distribution == null) {
          throw new global::System.NullReferenceException("Distribution");
        } else {
          // The conversion wraps the nested message without a clone. Since null was ruled out just
          // above, .Value succeeds.
          return ((VolumeDistributionImmutable?)_impl.Distribution).Value;
        }
      }
    }

    public bool HasDistribution {
      get { return _impl.Distribution != null; }
    }

    public string ErrorMessage {
      get { return _impl.ErrorMessage; }
    }

    public WebApiDataServiceStatus Status {
      get { return _impl.Status; }
    }

    public uint NextRequestDelay {
      get { return _impl.NextRequestDelay; }
    }

    /// <summary>
    /// A null argument keeps the current value and any given value replaces it. So with(success:
    /// false, error_message: "timeout") changes only those two and keeps Status, NextRequestDelay
    /// and Distribution. distribution takes a mutable VolumeDistribution.
    /// </summary>
    public VolumeDistributionResponseImmutable with(bool? success = null,
        VolumeDistribution? distribution = null,
        string? error_message = null,
        WebApiDataServiceStatus? status = null,
        uint? next_request_delay = null)
    {
      var __tmp = new VolumeDistributionResponse {
        Success = success ?? _impl.Success,
        Distribution = distribution ?? _impl.Distribution,
        ErrorMessage = error_message ?? _impl.ErrorMessage,
        Status = status ?? _impl.Status,
        NextRequestDelay = next_request_delay ?? _impl.NextRequestDelay,
      };
      // __tmp is unshared, so no clone is needed.
      return new VolumeDistributionResponseImmutable(__tmp, false);
    }
  }

}

#endregion Designer generated code
