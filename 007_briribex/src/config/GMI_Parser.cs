namespace briribex.config {
  /// <summary>
  /// Holds three parser switches as a protobuf-net message. Each switch keeps a nullable backing
  /// field, so an unset switch reads as its default (false, false and true, in member order) and is
  /// not serialized. Unknown fields are kept through the extension hook.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class GMI_Parser : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    private bool? __pbn__map_glbx_to_sim;
    private bool? __pbn__ignore_unknown_securities;
    private bool? __pbn__ignore_unsupported_security_types;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// The tags are 1, 5 and 6. Gaps are allowed, but each number must stay fixed for stored data
    /// to keep its meaning.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1)]
    [global::System.ComponentModel.DefaultValue(false)]
    public bool map_glbx_to_sim
    {
      get => __pbn__map_glbx_to_sim ?? false;
      set => __pbn__map_glbx_to_sim = value;
    }
    public bool ShouldSerializemap_glbx_to_sim() => __pbn__map_glbx_to_sim != null;
    public void Resetmap_glbx_to_sim() => __pbn__map_glbx_to_sim = null;

    [global::ProtoBuf.ProtoMember(5)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool ignore_unknown_securities
    {
      get => __pbn__ignore_unknown_securities ?? default(bool);
      set => __pbn__ignore_unknown_securities = value;
    }
    public bool ShouldSerializeignore_unknown_securities() => __pbn__ignore_unknown_securities != null;
    public void Resetignore_unknown_securities() => __pbn__ignore_unknown_securities = null;

    [global::ProtoBuf.ProtoMember(6)]
    [global::System.ComponentModel.DefaultValue(true)]
    public bool ignore_unsupported_security_types
    {
      // Unlike the other two switches, this one defaults to true, so an absent field turns it on.
      // Turning it off needs an explicit false, which ShouldSerialize then reports so that it is
      // written.
      get => __pbn__ignore_unsupported_security_types ?? true;
      set => __pbn__ignore_unsupported_security_types = value;
    }
    public bool ShouldSerializeignore_unsupported_security_types() => __pbn__ignore_unsupported_security_types != null;
    public void Resetignore_unsupported_security_types() => __pbn__ignore_unsupported_security_types = null;
  }
}
