#pragma warning disable 1591, 0612, 3021

using System.Linq;

namespace briribex.zalsator.net
{
    /// <summary>
    /// Immutable view into <see cref="Request" />.
    /// </summary>
    public readonly struct RequestImmutable : briribex.api.IImmutableMessage
    {
        /// <summary>
        /// default(RequestImmutable) leaves this null, so every member of a default value throws
        /// NullReferenceException.
        /// </summary>
        private readonly Request _impl;

        /// <summary>
        /// Retrieves the underlying message descriptor.
        /// </summary>
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor
        {
            get
            {
                return Request.Descriptor;
            }
        }

        /// <summary>
        /// Interface view of the same descriptor as the static property.
        /// </summary>
        Google.Protobuf.Reflection.MessageDescriptor briribex.api.IImmutableMessage.Descriptor
        {
            get
            {
                return Request.Descriptor;
            }
        }

        /// <summary>
        /// Calculates the size of this message in Protocol Buffer wire format, in bytes.
        /// </summary>
        public int CalculateSize()
        {
            return this._impl.CalculateSize();
        }

        /// <summary>
        /// Serializes the message and writes it to the given Protocol Buffers output stream.
        /// </summary>
        public void WriteTo(Google.Protobuf.CodedOutputStream output)
        {
            this._impl.WriteTo(output);
        }

        /// <summary>
        /// Creates an immutable view into a clone of the given <see cref="Request" />.
        /// </summary>
        public RequestImmutable(Request src)
        {
            if (src == null)
            {
                // Callers get NullReferenceException, not ArgumentNullException, with the type
                // name as message.
                throw new System.NullReferenceException("Request");
            }

            // Copy, so that changes the caller makes to src afterwards do not reach this view.
            this._impl = src.Clone();
        }

        /// <summary>
        /// Private constructor for callers that already own a message no one else can reach; clone
        /// false skips the copy.
        /// </summary>
        private RequestImmutable(Request src, bool clone)
        {
            if (src == null)
            {
                throw new System.NullReferenceException("Request");
            }

            this._impl = clone ? src.Clone() : src;
        }

        /// <summary>
        /// Returns new instance of type <see cref="Request" />,
        /// with identical, mutable contents.
        /// </summary>
        public Request CloneToMutable()
        {
            return this._impl.Clone();
        }

        /// <summary>
        /// Returns an implicitly cast immutable view <see cref="RequestImmutable" /> into <paramref name="other" />.
        /// </summary>
        /// <param name="other">Value to cast back from.</param>
        public static implicit operator RequestImmutable?(briribex.zalsator.net.Request other)
        {
            // A null message maps to a null nullable, never to a view holding null.
            if (other == null)
            {
                return null;
            }

            // No clone here, so the view shares this message with the caller, and later changes to
            // it show through the view, its equality and its hash.
            return new RequestImmutable(other, false);
        }

        public override bool Equals(object other)
        {
            // A boxed RequestImmutable? with a value unboxes as RequestImmutable, so it matches
            // here. A null object gives false.
            return other is RequestImmutable && Equals((RequestImmutable)other);
        }

        public bool Equals(RequestImmutable other)
        {
            // Compares by field values through the message's own Equals, not by reference, so two
            // views of separate but equal messages are equal.
            return this._impl.Equals(other._impl);
        }

        public bool Equals(RequestImmutable? other)
        {
            if (!other.HasValue)
            {
                return false;
            }

            var __value = other.Value;
            return this._impl.Equals(__value._impl);
        }

        public override int GetHashCode()
        {
            // Hashes the field values, so the hash agrees with Equals. It can change if a message
            // shared through the implicit conversion is mutated.
            return this._impl.GetHashCode();
        }

        public override string ToString()
        {
            return this._impl.ToString();
        }

        public static bool operator ==(RequestImmutable left, RequestImmutable right)
        {
            // object.Equals boxes both sides and ends in the value comparison above.
            return object.Equals(left, right);
        }

        public static bool operator !=(RequestImmutable left, RequestImmutable right)
        {
            return !(left == right);
        }

        /// <summary>Gets the "req_id" field.</summary>
        public uint ReqId
        {
            get { return _impl.ReqId; }
        }

        /// <summary>Gets the "service" field.</summary>
        public briribex.zalsator.net.ServiceKeyImmutable Service
        {
            get
            {
                // Throws when the field is unset, so check HasService before reading it.
                return this._impl.Service == null ? throw new System.NullReferenceException("Service") : ((briribex.zalsator.net.ServiceKeyImmutable?)this._impl.Service).Value;
            }
        }

        /// <summary>Gets whether the "service" field is set</summary>
        public bool HasService
        {
            get { return this._impl.Service != null; }
        }

        /// <summary>Gets the "method" field.</summary>
        public string Method
        {
            get { return _impl.Method; }
        }

        /// <summary>Gets the "param" field.</summary>
        public Google.Protobuf.WellKnownTypes.Any Param
        {
            get
            {
                // Returns the held Any itself rather than a copy, so changing it changes this
                // view. Check HasParam first to avoid the throw.
                return this._impl.Param == null ? throw new System.NullReferenceException("Param") : this._impl.Param;
            }
        }

        /// <summary>Gets whether the "param" field is set</summary>
        public bool HasParam
        {
            get { return this._impl.Param != null; }
        }

        /// <summary>
        /// Creation with fields.
        /// </summary>
        /// <remarks>
        /// This method exists instead of a conventional constructor to allow the properties to be
        /// get-only, helping to maintain immutability. It also allows a nice C# "with" syntax.
        /// </remarks>
        public RequestImmutable with(uint? req_id = null, briribex.zalsator.net.ServiceKey service = null, string method = null, Google.Protobuf.WellKnownTypes.Any param = null)
        {
            var clone = new Request();
            // Only null keeps the current id; passing 0 sets it to 0.
            clone.ReqId = req_id ?? this._impl.ReqId;
            clone.Service = service ?? this._impl.Service;
            // Falling back to the current Method keeps null away from the string setter. Pass an
            // empty string to clear the method.
            clone.Method = method ?? this._impl.Method;
            // Sub-messages are assigned without a Clone call, so the new message holds the same
            // ServiceKey and Any instances as this one. Passing null keeps the current value, so
            // with() can never clear a field to unset.
            clone.Param = param ?? this._impl.Param;
            // The clone was built just above and is reachable from nowhere else, so it is wrapped
            // without another copy.
            return new RequestImmutable(clone, false);
        }
    }

