namespace briribex.history
{
    using System;
    using Google.Protobuf;
    using Google.Protobuf.Collections;
    using Google.Protobuf.Reflection;
    using Google.Protobuf.WellKnownTypes;

    ///<summary>
    ///This is an immutable value type for the schema defined in <see cref="HistoryTimeBar"/>
    ///</summary>
    public readonly struct HistoryTimeBarImmutable : briribex.api.IImmutableMessage
    {
        /// <summary>
        /// Both constructors set this to a non-null message. A default(HistoryTimeBarImmutable)
        /// leaves it null, and every member then throws NullReferenceException.
        /// </summary>
        private readonly HistoryTimeBar _impl;

        ///<summary>Descriptor for this message. Provided for reflection purposes.</summary>
        public static MessageDescriptor Descriptor
        {
            get { return HistoryTimeBar.Descriptor; }
        }
        MessageDescriptor briribex.api.IImmutableMessage.Descriptor
        {
            get { return HistoryTimeBar.Descriptor; }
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
        public HistoryTimeBarImmutable(HistoryTimeBar src)
        {
            // A null source throws NullReferenceException rather than ArgumentNullException.
            if (src == null)
            {
                throw new NullReferenceException("HistoryTimeBar");
            }
            else
            {
                // Cloning keeps later changes to src from showing through this wrapper.
                _impl = src.Clone();
            }
        }
        /// <summary>
        /// With clone false, src is adopted as it is. The caller must not change it afterwards,
        /// because that would change this value, its equality and its hash code.
        /// </summary>
        private HistoryTimeBarImmutable(HistoryTimeBar src, bool clone)
        {
            if (src == null)
            {
                throw new NullReferenceException("HistoryTimeBar");
            }
            else
            {
                _impl = clone ? src.Clone() : src;
            }
        }

        ///<summary>
        ///Returns a shallow clone of this message with the underlying type
        ///</summary>
        public HistoryTimeBar CloneToMutable() => _impl.Clone();

        ///<summary>
        ///Returns an immutable wrapper of <paramref name="other"/>. Returns null if <paramref name="other"/> is null.
        ///</summary>
        public static implicit operator HistoryTimeBarImmutable?(HistoryTimeBar other)
        {
            if (other == null)
            {
                return default(HistoryTimeBarImmutable?);
            }
            else
            {
                // No copy is made, so later changes to other show through the returned wrapper.
                return new HistoryTimeBarImmutable(other, false);
            }
        }

        /// <summary>
        /// Checks if <paramref name="other"/> is of the same type and contains equivalent data to this instance
        /// </summary>
        public override bool Equals(object other)
        {
            // A boxed value of any other type, including the mutable HistoryTimeBar, compares
            // unequal.
            return other is HistoryTimeBarImmutable && Equals((HistoryTimeBarImmutable) other);
        }

        ///<summary>
        ///Checks if <paramref name="other"/> contains equivalent data to this instance
        ///</summary>
        public bool Equals(HistoryTimeBarImmutable other)
        {
            return this._impl.Equals(other._impl);
        }

        ///<summary>
        ///Checks if <paramref name="other"/> contains equivalent data to this instance
        ///</summary>
        public bool Equals(HistoryTimeBarImmutable? other)
        {
            // A null nullable never equals an instance, even one built from an empty message.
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
        public static bool operator ==(HistoryTimeBarImmutable left, HistoryTimeBarImmutable right)
        {
            // object.Equals boxes both values and calls the Equals override, so this compares
            // message contents, not references.
            return object.Equals(left, right);
        }

        /// <summary>
        /// Checks if <paramref name="left"/> is of a different type or contains unequal data to this <paramref name="right"/>
        /// </summary>
        public static bool operator !=(HistoryTimeBarImmutable left, HistoryTimeBarImmutable right)
        {
            return !(left == right);
        }


        /// <summary>
        /// Field 1: time_stamp
        /// </summary>
        public Timestamp TimeStamp
        {
            get
            {
                // An unset message field reads as null. Check HasTimeStamp first to avoid this
                // exception.
                if (_impl.TimeStamp == null)
                {
                    throw new NullReferenceException("TimeStamp");
                }
                else
                {
                    return _impl.TimeStamp;
                }
            }
        }

        /// <summary>
        /// Has value for TimeStamp. False if <see cref="TimeStamp"/> would throw <see cref="NullReferenceException"/>
        /// </summary>
        public bool HasTimeStamp => _impl.TimeStamp != null;


        /// <summary>
        /// Field 2: open
        /// </summary>
        public double Open => _impl.Open;


        /// <summary>
        /// Field 3: high
        /// </summary>
        public double High => _impl.High;


        /// <summary>
        /// Field 4: low
        /// </summary>
        public double Low => _impl.Low;


        /// <summary>
        /// Field 5: close
        /// </summary>
        public double Close => _impl.Close;


        /// <summary>
        /// Field 6: volume
        /// </summary>
        public double Volume => _impl.Volume;


        /// <summary>
        /// Creates a clone of this message with the supplied changes. <br/>
        /// This performs a shallow clone and will affect performance.
        /// </summary>
        public HistoryTimeBarImmutable with(
            Timestamp time_stamp = null,
            double? open = null,
            double? high = null,
            double? low = null,
            double? close = null,
            double? volume = null)
        {
            // A null argument keeps the current value. As a result, with cannot clear TimeStamp,
            // and the kept Timestamp object is shared with this instance rather than copied.
            // Passing 0 sets a price or volume to zero.
            var ret = new HistoryTimeBar() {
                TimeStamp = time_stamp ?? _impl.TimeStamp,
                Open = open ?? _impl.Open,
                High = high ?? _impl.High,
                Low = low ?? _impl.Low,
                Close = close ?? _impl.Close,
                Volume = volume ?? _impl.Volume
            };
            // ret is newly built and referenced nowhere else, so it is wrapped without a second
            // clone.
            return new HistoryTimeBarImmutable(ret, false);
        }
    }
}
