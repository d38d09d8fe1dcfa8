namespace briribex.history
{
    using System;
    using Google.Protobuf;
    using Google.Protobuf.Collections;
    using Google.Protobuf.Reflection;
    using Google.Protobuf.WellKnownTypes;
    using System.Linq;

    ///<summary>
    ///This is an immutable value type for the schema defined in <see cref="ContractsByBaseSymbol"/>
    ///</summary>
    public readonly struct ContractsByBaseSymbolImmutable : briribex.api.IImmutableMessage
    {
        /// <summary>
        /// Both constructors set this to a non-null message. A default struct leaves it null, and
        /// every member then throws NullReferenceException.
        /// </summary>
        private readonly ContractsByBaseSymbol _impl;

        ///<summary>Descriptor for this message. Provided for reflection purposes.</summary>
        public static MessageDescriptor Descriptor
        {
            get { return ContractsByBaseSymbol.Descriptor; }
        }
        MessageDescriptor briribex.api.IImmutableMessage.Descriptor
        {
            get { return ContractsByBaseSymbol.Descriptor; }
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
        public ContractsByBaseSymbolImmutable(ContractsByBaseSymbol src)
        {
            // A null source throws NullReferenceException rather than ArgumentNullException.
            if (src == null)
            {
                throw new NullReferenceException("ContractsByBaseSymbol");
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
        private ContractsByBaseSymbolImmutable(ContractsByBaseSymbol src, bool clone)
        {
            if (src == null)
            {
                throw new NullReferenceException("ContractsByBaseSymbol");
            }
            else
            {
                _impl = clone ? src.Clone() : src;
            }
        }

        ///<summary>
        ///Returns a shallow clone of this message with the underlying type
        ///</summary>
        public ContractsByBaseSymbol CloneToMutable() => _impl.Clone();

        ///<summary>
        ///Returns an immutable wrapper of <paramref name="other"/>. Returns null if <paramref name="other"/> is null.
        ///</summary>
        public static implicit operator ContractsByBaseSymbolImmutable?(ContractsByBaseSymbol other)
        {
            if (other == null)
            {
                return default(ContractsByBaseSymbolImmutable?);
            }
            else
            {
                // No copy is made. This is the path used when a response lists its entries, so the
                // wrappers share those entries.
                return new ContractsByBaseSymbolImmutable(other, false);
            }
        }

        /// <summary>
        /// Checks if <paramref name="other"/> is of the same type and contains equivalent data to this instance
        /// </summary>
        public override bool Equals(object other)
        {
            // A boxed value of any other type, including the mutable ContractsByBaseSymbol,
            // compares unequal.
            return other is ContractsByBaseSymbolImmutable && Equals((ContractsByBaseSymbolImmutable) other);
        }

        ///<summary>
        ///Checks if <paramref name="other"/> contains equivalent data to this instance
        ///</summary>
        public bool Equals(ContractsByBaseSymbolImmutable other)
        {
            return this._impl.Equals(other._impl);
        }

        ///<summary>
        ///Checks if <paramref name="other"/> contains equivalent data to this instance
        ///</summary>
        public bool Equals(ContractsByBaseSymbolImmutable? other)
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
        public static bool operator ==(ContractsByBaseSymbolImmutable left, ContractsByBaseSymbolImmutable right)
        {
            // object.Equals boxes both values and calls the Equals override, so this compares
            // contents.
            return object.Equals(left, right);
        }

        /// <summary>
        /// Checks if <paramref name="left"/> is of a different type or contains unequal data to this <paramref name="right"/>
        /// </summary>
        public static bool operator !=(ContractsByBaseSymbolImmutable left, ContractsByBaseSymbolImmutable right)
        {
            return !(left == right);
        }


        /// <summary>
        /// Field 1: symbol
        /// </summary>
        public string Symbol => _impl.Symbol;


        /// <summary>
        /// Field 2: contract
        /// </summary>
        public System.Collections.Generic.IEnumerable<string> Contract
        {
            get
            {
                // Select hides the underlying repeated field, so callers cannot cast back and
                // change it. The sequence is lazy and reads the list when it is enumerated.
                return _impl.Contract.Select(t => t);
            }
        }
        

        /// <summary>
        /// Creates a clone of this message with the supplied changes. <br/>
        /// This performs a shallow clone and will affect performance.
        /// </summary>
        public ContractsByBaseSymbolImmutable with(
            string symbol = null,
            System.Collections.Generic.IEnumerable<string> contract = null)
        {
            // A null symbol keeps the current one, so with cannot set Symbol to null.
            var ret = new ContractsByBaseSymbol() {
                Symbol = symbol ?? _impl.Symbol
            };
            // Only null keeps the current contracts. Any other sequence replaces them entirely; it
            // is not appended.
            ret.Contract.AddRange(contract ?? _impl.Contract);
            return new ContractsByBaseSymbolImmutable(ret, false);
        }
    }
}
