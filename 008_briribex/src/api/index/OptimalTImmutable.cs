/*
 * Wraps a mutable OptimalT protobuf message in a read-only struct. Every way of building one (the
 * public constructor, the implicit conversion and `with`) ends up holding a message that no
 * outside code can reach: callers' messages are copied on the way in, and CloneToMutable copies on
 * the way out. Reads, sizing, serialization, equality, hashing and text all pass straight through
 * to the wrapped message. Changing a value means calling `with`, which builds a new message from
 * the current values plus any overrides and wraps it in a new struct.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
namespace briribex.api.index {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public readonly struct OptimalTImmutable : global::briribex.api.IImmutableMessage {
    /// <summary>
    /// The wrapped message, set once by a constructor and never replaced, so each instance keeps
    /// the same contents for its whole life.
    /// </summary>
    readonly OptimalT _impl;
    
    /// <summary>
    /// Descriptor for this message type.
    /// </summary>
    public static pbr::MessageDescriptor Descriptor { get { return global::briribex.api.index.OptimalT.Descriptor; } }

    /// <summary>
    /// Explicit interface member, so code that only knows IImmutableMessage reaches the same
    /// descriptor as the static property.
    /// </summary>
    pbr::MessageDescriptor global::briribex.api.IImmutableMessage.Descriptor { get { return global::briribex.api.index.OptimalT.Descriptor; } }
    
    /// <summary>
    /// Size and bytes both come from the same wrapped message, so the size returned here matches
    /// what WriteTo writes.
    /// </summary>
    public int CalculateSize() {
      return _impl.CalculateSize();
    }

    public void WriteTo(pb::CodedOutputStream output) {
      _impl.WriteTo(output);
    }
    
    /// <summary>Constructs a new OptimalTImmutable</summary>
    public OptimalTImmutable(global::briribex.api.index.OptimalT src) {
      // Null is rejected before anything is stored, so every instance built here holds a non-null
      // message.
      if (src == null)
      {
        throw new global::System.NullReferenceException("OptimalT");
      }
      // Copy so that later edits to the caller's message do not reach this wrapper.
      this._impl = src.Clone();
    }

    /// <summary>
    /// The clone flag lets a caller that has just built a message nobody else holds skip the extra
    /// copy.
    /// </summary>
    private OptimalTImmutable(global::briribex.api.index.OptimalT src, bool clone) {
      if (src == null)
      {
        throw new global::System.NullReferenceException("OptimalT");
      }
      this._impl = clone ? src.Clone() : src;
    }


    /// <summary>
    /// A fresh copy each call, so edits to the result never change this instance.
    /// </summary>
    public global::briribex.api.index.OptimalT CloneToMutable() {
      return _impl.Clone();
    }

    /// <summary>
    /// A null message becomes a null wrapper rather than an exception. A non-null one is wrapped
    /// as a copy, so later edits to the caller's message do not reach it.
    /// </summary>
    public static implicit operator OptimalTImmutable?(global::briribex.api.index.OptimalT other) {
      if (other == null) {
        return default(OptimalTImmutable?);
      }
      else {
        return new OptimalTImmutable(other, true);
      }
    }

    /// <summary>Compares this message to another and returns true if they are identical.</summary>
    public override bool Equals(object other) {
      // A boxed value of any other type, or a null object, gives false before the cast is tried.
      return other is OptimalTImmutable && Equals((OptimalTImmutable) other);
    }

    /// <summary>Compares this message to another and returns true if they are identical.</summary>
    public bool Equals(OptimalTImmutable other) {
      // Delegates to the message's own equality, so two wrappers around separate but equal
      // messages compare equal.
      return this._impl.Equals(other._impl);
    }

    /// <summary>Compares this message to another and returns true if they are identical.</summary>
    public bool Equals(OptimalTImmutable? other) {
      // An empty nullable never equals a present value.
      if(!other.HasValue) {
        return false;
      }
      return this._impl.Equals(other.GetValueOrDefault()._impl);
    }

    /// <summary>
    /// Hash comes from the wrapped message, so values that are Equals also hash alike.
    /// </summary>
    public override int GetHashCode() {
      return this._impl.GetHashCode();
    }
    
    public override string ToString() {
      return this._impl.ToString();
    }

    /// <summary>
    /// Object.Equals boxes both sides and ends in the Equals(object) override, so == gives the same
    /// result as Equals.
    /// </summary>
    public static bool operator ==(OptimalTImmutable left, OptimalTImmutable right) {
      return global::System.Object.Equals(left, right);
    }

    public static bool operator !=(OptimalTImmutable left, OptimalTImmutable right) {
      return !(left == right);
    }

    #region Accessors
    /// <summary>"security_key" field</summary>
    public uint SecurityKey { get { return this._impl.SecurityKey; } }

    /// <summary>"security" field</summary>
    public global::briribex.api.SecurityImmutable Security { get { if (this._impl.Security == null) { throw new global::System.NullReferenceException("Security");} return ((global::briribex.api.SecurityImmutable?) this._impl.Security).Value; } }
    /// <summary>Gets whether the message field is set</summary>
    public bool HasSecurity { get { return this._impl.Security != null; } }

    /// <summary>"sigma" field</summary>
    public double Sigma { get { return this._impl.Sigma; } }

    /// <summary>"lotsize_1_optimal_seconds" field</summary>
    public uint Lotsize1OptimalSeconds { get { return this._impl.Lotsize1OptimalSeconds; } }

    /// <summary>"lotsize_5_optimal_seconds" field</summary>
    public uint Lotsize5OptimalSeconds { get { return this._impl.Lotsize5OptimalSeconds; } }

    /// <summary>"lotsize_10_optimal_seconds" field</summary>
    public uint Lotsize10OptimalSeconds { get { return this._impl.Lotsize10OptimalSeconds; } }

    /// <summary>"lotsize_50_optimal_seconds" field</summary>
    public uint Lotsize50OptimalSeconds { get { return this._impl.Lotsize50OptimalSeconds; } }

    /// <summary>"lotsize_100_optimal_seconds" field</summary>
    public uint Lotsize100OptimalSeconds { get { return this._impl.Lotsize100OptimalSeconds; } }

    /// <summary>"lotsize_200_optimal_seconds" field</summary>
    public uint Lotsize200OptimalSeconds { get { return this._impl.Lotsize200OptimalSeconds; } }

    /// <summary>"lotsize_500_optimal_seconds" field</summary>
    public uint Lotsize500OptimalSeconds { get { return this._impl.Lotsize500OptimalSeconds; } }

    #endregion
    #region Methods

    /// <summary>
    /// Each argument left null keeps the current value, and each non-null one replaces it; for
    /// example with(sigma: 2.5) yields a copy whose Sigma is 2.5 and whose other nine fields match
    /// this one. Because null means keep, this method cannot clear Security.
    /// </summary>
    public OptimalTImmutable with(uint? security_key = null, global::briribex.api.Security security = null, double? sigma = null, uint? lotsize_1_optimal_seconds = null, uint? lotsize_5_optimal_seconds = null, uint? lotsize_10_optimal_seconds = null, uint? lotsize_50_optimal_seconds = null, uint? lotsize_100_optimal_seconds = null, uint? lotsize_200_optimal_seconds = null, uint? lotsize_500_optimal_seconds = null) {
      var newImpl = new OptimalT();
      newImpl.SecurityKey = security_key == null ? this._impl.SecurityKey : security_key.GetValueOrDefault();
      newImpl.Security = security == null ? this._impl.Security : security;
      newImpl.Sigma = sigma == null ? this._impl.Sigma : sigma.GetValueOrDefault();
      newImpl.Lotsize1OptimalSeconds = lotsize_1_optimal_seconds == null ? this._impl.Lotsize1OptimalSeconds : lotsize_1_optimal_seconds.GetValueOrDefault();
      newImpl.Lotsize5OptimalSeconds = lotsize_5_optimal_seconds == null ? this._impl.Lotsize5OptimalSeconds : lotsize_5_optimal_seconds.GetValueOrDefault();
      newImpl.Lotsize10OptimalSeconds = lotsize_10_optimal_seconds == null ? this._impl.Lotsize10OptimalSeconds : lotsize_10_optimal_seconds.GetValueOrDefault();
      newImpl.Lotsize50OptimalSeconds = lotsize_50_optimal_seconds == null ? this._impl.Lotsize50OptimalSeconds : lotsize_50_optimal_seconds.GetValueOrDefault();
      newImpl.Lotsize100OptimalSeconds = lotsize_100_optimal_seconds == null ? this._impl.Lotsize100OptimalSeconds : lotsize_100_optimal_seconds.GetValueOrDefault();
      newImpl.Lotsize200OptimalSeconds = lotsize_200_optimal_seconds == null ? this._impl.Lotsize200OptimalSeconds : lotsize_200_optimal_seconds.GetValueOrDefault();
      newImpl.Lotsize500OptimalSeconds = lotsize_500_optimal_seconds == null ? this._impl.Lotsize500OptimalSeconds : lotsize_500_optimal_seconds.GetValueOrDefault();
      // newImpl is referenced only inside this method, so it is wrapped without a copy.
      return new OptimalTImmutable(newImpl, false);
    }
    #endregion
    
  }
}
#endregion Messages
#endregion Designer generated code
