#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;


namespace briribex.api.gateway {
  #region Messages
  /// <summary> Immutable data structure that represents GatewayLogin. </summary>
  public readonly struct GatewayLoginImmutable : IImmutableMessage {
    /// <summary>
    /// Every wrapper holds a single reference; a default-constructed struct has a null one, so any
    /// member call on it throws.
    /// </summary>
    private readonly GatewayLogin _impl;
    public static pbr::MessageDescriptor Descriptor { get { return GatewayLogin.Descriptor; } }
    pbr::MessageDescriptor IImmutableMessage.Descriptor { get { return GatewayLogin.Descriptor; } }
    public int CalculateSize() { return _impl.CalculateSize(); }
    public void WriteTo(pb::CodedOutputStream output) { _impl.WriteTo(output); }

    /// <summary> Delegating constructor that wraps the specified mutable message. </summary>
    /// <param name="src"> Mutable message (deep-)copied on construction. </param>
    public GatewayLoginImmutable(GatewayLogin src) {
      // The public constructor clones, so later changes to the caller's message cannot reach this
      // wrapper.
      if (src == null) throw new System.NullReferenceException(nameof(GatewayLogin));

      _impl = src.Clone();
    }

    /// <summary>
    /// Constructor for <see cref="with"/> metafactory methods. No (deep-)copying is done of the specified instance.
    /// </summary>
    private GatewayLoginImmutable(GatewayLogin src, bool clone) {
      if (src == null) throw new System.NullReferenceException(nameof(GatewayLogin));

      // Only the conversion operator and with() pass clone false; they either own a freshly built
      // message or accept sharing with the caller.
      _impl = clone ? src.Clone() : src;
    }

    /// <summary>
    /// Deep-copies data stored in this immutable wrapper to produce
    /// a new instance of the mutable protobuf message.
    /// </summary>
    public GatewayLogin CloneToMutable() { return _impl.Clone(); }

    /// <summary> Implicit conversion operator from mutable message to immutable wrapper. </summary>
    /// <param name="other"> Mutable message to wrap. </param>
    /// <returns> Immutable message wrapping the specified mutable message. </returns>
    public static implicit operator GatewayLoginImmutable?(GatewayLogin other) {
      // Converting from a mutable message does not copy: changes made afterwards to that message
      // are visible through the wrapper.
      if (other == null) {
        return default(GatewayLoginImmutable?);
      }
      return new GatewayLoginImmutable(other, clone: false);
    }

    /// <summary>
    /// Equality and hashing delegate to the wrapped message, so two wrappers are equal when their
    /// contents are, not when they share an instance.
    /// </summary>
    public override bool Equals(object other) { return other is GatewayLoginImmutable x && Equals(x); }
    public bool Equals(GatewayLoginImmutable other) { return _impl.Equals(other._impl); }
    /// <summary>
    /// A null nullable wrapper never equals a valued one.
    /// </summary>
    public bool Equals(GatewayLoginImmutable? other) { if (!other.HasValue) return false; return _impl.Equals(other.Value._impl); }
    public override int GetHashCode() { return _impl.GetHashCode(); }
    public override string ToString() { return _impl.ToString(); }
    /// <summary>
    /// Both operands are boxed and compared through the Equals override above, so this is content
    /// equality.
    /// </summary>
    public static bool operator ==(GatewayLoginImmutable left, GatewayLoginImmutable right) { return System.Object.Equals(left, right); }
    public static bool operator !=(GatewayLoginImmutable left, GatewayLoginImmutable right) { return !(left == right); }

    /// <summary>field (with default) accessors</summary>
    public string Username { get { return _impl.Username; } }

    /// <summary>field accessors</summary>
    public string Password { get { return _impl.Password; } }

    /// <summary> Immutable metafactory method returning a copy with the specified fields replaced. </summary>
    public GatewayLoginImmutable with(string username = default, string password = default) { return new GatewayLoginImmutable(new briribex.api.gateway.GatewayLogin //
    {
      Username = username ?? _impl.Username,
      Password = password ?? _impl.Password
    }, clone: false); }
  }
  #endregion

