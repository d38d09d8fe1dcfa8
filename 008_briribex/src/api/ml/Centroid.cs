/*
 * Holds a protobuf message with two double fields, m and w, and handles its binary encoding,
 * decoding, merging, copying and comparison. WriteTo and CalculateSize skip fields equal to zero,
 * so a reader using MergeFrom(CodedInputStream) sees absent fields as zero. Tags it does not
 * recognize go into an unknown-field set that is carried through copying, merging, equality and
 * output. The static parser builds instances with the parameterless constructor, and immutable()
 * passes the message to CentroidImmutable.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
using st = global::System;
using stt = global::System.Threading.Tasks;

namespace briribex.api.ml {

  #region Messages

  public sealed class Centroid : pb::IMessage<Centroid>, IImmutableMessage {
    /// <summary>
    /// One shared parser; each parse starts from a new empty Centroid.
    /// </summary>
    private static readonly pb::MessageParser<Centroid> _parser = new pb::MessageParser<Centroid>(() => new Centroid());
    /// <summary>
    /// Stays null until an unrecognized tag is read or merged in.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    public Centroid() {
    }

    public static pb::MessageParser<Centroid> Parser { get { return _parser; } }
    public static pbr::MessageDescriptor Descriptor {
      // The first message type listed in the file's reflection descriptor.
      get { return global::briribex.api.ml.MLModelReflection.Descriptor.MessageTypes[0]; }
    }
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public Centroid(Centroid other) : this() {
      m_ = other.m_;
      w_ = other.w_;
      // Doubles are copied by value; the unknown-field set gets its own clone.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    public Centroid Clone() {
      return new Centroid(this);
    }

    /// <summary>Field number for the "m" field.</summary>
    public const int MFieldNumber = 1;
    private double m_;
    public double M {
      get { return m_; }
      set {
        m_ = value;
      }
    }

    /// <summary>Field number for the "w" field.</summary>
    public const int WFieldNumber = 2;
    private double w_;
    public double W {
      get { return w_; }
      set {
        w_ = value;
      }
    }

    public override bool Equals(object other) {
      return Equals(other as Centroid);
    }
    public bool Equals(Centroid other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Compares bit patterns, so NaN equals NaN when the bits match.
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(M, other.M)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(W, other.W)) return false;
      return object.Equals(_unknownFields, other._unknownFields);
    }

    public override int GetHashCode() {
      int hash = 1;
      // Zero fields leave the hash unchanged, in step with WriteTo, which skips them.
      if (M != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(M);
      if (W != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(W);
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (M != 0D) {
        // Tag 9 is field 1 with wire type 1, a 64-bit value: (1 << 3) | 1.
        output.WriteRawTag(9);
        output.WriteDouble(M);
      }
      if (W != 0D) {
        output.WriteRawTag(17);
        output.WriteDouble(W);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (M != 0D) {
        // One tag byte plus eight bytes for the fixed 64-bit double.
        size += 1 + 8;
      }
      if (W != 0D) {
        size += 1 + 8;
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    public void MergeFrom(Centroid other) {
      if (other == null) {
        return;
      }
      // A zero in other counts as unset, so it never overwrites a value already here.
      if (other.M != 0D) {
        M = other.M;
      }
      if (other.W != 0D) {
        W = other.W;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unrecognized tags are stored instead of dropped, so a later WriteTo writes them out
            // again.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 9: {
            M = input.ReadDouble();
            break;
          }
          case 17: {
            // Tag 17 is field 2 with wire type 1: (2 << 3) | 1.
            W = input.ReadDouble();
            break;
          }
        }
      }
    }

    pbr::MessageDescriptor IImmutableMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Passes this message to the CentroidImmutable constructor.
    /// </summary>
    public CentroidImmutable immutable() {
      return new CentroidImmutable(this);
    }

  }

  #endregion Messages
}
