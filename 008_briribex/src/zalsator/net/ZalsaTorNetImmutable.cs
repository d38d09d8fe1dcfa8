/*
 * Read-only struct wrappers over the generated protocol messages, each holding one mutable message
 * in _impl and forwarding size, writing, equality, hashing and text to it. The public constructor
 * clones its argument, while the implicit conversion from the mutable type and every with method
 * wrap a message without cloning. Properties return scalars and strings directly and re-wrap
 * single nested messages through that conversion, throwing when one is absent, so callers check
 * the Has properties or MsgCase first. Each with method builds a fresh message from the current
 * values and replaces those for which a non-null argument is given.
 */
using System.Linq;
using briribex.api;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
using @__ = System;
namespace briribex.zalsator.net {
	public readonly partial struct ClientToServerImmutable : IImmutableMessage {
		/// <summary>
		/// A default instance of the struct has a null _impl, so any member call on it throws.
		/// </summary>
		readonly ClientToServer _impl;
		public static pbr::MessageDescriptor Descriptor => ClientToServer.Descriptor;
		pbr::MessageDescriptor IImmutableMessage.Descriptor => ClientToServer.Descriptor;
		public int CalculateSize() => _impl.CalculateSize();
		public void WriteTo(pb::CodedOutputStream output) => _impl.WriteTo(output);
		public ClientToServerImmutable(global::briribex.zalsator.net.ClientToServer src) {
			// A null source throws NullReferenceException carrying the type name, not an
			// ArgumentNullException.
			if (src == null) throw new __.NullReferenceException(nameof(ClientToServer));
			// Cloning here makes the wrapper independent of the caller's message, which the caller
			// may go on changing.
			_impl = src.Clone();
		}
		private ClientToServerImmutable(global::briribex.zalsator.net.ClientToServer src, bool clone) {
			if (src == null) throw new __.NullReferenceException(nameof(ClientToServer));
			// With clone false the wrapper takes over the given instance, so whoever passes it
			// must not change it afterwards.
			_impl = clone ? src.Clone() : src;
		}
		
		/// <summary>
		/// Returns a copy, so editing the result never reaches the wrapped message.
		/// </summary>
		public ClientToServer CloneToMutable() => _impl.Clone();
		
		/// <summary>
		/// A null message converts to a nullable with no value rather than throwing; a non-null one
		/// is wrapped as is, with no copy.
		/// </summary>
		public static implicit operator ClientToServerImmutable?(global::briribex.zalsator.net.ClientToServer other) => 
			other == null ? null : new ClientToServerImmutable(other, clone: false);
		
		/// <summary>
		/// Only a boxed ClientToServerImmutable can match; a nullable with no value arrives as null
		/// and gives false.
		/// </summary>
		public override bool Equals(object other) => 
			other is ClientToServerImmutable && Equals((ClientToServerImmutable)other);
		/// <summary>
		/// Equality is that of the wrapped messages, so two wrappers around different but equal
		/// messages compare equal.
		/// </summary>
		public bool Equals(ClientToServerImmutable other) => _impl.Equals(other._impl);
		public bool Equals(ClientToServerImmutable? other) {
			if (!other.HasValue) return false;
			// A nullable with no value never equals a wrapper.
			return _impl.Equals(other.Value._impl);
		}
		/// <summary>
		/// The hash comes from the wrapped message, which keeps it consistent with Equals.
		/// </summary>
		public override int GetHashCode() => _impl.GetHashCode();
		public override string ToString() { 
			return _impl.ToString();
		}
		
		/// <summary>
		/// The two-argument Equals here is object.Equals, which boxes both sides and ends in
		/// Equals(object), so the comparison goes down to the wrapped messages' Equals.
		/// </summary>
		public static bool operator ==(ClientToServerImmutable left, ClientToServerImmutable right) => 
			Equals(left, right);
			
		public static bool operator !=(ClientToServerImmutable left, ClientToServerImmutable right) => 
			!(left == right);
		public HandshakeImmutable Handshake { 
			get { 
				// Throws when the wrapped message has no Handshake. The returned wrapper shares
				// the nested message instance instead of copying it.
				if(_impl.Handshake == null) throw new __.NullReferenceException(nameof(Handshake));
				return ((HandshakeImmutable?)_impl.Handshake).Value;
			} 
		}
		/// <summary>
		/// True exactly when the Handshake getter would not throw.
		/// </summary>
		public bool HasHandshake => _impl.Handshake != null;
		public RequestImmutable Request { 
			get { 
				if(_impl.Request == null) throw new __.NullReferenceException(nameof(Request));
				return ((RequestImmutable?)_impl.Request).Value;
			} 
		}
		public bool HasRequest => _impl.Request != null;
		public CancelImmutable Cancel { 
			get { 
				if(_impl.Cancel == null) throw new __.NullReferenceException(nameof(Cancel));
				return ((CancelImmutable?)_impl.Cancel).Value;
			} 
		}
		public bool HasCancel => _impl.Cancel != null;
		
		/// <summary>
		/// Reports which member of the oneof is set in the wrapped message.
		/// </summary>
		public ClientToServer.MsgOneofCase MsgCase => _impl.MsgCase;
		
		/// <summary>
		/// Copies whichever nested messages the current message holds, then assigns each non-null
		/// argument, so a null argument keeps the current value and no argument can clear one.
		/// Nested messages are assigned as the same objects, not clones.
		/// </summary>
		public ClientToServerImmutable with(  global::briribex.zalsator.net.Handshake handshake = default , global::briribex.zalsator.net.Request request = default , global::briribex.zalsator.net.Cancel cancel = default ) {
			var msg = new ClientToServer();
			if (_impl.Handshake != null) msg.Handshake = _impl.Handshake;
			if (_impl.Request != null) msg.Request = _impl.Request;
			if (_impl.Cancel != null) msg.Cancel = _impl.Cancel;
			if (handshake != null) msg.Handshake = handshake;
			if (request != null) msg.Request = request;
			if (cancel != null) msg.Cancel = cancel;
			// msg was created here and is not handed out anywhere else, so it is wrapped without
			// another clone.
			return new ClientToServerImmutable(msg, clone: false);
		}
		
	}
	public readonly partial struct ServerToClientImmutable : IImmutableMessage {
		readonly ServerToClient _impl;
		public static pbr::MessageDescriptor Descriptor => ServerToClient.Descriptor;
		pbr::MessageDescriptor IImmutableMessage.Descriptor => ServerToClient.Descriptor;
		public int CalculateSize() => _impl.CalculateSize();
		public void WriteTo(pb::CodedOutputStream output) => _impl.WriteTo(output);
		/// <summary>
		/// Same ownership rules as ClientToServerImmutable: this constructor clones, the private
		/// one below may not.
		/// </summary>
		public ServerToClientImmutable(global::briribex.zalsator.net.ServerToClient src) {
			if (src == null) throw new __.NullReferenceException(nameof(ServerToClient));
			_impl = src.Clone();
		}
		private ServerToClientImmutable(global::briribex.zalsator.net.ServerToClient src, bool clone) {
			if (src == null) throw new __.NullReferenceException(nameof(ServerToClient));
			_impl = clone ? src.Clone() : src;
		}
		
		public ServerToClient CloneToMutable() => _impl.Clone();
		
		public static implicit operator ServerToClientImmutable?(global::briribex.zalsator.net.ServerToClient other) => 
			other == null ? null : new ServerToClientImmutable(other, clone: false);
		
		public override bool Equals(object other) => 
			other is ServerToClientImmutable && Equals((ServerToClientImmutable)other);
		public bool Equals(ServerToClientImmutable other) => _impl.Equals(other._impl);
		public bool Equals(ServerToClientImmutable? other) {
			if (!other.HasValue) return false;
			return _impl.Equals(other.Value._impl);
		}
		public override int GetHashCode() => _impl.GetHashCode();
		public override string ToString() { 
			return _impl.ToString();
		}
		
		public static bool operator ==(ServerToClientImmutable left, ServerToClientImmutable right) => 
			Equals(left, right);
			
		public static bool operator !=(ServerToClientImmutable left, ServerToClientImmutable right) => 
			!(left == right);
		public HandshakeResultImmutable HandshakeResult { 
			get { 
				if(_impl.HandshakeResult == null) throw new __.NullReferenceException(nameof(HandshakeResult));
				return ((HandshakeResultImmutable?)_impl.HandshakeResult).Value;
			} 
		}
		public bool HasHandshakeResult => _impl.HandshakeResult != null;
		/// <summary>
		/// AdvertiseService and UnadvertiseService both hold a ServiceKey, so both come back as
		/// ServiceKeyImmutable; the Has properties tell them apart.
		/// </summary>
		public ServiceKeyImmutable AdvertiseService { 
			get { 
				if(_impl.AdvertiseService == null) throw new __.NullReferenceException(nameof(AdvertiseService));
				return ((ServiceKeyImmutable?)_impl.AdvertiseService).Value;
			} 
		}
		public bool HasAdvertiseService => _impl.AdvertiseService != null;
		public ServiceKeyImmutable UnadvertiseService { 
			get { 
				if(_impl.UnadvertiseService == null) throw new __.NullReferenceException(nameof(UnadvertiseService));
				return ((ServiceKeyImmutable?)_impl.UnadvertiseService).Value;
			} 
		}
		public bool HasUnadvertiseService => _impl.UnadvertiseService != null;
		public ResponseImmutable Response { 
			get { 
				// Throws when no Response is set; the returned ResponseImmutable wraps the nested
				// message without copying it.
				if(_impl.Response == null) throw new __.NullReferenceException(nameof(Response));
				return ((ResponseImmutable?)_impl.Response).Value;
			} 
		}
		public bool HasResponse => _impl.Response != null;
		
		/// <summary>
		/// Tells which oneof member is set; use it or the Has properties before reading a member,
		/// since the getters throw on null.
		/// </summary>
		public ServerToClient.MsgOneofCase MsgCase => _impl.MsgCase;
		
		public ServerToClientImmutable with(  global::briribex.zalsator.net.HandshakeResult handshake_result = default , global::briribex.zalsator.net.ServiceKey advertise_service = default , global::briribex.zalsator.net.ServiceKey unadvertise_service = default , global::briribex.zalsator.net.Response response = default ) {
			// The current members are copied first and the arguments are then applied in parameter
			// order, and the result is wrapped without cloning.
			var msg = new ServerToClient();
			if (_impl.HandshakeResult != null) msg.HandshakeResult = _impl.HandshakeResult;
			if (_impl.AdvertiseService != null) msg.AdvertiseService = _impl.AdvertiseService;
			if (_impl.UnadvertiseService != null) msg.UnadvertiseService = _impl.UnadvertiseService;
			if (_impl.Response != null) msg.Response = _impl.Response;
			if (handshake_result != null) msg.HandshakeResult = handshake_result;
			if (advertise_service != null) msg.AdvertiseService = advertise_service;
			if (unadvertise_service != null) msg.UnadvertiseService = unadvertise_service;
			if (response != null) msg.Response = response;
			return new ServerToClientImmutable(msg, clone: false);
		}
		
	}
	public readonly partial struct HandshakeImmutable : IImmutableMessage {
		readonly Handshake _impl;
		public static pbr::MessageDescriptor Descriptor => Handshake.Descriptor;
		pbr::MessageDescriptor IImmutableMessage.Descriptor => Handshake.Descriptor;
		public int CalculateSize() => _impl.CalculateSize();
		public void WriteTo(pb::CodedOutputStream output) => _impl.WriteTo(output);
		public HandshakeImmutable(global::briribex.zalsator.net.Handshake src) {
			if (src == null) throw new __.NullReferenceException(nameof(Handshake));
			_impl = src.Clone();
		}
		private HandshakeImmutable(global::briribex.zalsator.net.Handshake src, bool clone) {
			if (src == null) throw new __.NullReferenceException(nameof(Handshake));
			_impl = clone ? src.Clone() : src;
		}
		
		public Handshake CloneToMutable() => _impl.Clone();
		
		public static implicit operator HandshakeImmutable?(global::briribex.zalsator.net.Handshake other) => 
			other == null ? null : new HandshakeImmutable(other, clone: false);
		
		public override bool Equals(object other) => 
			other is HandshakeImmutable && Equals((HandshakeImmutable)other);
		public bool Equals(HandshakeImmutable other) => _impl.Equals(other._impl);
		public bool Equals(HandshakeImmutable? other) {
			if (!other.HasValue) return false;
			return _impl.Equals(other.Value._impl);
		}
		public override int GetHashCode() => _impl.GetHashCode();
		public override string ToString() { 
			return _impl.ToString();
		}
		
		public static bool operator ==(HandshakeImmutable left, HandshakeImmutable right) => 
			Equals(left, right);
			
		public static bool operator !=(HandshakeImmutable left, HandshakeImmutable right) => 
			!(left == right);
		/// <summary>
		/// Strings are immutable, so the value can be returned without copying.
		/// </summary>
		public string AccessToken { get { return _impl.AccessToken; } }
		
		/// <summary>
		/// A null argument keeps the current token, while any other string replaces it.
		/// </summary>
		public HandshakeImmutable with(  string access_token = default ) =>
			new HandshakeImmutable(
				new Handshake {
					AccessToken = access_token == null ? _impl.AccessToken : access_token,
				},
				clone: false);
		
	}
	public readonly partial struct ServerInfoImmutable : IImmutableMessage {
		/// <summary>
		/// ServerInfo fields are all scalars or strings, so every property returns the stored value
		/// directly.
		/// </summary>
		readonly ServerInfo _impl;
		public static pbr::MessageDescriptor Descriptor => ServerInfo.Descriptor;
		pbr::MessageDescriptor IImmutableMessage.Descriptor => ServerInfo.Descriptor;
		public int CalculateSize() => _impl.CalculateSize();
		public void WriteTo(pb::CodedOutputStream output) => _impl.WriteTo(output);
		public ServerInfoImmutable(global::briribex.zalsator.net.ServerInfo src) {
			if (src == null) throw new __.NullReferenceException(nameof(ServerInfo));
			_impl = src.Clone();
		}
		private ServerInfoImmutable(global::briribex.zalsator.net.ServerInfo src, bool clone) {
			if (src == null) throw new __.NullReferenceException(nameof(ServerInfo));
			_impl = clone ? src.Clone() : src;
		}
		
		public ServerInfo CloneToMutable() => _impl.Clone();
		
		public static implicit operator ServerInfoImmutable?(global::briribex.zalsator.net.ServerInfo other) => 
			other == null ? null : new ServerInfoImmutable(other, clone: false);
		
		public override bool Equals(object other) => 
			other is ServerInfoImmutable && Equals((ServerInfoImmutable)other);
		public bool Equals(ServerInfoImmutable other) => _impl.Equals(other._impl);
		public bool Equals(ServerInfoImmutable? other) {
			if (!other.HasValue) return false;
			return _impl.Equals(other.Value._impl);
		}
		public override int GetHashCode() => _impl.GetHashCode();
		public override string ToString() { 
			return _impl.ToString();
		}
		
		public static bool operator ==(ServerInfoImmutable left, ServerInfoImmutable right) => 
			Equals(left, right);
			
		public static bool operator !=(ServerInfoImmutable left, ServerInfoImmutable right) => 
			!(left == right);
		public string Name { get { return _impl.Name; } }
		public string Instance { get { return _impl.Instance; } }
		public string Version { get { return _impl.Version; } }
		public uint Major { get { return _impl.Major; } }
		public uint Minor { get { return _impl.Minor; } }
		
		/// <summary>
		/// The uint parameters are nullable so that 0 can be set on purpose: major: 0 gives Major
		/// 0, while leaving major out keeps the current Major. Each string argument keeps its
		/// current value when null.
		/// </summary>
		public ServerInfoImmutable with(  string name = default , string instance = default , string version = default , uint? major = default , uint? minor = default ) =>
			new ServerInfoImmutable(
				new ServerInfo {
					Name = name == null ? _impl.Name : name,
					Instance = instance == null ? _impl.Instance : instance,
					Version = version == null ? _impl.Version : version,
					Major = major == null ? _impl.Major : major.GetValueOrDefault(),
					Minor = minor == null ? _impl.Minor : minor.GetValueOrDefault(),
				},
				clone: false);
		
	}
	public readonly partial struct HandshakeResultImmutable : IImmutableMessage {
		readonly HandshakeResult _impl;
		public static pbr::MessageDescriptor Descriptor => HandshakeResult.Descriptor;
		pbr::MessageDescriptor IImmutableMessage.Descriptor => HandshakeResult.Descriptor;
		public int CalculateSize() => _impl.CalculateSize();
		public void WriteTo(pb::CodedOutputStream output) => _impl.WriteTo(output);
		public HandshakeResultImmutable(global::briribex.zalsator.net.HandshakeResult src) {
			if (src == null) throw new __.NullReferenceException(nameof(HandshakeResult));
			_impl = src.Clone();
		}
		private HandshakeResultImmutable(global::briribex.zalsator.net.HandshakeResult src, bool clone) {
			if (src == null) throw new __.NullReferenceException(nameof(HandshakeResult));
			_impl = clone ? src.Clone() : src;
		}
		
		public HandshakeResult CloneToMutable() => _impl.Clone();
		
		public static implicit operator HandshakeResultImmutable?(global::briribex.zalsator.net.HandshakeResult other) => 
			other == null ? null : new HandshakeResultImmutable(other, clone: false);
		
		public override bool Equals(object other) => 
			other is HandshakeResultImmutable && Equals((HandshakeResultImmutable)other);
		public bool Equals(HandshakeResultImmutable other) => _impl.Equals(other._impl);
		public bool Equals(HandshakeResultImmutable? other) {
			if (!other.HasValue) return false;
			return _impl.Equals(other.Value._impl);
		}
		public override int GetHashCode() => _impl.GetHashCode();
		public override string ToString() { 
			return _impl.ToString();
		}
		
		public static bool operator ==(HandshakeResultImmutable left, HandshakeResultImmutable right) => 
			Equals(left, right);
			
		public static bool operator !=(HandshakeResultImmutable left, HandshakeResultImmutable right) => 
			!(left == right);
		public bool Ok { get { return _impl.Ok; } }
		public string ErrorMsg { get { return _impl.ErrorMsg; } }
		public scg::IEnumerable<ServiceKeyImmutable> Services { 
			// The projection is lazy: each enumeration walks the current list and wraps each
			// element again, sharing the element instances rather than copying them.
			get { return _impl.Services.Select(t => ((ServiceKeyImmutable?)t).Value); } 
		}
		public ServerInfoImmutable ServerInfo { 
			get { 
				// Throws when no ServerInfo is set; check HasServerInfo first.
				if(_impl.ServerInfo == null) throw new __.NullReferenceException(nameof(ServerInfo));
				return ((ServerInfoImmutable?)_impl.ServerInfo).Value;
			} 
		}
		public bool HasServerInfo => _impl.ServerInfo != null;
		
		/// <summary>
		/// bool? lets false be set on purpose. The Services initializer adds every element of
		/// either the given sequence or the current list to the new message, so an empty sequence
		/// yields an empty list rather than the current one, and the elements are shared, not
		/// cloned.
		/// </summary>
		public HandshakeResultImmutable with(  bool? ok = default , string error_msg = default , scg::IEnumerable<global::briribex.zalsator.net.ServiceKey> services = default , global::briribex.zalsator.net.ServerInfo server_info = default ) =>
			new HandshakeResultImmutable(
				new HandshakeResult {
					Ok = ok == null ? _impl.Ok : ok.GetValueOrDefault(),
					ErrorMsg = error_msg == null ? _impl.ErrorMsg : error_msg,
Services = {  services == null ? _impl.Services : services  },
					ServerInfo = server_info == null ? _impl.ServerInfo : server_info,
				},
				clone: false);
		
	}
	public readonly partial struct ServiceKeyImmutable : IImmutableMessage {
		/// <summary>
		/// Also serves as the element wrapper for HandshakeResultImmutable.Services and for both
		/// service members of ServerToClientImmutable.
		/// </summary>
		readonly ServiceKey _impl;
		public static pbr::MessageDescriptor Descriptor => ServiceKey.Descriptor;
		pbr::MessageDescriptor IImmutableMessage.Descriptor => ServiceKey.Descriptor;
		public int CalculateSize() => _impl.CalculateSize();
		public void WriteTo(pb::CodedOutputStream output) => _impl.WriteTo(output);
		public ServiceKeyImmutable(global::briribex.zalsator.net.ServiceKey src) {
			if (src == null) throw new __.NullReferenceException(nameof(ServiceKey));
			_impl = src.Clone();
		}
		private ServiceKeyImmutable(global::briribex.zalsator.net.ServiceKey src, bool clone) {
			if (src == null) throw new __.NullReferenceException(nameof(ServiceKey));
			_impl = clone ? src.Clone() : src;
		}
		
		public ServiceKey CloneToMutable() => _impl.Clone();
		
		public static implicit operator ServiceKeyImmutable?(global::briribex.zalsator.net.ServiceKey other) => 
			other == null ? null : new ServiceKeyImmutable(other, clone: false);
		
		public override bool Equals(object other) => 
			other is ServiceKeyImmutable && Equals((ServiceKeyImmutable)other);
		public bool Equals(ServiceKeyImmutable other) => _impl.Equals(other._impl);
		public bool Equals(ServiceKeyImmutable? other) {
			if (!other.HasValue) return false;
			return _impl.Equals(other.Value._impl);
		}
		public override int GetHashCode() => _impl.GetHashCode();
		public override string ToString() { 
			return _impl.ToString();
		}
		
		public static bool operator ==(ServiceKeyImmutable left, ServiceKeyImmutable right) => 
			Equals(left, right);
			
		public static bool operator !=(ServiceKeyImmutable left, ServiceKeyImmutable right) => 
			!(left == right);
		public string Name { get { return _impl.Name; } }
		public string Qualifier { get { return _impl.Qualifier; } }
		
		/// <summary>
		/// Null for either argument keeps the current value; the new key is wrapped without cloning
		/// because nothing else holds it.
		/// </summary>
		public ServiceKeyImmutable with(  string name = default , string qualifier = default ) =>
			new ServiceKeyImmutable(
				new ServiceKey {
					Name = name == null ? _impl.Name : name,
					Qualifier = qualifier == null ? _impl.Qualifier : qualifier,
				},
				clone: false);
		
	}
}