  #region Messages
  /// <summary> Immutable data structure that represents GatewayLoginResult. </summary>
  public readonly struct GatewayLoginResultImmutable : IImmutableMessage {
    /// <summary>
    /// Same wrapping rules as GatewayLoginImmutable: public construction copies, conversion and
    /// with() do not.
    /// </summary>
    private readonly GatewayLoginResult _impl;
    public static pbr::MessageDescriptor Descriptor { get { return GatewayLoginResult.Descriptor; } }
    pbr::MessageDescriptor IImmutableMessage.Descriptor { get { return GatewayLoginResult.Descriptor; } }
    public int CalculateSize() { return _impl.CalculateSize(); }
    public void WriteTo(pb::CodedOutputStream output) { _impl.WriteTo(output); }

    /// <summary> Delegating constructor that wraps the specified mutable message. </summary>
    /// <param name="src"> Mutable message (deep-)copied on construction. </param>
    public GatewayLoginResultImmutable(GatewayLoginResult src) {
      if (src == null) throw new System.NullReferenceException(nameof(GatewayLoginResult));

      _impl = src.Clone();
    }

    /// <summary>
    /// Constructor for <see cref="with"/> metafactory methods. No (deep-)copying is done of the specified instance.
    /// </summary>
    private GatewayLoginResultImmutable(GatewayLoginResult src, bool clone) {
      if (src == null) throw new System.NullReferenceException(nameof(GatewayLoginResult));

      _impl = clone ? src.Clone() : src;
    }

    /// <summary>
    /// Deep-copies data stored in this immutable wrapper to produce
    /// a new instance of the mutable protobuf message.
    /// </summary>
    public GatewayLoginResult CloneToMutable() { return _impl.Clone(); }

    /// <summary> Implicit conversion operator from mutable message to immutable wrapper. </summary>
    /// <param name="other"> Mutable message to wrap. </param>
    /// <returns> Immutable message wrapping the specified mutable message. </returns>
    public static implicit operator GatewayLoginResultImmutable?(GatewayLoginResult other) {
      if (other == null) {
        return default(GatewayLoginResultImmutable?);
      }
      return new GatewayLoginResultImmutable(other, clone: false);
    }

    public override bool Equals(object other) { return other is GatewayLoginResultImmutable x && Equals(x); }
    public bool Equals(GatewayLoginResultImmutable other) { return _impl.Equals(other._impl); }
    public bool Equals(GatewayLoginResultImmutable? other) { if (!other.HasValue) return false; return _impl.Equals(other.Value._impl); }
    public override int GetHashCode() { return _impl.GetHashCode(); }
    public override string ToString() { return _impl.ToString(); }
    public static bool operator ==(GatewayLoginResultImmutable left, GatewayLoginResultImmutable right) { return System.Object.Equals(left, right); }
    public static bool operator !=(GatewayLoginResultImmutable left, GatewayLoginResultImmutable right) { return !(left == right); }

    /// <summary>field (with default) accessors</summary>
    public bool IsValid { get { return _impl.IsValid; } }

    /// <summary>field (with default) accessors</summary>
    public string Reason { get { return _impl.Reason; } }

    /// <summary>message field accessors</summary>
    public briribex.api.AuthTokenImmutable Token { get { if (_impl.Token == null) throw new System.NullReferenceException(nameof(Token)); return ((briribex.api.AuthTokenImmutable?)_impl.Token).Value; } }
    /// <summary>
    /// Check HasToken before reading Token, which throws when the token is absent instead of
    /// returning null.
    /// </summary>
    public bool HasToken { get { return _impl.Token != null; } }

    /// <summary>field (with default) accessors</summary>
    public bool IsWheel { get { return _impl.IsWheel; } }

    /// <summary> Immutable metafactory method returning a copy with the specified fields replaced. </summary>
    public GatewayLoginResultImmutable with(bool? is_valid = default, string reason = default, briribex.api.AuthToken token = default, bool? is_wheel = default) { return new GatewayLoginResultImmutable(new briribex.api.gateway.GatewayLoginResult //
    {
      IsValid = is_valid ?? _impl.IsValid,
      Reason = reason ?? _impl.Reason,
      Token = token ?? _impl.Token,
      IsWheel = is_wheel ?? _impl.IsWheel
    }, clone: false); }
  }
  #endregion

