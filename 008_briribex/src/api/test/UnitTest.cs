/*
 * Defines a protobuf message holding one test outcome (a name, a message text and a Step value),
 * plus a client proxy whose operations each send an empty request over a channel and return a
 * UnitTestResult. It also defines read-only struct wrappers for the request and result messages.
 * WriteTo and CalculateSize walk the same non-default fields in the same order, and MergeFrom
 * reads them back by wire tag. Each proxy operation has an async form that passes a fixed number
 * to the channel's send. Its blocking form first asks the channel whether a synchronous call is
 * allowed, then waits on the async task. The wrappers hold a message instance and expose only
 * reads, copies and a with method that builds a changed copy.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
namespace briribex.api.test {

  /// <summary>Holder for message TestResult</summary>
  public sealed class TestResult : pb::IMessage<TestResult>, IImmutableMessage {
    /// <summary>
    /// One shared parser serves every read; its factory gives the parser a fresh empty TestResult
    /// to fill.
    /// </summary>
    private static readonly pb::MessageParser<TestResult> _parser = new pb::MessageParser<TestResult>(() => new TestResult());
    /// <summary>
    /// Holds fields read from input whose tags this type doesn't handle. It stays null until such a
    /// field is met, and WriteTo writes it back out, so these fields survive a read-then-write
    /// round trip.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<TestResult> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 5 picks this message's entry from the file descriptor's message list, so it has to
      // follow the order of message types in that descriptor.
      get { return global::briribex.api.test.ApiUnitTestServiceReflection.Descriptor.MessageTypes[5]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Lets a TestResult be passed where an IImmutableMessage is expected, reporting the same
    /// descriptor.
    /// </summary>
    pbr::MessageDescriptor IImmutableMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TestResult() {
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TestResult(TestResult other) : this() {
      testName_ = other.testName_;
      message_ = other.message_;
      status_ = other.status_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TestResult Clone() {
      return new TestResult(this);
    }

    public TestResultImmutable immutable() {
      return new TestResultImmutable(this);
    }

    /// <summary>Field number for the "test_name" field.</summary>
    public const int TestNameFieldNumber = 1;
    /// <summary>
    /// Starts empty, and the setter rejects null with ArgumentNullException, so the Length checks
    /// further down never meet null.
    /// </summary>
    private string testName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string TestName {
      get { return testName_; }
      set {
        testName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "message" field.</summary>
    public const int MessageFieldNumber = 3;
    private string message_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Message {
      get { return message_; }
      set {
        message_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "status" field.</summary>
    public const int StatusFieldNumber = 10;
    /// <summary>
    /// Setup (0) is the default, and it is the value the encoding, hashing and merging methods
    /// treat as unset.
    /// </summary>
    private global::briribex.api.test.TestResult.Types.Step status_ = global::briribex.api.test.TestResult.Types.Step.Setup;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.api.test.TestResult.Types.Step Status {
      get { return status_; }
      set {
        status_ = value;
      }
    }


    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as TestResult);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(TestResult other) {
      // A null argument is never equal, and the same reference is equal without comparing any
      // fields.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (TestName != other.TestName) return false;
      if (Message != other.Message) return false;
      if (Status != other.Status) return false;
      // Unknown fields count too, so two messages with the same known fields but different
      // unrecognised input are not equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in only non-default fields, the same skip rule WriteTo uses. For
      // example, a message with only Status set to Pass hashes to 1 ^ Step.Pass.GetHashCode().
      int hash = 1;
      if (TestName.Length != 0) hash ^= TestName.GetHashCode();
      if (Message.Length != 0) hash ^= Message.GetHashCode();
      if (Status != global::briribex.api.test.TestResult.Types.Step.Setup) hash ^= Status.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Renders JSON text meant for debugging output, not for the wire.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Each raw tag is (field number << 3) | wire type. TestName is field 1, length-delimited
      // (type 2): 8 + 2 = 10. Message is field 3: 24 + 2 = 26. Status is field 10, varint (type
      // 0): 80.
      if (TestName.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(TestName);
      }
      if (Message.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(Message);
      }
      // Setup is left out, so a reader that doesn't find the field gets Setup back as the default.
      if (Status != global::briribex.api.test.TestResult.Types.Step.Setup) {
        output.WriteRawTag(80);
        output.WriteEnum((int) Status);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Must count exactly what WriteTo writes. Each present field costs one byte for its tag,
      // since every tag here is below 128, plus its encoded value.
      int size = 0;
      if (TestName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(TestName);
      }
      if (Message.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Message);
      }
      if (Status != global::briribex.api.test.TestResult.Types.Step.Setup) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Status);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(TestResult other) {
      // A null source leaves this message unchanged.
      if (other == null) {
        return;
      }
      // Only non-default values overwrite, so merging can't reset a field. A source whose Status
      // is Setup leaves this Status as it was, and an empty TestName keeps the current name.
      if (other.TestName.Length != 0) {
        TestName = other.TestName;
      }
      if (other.Message.Length != 0) {
        Message = other.Message;
      }
      if (other.Status != global::briribex.api.test.TestResult.Types.Step.Setup) {
        Status = other.Status;
      }
      // Unknown fields from both sides are combined rather than replaced.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop. A field that appears again
      // later overwrites the earlier value.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Tags not matched below, including a known field number with a different wire type
            // (e.g. tag 8 for field 1 as varint), are kept in _unknownFields.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            TestName = input.ReadString();
            break;
          }
          case 26: {
            Message = input.ReadString();
            break;
          }
          case 80: {
            // Assigns the field directly. The cast doesn't check the number, so a value outside
            // Step's members is kept as that number rather than rejected.
            status_ = (global::briribex.api.test.TestResult.Types.Step) input.ReadEnum();
            break;
          }
        }
      }
    }

  #region Nested types
  /// <summary>Container for nested types declared in the TestResult message type.</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static class Types {
    /// <summary>
    /// These numbers are the wire values, so renumbering a member changes how stored or sent
    /// results decode. Setup, at 0, is the value treated as unset.
    /// </summary>
    public enum Step {
      [pbr::OriginalName("SETUP")] Setup = 0,
      [pbr::OriginalName("TEST")] Test = 1,
      [pbr::OriginalName("TEARDOWN")] Teardown = 2,
      [pbr::OriginalName("PASS")] Pass = 3,
      [pbr::OriginalName("TIMEOUT")] Timeout = 4,
      [pbr::OriginalName("CRASH")] Crash = 5,
      [pbr::OriginalName("IGNORED")] Ignored = 6,
    }
  }
  #endregion Nested types
  }
  #endregion
  #region Services

  /// <summary>
  /// Client proxy
  /// </summary>
  public sealed class ApiTestService : briribex.api.core.IApiClient {
    /// <summary>
    /// Private, so code outside this class can't create instances with new.
    /// </summary>
    private ApiTestService(briribex.api.core.ClientChannel channel) {
      _channel = channel;
    }

    private readonly briribex.api.core.ClientChannel _channel;

    /// <summary>
    /// Disposing the proxy disposes its channel, so the proxy should be disposed only when no other
    /// code still uses that channel.
    /// </summary>
    public void Dispose() {
      _channel.Dispose();
    }

    public global::System.Threading.Tasks.Task<briribex.api.core.Result<global::briribex.api.test.UnitTestResult>> test_empty_reply_async(global::briribex.api.test.EmptyRequest request) {
      // Returns the channel's task without waiting. The number 0 is passed only by the
      // test_empty_reply overloads.
      return _channel.send<global::briribex.api.test.EmptyRequest, global::briribex.api.test.UnitTestResult>(0, request);
    }

    internal global::System.Threading.Tasks.Task<briribex.api.core.Result<global::briribex.api.test.UnitTestResult>> test_empty_reply_async(global::briribex.api.test.EmptyRequestImmutable request) {
      // Same call as the public overload, taking the read-only request wrapper.
      return _channel.send<global::briribex.api.test.EmptyRequestImmutable, global::briribex.api.test.UnitTestResult>(0, request);
    }

    public global::briribex.api.test.UnitTestResult test_empty_reply(global::briribex.api.test.EmptyRequest request) {
      // The check runs before anything is sent. When it fails, no request goes out and
      // ApiException is thrown instead.
      if (_channel.is_sync_call_ok()) {
        // Task.Result blocks this thread until the task completes, and a faulted task surfaces
        // here as AggregateException. value is then read from the returned Result.
        return test_empty_reply_async(request).Result.value;
      } else {
        throw new briribex.api.core.ApiException("API blocking call cannot be made on this thread. Please use test_empty_reply_async instead.");
      }
    }

    /// <summary>
    /// Internal blocking form for the wrapper request, gated and waited on the same way.
    /// </summary>
    internal global::briribex.api.test.UnitTestResult test_empty_reply(global::briribex.api.test.EmptyRequestImmutable request) {
      if (_channel.is_sync_call_ok()) {
        return test_empty_reply_async(request).Result.value;
      } else {
        throw new briribex.api.core.ApiException("API blocking call cannot be made on this thread. Please use test_empty_reply_async instead.");
      }
    }

    public global::System.Threading.Tasks.Task<briribex.api.core.Result<global::briribex.api.test.UnitTestResult>> run_hello_service_async(global::briribex.api.test.EmptyRequest request) {
      // The number 1 is shared by the run_hello_service overloads only.
      return _channel.send<global::briribex.api.test.EmptyRequest, global::briribex.api.test.UnitTestResult>(1, request);
    }

    internal global::System.Threading.Tasks.Task<briribex.api.core.Result<global::briribex.api.test.UnitTestResult>> run_hello_service_async(global::briribex.api.test.EmptyRequestImmutable request) {
      return _channel.send<global::briribex.api.test.EmptyRequestImmutable, global::briribex.api.test.UnitTestResult>(1, request);
    }

    /// <summary>
    /// Same pattern as test_empty_reply: check is_sync_call_ok, then block on the async form.
    /// </summary>
    public global::briribex.api.test.UnitTestResult run_hello_service(global::briribex.api.test.EmptyRequest request) {
      if (_channel.is_sync_call_ok()) {
        return run_hello_service_async(request).Result.value;
      } else {
        throw new briribex.api.core.ApiException("API blocking call cannot be made on this thread. Please use run_hello_service_async instead.");
      }
    }

    internal global::briribex.api.test.UnitTestResult run_hello_service(global::briribex.api.test.EmptyRequestImmutable request) {
      if (_channel.is_sync_call_ok()) {
        return run_hello_service_async(request).Result.value;
      } else {
        throw new briribex.api.core.ApiException("API blocking call cannot be made on this thread. Please use run_hello_service_async instead.");
      }
    }

    public global::System.Threading.Tasks.Task<briribex.api.core.Result<global::briribex.api.test.UnitTestResult>> stop_hello_service_async(global::briribex.api.test.EmptyRequest request) {
      // The number 2 is shared by the stop_hello_service overloads only.
      return _channel.send<global::briribex.api.test.EmptyRequest, global::briribex.api.test.UnitTestResult>(2, request);
    }

    internal global::System.Threading.Tasks.Task<briribex.api.core.Result<global::briribex.api.test.UnitTestResult>> stop_hello_service_async(global::briribex.api.test.EmptyRequestImmutable request) {
      return _channel.send<global::briribex.api.test.EmptyRequestImmutable, global::briribex.api.test.UnitTestResult>(2, request);
    }

    public global::briribex.api.test.UnitTestResult stop_hello_service(global::briribex.api.test.EmptyRequest request) {
      if (_channel.is_sync_call_ok()) {
        return stop_hello_service_async(request).Result.value;
      } else {
        throw new briribex.api.core.ApiException("API blocking call cannot be made on this thread. Please use stop_hello_service_async instead.");
      }
    }

    internal global::briribex.api.test.UnitTestResult stop_hello_service(global::briribex.api.test.EmptyRequestImmutable request) {
      if (_channel.is_sync_call_ok()) {
        return stop_hello_service_async(request).Result.value;
      } else {
        throw new briribex.api.core.ApiException("API blocking call cannot be made on this thread. Please use stop_hello_service_async instead.");
      }
    }

    public global::System.Threading.Tasks.Task<briribex.api.core.Result<global::briribex.api.test.UnitTestResult>> run_shout_service_async(global::briribex.api.test.EmptyRequest request) {
      // The number 3 is shared by the run_shout_service overloads only.
      return _channel.send<global::briribex.api.test.EmptyRequest, global::briribex.api.test.UnitTestResult>(3, request);
    }

    internal global::System.Threading.Tasks.Task<briribex.api.core.Result<global::briribex.api.test.UnitTestResult>> run_shout_service_async(global::briribex.api.test.EmptyRequestImmutable request) {
      return _channel.send<global::briribex.api.test.EmptyRequestImmutable, global::briribex.api.test.UnitTestResult>(3, request);
    }

    public global::briribex.api.test.UnitTestResult run_shout_service(global::briribex.api.test.EmptyRequest request) {
      if (_channel.is_sync_call_ok()) {
        return run_shout_service_async(request).Result.value;
      } else {
        throw new briribex.api.core.ApiException("API blocking call cannot be made on this thread. Please use run_shout_service_async instead.");
      }
    }

    internal global::briribex.api.test.UnitTestResult run_shout_service(global::briribex.api.test.EmptyRequestImmutable request) {
      if (_channel.is_sync_call_ok()) {
        return run_shout_service_async(request).Result.value;
      } else {
        throw new briribex.api.core.ApiException("API blocking call cannot be made on this thread. Please use run_shout_service_async instead.");
      }
    }

    public global::System.Threading.Tasks.Task<briribex.api.core.Result<global::briribex.api.test.UnitTestResult>> stop_shout_service_async(global::briribex.api.test.EmptyRequest request) {
      // The number 4 is shared by the stop_shout_service overloads only.
      return _channel.send<global::briribex.api.test.EmptyRequest, global::briribex.api.test.UnitTestResult>(4, request);
    }

    internal global::System.Threading.Tasks.Task<briribex.api.core.Result<global::briribex.api.test.UnitTestResult>> stop_shout_service_async(global::briribex.api.test.EmptyRequestImmutable request) {
      return _channel.send<global::briribex.api.test.EmptyRequestImmutable, global::briribex.api.test.UnitTestResult>(4, request);
    }

    /// <summary>
    /// Throws ApiException without sending when a blocking call isn't allowed; otherwise it waits
    /// for the reply.
    /// </summary>
    public global::briribex.api.test.UnitTestResult stop_shout_service(global::briribex.api.test.EmptyRequest request) {
      if (_channel.is_sync_call_ok()) {
        return stop_shout_service_async(request).Result.value;
      } else {
        throw new briribex.api.core.ApiException("API blocking call cannot be made on this thread. Please use stop_shout_service_async instead.");
      }
    }

    internal global::briribex.api.test.UnitTestResult stop_shout_service(global::briribex.api.test.EmptyRequestImmutable request) {
      if (_channel.is_sync_call_ok()) {
        return stop_shout_service_async(request).Result.value;
      } else {
        throw new briribex.api.core.ApiException("API blocking call cannot be made on this thread. Please use stop_shout_service_async instead.");
      }
    }
  }
  #endregion
}

namespace briribex.api.test {
  /// <summary>
  /// Read-only view of an EmptyRequest. Sizing, writing, equality, hashing and text all delegate to
  /// the held instance, and the only mutable instance it hands out is a fresh clone.
  /// </summary>
  public readonly struct EmptyRequestImmutable : IImmutableMessage {
    private readonly EmptyRequest _impl;
    public static pbr::MessageDescriptor Descriptor {
      get { return EmptyRequest.Descriptor; }
    }
    pbr::MessageDescriptor IImmutableMessage.Descriptor {
      get { return EmptyRequest.Descriptor; }
    }
    public int CalculateSize() { return _impl.CalculateSize(); }
    public void WriteTo(pb::CodedOutputStream output) { _impl.WriteTo(output); }
    /// <summary>
    /// Clones src, so later changes to src don't show through this wrapper. A null src throws
    /// NullReferenceException, not ArgumentNullException.
    /// </summary>
    public EmptyRequestImmutable(EmptyRequest src) {
      if (src == null) {
        throw new global::System.NullReferenceException("EmptyRequest");
      }
      _impl = src.Clone();
    }
    /// <summary>
    /// With clone false, src itself is held. The implicit conversion and with use this path.
    /// </summary>
    private EmptyRequestImmutable(EmptyRequest src, bool clone) {
      if (src == null) {
        throw new global::System.NullReferenceException("EmptyRequest");
      }
      _impl = clone ? src.Clone() : src;
    }
    /// <summary>
    /// Hands out a clone, so changing the result can't alter this wrapper.
    /// </summary>
    public EmptyRequest CloneToMutable() { return _impl.Clone(); }
    /// <summary>
    /// Wraps other without copying, so changes made to other afterward show through the result. A
    /// null becomes a null nullable instead of throwing.
    /// </summary>
    public static implicit operator EmptyRequestImmutable?(EmptyRequest other) {
      if (other == null) {
        return null;
      } else {
        return new EmptyRequestImmutable(other, clone: false);
      }
    }
    public override bool Equals(object other) {
      // A boxed nullable that has a value boxes as the plain struct, so it matches here too; any
      // other type is unequal.
      return other is EmptyRequestImmutable && Equals((EmptyRequestImmutable) other);
    }
    public bool Equals(EmptyRequestImmutable other) {
      return _impl.Equals(other._impl);
    }
    /// <summary>
    /// An empty nullable is never equal.
    /// </summary>
    public bool Equals(EmptyRequestImmutable? other) {
      if (!other.HasValue) {
        return false;
      } else {
        var impl = other.Value._impl;
        return _impl.Equals(impl);
      }
    }
    public override int GetHashCode() {
      return _impl.GetHashCode();
    }
    public override string ToString() {
      return _impl.ToString();
    }
    public static bool operator ==(EmptyRequestImmutable left, EmptyRequestImmutable right) {
      // object.Equals boxes both sides and calls Equals(object), so == compares the wrapped
      // messages by content.
      return object.Equals(left, right);
    }
    public static bool operator !=(EmptyRequestImmutable left, EmptyRequestImmutable right) {
      return !(left == right);
    }
    /// <summary>
    /// Doesn't use this instance: it wraps a new empty EmptyRequest, which needs no clone because
    /// nothing else holds it.
    /// </summary>
    public EmptyRequestImmutable with() {
      return new EmptyRequestImmutable(new EmptyRequest(), clone: false);
    }
  }

  /// <summary>
  /// Same shape as EmptyRequestImmutable, wrapping a UnitTestResult and adding read-only accessors
  /// for its fields.
  /// </summary>
  public readonly struct UnitTestResultImmutable : IImmutableMessage {
    private readonly UnitTestResult _impl;
    public static pbr::MessageDescriptor Descriptor {
      get { return UnitTestResult.Descriptor; }
    }
    pbr::MessageDescriptor IImmutableMessage.Descriptor {
      get { return UnitTestResult.Descriptor; }
    }
    public int CalculateSize() { return _impl.CalculateSize(); }
    public void WriteTo(pb::CodedOutputStream output) { _impl.WriteTo(output); }
    /// <summary>
    /// Clones src, so the caller can keep changing src without affecting this wrapper.
    /// </summary>
    public UnitTestResultImmutable(UnitTestResult src) {
      if (src == null) {
        throw new global::System.NullReferenceException("UnitTestResult");
      }
      _impl = src.Clone();
    }
    private UnitTestResultImmutable(UnitTestResult src, bool clone) {
      if (src == null) {
        throw new global::System.NullReferenceException("UnitTestResult");
      }
      _impl = clone ? src.Clone() : src;
    }
    public UnitTestResult CloneToMutable() { return _impl.Clone(); }
    /// <summary>
    /// No copy is made: changes to other after conversion are visible through the wrapper.
    /// </summary>
    public static implicit operator UnitTestResultImmutable?(UnitTestResult other) {
      if (other == null) {
        return null;
      } else {
        return new UnitTestResultImmutable(other, clone: false);
      }
    }
    public override bool Equals(object other) {
      return other is UnitTestResultImmutable && Equals((UnitTestResultImmutable) other);
    }
    public bool Equals(UnitTestResultImmutable other) {
      return _impl.Equals(other._impl);
    }
    public bool Equals(UnitTestResultImmutable? other) {
      if (!other.HasValue) {
        return false;
      } else {
        var impl = other.Value._impl;
        return _impl.Equals(impl);
      }
    }
    public override int GetHashCode() {
      return _impl.GetHashCode();
    }
    public override string ToString() {
      return _impl.ToString();
    }
    public static bool operator ==(UnitTestResultImmutable left, UnitTestResultImmutable right) {
      return object.Equals(left, right);
    }
    public static bool operator !=(UnitTestResultImmutable left, UnitTestResultImmutable right) {
      return !(left == right);
    }
    public string Str {
      get { return _impl.Str; }
    }
    public int Integer {
      get { return _impl.Integer; }
    }
    /// <summary>
    /// Tells which of Str and Integer is set; check it before reading either value.
    /// </summary>
    public UnitTestResult.ResultOneofCase ResultCase {
      get { return _impl.ResultCase; }
    }
    /// <summary>
    /// Example: on a value holding Str "a", with(integer: 5) returns a copy holding 5, while this
    /// instance still holds "a". Calling with() with no arguments returns an equal copy.
    /// </summary>
    public UnitTestResultImmutable with(string str = null, int? integer = default) {
      // A null argument keeps the value of this instance; Str and Integer share a oneof, so a
      // passed one replaces the other. The copy is shared with nobody, so it is wrapped without
      // another clone.
      var mut = _impl.Clone();
      if (str != null) mut.Str = str;
      if (integer.HasValue) mut.Integer = integer.Value;
      return new UnitTestResultImmutable(mut, clone: false);
    }
  }
}
#endregion Designer generated code