    /// <summary>
    /// Immutable view into <see cref="Cancel" />.
    /// </summary>
    public readonly struct CancelImmutable : briribex.api.IImmutableMessage
    {
        private readonly Cancel _impl;

        /// <summary>
        /// Retrieves the underlying message descriptor.
        /// </summary>
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor
        {
            get
            {
                return Cancel.Descriptor;
            }
        }

        Google.Protobuf.Reflection.MessageDescriptor briribex.api.IImmutableMessage.Descriptor
        {
            get
            {
                return Cancel.Descriptor;
            }
        }

        /// <summary>
        /// Calculates the size of this message in Protocol Buffer wire format, in bytes.
        /// </summary>
        public int CalculateSize()
        {
            return this._impl.CalculateSize();
        }

        /// <summary>
        /// Serializes the message and writes it to the given Protocol Buffers output stream.
        /// </summary>
        public void WriteTo(Google.Protobuf.CodedOutputStream output)
        {
            this._impl.WriteTo(output);
        }

        /// <summary>
        /// Creates an immutable view into a clone of the given <see cref="Cancel" />.
        /// </summary>
        public CancelImmutable(Cancel src)
        {
            if (src == null)
            {
                throw new System.NullReferenceException("Cancel");
            }

            this._impl = src.Clone();
        }

        private CancelImmutable(Cancel src, bool clone)
        {
            if (src == null)
            {
                throw new System.NullReferenceException("Cancel");
            }

            this._impl = clone ? src.Clone() : src;
        }

        /// <summary>
        /// Returns new instance of type <see cref="Cancel" />,
        /// with identical, mutable contents.
        /// </summary>
        public Cancel CloneToMutable()
        {
            return this._impl.Clone();
        }

        /// <summary>
        /// Returns an implicitly cast immutable view <see cref="CancelImmutable" /> into <paramref name="other" />.
        /// </summary>
        /// <param name="other">Value to cast back from.</param>
        public static implicit operator CancelImmutable?(briribex.zalsator.net.Cancel other)
        {
            if (other == null)
            {
                return null;
            }

            // As with RequestImmutable, the view shares the caller's Cancel without a copy.
            return new CancelImmutable(other, false);
        }

        public override bool Equals(object other)
        {
            return other is CancelImmutable && Equals((CancelImmutable)other);
        }

        public bool Equals(CancelImmutable other)
        {
            return this._impl.Equals(other._impl);
        }

        public bool Equals(CancelImmutable? other)
        {
            if (!other.HasValue)
            {
                return false;
            }

            var __value = other.Value;
            return this._impl.Equals(__value._impl);
        }

        public override int GetHashCode()
        {
            return this._impl.GetHashCode();
        }

        public override string ToString()
        {
            return this._impl.ToString();
        }

        public static bool operator ==(CancelImmutable left, CancelImmutable right)
        {
            return object.Equals(left, right);
        }

        public static bool operator !=(CancelImmutable left, CancelImmutable right)
        {
            return !(left == right);
        }

        /// <summary>Gets the "req_id" field.</summary>
        public uint ReqId
        {
            get { return _impl.ReqId; }
        }

        /// <summary>
        /// Creation with fields.
        /// </summary>
        /// <remarks>
        /// This method exists instead of a conventional constructor to allow the properties to be
        /// get-only, helping to maintain immutability. It also allows a nice C# "with" syntax.
        /// </remarks>
        public CancelImmutable with(uint? req_id = null)
        {
            var clone = new Cancel();
            // Calling with() with no argument yields a fresh Cancel equal to this one.
            clone.ReqId = req_id ?? this._impl.ReqId;
            return new CancelImmutable(clone, false);
        }
    }