  #region Messages
  /// <summary> Immutable data structure that represents GatewayCallHeader. </summary>
  public readonly struct GatewayCallHeaderImmutable : IImmutableMessage {
    /// <summary>
    /// Same wrapping rules as GatewayLoginImmutable: public construction copies, conversion and
    /// with() do not.
    /// </summary>
    private readonly GatewayCallHeader _impl;
    public static pbr::MessageDescriptor Descriptor { get { return GatewayCallHeader.Descriptor; } }
    pbr::MessageDescriptor IImmutableMessage.Descriptor { get { return GatewayCallHeader.Descriptor; } }
    public int CalculateSize() { return _impl.CalculateSize(); }
    public void WriteTo(pb::CodedOutputStream output) { _impl.WriteTo(output); }

    /// <summary> Delegating constructor that wraps the specified mutable message. </summary>
    /// <param name="src"> Mutable message (deep-)copied on construction. </param>
    public GatewayCallHeaderImmutable(GatewayCallHeader src) {
      if (src == null) throw new System.NullReferenceException(nameof(GatewayCallHeader));

      _impl = src.Clone();
    }

    /// <summary>
    /// Constructor for <see cref="with"/> metafactory methods. No (deep-)copying is done of the specified instance.
    /// </summary>
    private GatewayCallHeaderImmutable(GatewayCallHeader src, bool clone) {
      if (src == null) throw new System.NullReferenceException(nameof(GatewayCallHeader));

      _impl = clone ? src.Clone() : src;
    }

    /// <summary>
    /// Deep-copies data stored in this immutable wrapper to produce
    /// a new instance of the mutable protobuf message.
    /// </summary>
    public GatewayCallHeader CloneToMutable() { return _impl.Clone(); }

    /// <summary> Implicit conversion operator from mutable message to immutable wrapper. </summary>
    /// <param name="other"> Mutable message to wrap. </param>
    /// <returns> Immutable message wrapping the specified mutable message. </returns>
    public static implicit operator GatewayCallHeaderImmutable?(GatewayCallHeader other) {
      if (other == null) {
        return default(GatewayCallHeaderImmutable?);
      }
      return new GatewayCallHeaderImmutable(other, clone: false);
    }

    public override bool Equals(object other) { return other is GatewayCallHeaderImmutable x && Equals(x); }
    public bool Equals(GatewayCallHeaderImmutable other) { return _impl.Equals(other._impl); }
    public bool Equals(GatewayCallHeaderImmutable? other) { if (!other.HasValue) return false; return _impl.Equals(other.Value._impl); }
    public override int GetHashCode() { return _impl.GetHashCode(); }
    public override string ToString() { return _impl.ToString(); }
    public static bool operator ==(GatewayCallHeaderImmutable left, GatewayCallHeaderImmutable right) { return System.Object.Equals(left, right); }
    public static bool operator !=(GatewayCallHeaderImmutable left, GatewayCallHeaderImmutable right) { return !(left == right); }

    /// <summary>field (with default) accessors</summary>
    public int RequestId { get { return _impl.RequestId; } }

    /// <summary>field (with default) accessors</summary>
    public int Method { get { return _impl.Method; } }

    /// <summary>message field accessors</summary>
    public briribex.api.AuthTokenImmutable Token { get { if (_impl.Token == null) throw new System.NullReferenceException(nameof(Token)); return ((briribex.api.AuthTokenImmutable?)_impl.Token).Value; } }
    /// <summary>
    /// Check HasToken before reading Token, which throws when the token is absent.
    /// </summary>
    public bool HasToken { get { return _impl.Token != null; } }

    /// <summary>field (with default) accessors</summary>
    public string ServiceType { get { return _impl.ServiceType; } }

    /// <summary>field (with default) accessors</summary>
    public string ServiceQualifier { get { return _impl.ServiceQualifier; } }

    /// <summary> Immutable metafactory method returning a copy with the specified fields replaced. </summary>
    public GatewayCallHeaderImmutable with(int? request_id = default, int? method = default, briribex.api.AuthToken token = default, string service_type = default, string service_qualifier = default) { return new GatewayCallHeaderImmutable(new briribex.api.gateway.GatewayCallHeader //
    {
      RequestId = request_id ?? _impl.RequestId,
      Method = method ?? _impl.Method,
      Token = token ?? _impl.Token,
      ServiceType = service_type ?? _impl.ServiceType,
      ServiceQualifier = service_qualifier ?? _impl.ServiceQualifier
    }, clone: false); }
  }
  #endregion

