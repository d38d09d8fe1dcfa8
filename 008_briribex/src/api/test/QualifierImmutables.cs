/*
 * Wraps the protobuf messages ComplexQualifier and QualifierArgument in readonly structs that
 * expose them read-only. Each struct holds one message in _impl and passes size calculation,
 * serialization, equality, hashing and text output on to it. The public constructor and
 * CloneToMutable copy the message, so the caller's instance and the wrapper's stay separate. The
 * implicit conversion and the with methods wrap an instance without copying it. The with methods
 * build a replacement message and return a new wrapper, leaving the current one unchanged.
 */
using System.Linq;
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace briribex.api.test {
  #region Messages
  public readonly struct ComplexQualifierImmutable : global::briribex.api.IImmutableMessage
  {
    /// <summary>
    /// Set only by the constructors and never reassigned. All behaviour of the struct reads from
    /// this message.
    /// </summary>
    private readonly global::briribex.api.test.ComplexQualifier _impl;

    public static pbr::MessageDescriptor Descriptor {
      get {
        return global::briribex.api.test.ComplexQualifier.Descriptor;
      }
    }
    /// <summary>
    /// Explicit interface implementation. It returns the same descriptor as the static property, so
    /// code holding only an IImmutableMessage can still reach it.
    /// </summary>
    pbr::MessageDescriptor global::briribex.api.IImmutableMessage.Descriptor {
      get {
        return global::briribex.api.test.ComplexQualifier.Descriptor;
      }
    }
    public int CalculateSize()
    {
      return _impl.CalculateSize();
    }
    public void WriteTo(pb::CodedOutputStream output)
    {
      _impl.WriteTo(output);
    }

    /// <summary>
    /// Clones src, so later changes the caller makes to src do not show through this wrapper.
    /// </summary>
    public ComplexQualifierImmutable(global::briribex.api.test.ComplexQualifier src)
    {
      if (src == null)
      {
        throw new global::System.NullReferenceException(nameof(ComplexQualifier));
      }
      _impl = src.Clone();
    }
    /// <summary>
    /// With clone false, the wrapper keeps src itself. The implicit conversion and with use this
    /// path.
    /// </summary>
    private ComplexQualifierImmutable(global::briribex.api.test.ComplexQualifier src, bool clone)
    {
      if (src == null)
      {
        throw new global::System.NullReferenceException(nameof(ComplexQualifier));
      }
      _impl = clone ? src.Clone() : src;
    }
    public global::briribex.api.test.ComplexQualifier CloneToMutable()
    {
      return _impl.Clone();
    }
    /// <summary>
    /// Wraps the given instance without copying it, so later changes to that instance show through
    /// the returned value. A null message gives a null wrapper rather than throwing.
    /// </summary>
    public static implicit operator ComplexQualifierImmutable?(global::briribex.api.test.ComplexQualifier other)
    {
      if (other == null)
      {
        return null;
      }
      return new ComplexQualifierImmutable(other, false);
    }

    /// <summary>
    /// Matches only a boxed ComplexQualifierImmutable. A bare ComplexQualifier with the same
    /// contents compares unequal here.
    /// </summary>
    public override bool Equals(object other)
    {
      return other is ComplexQualifierImmutable && Equals((ComplexQualifierImmutable)other);
    }
    public bool Equals(ComplexQualifierImmutable other)
    {
      return _impl.Equals(other._impl);
    }
    public bool Equals(ComplexQualifierImmutable? other)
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
    /// object.Equals boxes both sides and reaches Equals(object), so == compares message contents
    /// rather than references.
    /// </summary>
    public static bool operator ==(ComplexQualifierImmutable left, ComplexQualifierImmutable right)
    {
      return object.Equals(left, right);
    }
    public static bool operator !=(ComplexQualifierImmutable left, ComplexQualifierImmutable right)
    {
      return !(left == right);
    }



    public string Name { get { return _impl.Name; }  }
    public global::System.Collections.Generic.IEnumerable<double> Probability {
      get {
        return _impl.Probability.Select(t => (double)t);
      }
    }
    /// <summary>
    /// Each SimpleQualifier is converted lazily, once per enumeration.
    /// </summary>
    public global::System.Collections.Generic.IEnumerable<SimpleQualifierImmutable> Symbols {
      get {
        return _impl.Symbols.Select(t => (SimpleQualifierImmutable)t);
      }
    }




    /// <summary>
    /// A null argument keeps the current value. A non-null sequence replaces the list entirely. For
    /// example, passing probability { 0.5 } gives a message whose Probability holds only 0.5,
    /// whatever it held before.
    /// </summary>
    public ComplexQualifierImmutable with(string name = null, global::System.Collections.Generic.IEnumerable<double> probability = null, global::System.Collections.Generic.IEnumerable<global::briribex.api.test.SimpleQualifier> symbols = null) {
      var msg = new global::briribex.api.test.ComplexQualifier {
      Name = name ?? _impl.Name
      };
      // The new message starts with empty repeated fields, so AddRange fills them from either the
      // argument or the current message.
      msg.Probability.AddRange(probability ?? _impl.Probability);
      msg.Symbols.AddRange(symbols ?? _impl.Symbols);
      return new ComplexQualifierImmutable(msg, false);
    }
  }

  public readonly struct QualifierArgumentImmutable : global::briribex.api.IImmutableMessage
  {
    private readonly global::briribex.api.test.QualifierArgument _impl;

    public static pbr::MessageDescriptor Descriptor {
      get {
        return global::briribex.api.test.QualifierArgument.Descriptor;
      }
    }
    pbr::MessageDescriptor global::briribex.api.IImmutableMessage.Descriptor {
      get {
        return global::briribex.api.test.QualifierArgument.Descriptor;
      }
    }
    public int CalculateSize()
    {
      return _impl.CalculateSize();
    }
    public void WriteTo(pb::CodedOutputStream output)
    {
      _impl.WriteTo(output);
    }

    public QualifierArgumentImmutable(global::briribex.api.test.QualifierArgument src)
    {
      if (src == null)
      {
        throw new global::System.NullReferenceException(nameof(QualifierArgument));
      }
      _impl = src.Clone();
    }
    private QualifierArgumentImmutable(global::briribex.api.test.QualifierArgument src, bool clone)
    {
      if (src == null)
      {
        throw new global::System.NullReferenceException(nameof(QualifierArgument));
      }
      _impl = clone ? src.Clone() : src;
    }
    public global::briribex.api.test.QualifierArgument CloneToMutable()
    {
      return _impl.Clone();
    }
    /// <summary>
    /// Like ComplexQualifierImmutable's conversion, this shares the source instance and maps null
    /// to null.
    /// </summary>
    public static implicit operator QualifierArgumentImmutable?(global::briribex.api.test.QualifierArgument other)
    {
      if (other == null)
      {
        return null;
      }
      return new QualifierArgumentImmutable(other, false);
    }

    public override bool Equals(object other)
    {
      return other is QualifierArgumentImmutable && Equals((QualifierArgumentImmutable)other);
    }
    public bool Equals(QualifierArgumentImmutable other)
    {
      return _impl.Equals(other._impl);
    }
    public bool Equals(QualifierArgumentImmutable? other)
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
    public static bool operator ==(QualifierArgumentImmutable left, QualifierArgumentImmutable right)
    {
      return object.Equals(left, right);
    }
    public static bool operator !=(QualifierArgumentImmutable left, QualifierArgumentImmutable right)
    {
      return !(left == right);
    }



    public string Name { get { return _impl.Name; }  }
    /// <summary>
    /// Throws when Simple is unset, so callers test HasSimple or QualifierCase first.
    /// </summary>
    public SimpleQualifierImmutable Simple { 
      get {
        if (_impl.Simple == null) {
          throw new global::System.NullReferenceException(nameof(Simple));
        } else {
          return (SimpleQualifierImmutable)_impl.Simple;
        } 
      }
    }
    public bool HasSimple { get { return _impl.Simple != null; } }
    /// <summary>
    /// Same guard as Simple. HasComplex tells whether reading it will throw.
    /// </summary>
    public ComplexQualifierImmutable Complex { 
      get {
        if (_impl.Complex == null) {
          throw new global::System.NullReferenceException(nameof(Complex));
        } else {
          return (ComplexQualifierImmutable)_impl.Complex;
        } 
      }
    }
    public bool HasComplex { get { return _impl.Complex != null; } }
    /// <summary>
    /// Reports which of Simple or Complex is currently set, as kept by the wrapped message.
    /// </summary>
    public global::briribex.api.test.QualifierArgument.QualifierOneofCase QualifierCase { get { return _impl.QualifierCase; } }



    /// <summary>
    /// Null arguments keep the current values. Simple and Complex are assigned in that order, so if
    /// both are passed, the later Complex assignment decides what QualifierCase reports.
    /// </summary>
    public QualifierArgumentImmutable with(string name = null, global::briribex.api.test.SimpleQualifier simple = null, global::briribex.api.test.ComplexQualifier complex = null) {
      // The clone lets the setters below change msg without affecting this wrapper's _impl, so no
      // second clone is needed when wrapping.
      var msg = _impl.Clone();
      if (name != null) msg.Name = name;
      if (simple != null) msg.Simple = simple;
      // Null arguments skip their assignment, so with cannot clear a qualifier that is already
      // set; it can only switch to the other one.
      if (complex != null) msg.Complex = complex;
      return new QualifierArgumentImmutable(msg, false);
    }
  }

  #endregion

}
