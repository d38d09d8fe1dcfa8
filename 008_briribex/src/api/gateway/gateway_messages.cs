/*
 * Wraps four generated protobuf messages in read-only structs that can be passed around without
 * holders editing them. Each struct keeps one message in _impl and forwards size, serialization,
 * equality, hashing and text to it. A message enters through the public constructor, which copies
 * it, or through the implicit conversion, which adopts it as is. It leaves through read-only
 * properties, CloneToMutable, or a with method that builds a changed copy. Properties whose type
 * is another message hand back that child as a wrapper, converted on each read without copying.
 */
using System.Linq;
using pb = global::Google.Protobuf;

namespace briribex.api.gateway
{
    /// <summary>
    /// Read-only view of one StreamGWUpdate. A default(StreamGWUpdateImmutable) holds no message,
    /// so the members that forward to _impl need an instance built by a constructor, the conversion
    /// or with.
    /// </summary>
    public readonly struct StreamGWUpdateImmutable : IImmutableMessage
    {
        /// <summary>
        /// The wrapped message. Nothing in this struct writes to it, so it stays unchanged as long
        /// as whoever passed it in through a no-copy path leaves it alone too.
        /// </summary>
        private readonly global::briribex.api.gateway.StreamGWUpdate _impl;

        /// <summary>
        /// Static form lets callers reach the schema from the type alone; the explicit interface
        /// member below returns the same descriptor.
        /// </summary>
        public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor => global::briribex.api.gateway.StreamGWUpdate.Descriptor;

        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor => global::briribex.api.gateway.StreamGWUpdate.Descriptor;

        public int CalculateSize()
        {
            return _impl.CalculateSize();
        }

        /// <summary>
        /// Writes the wrapped message's bytes unchanged, so the wrapper serializes exactly like the
        /// plain message; CalculateSize above gives the matching length.
        /// </summary>
        public void WriteTo(global::Google.Protobuf.CodedOutputStream output)
        {
            _impl.WriteTo(output);
        }

        /// <summary>
        /// Cloning here keeps the wrapper independent of later edits to src. A null src raises
        /// NullReferenceException with the type name as its message.
        /// </summary>
        public StreamGWUpdateImmutable(global::briribex.api.gateway.StreamGWUpdate src)
        {
            if (src == null) throw new global::System.NullReferenceException("StreamGWUpdate");
            _impl = src.Clone();
        }

        /// <summary>
        /// No-copy path for messages that nothing else is meant to touch, such as the fresh one
        /// built in with; both call sites in this struct pass false.
        /// </summary>
        private StreamGWUpdateImmutable(global::briribex.api.gateway.StreamGWUpdate src, bool clone)
        {
            if (src == null) throw new global::System.NullReferenceException("StreamGWUpdate");
            _impl = clone ? src.Clone() : src;
        }

        /// <summary>
        /// Returns a separate copy, so edits to the result never reach this wrapper.
        /// </summary>
        public global::briribex.api.gateway.StreamGWUpdate CloneToMutable()
        {
            return _impl.Clone();
        }

        /// <summary>
        /// Adopts other without cloning, so the caller must not change it afterwards; a null
        /// message becomes a null wrapper rather than an exception.
        /// </summary>
        public static implicit operator global::briribex.api.gateway.StreamGWUpdateImmutable?(global::briribex.api.gateway.StreamGWUpdate other)
        {
            if (other == null) return null;
            return new global::briribex.api.gateway.StreamGWUpdateImmutable(other, false);
        }

        /// <summary>
        /// Used by == below: true only when other is a boxed wrapper of this type whose message is
        /// equal by value.
        /// </summary>
        public override bool Equals(object other)
        {
            return other is global::briribex.api.gateway.StreamGWUpdateImmutable && Equals((global::briribex.api.gateway.StreamGWUpdateImmutable) other);
        }

        /// <summary>
        /// Compares the two protobuf messages field by field, not by reference.
        /// </summary>
        public bool Equals(global::briribex.api.gateway.StreamGWUpdateImmutable other)
        {
            return _impl.Equals(other._impl);
        }

        /// <summary>
        /// A null nullable compares unequal; otherwise the switch on a constant always lands in
        /// default and compares the wrapped messages.
        /// </summary>
        public bool Equals(global::briribex.api.gateway.StreamGWUpdateImmutable? other)
        {
            if (other == null) return false;
            #pragma warning disable 162
            switch (0) 
            {
                default:
                    return _impl.Equals(other.Value._impl);
            }
            #pragma warning restore 162
        }

        /// <summary>
        /// Forwarded to the message so wrappers that are Equal also hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return _impl.GetHashCode();
        }

