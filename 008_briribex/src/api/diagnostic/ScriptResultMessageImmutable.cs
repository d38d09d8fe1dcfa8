/*
 * Gives a ScriptResultMessage protobuf a read-only struct face that exposes only its Res and
 * Message values and forwards size, serialization, equality, hashing and ToString to the inner
 * message. The public constructor copies its input, while the implicit conversion and with wrap a
 * message without copying. CloneToMutable returns a separate copy that the caller can edit freely.
 */
using Google.Protobuf;
using Google.Protobuf.Reflection;
using System;

// ReSharper disable once CheckNamespace
namespace briribex.api.diagnostic
{
    public readonly struct ScriptResultMessageImmutable : IImmutableMessage
    {
        /// <summary>
        /// Every member reads from this one message, and nothing in this struct writes to it after
        /// construction.
        /// </summary>
        private readonly ScriptResultMessage _impl;

        public static MessageDescriptor Descriptor
        {
            get { return ScriptResultMessage.Descriptor; }
        }

        MessageDescriptor IImmutableMessage.Descriptor
        {
            get { return ScriptResultMessage.Descriptor; }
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
        /// A defensive copy keeps the caller's later edits to src out of this value. A null src
        /// throws NullReferenceException with the type name as its message.
        /// </summary>
        public ScriptResultMessageImmutable(ScriptResultMessage src)
        {
            if (src == null)
            {
                throw new NullReferenceException("ScriptResultMessage");
            }
            _impl = src.Clone();
        }

        /// <summary>
        /// The clone flag lets with skip copying a message it has just built and shares with no
        /// one.
        /// </summary>
        private ScriptResultMessageImmutable(ScriptResultMessage src, bool clone)
        {
            if (src == null)
            {
                throw new NullReferenceException("ScriptResultMessage");
            }
            _impl = clone ? src.Clone() : src;
        }

        public ScriptResultMessage CloneToMutable()
        {
            return _impl.Clone();
        }

        /// <summary>
        /// A null input gives a null result. A non-null input is stored directly, so this value and
        /// the caller share one message.
        /// </summary>
        public static implicit operator ScriptResultMessageImmutable?(ScriptResultMessage other)
        {
            if (other == null)
            {
                return null;
            }
            return new ScriptResultMessageImmutable(other, clone: false);
        }

        /// <summary>
        /// Any object that is not a boxed ScriptResultMessageImmutable, null included, compares
        /// unequal.
        /// </summary>
        public override bool Equals(object other)
        {
            return other is ScriptResultMessageImmutable && Equals((ScriptResultMessageImmutable)other);
        }

        public bool Equals(ScriptResultMessageImmutable other)
        {
            return _impl.Equals(other._impl);
        }

        public bool Equals(ScriptResultMessageImmutable? other)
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
        /// Both operands are boxed and compared through Equals(object), so the result depends on
        /// the field values of the wrapped messages, not on reference identity.
        /// </summary>
        public static bool operator ==(ScriptResultMessageImmutable left, ScriptResultMessageImmutable right)
        {
            return object.Equals(left, right);
        }

        public static bool operator !=(ScriptResultMessageImmutable left, ScriptResultMessageImmutable right)
        {
            return !(left == right);
        }

        public ScriptResult Res
        {
            get { return _impl.Res; }
        }

        public string Message
        {
            get { return _impl.Message; }
        }

        /// <summary>
        /// Res and Message default to the current values when left null. For example, with(message:
        /// "done") copies Res and replaces only Message. Passing an empty string sets an empty
        /// message, because only null falls back.
        /// </summary>
        public ScriptResultMessageImmutable with(ScriptResult? res = null, string message = null)
        {
            var def = new ScriptResultMessage();
            def.Res = res ?? this._impl.Res;
            def.Message = message ?? this._impl.Message;
            return new ScriptResultMessageImmutable(def, false);
        }
    }
}
