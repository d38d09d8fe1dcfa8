namespace briribex.history
{
    using System;
    using Google.Protobuf;
    using Google.Protobuf.Collections;
    using Google.Protobuf.Reflection;
    using Google.Protobuf.WellKnownTypes;

    ///<summary>
    ///This is an immutable value type for the schema defined in <see cref="WebApiDataBridgeTimeBarsRequest"/>
    ///</summary>
    public readonly struct WebApiDataBridgeTimeBarsRequestImmutable : briribex.api.IImmutableMessage
    {
        /// <summary>
        /// Both constructors set this to a non-null message. A default struct leaves it null, and
        /// every member then throws NullReferenceException.
        /// </summary>
        private readonly WebApiDataBridgeTimeBarsRequest _impl;

        ///<summary>Descriptor for this message. Provided for reflection purposes.</summary>
        public static MessageDescriptor Descriptor
        {
            get { return WebApiDataBridgeTimeBarsRequest.Descriptor; }
        }
        MessageDescriptor briribex.api.IImmutableMessage.Descriptor
        {
            get { return WebApiDataBridgeTimeBarsRequest.Descriptor; }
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
        public WebApiDataBridgeTimeBarsRequestImmutable(WebApiDataBridgeTimeBarsRequest src)
        {
            // A null source throws NullReferenceException rather than ArgumentNullException.
            if (src == null)
            {
                throw new NullReferenceException("WebApiDataBridgeTimeBarsRequest");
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
        private WebApiDataBridgeTimeBarsRequestImmutable(WebApiDataBridgeTimeBarsRequest src, bool clone)
        {
            if (src == null)
            {
                throw new NullReferenceException("WebApiDataBridgeTimeBarsRequest");
            }
            else
            {
                _impl = clone ? src.Clone() : src;
            }
        }

        ///<summary>
        ///Returns a shallow clone of this message with the underlying type
        ///</summary>
        public WebApiDataBridgeTimeBarsRequest CloneToMutable() => _impl.Clone();

        ///<summary>
        ///Returns an immutable wrapper of <paramref name="other"/>. Returns null if <paramref name="other"/> is null.
        ///</summary>
        public static implicit operator WebApiDataBridgeTimeBarsRequestImmutable?(WebApiDataBridgeTimeBarsRequest other)
        {
            if (other == null)
            {
                return default(WebApiDataBridgeTimeBarsRequestImmutable?);
            }
            else
            {
                // No copy is made, so later changes to other show through the returned wrapper.
                return new WebApiDataBridgeTimeBarsRequestImmutable(other, false);
            }
        }

        /// <summary>
        /// Checks if <paramref name="other"/> is of the same type and contains equivalent data to this instance
        /// </summary>
        public override bool Equals(object other)
        {
            // A boxed value of any other type, including the mutable request, compares unequal.
            return other is WebApiDataBridgeTimeBarsRequestImmutable && Equals((WebApiDataBridgeTimeBarsRequestImmutable) other);
        }

        ///<summary>
        ///Checks if <paramref name="other"/> contains equivalent data to this instance
        ///</summary>
        public bool Equals(WebApiDataBridgeTimeBarsRequestImmutable other)
        {
            return this._impl.Equals(other._impl);
        }

        ///<summary>
        ///Checks if <paramref name="other"/> contains equivalent data to this instance
        ///</summary>
        public bool Equals(WebApiDataBridgeTimeBarsRequestImmutable? other)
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
        public static bool operator ==(WebApiDataBridgeTimeBarsRequestImmutable left, WebApiDataBridgeTimeBarsRequestImmutable right)
        {
            // object.Equals boxes both values and calls the Equals override, so this compares
            // contents.
            return object.Equals(left, right);
        }

        /// <summary>
        /// Checks if <paramref name="left"/> is of a different type or contains unequal data to this <paramref name="right"/>
        /// </summary>
        public static bool operator !=(WebApiDataBridgeTimeBarsRequestImmutable left, WebApiDataBridgeTimeBarsRequestImmutable right)
        {
            return !(left == right);
        }


        /// <summary>
        /// Field 1: contract_name
        /// </summary>
        public string ContractName => _impl.ContractName;


        /// <summary>
        /// Field 2: from_utc_time
        /// </summary>
        public Timestamp FromUtcTime
        {
            get
            {
                // An unset message field reads as null. Check HasFromUtcTime first to avoid this
                // exception.
                if (_impl.FromUtcTime == null)
                {
                    throw new NullReferenceException("FromUtcTime");
                }
                else
                {
                    return _impl.FromUtcTime;
                }
            }
        }

        /// <summary>
        /// Has value for FromUtcTime. False if <see cref="FromUtcTime"/> would throw <see cref="NullReferenceException"/>
        /// </summary>
        public bool HasFromUtcTime => _impl.FromUtcTime != null;


        /// <summary>
        /// Field 3: bar_type
        /// </summary>
        public BarType BarType => _impl.BarType;


        /// <summary>
        /// Field 4: to_utc_time
        /// </summary>
        public Timestamp ToUtcTime
        {
            get
            {
                // Checked separately from FromUtcTime, so a request may carry one bound without
                // the other. Check HasToUtcTime before reading.
                if (_impl.ToUtcTime == null)
                {
                    throw new NullReferenceException("ToUtcTime");
                }
                else
                {
                    return _impl.ToUtcTime;
                }
            }
        }

        /// <summary>
        /// Has value for ToUtcTime. False if <see cref="ToUtcTime"/> would throw <see cref="NullReferenceException"/>
        /// </summary>
        public bool HasToUtcTime => _impl.ToUtcTime != null;


        /// <summary>
        /// Creates a clone of this message with the supplied changes. <br/>
        /// This performs a shallow clone and will affect performance.
        /// </summary>
        public WebApiDataBridgeTimeBarsRequestImmutable with(
            string contract_name = null,
            Timestamp from_utc_time = null,
            BarType? bar_type = null,
            Timestamp to_utc_time = null)
        {
            // A null argument keeps the current value. As a result, with cannot clear either time
            // bound, and kept Timestamp objects are shared with this instance rather than copied.
            // BarType is nullable only so that null can mean "keep".
            var ret = new WebApiDataBridgeTimeBarsRequest() {
                ContractName = contract_name ?? _impl.ContractName,
                FromUtcTime = from_utc_time ?? _impl.FromUtcTime,
                BarType = bar_type ?? _impl.BarType,
                ToUtcTime = to_utc_time ?? _impl.ToUtcTime
            };
            // ret is newly built and referenced nowhere else, so it is wrapped without a second
            // clone.
            return new WebApiDataBridgeTimeBarsRequestImmutable(ret, false);
        }
    }
}
