/*
 * Read-only struct around a SubscribeResponse protobuf message that holds a success flag, an
 * optional Security message and an error text. Getters read the wrapped message, and Security
 * throws when unset, so HasSecurity must be checked first. The public constructor copies its
 * input, while the implicit conversion and with() do not. Equality, hashing, size, serialization
 * and text come from the wrapped message.
 */
using pbc = global::Google.Protobuf.Collections;
using pbd = global::Google.Protobuf.Reflection;
using pbr = global::Google.Protobuf;
using scg = global::System.Collections.Generic;

#pragma warning disable 1591, 0612, 3021

namespace briribex.api.md {

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public readonly struct SubscribeResponseImmutable: global::briribex.api.IImmutableMessage {
    private readonly briribex.api.md.SubscribeResponse _impl;

    public static pbd::MessageDescriptor Descriptor {
      get { return global::briribex.api.md.SubscribeResponse.Descriptor; }
    }

    pbd::MessageDescriptor global::briribex.api.IImmutableMessage.Descriptor {
      get { return global::briribex.api.md.SubscribeResponse.Descriptor; }
    }

    public int CalculateSize() {
      return _impl.CalculateSize();
    }

    public void WriteTo(pbr::CodedOutputStream output) {
      _impl.WriteTo(output);
    }

    /// <summary>
    /// Clones src, so the new value does not change when the caller later edits src.
    /// </summary>
    public SubscribeResponseImmutable(global::briribex.api.md.SubscribeResponse src) {
      if (src == null) {
        throw new global::System.NullReferenceException("SubscribeResponse");
      }
      _impl = src.Clone();
    }

    private SubscribeResponseImmutable(global::briribex.api.md.SubscribeResponse src, bool clone) {
      if (src == null) {
        throw new global::System.NullReferenceException("SubscribeResponse");
      }
      _impl = clone
        ? src.Clone()
        : src;
    }

    public global::briribex.api.md.SubscribeResponse CloneToMutable() {
      return _impl.Clone();
    }

    public static implicit operator SubscribeResponseImmutable?(
        global::briribex.api.md.SubscribeResponse other) {
      if (other == null)
        return null;
      return new SubscribeResponseImmutable(other, clone: false);
    }

    public override bool Equals(object other) {
      return other is SubscribeResponseImmutable &&
          Equals((SubscribeResponseImmutable)other);
    }

    public bool Equals(SubscribeResponseImmutable other) {
      return _impl.Equals(other._impl);
    }

    public bool Equals(SubscribeResponseImmutable? other) {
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
        SubscribeResponseImmutable left, SubscribeResponseImmutable right) {
      return object.Equals(left, right);
    }

    public static bool operator !=(
        SubscribeResponseImmutable left, SubscribeResponseImmutable right) {
      return !(left == right);
    }

    public bool Success { get {
      return _impl.Success;
    } }

    /// <summary>
    /// The result type is a non-nullable struct, so an unset field cannot come back as null.
    /// Instead this throws NullReferenceException naming Security.
    /// </summary>
    public global::briribex.api.SecurityImmutable Security {
      get {
        if (_impl.Security == null) {
          throw new global::System.NullReferenceException("Security");
        }
        return ((global::briribex.api.SecurityImmutable?)_impl.Security).Value;
      }
    }
    public bool HasSecurity {
      get { return _impl.Security != null; }
    }

    public string ErrorMessage { get {
      return _impl.ErrorMessage;
    } }

    /// <summary>
    /// Nullable parameters mark "not given", and only HasValue is tested. So for a response with
    /// Success true, with(success: false) gives Success false. with() with no arguments gives a
    /// separate message with the same three fields.
    /// </summary>
    public global::briribex.api.md.SubscribeResponseImmutable with(
        bool? success = null,
        global::briribex.api.Security security = null,
        string error_message = null) {
      var lhs = new global::briribex.api.md.SubscribeResponse();
      lhs.Success = !success.HasValue
          ? _impl.Success
          : success.GetValueOrDefault();
      // Null keeps the current Security, so this method cannot clear it. The message is shared by
      // reference with this response or with the caller.
      lhs.Security = security ?? _impl.Security;
      // Only null keeps the error text; an empty string replaces it.
      lhs.ErrorMessage = error_message ?? _impl.ErrorMessage;
      return new SubscribeResponseImmutable(lhs, clone: false);
    }
  }

}

#pragma warning restore 1591, 0612, 3021
