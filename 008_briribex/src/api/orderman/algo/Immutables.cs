/*
 * Wraps three protobuf messages in read-only structs that expose their fields through getters. The
 * public constructor clones the source, so later changes to it don't show through. The implicit
 * conversion and `with` wrap a message without copying it. Repeated fields come out as
 * enumerations, and message-typed fields throw when absent, with Has* properties to check first.
 * `with` builds a new message from the current values, and any argument left null keeps the
 * existing value. Equality, hashing and serialization all delegate to the wrapped message. A
 * default-constructed struct wraps nothing, and calling its members throws.
 */
using System;
using System.Linq;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using Google.Protobuf.WellKnownTypes;

namespace briribex.api.orderman.algo
{
  public readonly struct AlgoDefinitionImmutable : IImmutableMessage
  {
    private readonly AlgoDefinition _impl;

    /// <summary>
    /// A null source throws at construction. The message is then cloned, so the caller can keep
    /// mutating its own copy.
    /// </summary>
    public AlgoDefinitionImmutable(AlgoDefinition src)
    {
      if (src == null) throw new NullReferenceException(nameof(AlgoDefinition));
      _impl = src.Clone();
    }

    /// <summary>
    /// The non-cloning path is for messages that nothing else will mutate, such as the freshly
    /// built message in `with`.
    /// </summary>
    AlgoDefinitionImmutable(AlgoDefinition src, bool clone)
    {
      if (src == null) throw new NullReferenceException(nameof(AlgoDefinition));
      _impl = clone ? src.Clone() : src;
    }

    public AlgoDefinition CloneToMutable() => _impl.Clone();

    public static implicit operator AlgoDefinitionImmutable?(AlgoDefinition other)
    {
      // A null message becomes a null wrapper. Because there is no clone, the wrapper shares the
      // caller's message, and later changes to that message show through.
      return other == null ? (AlgoDefinitionImmutable?)null : new AlgoDefinitionImmutable(other, clone: false);
    }
    /// <summary>
    /// Only a boxed wrapper of this exact struct compares equal. A raw AlgoDefinition passed as
    /// object returns false.
    /// </summary>
    public override bool Equals(object other) => other is AlgoDefinitionImmutable && Equals((AlgoDefinitionImmutable) other);
    public bool Equals(AlgoDefinitionImmutable other) => _impl.Equals(other._impl);
    public bool Equals(AlgoDefinitionImmutable? other)
    {
      if (!other.HasValue)
      {
        return false;
      }
      return _impl.Equals(other.Value._impl);
    }
    public override int GetHashCode() => _impl.GetHashCode();
    public override string ToString() => _impl.ToString();
    /// <summary>
    /// object.Equals boxes both sides and ends in the typed Equals, so == compares message
    /// contents, not identity.
    /// </summary>
    public static bool operator ==(AlgoDefinitionImmutable left, AlgoDefinitionImmutable right) => Equals(left, right);
    public static bool operator !=(AlgoDefinitionImmutable left, AlgoDefinitionImmutable right) => !(left == right);

    public static MessageDescriptor Descriptor => AlgoDefinition.Descriptor;
    MessageDescriptor IImmutableMessage.Descriptor => Descriptor;
    public int CalculateSize() => _impl.CalculateSize();
    public void WriteTo(CodedOutputStream output) => _impl.WriteTo(output);
    public string Name => _impl.Name;
    public string Description => _impl.Description;
    public string Detail => _impl.Detail;
    public string UiTitle => _impl.UiTitle;
    public MultiLegAlgoType MultilegType => _impl.MultilegType;
    public uint MinLegs => _impl.MinLegs;
    public uint MaxLegs => _impl.MaxLegs;
    public string JsonDefinition => _impl.JsonDefinition;
    public bool IgnoreAlgo => _impl.IgnoreAlgo;
    /// <summary>
    /// Select hands out an iterator instead of the RepeatedField itself, so callers can read the
    /// list but cannot cast back and modify it.
    /// </summary>
    public System.Collections.Generic.IEnumerable<string> IgnoredParam => _impl.IgnoredParam.Select(t => t);
    public System.Collections.Generic.IEnumerable<string> HiddenParam => _impl.HiddenParam.Select(t => t);

    /// <summary>
    /// A field cannot be cleared through `with`, because null means keep. For the lists, an empty
    /// sequence clears the list and null keeps it.
    /// </summary>
    public AlgoDefinitionImmutable with(
      string name = null,
      string description = null,
      string detail = null,
      string ui_title = null,
      MultiLegAlgoType? multileg_type = null,
      uint? min_legs = null,
      uint? max_legs = null,
      string json_definition = null,
      bool? ignore_algo = null,
      System.Collections.Generic.IEnumerable<string> ignored_param = null,
      System.Collections.Generic.IEnumerable<string> hidden_param = null)
    {
      var ret = new AlgoDefinition{
        Name = name ?? _impl.Name, 
        Description = description ?? _impl.Description, 
        Detail = detail ?? _impl.Detail, 
        UiTitle = ui_title ?? _impl.UiTitle, 
        MultilegType = multileg_type ?? _impl.MultilegType, 
        MinLegs = min_legs ?? _impl.MinLegs, 
        MaxLegs = max_legs ?? _impl.MaxLegs, 
        JsonDefinition = json_definition ?? _impl.JsonDefinition, 
        IgnoreAlgo = ignore_algo ?? _impl.IgnoreAlgo
      };
      // Repeated fields cannot be assigned in an initializer, so they are filled after
      // construction. The current values are copied across when no replacement is given.
      ret.IgnoredParam.AddRange(ignored_param ?? _impl.IgnoredParam);
      ret.HiddenParam.AddRange(hidden_param ?? _impl.HiddenParam);
      return new AlgoDefinitionImmutable(ret, clone: false);
    }
  }
  /// <summary>
  /// Wraps the record metadata: an active flag, a creator id and three optional timestamps.
  /// </summary>
  public readonly struct AlgoDefinitionRecordMetadataImmutable : IImmutableMessage
  {
    private readonly AlgoDefinitionRecordMetadata _impl;

    public AlgoDefinitionRecordMetadataImmutable(AlgoDefinitionRecordMetadata src)
    {
      if (src == null) throw new NullReferenceException(nameof(AlgoDefinitionRecordMetadata));
      _impl = src.Clone();
    }

    AlgoDefinitionRecordMetadataImmutable(AlgoDefinitionRecordMetadata src, bool clone)
    {
      if (src == null) throw new NullReferenceException(nameof(AlgoDefinitionRecordMetadata));
      _impl = clone ? src.Clone() : src;
    }

    public AlgoDefinitionRecordMetadata CloneToMutable() => _impl.Clone();

    public static implicit operator AlgoDefinitionRecordMetadataImmutable?(AlgoDefinitionRecordMetadata other)
    {
      return other == null ? (AlgoDefinitionRecordMetadataImmutable?)null : new AlgoDefinitionRecordMetadataImmutable(other, clone: false);
    }
    public override bool Equals(object other) => other is AlgoDefinitionRecordMetadataImmutable && Equals((AlgoDefinitionRecordMetadataImmutable) other);
    public bool Equals(AlgoDefinitionRecordMetadataImmutable other) => _impl.Equals(other._impl);
    public bool Equals(AlgoDefinitionRecordMetadataImmutable? other)
    {
      if (!other.HasValue)
      {
        return false;
      }
      return _impl.Equals(other.Value._impl);
    }
    public override int GetHashCode() => _impl.GetHashCode();
    public override string ToString() => _impl.ToString();
    public static bool operator ==(AlgoDefinitionRecordMetadataImmutable left, AlgoDefinitionRecordMetadataImmutable right) => Equals(left, right);
    public static bool operator !=(AlgoDefinitionRecordMetadataImmutable left, AlgoDefinitionRecordMetadataImmutable right) => !(left == right);

    public static MessageDescriptor Descriptor => AlgoDefinitionRecordMetadata.Descriptor;
    MessageDescriptor IImmutableMessage.Descriptor => Descriptor;
    public int CalculateSize() => _impl.CalculateSize();
    public void WriteTo(CodedOutputStream output) => _impl.WriteTo(output);
    public bool IsActive => _impl.IsActive;
    public uint CreatorUserId => _impl.CreatorUserId;
    /// <summary>
    /// The stored Timestamp instance itself is returned, not a copy. An absent timestamp throws, so
    /// check HasCreationTime first.
    /// </summary>
    public Timestamp CreationTime { get { if (_impl.CreationTime == null) throw new NullReferenceException(nameof(CreationTime)); return _impl.CreationTime; } }
    public bool HasCreationTime => _impl.CreationTime != null;
    public Timestamp LastEditTime { get { if (_impl.LastEditTime == null) throw new NullReferenceException(nameof(LastEditTime)); return _impl.LastEditTime; } }
    public bool HasLastEditTime => _impl.LastEditTime != null;
    public Timestamp DeletionTime { get { if (_impl.DeletionTime == null) throw new NullReferenceException(nameof(DeletionTime)); return _impl.DeletionTime; } }
    public bool HasDeletionTime => _impl.DeletionTime != null;

    /// <summary>
    /// A timestamp left null keeps the existing Timestamp object by reference, so the new message
    /// and the old one share it.
    /// </summary>
    public AlgoDefinitionRecordMetadataImmutable with(
      bool? is_active = null,
      uint? creator_user_id = null,
      Google.Protobuf.WellKnownTypes.Timestamp creation_time = null,
      Google.Protobuf.WellKnownTypes.Timestamp last_edit_time = null,
      Google.Protobuf.WellKnownTypes.Timestamp deletion_time = null)
    {
      var ret = new AlgoDefinitionRecordMetadata{
        IsActive = is_active ?? _impl.IsActive, 
        CreatorUserId = creator_user_id ?? _impl.CreatorUserId, 
        CreationTime = creation_time ?? _impl.CreationTime, 
        LastEditTime = last_edit_time ?? _impl.LastEditTime, 
        DeletionTime = deletion_time ?? _impl.DeletionTime
      };
      return new AlgoDefinitionRecordMetadataImmutable(ret, clone: false);
    }
  }
  /// <summary>
  /// Wraps a record that pairs a numeric key with optional metadata and an optional algo
  /// definition.
  /// </summary>
  public readonly struct AlgoDefinitionRecordImmutable : IImmutableMessage
  {
    private readonly AlgoDefinitionRecord _impl;

    public AlgoDefinitionRecordImmutable(AlgoDefinitionRecord src)
    {
      if (src == null) throw new NullReferenceException(nameof(AlgoDefinitionRecord));
      _impl = src.Clone();
    }

    AlgoDefinitionRecordImmutable(AlgoDefinitionRecord src, bool clone)
    {
      if (src == null) throw new NullReferenceException(nameof(AlgoDefinitionRecord));
      _impl = clone ? src.Clone() : src;
    }

    public AlgoDefinitionRecord CloneToMutable() => _impl.Clone();

    public static implicit operator AlgoDefinitionRecordImmutable?(AlgoDefinitionRecord other)
    {
      return other == null ? (AlgoDefinitionRecordImmutable?)null : new AlgoDefinitionRecordImmutable(other, clone: false);
    }
    public override bool Equals(object other) => other is AlgoDefinitionRecordImmutable && Equals((AlgoDefinitionRecordImmutable) other);
    public bool Equals(AlgoDefinitionRecordImmutable other) => _impl.Equals(other._impl);
    public bool Equals(AlgoDefinitionRecordImmutable? other)
    {
      if (!other.HasValue)
      {
        return false;
      }
      return _impl.Equals(other.Value._impl);
    }
    public override int GetHashCode() => _impl.GetHashCode();
    public override string ToString() => _impl.ToString();
    public static bool operator ==(AlgoDefinitionRecordImmutable left, AlgoDefinitionRecordImmutable right) => Equals(left, right);
    public static bool operator !=(AlgoDefinitionRecordImmutable left, AlgoDefinitionRecordImmutable right) => !(left == right);

    public static MessageDescriptor Descriptor => AlgoDefinitionRecord.Descriptor;
    MessageDescriptor IImmutableMessage.Descriptor => Descriptor;
    public int CalculateSize() => _impl.CalculateSize();
    public void WriteTo(CodedOutputStream output) => _impl.WriteTo(output);
    /// <summary>
    /// This is the key that algo_definitions_key reads when rows are published.
    /// </summary>
    public uint Key => _impl.Key;
    /// <summary>
    /// Throws when the metadata is absent. Otherwise it wraps the nested message through the
    /// implicit conversion without cloning, so the result shares it.
    /// </summary>
    public AlgoDefinitionRecordMetadataImmutable Metadata { get { if (_impl.Metadata == null) throw new NullReferenceException(nameof(Metadata)); return (AlgoDefinitionRecordMetadataImmutable?)_impl.Metadata ?? default(AlgoDefinitionRecordMetadataImmutable); } }
    public bool HasMetadata => _impl.Metadata != null;
    public AlgoDefinitionImmutable Algo { get { if (_impl.Algo == null) throw new NullReferenceException(nameof(Algo)); return (AlgoDefinitionImmutable?)_impl.Algo ?? default(AlgoDefinitionImmutable); } }
    public bool HasAlgo => _impl.Algo != null;

    /// <summary>
    /// The nested messages are taken as mutable objects and stored as given without a copy. Null
    /// keeps the current nested message.
    /// </summary>
    public AlgoDefinitionRecordImmutable with(
      uint? key = null,
      AlgoDefinitionRecordMetadata metadata = null,
      AlgoDefinition algo = null)
    {
      var ret = new AlgoDefinitionRecord{
        Key = key ?? _impl.Key, 
        Metadata = metadata ?? _impl.Metadata, 
        Algo = algo ?? _impl.Algo
      };
      return new AlgoDefinitionRecordImmutable(ret, clone: false);
    }
  }
}
