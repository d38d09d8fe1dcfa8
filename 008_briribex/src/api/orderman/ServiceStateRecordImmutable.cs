#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

namespace briribex.api.orderman {
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    public readonly struct ServiceStateRecordImmutable : global::briribex.api.IImmutableMessage {
        /// <summary>
        /// Both constructors reject null before assigning, so every constructed value holds a
        /// record.
        /// </summary>
        private readonly global::briribex.api.orderman.ServiceStateRecord _impl;
        /// <summary>
        /// Container for reflection information.
        /// </summary>
        public static pbr::MessageDescriptor Descriptor {
            get { return global::briribex.api.orderman.ServiceStateRecord.Descriptor; }
        }

        /// <summary>
        /// Container for reflection information.
        /// </summary>
        pbr::MessageDescriptor global::briribex.api.IImmutableMessage.Descriptor {
            get { return global::briribex.api.orderman.ServiceStateRecord.Descriptor; }
        }

        public int CalculateSize() {
            return _impl.CalculateSize();
        }

        public void WriteTo(pb::CodedOutputStream output) {
            _impl.WriteTo(output);
        }

        /// <summary>
        /// Construct an immutable object by cloning src.
        /// </summary>
        public ServiceStateRecordImmutable(global::briribex.api.orderman.ServiceStateRecord src) {
            if (src == null) {
                throw new global::System.NullReferenceException(@"ServiceStateRecord");
            }
            // Cloning cuts the link to src, so the caller's later edits to src do not reach this
            // value.
            _impl = src.Clone();
        }

        /// <summary>
        /// Wrap the passed object in an immutable proxy. If clone is true the constructor will clone the object.
        /// </summary>
        private ServiceStateRecordImmutable(global::briribex.api.orderman.ServiceStateRecord src, bool clone) {
            if (src == null) {
                throw new global::System.NullReferenceException(@"ServiceStateRecord");
            }
            // With clone false the proxy shares the caller's instance, so any later change to that
            // instance shows through this value; callers passing false must stop mutating it.
            _impl = clone ? src.Clone() : src;
        }

        /// <summary>
        /// Make a mutable copy of this object.
        /// </summary>
        public global::briribex.api.orderman.ServiceStateRecord CloneToMutable() {
            // Hands out a clone so that edits to the returned record cannot alter _impl.
            return _impl.Clone();
        }

        /// <summary>
        /// Implicit conversion: make immutable proxy from an existing object without copying.
        /// </summary>
        public static implicit operator global::briribex.api.orderman.ServiceStateRecordImmutable?(global::briribex.api.orderman.ServiceStateRecord other) {
            // Wraps without copying: the source record must not be changed afterwards, or this
            // supposedly read-only value changes with it. A null record gives a null proxy rather
            // than throwing.
            return other is null ? default(global::briribex.api.orderman.ServiceStateRecordImmutable?) : new global::briribex.api.orderman.ServiceStateRecordImmutable(other, clone: false);
        }

        /// <summary>
        /// Override for object.Equals(): return whether this proxy wraps an equal object.
        /// </summary>
        public override bool Equals(object other) {
            return other is global::briribex.api.orderman.ServiceStateRecordImmutable p && Equals(p);
        }

        /// <summary>
        /// Return whether the objects wrapped in both proxies are equal.
        /// </summary>
        public bool Equals(global::briribex.api.orderman.ServiceStateRecordImmutable other) {
            return _impl.Equals(other._impl);
        }

        /// <summary>
        /// Like the above, but handle the proxy being null.
        /// </summary>
        public bool Equals(global::briribex.api.orderman.ServiceStateRecordImmutable? other) {
            // A null proxy never equals a value, even one whose State is the default.
            return other is null ? false : _impl.Equals(other.Value._impl);
        }

        /// <summary>
        /// Override for object.GetHashCode(): return the hash code of the wrapped object.
        /// </summary>
        public override int GetHashCode() {
            // Taken from the wrapped record so that proxies that compare equal also hash equal.
            return _impl.GetHashCode();
        }

        /// <summary>
        /// Override for ToString: print out the object being wrapped.
        /// </summary>
        public override string ToString() {
            return _impl.ToString();
        }

        /// <summary>
        /// operator==: return whether the objects wrapped in both proxies are equal
        /// </summary>
        public static bool operator ==(global::briribex.api.orderman.ServiceStateRecordImmutable left, global::briribex.api.orderman.ServiceStateRecordImmutable right) {
            // Goes through Equals(object), so equality is decided by the wrapped records, not by
            // reference.
            return object.Equals(left, right);
        }

        /// <summary>
        /// operator!=: return whether the objects wrapped in both proxies are not equal
        /// </summary>
        public static bool operator !=(global::briribex.api.orderman.ServiceStateRecordImmutable left, global::briribex.api.orderman.ServiceStateRecordImmutable right) {
            return !(left == right);
        }

        public global::briribex.api.orderman.ServiceState State {
            get { return _impl.State; }
        }

        /// <summary>
        /// Construct a copy of this definition, while having the following fields replaced as indicated:
        /// if a given field is set to a non-null value, then the value of that field in the newly returned object is set to that value;
        /// otherwise, the newly returned object will have the same value of that field as this definition.
        /// </summary>
        public global::briribex.api.orderman.ServiceStateRecordImmutable with(
            global::System.Nullable<global::briribex.api.orderman.ServiceState> state = default
        ) {
            var newImpl = new global::briribex.api.orderman.ServiceStateRecord();
            // A null argument keeps the current State; the new record is built from State alone.
            newImpl.State = state ?? _impl.State;
            // newImpl was just built here and nothing else holds it, so wrapping it without a
            // clone still leaves the result unshared.
            return new global::briribex.api.orderman.ServiceStateRecordImmutable(newImpl, clone: false);
        }
    }
}

#endregion Designer generated code