    /// <summary>
    /// Immutable view into <see cref="Response" />.
    /// </summary>
    public readonly struct ResponseImmutable : briribex.api.IImmutableMessage
    {
        /// <summary>
        /// default(ResponseImmutable) leaves this null, so every member of a default value throws
        /// NullReferenceException.
        /// </summary>
        private readonly Response _impl;

        /// <summary>
        /// Retrieves the underlying message descriptor.
        /// </summary>
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor
        {
            get
            {
                return Response.Descriptor;
            }
        }

        Google.Protobuf.Reflection.MessageDescriptor briribex.api.IImmutableMessage.Descriptor
        {
            get
            {
                return Response.Descriptor;
            }
        }

        /// <summary>
        /// Calculates the size of this message in Protocol Buffer wire format, in bytes.
        /// </summary>
        public int CalculateSize()
        {
            return this._impl.CalculateSize();
        }

        /// <summary>
        /// Serializes the message and writes it to the given Protocol Buffers output stream.
        /// </summary>
        public void WriteTo(Google.Protobuf.CodedOutputStream output)
        {
            this._impl.WriteTo(output);
        }

        /// <summary>
        /// Creates an immutable view into a clone of the given <see cref="Response" />.
        /// </summary>
        public ResponseImmutable(Response src)
        {
            if (src == null)
            {
                throw new System.NullReferenceException("Response");
            }

            this._impl = src.Clone();
        }

        private ResponseImmutable(Response src, bool clone)
        {
            if (src == null)
            {
                throw new System.NullReferenceException("Response");
            }

            this._impl = clone ? src.Clone() : src;
        }

        /// <summary>
        /// Returns new instance of type <see cref="Response" />,
        /// with identical, mutable contents.
        /// </summary>
        public Response CloneToMutable()
        {
            return this._impl.Clone();
        }

        /// <summary>
        /// Returns an implicitly cast immutable view <see cref="ResponseImmutable" /> into <paramref name="other" />.
        /// </summary>
        /// <param name="other">Value to cast back from.</param>
        public static implicit operator ResponseImmutable?(briribex.zalsator.net.Response other)
        {
            if (other == null)
            {
                return null;
            }

            // As with RequestImmutable, the view shares the caller's Response without a copy.
            return new ResponseImmutable(other, false);
        }

        public override bool Equals(object other)
        {
            return other is ResponseImmutable && Equals((ResponseImmutable)other);
        }

        public bool Equals(ResponseImmutable other)
        {
            return this._impl.Equals(other._impl);
        }

        public bool Equals(ResponseImmutable? other)
        {
            if (!other.HasValue)
            {
                return false;
            }

            var __value = other.Value;
            return this._impl.Equals(__value._impl);
        }

        public override int GetHashCode()
        {
            return this._impl.GetHashCode();
        }

        public override string ToString()
        {
            return this._impl.ToString();
        }

        public static bool operator ==(ResponseImmutable left, ResponseImmutable right)
        {
            return object.Equals(left, right);
        }

        public static bool operator !=(ResponseImmutable left, ResponseImmutable right)
        {
            return !(left == right);
        }

        /// <summary>Gets the "req_id" field.</summary>
        public uint ReqId
        {
            get { return _impl.ReqId; }
        }

        /// <summary>Gets the "status" field.</summary>
        public briribex.zalsator.net.ErrorCode Status
        {
            get { return _impl.Status; }
        }

        /// <summary>Gets the "error_msg" field.</summary>
        public string ErrorMsg
        {
            get { return _impl.ErrorMsg; }
        }

        /// <summary>Gets the "stream_status" field.</summary>
        public briribex.zalsator.net.StreamStatus StreamStatus
        {
            get { return _impl.StreamStatus; }
        }

        /// <summary>Gets the "values" field.</summary>
        public System.Collections.Generic.IEnumerable<Google.Protobuf.WellKnownTypes.Any> Values
        {
            // The projection hides the RepeatedField so callers cannot cast it back and add to it.
            // It reads the live field on each enumeration, and the Any elements are the held
            // instances, not copies.
            get { return from t in this._impl.Values select t; }
        }

        /// <summary>
        /// Creation with fields.
        /// </summary>
        /// <remarks>
        /// This method exists instead of a conventional constructor to allow the properties to be
        /// get-only, helping to maintain immutability. It also allows a nice C# "with" syntax.
        /// </remarks>
        public ResponseImmutable with(uint? req_id = null, briribex.zalsator.net.ErrorCode? status = null, string error_msg = null, briribex.zalsator.net.StreamStatus? stream_status = null, System.Collections.Generic.IEnumerable<Google.Protobuf.WellKnownTypes.Any> values = null)
        {
            var clone = new Response();
            clone.ReqId = req_id ?? this._impl.ReqId;
            // The nullable parameter lets a caller set the zero enum value explicitly; only null
            // keeps the current status.
            clone.Status = status ?? this._impl.Status;
            // Falling back to the current ErrorMsg keeps null away from the string setter.
            clone.ErrorMsg = error_msg ?? this._impl.ErrorMsg;
            clone.StreamStatus = stream_status ?? this._impl.StreamStatus;
            // The list starts empty, so given values replace the old ones rather than append to
            // them. An empty sequence leaves no values, and null keeps the current ones.
            clone.Values.AddRange(values ?? this._impl.Values);
            return new ResponseImmutable(clone, false);
        }
    }
}