  #region Messages
  /// <summary> Immutable data structure that represents GatewaySubscribe. </summary>
  public readonly struct GatewaySubscribeImmutable : IImmutableMessage {
    /// <summary>
    /// Same wrapping rules as GatewayLoginImmutable: public construction copies, conversion and
    /// with() do not.
    /// </summary>
    private readonly GatewaySubscribe _impl;
    public static pbr::MessageDescriptor Descriptor { get { return GatewaySubscribe.Descriptor; } }
    pbr::MessageDescriptor IImmutableMessage.Descriptor { get { return GatewaySubscribe.Descriptor; } }
    public int CalculateSize() { return _impl.CalculateSize(); }
    public void WriteTo(pb::CodedOutputStream output) { _impl.WriteTo(output); }

    /// <summary> Delegating constructor that wraps the specified mutable message. </summary>
    /// <param name="src"> Mutable message (deep-)copied on construction. </param>
    public GatewaySubscribeImmutable(GatewaySubscribe src) {
      if (src == null) throw new System.NullReferenceException(nameof(GatewaySubscribe));

      _impl = src.Clone();
    }

    /// <summary>
    /// Constructor for <see cref="with"/> metafactory methods. No (deep-)copying is done of the specified instance.
    /// </summary>
    private GatewaySubscribeImmutable(GatewaySubscribe src, bool clone) {
      if (src == null) throw new System.NullReferenceException(nameof(GatewaySubscribe));

      _impl = clone ? src.Clone() : src;
    }

    /// <summary>
    /// Deep-copies data stored in this immutable wrapper to produce
    /// a new instance of the mutable protobuf message.
    /// </summary>
    public GatewaySubscribe CloneToMutable() { return _impl.Clone(); }

    /// <summary> Implicit conversion operator from mutable message to immutable wrapper. </summary>
    /// <param name="other"> Mutable message to wrap. </param>
    /// <returns> Immutable message wrapping the specified mutable message. </returns>
    public static implicit operator GatewaySubscribeImmutable?(GatewaySubscribe other) {
      if (other == null) {
        return default(GatewaySubscribeImmutable?);
      }
      return new GatewaySubscribeImmutable(other, clone: false);
    }

    public override bool Equals(object other) { return other is GatewaySubscribeImmutable x && Equals(x); }
    public bool Equals(GatewaySubscribeImmutable other) { return _impl.Equals(other._impl); }
    public bool Equals(GatewaySubscribeImmutable? other) { if (!other.HasValue) return false; return _impl.Equals(other.Value._impl); }
    public override int GetHashCode() { return _impl.GetHashCode(); }
    public override string ToString() { return _impl.ToString(); }
    public static bool operator ==(GatewaySubscribeImmutable left, GatewaySubscribeImmutable right) { return System.Object.Equals(left, right); }
    public static bool operator !=(GatewaySubscribeImmutable left, GatewaySubscribeImmutable right) { return !(left == right); }

    /// <summary>field (with default) accessors</summary>
    public int RequestId { get { return _impl.RequestId; } }

    /// <summary>field (with default) accessors</summary>
    public int Method { get { return _impl.Method; } }

    /// <summary>message field accessors</summary>
    public briribex.api.AuthTokenImmutable Token { get { if (_impl.Token == null) throw new System.NullReferenceException(nameof(Token)); return ((briribex.api.AuthTokenImmutable?)_impl.Token).Value; } }
    /// <summary>
    /// Check HasToken before reading Token, which throws when the token is absent.
    /// </summary>
    public bool HasToken { get { return _impl.Token != null; } }

    /// <summary>field (with default) accessors</summary>
    public string ServiceType { get { return _impl.ServiceType; } }

    /// <summary>field (with default) accessors</summary>
    public string ServiceQualifier { get { return _impl.ServiceQualifier; } }

    /// <summary>field (with default) accessors</summary>
    public string StreamQualifier { get { return _impl.StreamQualifier; } }

    /// <summary>field (with default) accessors</summary>
    public string MethodName { get { return _impl.MethodName; } }

    /// <summary> Immutable metafactory method returning a copy with the specified fields replaced. </summary>
    public GatewaySubscribeImmutable with(int? request_id = default, int? method = default, briribex.api.AuthToken token = default, string service_type = default, string service_qualifier = default, string stream_qualifier = default, string method_name = default) { return new GatewaySubscribeImmutable(new briribex.api.gateway.GatewaySubscribe //
    {
      RequestId = request_id ?? _impl.RequestId,
      Method = method ?? _impl.Method,
      Token = token ?? _impl.Token,
      ServiceType = service_type ?? _impl.ServiceType,
      ServiceQualifier = service_qualifier ?? _impl.ServiceQualifier,
      StreamQualifier = stream_qualifier ?? _impl.StreamQualifier,
      MethodName = method_name ?? _impl.MethodName
    }, clone: false); }
  }
  #endregion

