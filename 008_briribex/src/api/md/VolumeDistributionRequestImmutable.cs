/*
 * Keeps a VolumeDistributionRequest protobuf message in a read-only struct and exposes
 * SecurityKey, ForceRenew and TimeHorizonDays by reading it. Equality, hashing, text, size and
 * serialization all go to the held message. Callers change values only through with, which returns
 * a new wrapper, or through CloneToMutable, which returns a separate mutable copy.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.api.md {
  public readonly struct VolumeDistributionRequestImmutable: IImmutableMessage {
    readonly VolumeDistributionRequest _impl;

    public VolumeDistributionRequestImmutable(VolumeDistributionRequest src) {
      if (src == null)
        throw new global::System.NullReferenceException("VolumeDistributionRequest");
      // Copying means later edits to src by the caller do not show through here.
      _impl = src.Clone();
    }

    private VolumeDistributionRequestImmutable(VolumeDistributionRequest src, bool clone) {
      if (src == null)
        throw new global::System.NullReferenceException("VolumeDistributionRequest");
      // Skipping the clone is for freshly built messages that have no other owner.
      _impl = clone ? src.Clone() : src;
    }

    public VolumeDistributionRequest CloneToMutable() {
      return _impl.Clone();
    }

    /// <summary>
    /// Wraps the very instance passed, with no copy. A null message converts to null.
    /// </summary>
    public static implicit operator VolumeDistributionRequestImmutable?(VolumeDistributionRequest other) {
      if (other != null)
        return new VolumeDistributionRequestImmutable(other, false);
      else
        return null;
    }

    #region Standard methods
    public override bool Equals(object? other) {
      return other is VolumeDistributionRequestImmutable obj && Equals(obj);
    }

    public bool Equals(VolumeDistributionRequestImmutable other) {
      return _impl.Equals(other._impl);
    }

    public bool Equals(VolumeDistributionRequestImmutable? other) {
      return other != null && Equals(other.Value);
    }

    public override int GetHashCode() {
      return _impl.GetHashCode();
    }

    public override string ToString() {
      return _impl.ToString();
    }

    /// <summary>
    /// Boxing through object.Equals reaches the Equals(object) override, so content decides.
    /// </summary>
    public static bool operator ==(VolumeDistributionRequestImmutable left, VolumeDistributionRequestImmutable right) {
      return object.Equals(left, right);
    }
    public static bool operator !=(VolumeDistributionRequestImmutable left, VolumeDistributionRequestImmutable right) {
      return !(left == right);
    }
    #endregion

    public static pbr::MessageDescriptor Descriptor {
      get { return VolumeDistributionRequest.Descriptor; }
    }

    pbr::MessageDescriptor IImmutableMessage.Descriptor {
      get { return VolumeDistributionRequest.Descriptor; }
    }

    public int CalculateSize() {
      return _impl.CalculateSize();
    }

    public void WriteTo(pb::CodedOutputStream output) {
      _impl.WriteTo(output);
    }

    public uint SecurityKey {
      get { return _impl.SecurityKey; }
    }

    public bool ForceRenew {
      get { return _impl.ForceRenew; }
    }

    public uint TimeHorizonDays {
      get { return _impl.TimeHorizonDays; }
    }

    /// <summary>
    /// Each null argument keeps the current value, and a given value replaces it even when it is
    /// false or 0. For a request with TimeHorizonDays 30, with(force_renew: true) sets ForceRenew
    /// and keeps both 30 and the key.
    /// </summary>
    public VolumeDistributionRequestImmutable with(uint? security_key = null,
        bool? force_renew = null,
        uint? time_horizon_days = null)
    {
      var __tmp = new VolumeDistributionRequest {
        SecurityKey = security_key ?? _impl.SecurityKey,
        ForceRenew = force_renew ?? _impl.ForceRenew,
        TimeHorizonDays = time_horizon_days ?? _impl.TimeHorizonDays,
      };
      // Wrapped as is, since __tmp was made here.
      return new VolumeDistributionRequestImmutable(__tmp, false);
    }
  }

}

#endregion Designer generated code
