/*
 * Wraps generated protobuf messages in read-only structs, so admin results and requests can be
 * passed around without callers changing them. Each struct holds one message instance. The public
 * constructor copies its argument, while the implicit conversion and the with methods wrap a
 * message without copying it. Size, serialization, equality, hashing and text all forward to the
 * wrapped message, so two wrappers are equal exactly when their messages are. Changes go through
 * CloneToMutable or with, and each of these produces a separate message.
 */
using sc = global::System.Collections;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.api.admin {
  public readonly struct AdminServiceCreateTestResultImmutable : IImmutableMessage {
    /// <summary>
    /// The wrapped message. No member of this struct mutates it, so it stays fixed as long as no
    /// caller holds a reference to the same instance.
    /// </summary>
    readonly AdminServiceCreateTestResult _impl;
    public static pbr::MessageDescriptor Descriptor { get { return AdminServiceCreateTestResult.Descriptor; } }
    pbr::MessageDescriptor IImmutableMessage.Descriptor { get { return AdminServiceCreateTestResult.Descriptor; } }
    public int CalculateSize() {
      return _impl.CalculateSize();
    }
    public void WriteTo(pb::CodedOutputStream output) {
      _impl.WriteTo(output);
    }
    /// <summary>
    /// Copies the source, so later edits to src do not reach this wrapper. A null src throws here
    /// rather than on first use.
    /// </summary>
    public AdminServiceCreateTestResultImmutable(AdminServiceCreateTestResult src) {
      if (src == null) throw new global::System.NullReferenceException("AdminServiceCreateTestResult");
      _impl = src.Clone();
    }
    /// <summary>
    /// Private path for a message the caller already owns and has just built, as in with, where
    /// copying it again would be wasted. Passing clone as false keeps the given instance.
    /// </summary>
    AdminServiceCreateTestResultImmutable(AdminServiceCreateTestResult src, bool clone) {
      if (src == null) throw new global::System.NullReferenceException("AdminServiceCreateTestResult");
      _impl = clone ? src.Clone() : src;
    }
    /// <summary>
    /// Returns a separate copy, so edits to the result never reach this wrapper.
    /// </summary>
    public AdminServiceCreateTestResult CloneToMutable() {
      return _impl.Clone();
    }
    /// <summary>
    /// Maps a null message to a null wrapper. Otherwise it wraps the same instance without copying,
    /// so later changes to the source message stay visible through the result.
    /// </summary>
    public static implicit operator AdminServiceCreateTestResultImmutable?(AdminServiceCreateTestResult other) {
      if (other == null) {
        return null;
      }
      return new AdminServiceCreateTestResultImmutable(other, false);
    }
    /// <summary>
    /// Only a boxed wrapper of this same struct type can be equal. Any other object, including the
    /// bare message type, gives false.
    /// </summary>
    public override bool Equals(object other) {
      return other is AdminServiceCreateTestResultImmutable && Equals((AdminServiceCreateTestResultImmutable) other);
    }
    public bool Equals(AdminServiceCreateTestResultImmutable other) {
      return _impl.Equals(other._impl);
    }
    /// <summary>
    /// A nullable without a value is never equal to this wrapper, which always holds one.
    /// </summary>
    public bool Equals(AdminServiceCreateTestResultImmutable? other) {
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
    /// <summary>
    /// Goes through the static object.Equals, which boxes both sides and ends in the typed Equals.
    /// The comparison is therefore by message content, not by reference.
    /// </summary>
    public static bool operator ==(AdminServiceCreateTestResultImmutable left, AdminServiceCreateTestResultImmutable right) {
      return Equals(left, right);
    }
    public static bool operator !=(AdminServiceCreateTestResultImmutable left, AdminServiceCreateTestResultImmutable right) {
      return !(left == right);
    }
    public string Msg => _impl.Msg;
    public string TestUserName => _impl.TestUserName;
    public uint TestUserId => _impl.TestUserId;
    public bool TestUserCreated => _impl.TestUserCreated;
    public string TestAccountName => _impl.TestAccountName;
    public uint TestAccountId => _impl.TestAccountId;
    public bool TestAccountCreated => _impl.TestAccountCreated;
    /// <summary>
    /// Each argument left null keeps the current value, so with(test_user_id: 5) changes only
    /// TestUserId. A null string argument also means keep, not unset. The message is built here and
    /// owned by nobody else, so it is wrapped without a second copy.
    /// </summary>
    public AdminServiceCreateTestResultImmutable with(string msg = default(string), string test_user_name = default(string), uint? test_user_id = default(uint?), bool? test_user_created = default(bool?), string test_account_name = default(string), uint? test_account_id = default(uint?), bool? test_account_created = default(bool?)) {
      return new AdminServiceCreateTestResultImmutable(new AdminServiceCreateTestResult {
        Msg = (msg ?? _impl.Msg),
        TestUserName = (test_user_name ?? _impl.TestUserName),
        TestUserId = (test_user_id ?? _impl.TestUserId),
        TestUserCreated = (test_user_created ?? _impl.TestUserCreated),
        TestAccountName = (test_account_name ?? _impl.TestAccountName),
        TestAccountId = (test_account_id ?? _impl.TestAccountId),
        TestAccountCreated = (test_account_created ?? _impl.TestAccountCreated),
      }, false);
    }
  }
  /// <summary>
  /// Same wrapper shape as above, for a request message that exposes no fields.
  /// </summary>
  public readonly struct FilteredAdminDataRequestImmutable : IImmutableMessage {
    readonly FilteredAdminDataRequest _impl;
    public static pbr::MessageDescriptor Descriptor { get { return FilteredAdminDataRequest.Descriptor; } }
    pbr::MessageDescriptor IImmutableMessage.Descriptor { get { return FilteredAdminDataRequest.Descriptor; } }
    public int CalculateSize() {
      return _impl.CalculateSize();
    }
    public void WriteTo(pb::CodedOutputStream output) {
      _impl.WriteTo(output);
    }
    public FilteredAdminDataRequestImmutable(FilteredAdminDataRequest src) {
      if (src == null) throw new global::System.NullReferenceException("FilteredAdminDataRequest");
      _impl = src.Clone();
    }
    FilteredAdminDataRequestImmutable(FilteredAdminDataRequest src, bool clone) {
      if (src == null) throw new global::System.NullReferenceException("FilteredAdminDataRequest");
      _impl = clone ? src.Clone() : src;
    }
    public FilteredAdminDataRequest CloneToMutable() {
      return _impl.Clone();
    }
    public static implicit operator FilteredAdminDataRequestImmutable?(FilteredAdminDataRequest other) {
      if (other == null) {
        return null;
      }
      return new FilteredAdminDataRequestImmutable(other, false);
    }
    public override bool Equals(object other) {
      return other is FilteredAdminDataRequestImmutable && Equals((FilteredAdminDataRequestImmutable) other);
    }
    public bool Equals(FilteredAdminDataRequestImmutable other) {
      return _impl.Equals(other._impl);
    }
    public bool Equals(FilteredAdminDataRequestImmutable? other) {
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
    public static bool operator ==(FilteredAdminDataRequestImmutable left, FilteredAdminDataRequestImmutable right) {
      return Equals(left, right);
    }
    public static bool operator !=(FilteredAdminDataRequestImmutable left, FilteredAdminDataRequestImmutable right) {
      return !(left == right);
    }
    /// <summary>
    /// Takes no arguments and always returns a wrapper over a fresh, empty request, not a copy of
    /// this one's contents.
    /// </summary>
    public FilteredAdminDataRequestImmutable with() {
      return new FilteredAdminDataRequestImmutable(new FilteredAdminDataRequest {
      }, false);
    }
  }
}
