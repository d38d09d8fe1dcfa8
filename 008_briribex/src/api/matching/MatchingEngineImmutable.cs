/*
 * Read-only struct wrappers around the BlockTradeExecutionResponse and VoidMessage protobuf
 * messages. Each holds one private message instance. The public constructor clones its argument so
 * later changes to it cannot reach the wrapper, while the implicit conversion and @with hand over
 * an instance without copying. Equality, hashing, text, size and serialization all delegate to the
 * wrapped message. CloneToMutable returns an independent copy, and @with builds a changed copy
 * instead of modifying the wrapper.
 */
#pragma warning disable CS1591
#pragma warning disable CS0414
#pragma warning disable CS8019

namespace briribex.api.matching
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Immutable;
    using briribex.api.matching;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Reactive.Subjects;
    using System.Reactive.Linq;
    using Google.Protobuf;
    using Google.Protobuf.Collections;
    using Google.Protobuf.Reflection;
    using Google.Protobuf.WellKnownTypes;
    using scg = System.Collections.Generic;

    #region Messages
    public readonly struct BlockTradeExecutionResponseImmutable:IImmutableMessage
    {
        private readonly BlockTradeExecutionResponse _impl;
    
        public BlockTradeExecutionResponseImmutable(BlockTradeExecutionResponse src)
        {
            if (src == null)
            {
                // Null input is rejected with a NullReferenceException carrying the message type's
                // name.
                throw new NullReferenceException(nameof(BlockTradeExecutionResponse));
            }
            _impl = src.Clone();
        }
      
        private BlockTradeExecutionResponseImmutable(BlockTradeExecutionResponse src, bool clone)
        {
            if (src == null)
            {
                throw new NullReferenceException(nameof(BlockTradeExecutionResponse));
            }
            // The clone flag lets the conversion operator and @with skip the copy for instances
            // they own or hand over.
            _impl = clone ? src.Clone() : src;
        }
    
        public BlockTradeExecutionResponse CloneToMutable()
        {
            return _impl.Clone();
        }

        /// <summary>
        /// Null maps to an empty nullable. A non-null message is wrapped without cloning, so the
        /// wrapper shares the caller's instance and later changes to it show through.
        /// </summary>
        public static implicit operator BlockTradeExecutionResponseImmutable?(BlockTradeExecutionResponse other)
        {
            if (other == null)
            {
                return null;
            }
            else
            {
                return new BlockTradeExecutionResponseImmutable(other, false);
            }
        }
      
        public override bool Equals(object other)
        {
            // Only another BlockTradeExecutionResponseImmutable can match; comparing against the
            // raw mutable message returns false.
            return other is BlockTradeExecutionResponseImmutable i && Equals(i);
        }
      
        public bool Equals(BlockTradeExecutionResponseImmutable other)
        {
            return _impl.Equals(other._impl);
        }
      
        public bool Equals(BlockTradeExecutionResponseImmutable? other)
        {
            // An empty nullable never equals a wrapper.
            if (!other.HasValue)
            {
                return false;
            }
            else
            {
                return _impl.Equals(other.Value._impl);
            }
        }
      
        public override int GetHashCode()
        {
            return _impl.GetHashCode();
        }
      
        public override string ToString()
        {
            return _impl.ToString();
        }
      
        public static bool operator ==(BlockTradeExecutionResponseImmutable left, BlockTradeExecutionResponseImmutable right)
        {
            // object.Equals boxes both structs and then dispatches to Equals(object) above.
            return object.Equals(left, right);
        }
      
        public static bool operator !=(BlockTradeExecutionResponseImmutable left, BlockTradeExecutionResponseImmutable right)
        {
            return !(left == right);
        }
    
        MessageDescriptor IImmutableMessage.Descriptor { get { return BlockTradeExecutionResponse.Descriptor; } }

        public static MessageDescriptor Descriptor { get { return BlockTradeExecutionResponse.Descriptor; } }
    
        public int CalculateSize()
        {
            return _impl.CalculateSize();
        }
    
        public void WriteTo(CodedOutputStream output)
        {
            _impl.WriteTo(output);
        }

        public bool Success { get { return _impl.Success; } }
        public string Msg { get { return _impl.Msg; } }
        public string BlockTradeSignature { get { return _impl.BlockTradeSignature; } }
        public global::Google.Protobuf.WellKnownTypes.Timestamp Timestamp
        {
            get
            {
                // Reading an unset Timestamp throws, so callers should check HasTimestamp first.
                if (_impl.Timestamp == null)
                {
                    throw new NullReferenceException(nameof(Timestamp));
                }
                return _impl.Timestamp;
            }
        }
        public bool HasTimestamp { get { return _impl.Timestamp != null; } }
        /// <summary>
        /// The projection is lazy and runs again on every enumeration, wrapping each entry of the
        /// underlying list as it goes.
        /// </summary>
        public scg::IEnumerable<BlockTradeEntryImmutable> Trades { get { return System.Linq.Enumerable.Select(_impl.Trades, t => ((BlockTradeEntryImmutable?)t).Value); } }

        /// <summary>
        /// Each null argument keeps the current value. Because success is a bool?, false can be set
        /// explicitly. A given trades sequence replaces all existing trades rather than appending
        /// to them, and unknown fields of the current message are not carried over.
        /// </summary>
        public BlockTradeExecutionResponseImmutable @with(bool? success = null, string msg = null, string block_trade_signature = null, global::Google.Protobuf.WellKnownTypes.Timestamp timestamp = null, scg::IEnumerable<BlockTradeEntry> trades = null)
        {
            BlockTradeExecutionResponse impl = new BlockTradeExecutionResponse();
            impl.Success = success ?? _impl.Success;
            impl.Msg = msg ?? _impl.Msg;
            impl.BlockTradeSignature = block_trade_signature ?? _impl.BlockTradeSignature;
            impl.Timestamp = timestamp ?? _impl.Timestamp;
            impl.Trades.AddRange(trades ?? _impl.Trades);
            // The freshly built impl is referenced nowhere else, so it is wrapped without a
            // further clone.
            return new BlockTradeExecutionResponseImmutable(impl, false);
        }

    }

    public readonly struct VoidMessageImmutable:IImmutableMessage
    {
        private readonly VoidMessage _impl;
    
        public VoidMessageImmutable(VoidMessage src)
        {
            if (src == null)
            {
                throw new NullReferenceException(nameof(VoidMessage));
            }
            // Cloned so the caller keeps no handle on the wrapped instance.
            _impl = src.Clone();
        }
      
        private VoidMessageImmutable(VoidMessage src, bool clone)
        {
            if (src == null)
            {
                throw new NullReferenceException(nameof(VoidMessage));
            }
            _impl = clone ? src.Clone() : src;
        }
    
        public VoidMessage CloneToMutable()
        {
            return _impl.Clone();
        }

        public static implicit operator VoidMessageImmutable?(VoidMessage other)
        {
            if (other == null)
            {
                return null;
            }
            else
            {
                // Wrapped without cloning, as in the response wrapper's conversion.
                return new VoidMessageImmutable(other, false);
            }
        }
      
        public override bool Equals(object other)
        {
            return other is VoidMessageImmutable i && Equals(i);
        }
      
        public bool Equals(VoidMessageImmutable other)
        {
            return _impl.Equals(other._impl);
        }
      
        public bool Equals(VoidMessageImmutable? other)
        {
            if (!other.HasValue)
            {
                return false;
            }
            else
            {
                return _impl.Equals(other.Value._impl);
            }
        }
      
        public override int GetHashCode()
        {
            return _impl.GetHashCode();
        }
      
        public override string ToString()
        {
            return _impl.ToString();
        }
      
        public static bool operator ==(VoidMessageImmutable left, VoidMessageImmutable right)
        {
            return object.Equals(left, right);
        }
      
        public static bool operator !=(VoidMessageImmutable left, VoidMessageImmutable right)
        {
            return !(left == right);
        }
    
        MessageDescriptor IImmutableMessage.Descriptor { get { return VoidMessage.Descriptor; } }

        public static MessageDescriptor Descriptor { get { return VoidMessage.Descriptor; } }
    
        public int CalculateSize()
        {
            return _impl.CalculateSize();
        }
    
        public void WriteTo(CodedOutputStream output)
        {
            _impl.WriteTo(output);
        }

        /// <summary>
        /// The message has no fields to change, so this always returns a wrapper around a new empty
        /// VoidMessage.
        /// </summary>
        public VoidMessageImmutable @with()
        {
            return new VoidMessageImmutable(new VoidMessage(), false);
        }

    }
    #endregion
}
