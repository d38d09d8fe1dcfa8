/*
 * Wraps a mutable ScriptLines protobuf message in a read-only value type and exposes Id, End and
 * Lines without setters. Sizing, serialization, equality, hashing and text output are passed
 * straight to the wrapped message. New values come from with, which builds a fresh message, or
 * from CloneToMutable, which returns a separate copy.
 */
using Google.Protobuf;
using Google.Protobuf.Reflection;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections;

// ReSharper disable once CheckNamespace
namespace briribex.api.diagnostic
{
    public readonly struct ScriptLinesImmutable : IImmutableMessage
    {
        /// <summary>
        /// This is the struct's only state. The implicit conversion stores the caller's own
        /// instance here, so later edits made through that caller's reference show through this
        /// wrapper.
        /// </summary>
        private readonly ScriptLines _impl;

        public static MessageDescriptor Descriptor
        {
            get { return ScriptLines.Descriptor; }
        }

        MessageDescriptor IImmutableMessage.Descriptor
        {
            get { return ScriptLines.Descriptor; }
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
        /// The source is copied, so edits made to src afterwards do not reach this value. A null
        /// src throws NullReferenceException naming the message type.
        /// </summary>
        public ScriptLinesImmutable(ScriptLines src)
        {
            if (src == null)
            {
                throw new NullReferenceException("ScriptLines");
            }
            _impl = src.Clone();
        }

        private ScriptLinesImmutable(ScriptLines src, bool clone)
        {
            if (src == null)
            {
                throw new NullReferenceException("ScriptLines");
            }
            _impl = clone ? src.Clone() : src;
        }

        public ScriptLines CloneToMutable()
        {
            return _impl.Clone();
        }

        /// <summary>
        /// A null message converts to a null Nullable instead of throwing. Any other message is
        /// wrapped as is, with no copy.
        /// </summary>
        public static implicit operator ScriptLinesImmutable?(ScriptLines other)
        {
            if (other == null)
            {
                return null;
            }
            return new ScriptLinesImmutable(other, clone: false);
        }

        /// <summary>
        /// Only a boxed ScriptLinesImmutable can match; any other object, or null, gives false. The
        /// match itself is the protobuf field-by-field comparison of the two wrapped messages.
        /// </summary>
        public override bool Equals(object other)
        {
            return other is ScriptLinesImmutable && Equals((ScriptLinesImmutable)other);
        }

        public bool Equals(ScriptLinesImmutable other)
        {
            return _impl.Equals(other._impl);
        }

        public bool Equals(ScriptLinesImmutable? other)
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
        /// object.Equals boxes both operands and ends in that message comparison, so wrappers over
        /// distinct but equal messages compare equal.
        /// </summary>
        public static bool operator ==(ScriptLinesImmutable left, ScriptLinesImmutable right)
        {
            return object.Equals(left, right);
        }

        public static bool operator !=(ScriptLinesImmutable left, ScriptLinesImmutable right)
        {
            return !(left == right);
        }

        public int Id
        {
            get { return _impl.Id; }
        }

        public bool End
        {
            get { return _impl.End; }
        }

        /// <summary>
        /// Select returns an iterator rather than the repeated field itself, so callers cannot cast
        /// the result back and add or remove lines.
        /// </summary>
        public IEnumerable<string> Lines
        {
            get { return _impl.Lines.Select(t => t); }
        }

        /// <summary>
        /// Each null argument keeps the current value. For example, with(end: true) on Id 3, End
        /// false and Lines ["a"] gives a new message with Id 3, End true and Lines ["a"], and
        /// leaves this one unchanged.
        /// </summary>
        public ScriptLinesImmutable with(int? id = null, bool? end = null, IEnumerable<string> lines = null)
        {
            var def = new ScriptLines();
            def.Id = id ?? this._impl.Id;
            def.End = end ?? this._impl.End;
            // A non-null lines argument replaces the list rather than adding to it, so an empty
            // sequence leaves no lines.
            def.Lines.AddRange(lines ?? this._impl.Lines);
            return new ScriptLinesImmutable(def, false);
        }
    }
}