  #region Messages
  /// <summary> Immutable data structure that represents GatewayUnsubscribe. </summary>
  public readonly struct GatewayUnsubscribeImmutable : IImmutableMessage {
    /// <summary>
    /// Same wrapping rules as GatewayLoginImmutable: public construction copies, conversion and
    /// with() do not.
    /// </summary>
    private readonly GatewayUnsubscribe _impl;
    public static pbr::MessageDescriptor Descriptor { get { return GatewayUnsubscribe.Descriptor; } }
    pbr::MessageDescriptor IImmutableMessage.Descriptor { get { return GatewayUnsubscribe.Descriptor; } }
    public int CalculateSize() { return _impl.CalculateSize(); }
    public void WriteTo(pb::CodedOutputStream output) { _impl.WriteTo(output); }

    /// <summary> Delegating constructor that wraps the specified mutable message. </summary>
    /// <param name="src"> Mutable message (deep-)copied on construction. </param>
    public GatewayUnsubscribeImmutable(GatewayUnsubscribe src) {
      if (src == null) throw new System.NullReferenceException(nameof(GatewayUnsubscribe));

      _impl = src.Clone();
    }

    /// <summary>
    /// Constructor for <see cref="with"/> metafactory methods. No (deep-)copying is done of the specified instance.
    /// </summary>
    private GatewayUnsubscribeImmutable(GatewayUnsubscribe src, bool clone) {
      if (src == null) throw new System.NullReferenceException(nameof(GatewayUnsubscribe));

      _impl = clone ? src.Clone() : src;
    }

    /// <summary>
    /// Deep-copies data stored in this immutable wrapper to produce
    /// a new instance of the mutable protobuf message.
    /// </summary>
    public GatewayUnsubscribe CloneToMutable() { return _impl.Clone(); }

    /// <summary> Implicit conversion operator from mutable message to immutable wrapper. </summary>
    /// <param name="other"> Mutable message to wrap. </param>
    /// <returns> Immutable message wrapping the specified mutable message. </returns>
    public static implicit operator GatewayUnsubscribeImmutable?(GatewayUnsubscribe other) {
      if (other == null) {
        return default(GatewayUnsubscribeImmutable?);
      }
      return new GatewayUnsubscribeImmutable(other, clone: false);
    }

    public override bool Equals(object other) { return other is GatewayUnsubscribeImmutable x && Equals(x); }
    public bool Equals(GatewayUnsubscribeImmutable other) { return _impl.Equals(other._impl); }
    public bool Equals(GatewayUnsubscribeImmutable? other) { if (!other.HasValue) return false; return _impl.Equals(other.Value._impl); }
    public override int GetHashCode() { return _impl.GetHashCode(); }
    public override string ToString() { return _impl.ToString(); }
    public static bool operator ==(GatewayUnsubscribeImmutable left, GatewayUnsubscribeImmutable right) { return System.Object.Equals(left, right); }
    public static bool operator !=(GatewayUnsubscribeImmutable left, GatewayUnsubscribeImmutable right) { return !(left == right); }

    /// <summary>field (with default) accessors</summary>
    public int SubscriptionId { get { return _impl.SubscriptionId; } }

    /// <summary>field (with default) accessors</summary>
    public string ServiceType { get { return _impl.ServiceType; } }

    /// <summary>field (with default) accessors</summary>
    public string ServiceQualifier { get { return _impl.ServiceQualifier; } }

    /// <summary> Immutable metafactory method returning a copy with the specified fields replaced. </summary>
    public GatewayUnsubscribeImmutable with(int? subscription_id = default, string service_type = default, string service_qualifier = default) { return new GatewayUnsubscribeImmutable(new briribex.api.gateway.GatewayUnsubscribe //
    {
      SubscriptionId = subscription_id ?? _impl.SubscriptionId,
      ServiceType = service_type ?? _impl.ServiceType,
      ServiceQualifier = service_qualifier ?? _impl.ServiceQualifier
    }, clone: false); }
  }
  #endregion

}
#endregion Designer generated code
