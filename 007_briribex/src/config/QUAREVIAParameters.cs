/*
 * Defines protobuf-net messages that map a string key to a Descriptor. Each Descriptor holds one
 * of three cases: a Regular entry with a tag number and header flag, a PartyID entry with a role
 * and flag, or a bare ignore flag. The three cases share one discriminated-union field, so
 * assigning any case discards the case that was set before. Scalar fields keep a nullable backing
 * value, so the serializer writes only values that were explicitly assigned. Reset methods return
 * a field to the unset state.
 */
using System;
using System.Collections.Generic;
namespace briribex.config
{
  [global::ProtoBuf.ProtoContract()]
  public partial class QUAREVIAParameters : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Keeps fields from the wire that this contract does not declare, so they are written back out
    /// when the message is re-serialized; GetExtensionObject creates the store on first need when
    /// createIfMissing is true.
    /// </summary>
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// Get-only and created empty, so deserialization adds entries to this dictionary, and a
    /// message with no entries yields an empty map rather than null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1)]
    [global::ProtoBuf.ProtoMap]
    public Dictionary<string, QUAREVIAParameters.Descriptor> parameters { get; } = new Dictionary<string, QUAREVIAParameters.Descriptor>();

    [global::ProtoBuf.ProtoContract()]
    public partial class Regular : global::ProtoBuf.IExtensible
    {
      private global::ProtoBuf.IExtension __pbn__extensionData;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

      /// <summary>
      /// Null means unset: the getter then returns 0, ShouldSerializefix_tag returns false and the
      /// field is left off the wire.
      /// </summary>
      private uint? __pbn__fix_tag;
      [global::ProtoBuf.ProtoMember(1)]
      public uint fix_tag
      {
        get => __pbn__fix_tag ?? default(uint);
        set => __pbn__fix_tag = value;
      }
      public bool ShouldSerializefix_tag() => __pbn__fix_tag != null;
      public void Resetfix_tag() => __pbn__fix_tag = null;

      /// <summary>
      /// Assigning false still counts as set: header_field = false makes
      /// ShouldSerializeheader_field return true, so an explicit false is written.
      /// </summary>
      private bool? __pbn__header_field;
      [global::ProtoBuf.ProtoMember(2)]
      public bool header_field
      {
        get => __pbn__header_field ?? default(bool);
        set => __pbn__header_field = value;
      }
      public bool ShouldSerializeheader_field() => __pbn__header_field != null;
      public void Resetheader_field() => __pbn__header_field = null;
    }

    [global::ProtoBuf.ProtoContract()]
    public partial class PartyID : global::ProtoBuf.IExtensible
    {
      private global::ProtoBuf.IExtension __pbn__extensionData;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

      private int? __pbn__party_role;
      [global::ProtoBuf.ProtoMember(1)]
      public int party_role
      {
        get => __pbn__party_role ?? default(int);
        set => __pbn__party_role = value;
      }
      public bool ShouldSerializeparty_role() => __pbn__party_role != null;
      public void Resetparty_role() => __pbn__party_role = null;

      private bool? __pbn__is_fid;
      [global::ProtoBuf.ProtoMember(2)]
      [global::System.ComponentModel.DefaultValue(default(bool))]
      public bool is_fid
      {
        get => __pbn__is_fid ?? default(bool);
        set => __pbn__is_fid = value;
      }
      public bool ShouldSerializeis_fid() => __pbn__is_fid != null;
      public void Resetis_fid() => __pbn__is_fid = null;
    }

    [global::ProtoBuf.ProtoContract()]
    public partial class Descriptor : global::ProtoBuf.IExtensible
    {
      private global::ProtoBuf.IExtension __pbn__extensionData;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

      /// <summary>
      /// One slot shared by regular, party_id and ignore; the number stored with each value (2, 3
      /// or 4) records which case is active, and the getter of any other case returns its default.
      /// </summary>
      private global::ProtoBuf.DiscriminatedUnion32Object __pbn__type;
      [global::ProtoBuf.ProtoMember(2)]
      public QUAREVIAParameters.Regular regular
      {
        get => __pbn__type.Is(2) ? ((QUAREVIAParameters.Regular)__pbn__type.Object) : default;
        set => __pbn__type = new global::ProtoBuf.DiscriminatedUnion32Object(2, value);
      }
      public bool ShouldSerializeregular() => __pbn__type.Is(2);
      /// <summary>
      /// Clears the slot only if regular is the active case; calling Resetregular while party_id is
      /// set leaves party_id in place.
      /// </summary>
      public void Resetregular() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__type, 2);

      [global::ProtoBuf.ProtoMember(3)]
      public QUAREVIAParameters.PartyID party_id
      {
        get => __pbn__type.Is(3) ? ((QUAREVIAParameters.PartyID)__pbn__type.Object) : default;
        set => __pbn__type = new global::ProtoBuf.DiscriminatedUnion32Object(3, value);
      }
      public bool ShouldSerializeparty_id() => __pbn__type.Is(3);
      public void Resetparty_id() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__type, 3);

      [global::ProtoBuf.ProtoMember(4)]
      public bool ignore
      {
        get => __pbn__type.Is(4) ? __pbn__type.Boolean : false;
        // Assigning ignore = false still selects case 4 and drops any regular or party_id, even
        // though the getter then reads the same as when ignore is unset.
        set => __pbn__type = new global::ProtoBuf.DiscriminatedUnion32Object(4, value);
      }
      public bool ShouldSerializeignore() => __pbn__type.Is(4);
      public void Resetignore() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__type, 4);
    }
  }
}
