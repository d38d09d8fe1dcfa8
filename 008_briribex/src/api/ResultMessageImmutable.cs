/*
 * Holds a protobuf ResultMessage, which is a success flag plus error text, behind a read-only
 * struct. Size, serialization, equality, hashing and text are forwarded to the wrapped message.
 * Values come in through the copying constructor or through the implicit conversion, which keeps
 * the given instance. They leave through CloneToMutable as independent copies, and with() makes
 * altered copies.
 */
using Google.Protobuf.Reflection;

namespace briribex.api {
  public readonly struct ResultMessageImmutable : IImmutableMessage {
    private readonly ResultMessage _impl;
    public static MessageDescriptor Descriptor { get { return ResultMessage.Descriptor; } }
    MessageDescriptor IImmutableMessage.Descriptor { get { return ResultMessage.Descriptor; } }
    public int CalculateSize() { return _impl.CalculateSize(); }
    public void WriteTo(Google.Protobuf.CodedOutputStream output) { _impl.WriteTo(output); }
    public ResultMessageImmutable(ResultMessage src) {
      if (src == null) { throw new System.NullReferenceException(nameof(ResultMessage)); }
      _impl = src.Clone();
    }
    /// <summary>
    /// Used by the conversion and by with(). Passing false skips the copy when the message is
    /// freshly built or handed over.
    /// </summary>
    private ResultMessageImmutable(ResultMessage src, bool clone) {
      if (src == null) { throw new System.NullReferenceException(nameof(ResultMessage)); }
      _impl = clone ? src.Clone() : src;
    }
    public ResultMessage CloneToMutable() { return _impl.Clone(); }
    public static implicit operator ResultMessageImmutable?(ResultMessage other) => other==null ? (ResultMessageImmutable?)null : new ResultMessageImmutable(other/*assume ownership*/, false);
    /// <summary>
    /// Anything not boxed as this struct, such as a raw ResultMessage, compares unequal.
    /// </summary>
    public override bool Equals(object other) {
      return other is ResultMessageImmutable && Equals((ResultMessageImmutable)other);
    }
    public bool Equals(ResultMessageImmutable other) {
      return _impl.Equals(other._impl);
    }
    /// <summary>
    /// A nullable with no value is never equal to a present one.
    /// </summary>
    public bool Equals(ResultMessageImmutable? other) {
      if (other == null) { return false; }
      return _impl.Equals(other.Value._impl);
    }
    public override int GetHashCode() {
      return _impl.GetHashCode();
    }
    public override string ToString() {
      return _impl.ToString();
    }
    public static bool operator ==(ResultMessageImmutable left, ResultMessageImmutable right) {
      return object.Equals(left, right);
    }
    public static bool operator !=(ResultMessageImmutable left, ResultMessageImmutable right) {
      return !(left == right);
    }
    public bool Success { get { return _impl.Success; } }
    public string ErrorMessage { get { return _impl.ErrorMessage; } }
    /// <summary>
    /// Each null argument keeps the current field. For example, with(success: false) on a
    /// successful result yields Success false and the same ErrorMessage. An empty string is not
    /// null, so passing one clears the text.
    /// </summary>
    public ResultMessageImmutable with(bool? success=null, string error_message=null) {
      global::briribex.api.ResultMessage newImpl = new global::briribex.api.ResultMessage();
      newImpl.Success = success == null ? _impl.Success : success.Value;
      newImpl.ErrorMessage = error_message == null ? _impl.ErrorMessage : error_message;
      return new ResultMessageImmutable(newImpl, false);
    }
  }
}
