/*
 * Read-only value wrappers around three protobuf messages (Digest, DigestHolder and WStats), each
 * holding one private message instance and forwarding size, serialization, equality, hashing and
 * text output to it. The public constructor clones its argument, so later changes to the caller's
 * message stay out of the wrapper. The implicit conversion wraps without cloning, so the wrapper
 * shares the caller's message. Changes go through `with`, which builds a fresh message and wraps
 * it, and never alters the wrapped one.
 */
using System.Collections.Generic;
using System.Linq;
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace briribex.api.ml
{
  /// <summary>
  /// Holds the repeated `Points` and the `Compression` value of a Digest behind getters, and copies
  /// out through `CloneToMutable` or `with`.
  /// </summary>
  public readonly struct DigestImmutable : IImmutableMessage
  {
    /// <summary>
    /// Every member reads this message, so it must stay unchanged after construction, which is why
    /// the public constructor clones it.
    /// </summary>
    readonly Digest _impl;

    /// <summary>Returns the descriptor for this type.</summary>
    public static pbr::MessageDescriptor Descriptor {
      get { return Digest.Descriptor; }
    }

    pbr::MessageDescriptor IImmutableMessage.Descriptor {
      get { return Digest.Descriptor; }
    }

    /// <summary>
    /// Computes the size of this message.
    /// </summary>
    public int CalculateSize()
    {
      return _impl.CalculateSize();
    }

    /// <summary>
    /// Writes this message to the supplied output.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output)
    {
      _impl.WriteTo(output);
    }

    /// <summary>
    /// Throws NullReferenceException, with the type name as its message, on a null source.
    /// </summary>
    public DigestImmutable(Digest src)
    {
      if (src is null) {
        throw new System.NullReferenceException(nameof(Digest));
      }
      _impl = src.Clone();
    }

    /// <summary>
    /// Only members of this struct can pass `clone: false`, and only for messages that nothing else
    /// should change afterwards.
    /// </summary>
    DigestImmutable(Digest src, bool clone)
    {
      if (src is null) {
        throw new System.NullReferenceException(nameof(Digest));
      }
      _impl = clone ? src.Clone() : src;
    }

    public Digest CloneToMutable()
    {
      return _impl.Clone();
    }

    /// <summary>
    /// Returns a null nullable for a null message, which lets collection getters map elements
    /// through `.Value`. The result shares `other`, so mutating `other` later is seen through the
    /// wrapper.
    /// </summary>
    public static implicit operator DigestImmutable? (Digest other)
    {
      if (other is null) {
        return null;
      }

      return new DigestImmutable(other, clone: false);
    }

    /// <summary>
    /// Boxed values of any other type, including a boxed null, compare unequal.
    /// </summary>
    public override bool Equals(object other)
    {
      return other is DigestImmutable && Equals((DigestImmutable)other);
    }

    public bool Equals(DigestImmutable other)
    {
      return _impl.Equals(other._impl);
    }

    /// <summary>
    /// A null nullable is never equal; otherwise it compares the wrapped messages.
    /// </summary>
    public bool Equals(DigestImmutable? other)
    {
      if (other is null) { return false; }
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
    /// `object.Equals` boxes both sides and reaches `Equals(object)`, so `==` means equal field
    /// contents, not the same instance.
    /// </summary>
    public static bool operator ==(DigestImmutable left, DigestImmutable right)
    {
      return object.Equals(left, right);
    }

    public static bool operator !=(DigestImmutable left, DigestImmutable right)
    {
      return !(left == right);
    }

    /// <summary>
    /// Each Centroid is converted through the nullable implicit conversion and then unwrapped with
    /// `.Value`. The sequence is lazy and reads the live repeated field on each enumeration.
    /// </summary>
    public IEnumerable<CentroidImmutable> Points => _impl.Points.Select(t => ((CentroidImmutable?)t).Value);

    public double Compression => _impl.Compression;

    /// <summary>
    /// A null argument keeps the current value. For example, `d.with(compression: 50)` copies every
    /// point and sets Compression to 50. Passing an empty sequence clears the points.
    /// </summary>
    public DigestImmutable with(IEnumerable<Centroid> points = null, double? compression = null)
    {
      var next = new Digest();
      next.Points.AddRange(points ?? _impl.Points);
      next.Compression = compression ?? _impl.Compression;
      // `next` is new and referenced nowhere else, so wrapping it without a clone keeps the copy
      // count to one.
      return new DigestImmutable(next, false);
    }
  }
  
  /// <summary>
  /// Same pattern as DigestImmutable for a message whose only exposed field is the repeated
  /// `Digests`.
  /// </summary>
  public readonly struct DigestHolderImmutable : IImmutableMessage
  {
    readonly DigestHolder _impl;

    /// <summary>Returns the descriptor for this type.</summary>
    public static pbr::MessageDescriptor Descriptor {
      get { return DigestHolder.Descriptor; }
    }

    pbr::MessageDescriptor IImmutableMessage.Descriptor {
      get { return DigestHolder.Descriptor; }
    }

    /// <summary>
    /// Computes the size of this message.
    /// </summary>
    public int CalculateSize()
    {
      return _impl.CalculateSize();
    }

    /// <summary>
    /// Writes this message to the supplied output.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output)
    {
      _impl.WriteTo(output);
    }

    public DigestHolderImmutable(DigestHolder src)
    {
      if (src is null) {
        throw new System.NullReferenceException(nameof(DigestHolder));
      }
      _impl = src.Clone();
    }

    DigestHolderImmutable(DigestHolder src, bool clone)
    {
      if (src is null) {
        throw new System.NullReferenceException(nameof(DigestHolder));
      }
      _impl = clone ? src.Clone() : src;
    }

    public DigestHolder CloneToMutable()
    {
      return _impl.Clone();
    }

    public static implicit operator DigestHolderImmutable? (DigestHolder other)
    {
      if (other is null) {
        return null;
      }

      return new DigestHolderImmutable(other, clone: false);
    }

    public override bool Equals(object other)
    {
      return other is DigestHolderImmutable && Equals((DigestHolderImmutable)other);
    }

    public bool Equals(DigestHolderImmutable other)
    {
      return _impl.Equals(other._impl);
    }

    public bool Equals(DigestHolderImmutable? other)
    {
      if (other is null) { return false; }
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

    public static bool operator ==(DigestHolderImmutable left, DigestHolderImmutable right)
    {
      return object.Equals(left, right);
    }

    public static bool operator !=(DigestHolderImmutable left, DigestHolderImmutable right)
    {
      return !(left == right);
    }

    /// <summary>
    /// Each Digest is wrapped through the non-cloning conversion, so these wrappers share the
    /// elements held by this holder's message.
    /// </summary>
    public IEnumerable<DigestImmutable> Digests => _impl.Digests.Select(t => ((DigestImmutable?)t).Value);

    /// <summary>
    /// Null keeps the existing digests. Any sequence, including an empty one, replaces them
    /// entirely.
    /// </summary>
    public DigestHolderImmutable with(IEnumerable<Digest> digests = null)
    {
      var next = new DigestHolder();
      next.Digests.AddRange(digests ?? _impl.Digests);
      return new DigestHolderImmutable(next, false);
    }
  }
  
  /// <summary>
  /// Same wrapper pattern for WStats, exposing one unsigned and three double fields.
  /// </summary>
  public readonly struct WStatsImmutable : IImmutableMessage {
    readonly WStats _impl;

    /// <summary>Returns the descriptor for this type.</summary>
    public static pbr::MessageDescriptor Descriptor {
      get { return WStats.Descriptor; }
    }

    pbr::MessageDescriptor IImmutableMessage.Descriptor {
      get { return WStats.Descriptor; }
    }

    /// <summary>
    /// Computes the size of this message.
    /// </summary>
    public int CalculateSize()
    {
      return _impl.CalculateSize();
    }

    /// <summary>
    /// Writes this message to the supplied output.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output)
    {
      _impl.WriteTo(output);
    }

    public WStatsImmutable(WStats src)
    {
      if (src is null) {
        throw new System.NullReferenceException(nameof(WStats));
      }
      _impl = src.Clone();
    }

    WStatsImmutable(WStats src, bool clone)
    {
      if (src is null) {
        throw new System.NullReferenceException(nameof(WStats));
      }
      _impl = clone ? src.Clone() : src;
    }

    public WStats CloneToMutable()
    {
      return _impl.Clone();
    }

    /// <summary>
    /// Like the other conversions, this wraps `other` without copying it.
    /// </summary>
    public static implicit operator WStatsImmutable? (WStats other)
    {
      if (other is null) {
        return null;
      }

      return new WStatsImmutable(other, clone: false);
    }

    public override bool Equals(object other)
    {
      return other is WStatsImmutable && Equals((WStatsImmutable)other);
    }

    public bool Equals(WStatsImmutable other)
    {
      return _impl.Equals(other._impl);
    }

    public bool Equals(WStatsImmutable? other)
    {
      if (other is null) { return false; }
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

    public static bool operator ==(WStatsImmutable left, WStatsImmutable right)
    {
      return object.Equals(left, right);
    }

    public static bool operator !=(WStatsImmutable left, WStatsImmutable right)
    {
      return !(left == right);
    }

    public uint W => _impl.W;
    public double M => _impl.M;
    public double S => _impl.S;
    public double E => _impl.E;

    /// <summary>
    /// Each nullable parameter left null keeps its current value, so `x.with(m: 2.0)` copies W, S
    /// and E and sets M to 2.0. A field can't be cleared through null here, only set to an explicit
    /// value such as 0.
    /// </summary>
    public WStatsImmutable with(uint? w = null, double? m = null, double? s = null, double? e = null)
    {
      var next = new WStats();
      next.W = w ?? _impl.W;
      next.M = m ?? _impl.M;
      next.S = s ?? _impl.S;
      next.E = e ?? _impl.E;
      return new WStatsImmutable(next, false);
    }
  }
}
