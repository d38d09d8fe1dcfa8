/*
 * Holds a ShellScriptHostHandle protobuf message in a read-only struct whose only visible field is
 * the string Id. Protobuf sizing and writing, equality, hashing and text output all go through the
 * wrapped message. Changing the Id means calling with for a new wrapper, or CloneToMutable for an
 * editable copy.
 */
using Google.Protobuf;
using Google.Protobuf.Reflection;
using System;

// ReSharper disable once CheckNamespace
namespace briribex.api.diagnostic
{
    public readonly struct ShellScriptHostHandleImmutable : IImmutableMessage
    {
        /// <summary>
        /// This is the only field. It may be a private copy or, after an implicit conversion, the
        /// caller's own message.
        /// </summary>
        private readonly ShellScriptHostHandle _impl;

        public static MessageDescriptor Descriptor
        {
            get { return ShellScriptHostHandle.Descriptor; }
        }

        MessageDescriptor IImmutableMessage.Descriptor
        {
            get { return ShellScriptHostHandle.Descriptor; }
        }

        public int CalculateSize()
        {
            return _impl.CalculateSize();
        }

        public void WriteTo(CodedOutputStream output)
        {
            _impl.WriteTo(output);
        }

        /// <summary>
        /// Cloning here separates this value from the caller's message. A null argument throws
        /// NullReferenceException carrying the type name.
        /// </summary>
        public ShellScriptHostHandleImmutable(ShellScriptHostHandle src)
        {
            if (src == null)
            {
                throw new NullReferenceException("ShellScriptHostHandle");
            }
            _impl = src.Clone();
        }

        private ShellScriptHostHandleImmutable(ShellScriptHostHandle src, bool clone)
        {
            if (src == null)
            {
                throw new NullReferenceException("ShellScriptHostHandle");
            }
            _impl = clone ? src.Clone() : src;
        }

        public ShellScriptHostHandle CloneToMutable()
        {
            return _impl.Clone();
        }

        /// <summary>
        /// A null handle converts to a null Nullable. Otherwise the handle is wrapped without a
        /// copy, so changes the caller makes to it afterwards show through Id.
        /// </summary>
        public static implicit operator ShellScriptHostHandleImmutable?(ShellScriptHostHandle other)
        {
            if (other == null)
            {
                return null;
            }
            return new ShellScriptHostHandleImmutable(other, clone: false);
        }

        /// <summary>
        /// Only boxed instances of this struct can match. The match compares the wrapped messages
        /// by field value, so two handles with the same Id are equal.
        /// </summary>
        public override bool Equals(object other)
        {
            return other is ShellScriptHostHandleImmutable && Equals((ShellScriptHostHandleImmutable)other);
        }

        public bool Equals(ShellScriptHostHandleImmutable other)
        {
            return _impl.Equals(other._impl);
        }

        public bool Equals(ShellScriptHostHandleImmutable? other)
        {
            if (!other.HasValue)
            {
                return false;
            }
            return _impl.Equals(other.Value._impl);
        }

        public override int GetHashCode()
        {
            return _impl.GetHashCode();
        }

        public override string ToString()
        {
            return _impl.ToString();
        }

        /// <summary>
        /// object.Equals boxes both sides and defers to Equals(object), giving the same value-based
        /// answer.
        /// </summary>
        public static bool operator ==(ShellScriptHostHandleImmutable left, ShellScriptHostHandleImmutable right)
        {
            return object.Equals(left, right);
        }

        public static bool operator !=(ShellScriptHostHandleImmutable left, ShellScriptHostHandleImmutable right)
        {
            return !(left == right);
        }

        public string Id
        {
            get { return _impl.Id; }
        }

        /// <summary>
        /// A null id keeps the current Id, and any other string, empty included, replaces it. The
        /// result wraps a newly built message, so this instance stays unchanged.
        /// </summary>
        public ShellScriptHostHandleImmutable with(string id = null)
        {
            var def = new ShellScriptHostHandle();
            def.Id = id ?? this._impl.Id;
            return new ShellScriptHostHandleImmutable(def, false);
        }
    }
}
