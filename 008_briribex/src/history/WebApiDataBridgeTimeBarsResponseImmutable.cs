namespace briribex.history
{
    using System;
    using Google.Protobuf;
    using Google.Protobuf.Collections;
    using Google.Protobuf.Reflection;
    using Google.Protobuf.WellKnownTypes;
    using System.Linq;

    ///<summary>
    ///This is an immutable value type for the schema defined in <see cref="WebApiDataBridgeTimeBarsResponse"/>
    ///</summary>
    public readonly struct WebApiDataBridgeTimeBarsResponseImmutable : briribex.api.IImmutableMessage
    {
        /// <summary>
        /// Both constructors set this to a non-null message. A default struct leaves it null, and
        /// every member then throws NullReferenceException.
        /// </summary>
        private readonly WebApiDataBridgeTimeBarsResponse _impl;

        ///<summary>Descriptor for this message. Provided for reflection purposes.</summary>
        public static MessageDescriptor Descriptor
        {
            get { return WebApiDataBridgeTimeBarsResponse.Descriptor; }
        }
        MessageDescriptor briribex.api.IImmutableMessage.Descriptor
        {
            get { return WebApiDataBridgeTimeBarsResponse.Descriptor; }
        }

        /// <summary>
        /// Size of encoded protocol buffer for this message
        /// </summary>
        public int CalculateSize() => _impl.CalculateSize();

        /// <summary>
        /// Writes this message to the output stream
        /// </summary>
        public void WriteTo(CodedOutputStream output) => _impl.WriteTo(output);

        ///<summary>
        ///Creates a shallow clone of <paramref name="src"/> and wraps it as an immutable type
        ///</summary>
        public WebApiDataBridgeTimeBarsResponseImmutable(WebApiDataBridgeTimeBarsResponse src)
        {
            // A null source throws NullReferenceException rather than ArgumentNullException.
            if (src == null)
            {
                throw new NullReferenceException("WebApiDataBridgeTimeBarsResponse");
            }
            else
            {
                // Cloning keeps later changes to src from showing through this wrapper.
                _impl = src.Clone();
            }
        }
        /// <summary>
        /// With clone false, src is adopted as it is. The caller must not change it afterwards, or
        /// this value, its equality and its hash code would change with it.
        /// </summary>
        private WebApiDataBridgeTimeBarsResponseImmutable(WebApiDataBridgeTimeBarsResponse src, bool clone)
        {
            if (src == null)
            {
                throw new NullReferenceException("WebApiDataBridgeTimeBarsResponse");
            }
            else
            {
                _impl = clone ? src.Clone() : src;
            }
        }

        ///<summary>
        ///Returns a shallow clone of this message with the underlying type
        ///</summary>
        public WebApiDataBridgeTimeBarsResponse CloneToMutable() => _impl.Clone();

        ///<summary>
        ///Returns an immutable wrapper of <paramref name="other"/>. Returns null if <paramref name="other"/> is null.
        ///</summary>
        public static implicit operator WebApiDataBridgeTimeBarsResponseImmutable?(WebApiDataBridgeTimeBarsResponse other)
        {
            if (other == null)
            {
                return default(WebApiDataBridgeTimeBarsResponseImmutable?);
            }
            else
            {
                // No copy is made, so later changes to other show through the returned wrapper.
                return new WebApiDataBridgeTimeBarsResponseImmutable(other, false);
            }
        }

        /// <summary>
        /// Checks if <paramref name="other"/> is of the same type and contains equivalent data to this instance
        /// </summary>
        public override bool Equals(object other)
        {
            // A boxed value of any other type, including the mutable response, compares unequal.
            return other is WebApiDataBridgeTimeBarsResponseImmutable && Equals((WebApiDataBridgeTimeBarsResponseImmutable) other);
        }

        ///<summary>
        ///Checks if <paramref name="other"/> contains equivalent data to this instance
        ///</summary>
        public bool Equals(WebApiDataBridgeTimeBarsResponseImmutable other)
        {
            return this._impl.Equals(other._impl);
        }

        ///<summary>
        ///Checks if <paramref name="other"/> contains equivalent data to this instance
        ///</summary>
        public bool Equals(WebApiDataBridgeTimeBarsResponseImmutable? other)
        {
            if (!other.HasValue)
            {
                return false;
            }
            else
            {
                return this._impl.Equals(other.Value._impl);
            }
        }

        /// <summary>
        /// Returns a hash code based on the data in this message.
        /// </summary>
        public override int GetHashCode() => _impl.GetHashCode();

        /// <summary>
        /// Returns a string representation of this message for debugging
        /// </summary>
        public override string ToString() => _impl.ToString();

        /// <summary>
        /// Checks if <paramref name="left"/> is of the same type and contains equivalent data to this <paramref name="right"/>
        /// </summary>
        public static bool operator ==(WebApiDataBridgeTimeBarsResponseImmutable left, WebApiDataBridgeTimeBarsResponseImmutable right)
        {
            // object.Equals boxes both values and calls the Equals override, so this compares
            // contents.
            return object.Equals(left, right);
        }

        /// <summary>
        /// Checks if <paramref name="left"/> is of a different type or contains unequal data to this <paramref name="right"/>
        /// </summary>
        public static bool operator !=(WebApiDataBridgeTimeBarsResponseImmutable left, WebApiDataBridgeTimeBarsResponseImmutable right)
        {
            return !(left == right);
        }


        /// <summary>
        /// Field 1: values
        /// </summary>
        public System.Collections.Generic.IEnumerable<HistoryTimeBarImmutable> Values
        {
            get
            {
                // Each bar is wrapped through the non-copying implicit conversion, so the wrappers
                // share the bar objects held by this response. The sequence is lazy and rebuilds
                // the wrappers on every enumeration.
                return _impl.Values.Select(t => (HistoryTimeBarImmutable)t);
            }
        }
        

        /// <summary>
        /// Creates a clone of this message with the supplied changes. <br/>
        /// This performs a shallow clone and will affect performance.
        /// </summary>
        public WebApiDataBridgeTimeBarsResponseImmutable with(System.Collections.Generic.IEnumerable<HistoryTimeBar> values = null)
        {
            var ret = new WebApiDataBridgeTimeBarsResponse();
            // Bars are mutable messages added by reference. The new response shares them with the
            // caller's sequence, or with this instance when null keeps the current list. Any
            // non-null sequence, an empty one included, replaces the bars entirely.
            ret.Values.AddRange(values ?? _impl.Values);
            return new WebApiDataBridgeTimeBarsResponseImmutable(ret, false);
        }
    }
}