        public override string ToString()
        {
            #pragma warning disable 162
            switch (0) 
            {
                default:
                    return _impl.ToString();
            }
            #pragma warning restore 162
        }

        /// <summary>
        /// object.Equals boxes both operands and ends in Equals(object), so == is the same value
        /// comparison as Equals.
        /// </summary>
        public static bool operator ==(global::briribex.api.gateway.StreamGWUpdateImmutable left, global::briribex.api.gateway.StreamGWUpdateImmutable right)
        {
            return object.Equals(left, right);
        }

        public static bool operator !=(global::briribex.api.gateway.StreamGWUpdateImmutable left, global::briribex.api.gateway.StreamGWUpdateImmutable right)
        {
            return !(left == right);
        }

        public global::briribex.api.gateway.StreamGWUpdate.Types.UpdateType UpdateType { get {
            return _impl.UpdateType;
        } }
        public int Key { get {
            return _impl.Key;
        } }
        /// <summary>
        /// ByteString is immutable in Google.Protobuf, so handing out the wrapped instance exposes
        /// nothing writable.
        /// </summary>
        public pb::ByteString Buffer { get {
            return _impl.Buffer;
        } }
        /// <summary>
        /// Builds a fresh message field by field; each null argument keeps the current value, so no
        /// field can be cleared through here. Example: with(key: 7) on an update with key 3 returns
        /// one with key 7 and the same update type and buffer.
        /// </summary>
        public global::briribex.api.gateway.StreamGWUpdateImmutable with(global::briribex.api.gateway.StreamGWUpdate.Types.UpdateType? update_type = null, int? key = null, pb::ByteString buffer = null)
        {
            var r = new global::briribex.api.gateway.StreamGWUpdate();
            r.UpdateType = update_type ?? _impl.UpdateType;
            r.Key = key ?? _impl.Key;
            r.Buffer = buffer ?? _impl.Buffer;
            return new global::briribex.api.gateway.StreamGWUpdateImmutable(r, false);
        }
    }

    /// <summary>
    /// Read-only view of a SubscriptionUpdate, an Id plus a list of StreamGWUpdate entries that are
    /// exposed as wrappers.
    /// </summary>
    public readonly struct SubscriptionUpdateImmutable : IImmutableMessage
    {
        private readonly global::briribex.api.gateway.SubscriptionUpdate _impl;

        public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor => global::briribex.api.gateway.SubscriptionUpdate.Descriptor;

        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor => global::briribex.api.gateway.SubscriptionUpdate.Descriptor;

        public int CalculateSize()
        {
            return _impl.CalculateSize();
        }

        public void WriteTo(global::Google.Protobuf.CodedOutputStream output)
        {
            _impl.WriteTo(output);
        }

        /// <summary>
        /// Same copy-on-entry rule as the other wrappers; the deep clone also covers the list of
        /// updates.
        /// </summary>
        public SubscriptionUpdateImmutable(global::briribex.api.gateway.SubscriptionUpdate src)
        {
            if (src == null) throw new global::System.NullReferenceException("SubscriptionUpdate");
            _impl = src.Clone();
        }

        private SubscriptionUpdateImmutable(global::briribex.api.gateway.SubscriptionUpdate src, bool clone)
        {
            if (src == null) throw new global::System.NullReferenceException("SubscriptionUpdate");
            _impl = clone ? src.Clone() : src;
        }

        public global::briribex.api.gateway.SubscriptionUpdate CloneToMutable()
        {
            return _impl.Clone();
        }

        /// <summary>
        /// Adopts other without copying; a null message becomes a null wrapper.
        /// </summary>
        public static implicit operator global::briribex.api.gateway.SubscriptionUpdateImmutable?(global::briribex.api.gateway.SubscriptionUpdate other)
        {
            if (other == null) return null;
            return new global::briribex.api.gateway.SubscriptionUpdateImmutable(other, false);
        }

        public override bool Equals(object other)
        {
            return other is global::briribex.api.gateway.SubscriptionUpdateImmutable && Equals((global::briribex.api.gateway.SubscriptionUpdateImmutable) other);
        }

        public bool Equals(global::briribex.api.gateway.SubscriptionUpdateImmutable other)
        {
            return _impl.Equals(other._impl);
        }

        /// <summary>
        /// A null nullable is never equal; a present one is compared by message value.
        /// </summary>
        public bool Equals(global::briribex.api.gateway.SubscriptionUpdateImmutable? other)
        {
            if (other == null) return false;
            #pragma warning disable 162
            switch (0) 
            {
                default:
                    return _impl.Equals(other.Value._impl);
            }
            #pragma warning restore 162
        }

        public override int GetHashCode()
        {
            return _impl.GetHashCode();
        }

        public override string ToString()
        {
            #pragma warning disable 162
            switch (0) 
            {
                default:
                    return _impl.ToString();
            }
            #pragma warning restore 162
        }

        public static bool operator ==(global::briribex.api.gateway.SubscriptionUpdateImmutable left, global::briribex.api.gateway.SubscriptionUpdateImmutable right)
        {
            return object.Equals(left, right);
        }

        public static bool operator !=(global::briribex.api.gateway.SubscriptionUpdateImmutable left, global::briribex.api.gateway.SubscriptionUpdateImmutable right)
        {
            return !(left == right);
        }

        public int Id { get {
            return _impl.Id;
        } }
        /// <summary>
        /// Lazy: the Select runs each time the sequence is enumerated and wraps the current list
        /// entries without copying them. The cast goes through the implicit conversion to a
        /// nullable wrapper and then unwraps it.
        /// </summary>
        public System.Collections.Generic.IEnumerable<global::briribex.api.gateway.StreamGWUpdateImmutable> Updates { get {
            return _impl.Updates.Select((t) => (global::briribex.api.gateway.StreamGWUpdateImmutable) t);
        } }
        /// <summary>
        /// Updates replaces the whole list rather than merging: null keeps the current entries,
        /// while an empty sequence leaves the result with none. Entries are added by reference, so
        /// the new message shares them with this one or with the caller's sequence.
        /// </summary>
        public SubscriptionUpdateImmutable with(int? id = null, System.Collections.Generic.IEnumerable<global::briribex.api.gateway.StreamGWUpdate> updates = null)
        {
            var r = new global::briribex.api.gateway.SubscriptionUpdate();
            r.Id = id ?? _impl.Id;
            r.Updates.AddRange(updates ?? _impl.Updates);
            return new global::briribex.api.gateway.SubscriptionUpdateImmutable(r, false);
        }
    }

    /// <summary>
    /// Read-only view of a GatewayRequest; RequestCase tells which request member is set, and
    /// Addendum is exposed alongside it.
    /// </summary>
    public readonly struct GatewayRequestImmutable : IImmutableMessage
    {
        private readonly global::briribex.api.gateway.GatewayRequest _impl;

        public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor => global::briribex.api.gateway.GatewayRequest.Descriptor;

        /// <summary>
        /// Explicit implementation satisfies IImmutableMessage without clashing with the static
        /// Descriptor of the same name.
        /// </summary>
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor => global::briribex.api.gateway.GatewayRequest.Descriptor;

        public int CalculateSize()
        {
            return _impl.CalculateSize();
        }

        public void WriteTo(global::Google.Protobuf.CodedOutputStream output)
        {
            _impl.WriteTo(output);
        }

        /// <summary>
        /// Clones src, so the caller may keep editing its own request afterwards without affecting
        /// this wrapper.
        /// </summary>
        public GatewayRequestImmutable(global::briribex.api.gateway.GatewayRequest src)
        {
            if (src == null) throw new global::System.NullReferenceException("GatewayRequest");
            _impl = src.Clone();
        }

        private GatewayRequestImmutable(global::briribex.api.gateway.GatewayRequest src, bool clone)
        {
            if (src == null) throw new global::System.NullReferenceException("GatewayRequest");
            _impl = clone ? src.Clone() : src;
        }

        public global::briribex.api.gateway.GatewayRequest CloneToMutable()
        {
            return _impl.Clone();
        }

        /// <summary>
        /// No copy is made here, unlike the public constructor; a null request gives a null
        /// wrapper.
        /// </summary>
        public static implicit operator global::briribex.api.gateway.GatewayRequestImmutable?(global::briribex.api.gateway.GatewayRequest other)
        {
            if (other == null) return null;
            return new global::briribex.api.gateway.GatewayRequestImmutable(other, false);
        }

        public override bool Equals(object other)
        {
            return other is global::briribex.api.gateway.GatewayRequestImmutable && Equals((global::briribex.api.gateway.GatewayRequestImmutable) other);
        }

        public bool Equals(global::briribex.api.gateway.GatewayRequestImmutable other)
        {
            return _impl.Equals(other._impl);
        }

        public bool Equals(global::briribex.api.gateway.GatewayRequestImmutable? other)
        {
            if (other == null) return false;
            #pragma warning disable 162
            switch (0) 
            {
                default:
                    return _impl.Equals(other.Value._impl);
            }
            #pragma warning restore 162
        }

        public override int GetHashCode()
        {
            return _impl.GetHashCode();
        }

        public override string ToString()
        {
            #pragma warning disable 162
            switch (0) 
            {
                default:
                    return _impl.ToString();
            }
            #pragma warning restore 162
        }

        public static bool operator ==(global::briribex.api.gateway.GatewayRequestImmutable left, global::briribex.api.gateway.GatewayRequestImmutable right)
        {
            return object.Equals(left, right);
        }

        public static bool operator !=(global::briribex.api.gateway.GatewayRequestImmutable left, global::briribex.api.gateway.GatewayRequestImmutable right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Throws a NullReferenceException naming the field when no login is set, so check HasLogin
        /// or RequestCase first; the cast wraps the child through its own conversion.
        /// </summary>
        public global::briribex.api.gateway.GatewayLoginImmutable Login
        {
            get { return (global::briribex.api.gateway.GatewayLoginImmutable) (_impl.Login ?? throw new global::System.NullReferenceException("Login")); }
        }
        /// <summary>
        /// True only while Login is set; HasCall, HasSubscribe and HasUnsubscribe follow the same
        /// pattern for their members.
        /// </summary>
        public bool HasLogin
        {
            get { return _impl.Login != null; }
        }
        public global::briribex.api.gateway.GatewayCallHeaderImmutable Call
        {
            get { return (global::briribex.api.gateway.GatewayCallHeaderImmutable) (_impl.Call ?? throw new global::System.NullReferenceException("Call")); }
        }
        public bool HasCall
        {
            get { return _impl.Call != null; }
        }
        public global::briribex.api.gateway.GatewaySubscribeImmutable Subscribe
        {
            get { return (global::briribex.api.gateway.GatewaySubscribeImmutable) (_impl.Subscribe ?? throw new global::System.NullReferenceException("Subscribe")); }
        }
        public bool HasSubscribe
        {
            get { return _impl.Subscribe != null; }
        }
        public global::briribex.api.gateway.GatewayUnsubscribeImmutable Unsubscribe
        {
            get { return (global::briribex.api.gateway.GatewayUnsubscribeImmutable) (_impl.Unsubscribe ?? throw new global::System.NullReferenceException("Unsubscribe")); }
        }
        public bool HasUnsubscribe
        {
            get { return _impl.Unsubscribe != null; }
        }
        /// <summary>
        /// Returned as is; an unset bytes field reads as ByteString.Empty in protobuf, not null.
        /// </summary>
        public pb::ByteString Addendum { get {
            return _impl.Addendum;
        } }
        /// <summary>
        /// Switching on this avoids the throwing getters above when the set member is not known.
        /// </summary>
        public global::briribex.api.gateway.GatewayRequest.RequestOneofCase RequestCase { get {
            return _impl.RequestCase;
        } }
        /// <summary>
        /// The result starts as a copy of this request; each non-null argument is then assigned, and
        /// a oneof member clears the others, so the last non-null one survives. For example, passing
        /// call on a request holding a login leaves only Call set.
        /// </summary>
        public GatewayRequestImmutable with(
            global::briribex.api.gateway.GatewayLogin login = null,
            global::briribex.api.gateway.GatewayCallHeader call = null,
            global::briribex.api.gateway.GatewaySubscribe subscribe = null,
            global::briribex.api.gateway.GatewayUnsubscribe unsubscribe = null,
            pb::ByteString addendum = null)
        {
            // Sub-messages passed in are shared with the caller, not cloned, so they must not be
            // mutated after this call.
            var r = _impl.Clone();
            if (login != null) r.Login = login;
            if (call != null) r.Call = call;
            if (subscribe != null) r.Subscribe = subscribe;
            if (unsubscribe != null) r.Unsubscribe = unsubscribe;
            if (addendum != null) r.Addendum = addendum;
            return new global::briribex.api.gateway.GatewayRequestImmutable(r, false);
        }
    }

    /// <summary>
    /// Read-only view of a GatewayResponse: a login result, call result, subscription tick or
    /// error, together with OriginalRequestId.
    /// </summary>
    public readonly struct GatewayResponseImmutable : IImmutableMessage
    {
        private readonly global::briribex.api.gateway.GatewayResponse _impl;

        public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor => global::briribex.api.gateway.GatewayResponse.Descriptor;

        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor => global::briribex.api.gateway.GatewayResponse.Descriptor;

        public int CalculateSize()
        {
            return _impl.CalculateSize();
        }

        public void WriteTo(global::Google.Protobuf.CodedOutputStream output)
        {
            _impl.WriteTo(output);
        }

        /// <summary>
        /// Clones src, keeping this response independent of the caller's later edits.
        /// </summary>
        public GatewayResponseImmutable(global::briribex.api.gateway.GatewayResponse src)
        {
            if (src == null) throw new global::System.NullReferenceException("GatewayResponse");
            _impl = src.Clone();
        }

        private GatewayResponseImmutable(global::briribex.api.gateway.GatewayResponse src, bool clone)
        {
            if (src == null) throw new global::System.NullReferenceException("GatewayResponse");
            _impl = clone ? src.Clone() : src;
        }

        public global::briribex.api.gateway.GatewayResponse CloneToMutable()
        {
            return _impl.Clone();
        }

        /// <summary>
        /// No-copy adoption; a null response gives a null wrapper.
        /// </summary>
        public static implicit operator global::briribex.api.gateway.GatewayResponseImmutable?(global::briribex.api.gateway.GatewayResponse other)
        {
            if (other == null) return null;
            return new global::briribex.api.gateway.GatewayResponseImmutable(other, false);
        }

        public override bool Equals(object other)
        {
            return other is global::briribex.api.gateway.GatewayResponseImmutable && Equals((global::briribex.api.gateway.GatewayResponseImmutable) other);
        }

        public bool Equals(global::briribex.api.gateway.GatewayResponseImmutable other)
        {
            return _impl.Equals(other._impl);
        }

        public bool Equals(global::briribex.api.gateway.GatewayResponseImmutable? other)
        {
            if (other == null) return false;
            #pragma warning disable 162
            switch (0) 
            {
                default:
                    return _impl.Equals(other.Value._impl);
            }
            #pragma warning restore 162
        }

        public override int GetHashCode()
        {
            return _impl.GetHashCode();
        }

        public override string ToString()
        {
            #pragma warning disable 162
            switch (0) 
            {
                default:
                    return _impl.ToString();
            }
            #pragma warning restore 162
        }

        public static bool operator ==(global::briribex.api.gateway.GatewayResponseImmutable left, global::briribex.api.gateway.GatewayResponseImmutable right)
        {
            return object.Equals(left, right);
        }

        public static bool operator !=(global::briribex.api.gateway.GatewayResponseImmutable left, global::briribex.api.gateway.GatewayResponseImmutable right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Throws when no logon result is present; test HasLogon or ResponseCase before reading.
        /// </summary>
        public global::briribex.api.gateway.GatewayLoginResultImmutable Logon
        {
            get { return (global::briribex.api.gateway.GatewayLoginResultImmutable) (_impl.Logon ?? throw new global::System.NullReferenceException("Logon")); }
        }
        public bool HasLogon
        {
            get { return _impl.Logon != null; }
        }
        /// <summary>
        /// Unlike the message-typed members, CallResult and Error do not throw when unset; protobuf
        /// returns an empty value, so ResponseCase is what tells an absent result from an empty
        /// one.
        /// </summary>
        public pb::ByteString CallResult { get {
            return _impl.CallResult;
        } }
        /// <summary>
        /// Wraps the SubscriptionUpdate without copying, so reading its Updates walks the same
        /// entries this response holds.
        /// </summary>
        public global::briribex.api.gateway.SubscriptionUpdateImmutable Tick
        {
            get { return (global::briribex.api.gateway.SubscriptionUpdateImmutable) (_impl.Tick ?? throw new global::System.NullReferenceException("Tick")); }
        }
        public bool HasTick
        {
            get { return _impl.Tick != null; }
        }
        public string Error { get {
            return _impl.Error;
        } }
        /// <summary>
        /// Reads 0 when never set, as protobuf int fields do.
        /// </summary>
        public int OriginalRequestId { get {
            return _impl.OriginalRequestId;
        } }
        public global::briribex.api.gateway.GatewayResponse.ResponseOneofCase ResponseCase { get {
            return _impl.ResponseCase;
        } }
        /// <summary>
        /// As with the request, the result starts as a copy of this response and non-null arguments
        /// are assigned in order, so a later oneof argument (call_result, tick, error) replaces an
        /// earlier one. OriginalRequestId is kept unless overridden.
        /// </summary>
        public GatewayResponseImmutable with(
            global::briribex.api.gateway.GatewayLoginResult logon = null,
            pb::ByteString call_result = null,
            global::briribex.api.gateway.SubscriptionUpdate tick = null,
            string error = null,
            int? original_request_id = null)
        {
            // Clone is deep, so setting fields on r below cannot reach the message this wrapper
            // holds.
            var r = _impl.Clone();
            if (logon != null) r.Logon = logon;
            if (call_result != null) r.CallResult = call_result;
            if (tick != null) r.Tick = tick;
            if (error != null) r.Error = error;
            // A nullable int lets 0 be set explicitly; only null means keep the current id.
            if (original_request_id != null) r.OriginalRequestId = original_request_id.Value;
            return new global::briribex.api.gateway.GatewayResponseImmutable(r, false);
        }
    }
}
