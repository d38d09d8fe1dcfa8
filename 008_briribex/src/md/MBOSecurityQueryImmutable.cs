/*
 * Wraps an MBOSecurityQuery in a read-only struct that exposes its security id, price level and
 * limit through getters and passes sizing, serialization, equality, hashing and text on to the
 * wrapped message. The public constructor clones its input. The implicit conversion and with() use
 * the private constructor without cloning: the conversion shares the caller's instance, while
 * with() builds a fresh message that nothing else holds. CloneToMutable returns an independent
 * copy for editing.
 */
namespace briribex.md {

public readonly struct MBOSecurityQueryImmutable: global::briribex.api.IImmutableMessage {
    readonly MBOSecurityQuery _impl;

    public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor {
        get { return global::briribex.md.MBOSecurityQuery.Descriptor; }
    }
    
    global::Google.Protobuf.Reflection.MessageDescriptor global::briribex.api.IImmutableMessage.Descriptor {
        get { return Descriptor; }
    }
    
    public int CalculateSize() {
        return _impl.CalculateSize();
    }

    public void WriteTo(global::Google.Protobuf.CodedOutputStream output) {
        _impl.WriteTo(output);
    }

    /// <summary>
    /// Clones src so later changes to the caller's message don't show through this wrapper; a null
    /// src throws NullReferenceException.
    /// </summary>
    public MBOSecurityQueryImmutable(global::briribex.md.MBOSecurityQuery src) {
        if(((object) src) == null) {
            throw new global::System.NullReferenceException("MBOSecurityQuery");
        }
        _impl = src.Clone();
    }

    MBOSecurityQueryImmutable(global::briribex.md.MBOSecurityQuery src, bool clone) {
        if(((object) src) == null) {
            throw new global::System.NullReferenceException("MBOSecurityQuery");
        }
        _impl = clone ? src.Clone() : src;
    }
    
    public global::briribex.md.MBOSecurityQuery CloneToMutable() {
        return _impl.Clone();
    }

    /// <summary>
    /// Converts without copying, so the wrapper and the caller share one message and later edits to
    /// other are visible through it; a null message becomes a null nullable.
    /// </summary>
    public static implicit operator global::briribex.md.MBOSecurityQueryImmutable?(global::briribex.md.MBOSecurityQuery other) {
        if(other == null)
            return null;
        else
            return new global::briribex.md.MBOSecurityQueryImmutable(other, false);
    }

    public override bool Equals(object other) {
        return other is MBOSecurityQueryImmutable && Equals((MBOSecurityQueryImmutable) other);
    }

    /// <summary>
    /// Compares the wrapped messages by content, not by reference.
    /// </summary>
    public bool Equals(MBOSecurityQueryImmutable other) {
        return _impl.Equals(other._impl);
    }

    /// <summary>
    /// A null nullable is never equal; otherwise the wrapped messages are compared by content.
    /// </summary>
    public bool Equals(global::briribex.md.MBOSecurityQueryImmutable? other) {
        if(other == null)
            return false;
        return _impl.Equals(other.Value._impl);
    }

    public override int GetHashCode() {
        return _impl.GetHashCode();
    }

    public override string ToString() {
        return _impl.ToString();
    }

    /// <summary>
    /// object.Equals boxes both sides and reaches Equals(object), which unboxes and compares the
    /// wrapped messages.
    /// </summary>
    public static bool operator ==(MBOSecurityQueryImmutable left, MBOSecurityQueryImmutable right) {
        return object.Equals(left, right);
    }

    public static bool operator !=(MBOSecurityQueryImmutable left, MBOSecurityQueryImmutable right) {
        return !(left == right);
    }

    #region Getters
    public uint SecurityId {
        get { return _impl.SecurityId; }
    }

    public double PriceLevel {
        get { return (double) _impl.PriceLevel; }
    }

    public uint Limit {
        get { return _impl.Limit; }
    }
    #endregion

    #region Builders
    /// <summary>
    /// Each null argument keeps the current value, so with(limit: 5) copies SecurityId and
    /// PriceLevel and sets Limit to 5; the new message belongs only to the result, so it isn't
    /// cloned.
    /// </summary>
    public MBOSecurityQueryImmutable with(uint? security_id = null, double? price_level = null, uint? limit = null) {
        var obj = new global::briribex.md.MBOSecurityQuery();
        obj.SecurityId = security_id ?? _impl.SecurityId;
        obj.PriceLevel = price_level ?? _impl.PriceLevel;
        obj.Limit = limit ?? _impl.Limit;
        return new global::briribex.md.MBOSecurityQueryImmutable(obj, false);
    }
    #endregion
}

}
