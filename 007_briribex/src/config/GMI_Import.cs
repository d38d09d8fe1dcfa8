/*
 * Holds the settings for downloading files over SFTP as a protocol-buffer message serialized by
 * protobuf-net. It carries the host, user, password and port, a pause and a timeout in seconds, a
 * daily begin and end time kept as plain text, and two flags that switch off separate downloads.
 * Each optional member keeps a nullable backing field, so an unset value reads back as its default
 * and is left off the wire. A value set explicitly is written even when it equals that default.
 * Fields this class does not know are kept in the extension object and survive a read and rewrite.
 */
namespace briribex.config {
  [global::ProtoBuf.ProtoContract()]
  public class GMI_Import : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    private uint? __pbn__sftp_port;
    private string __pbn__download_window_begin;
    private string __pbn__download_window_end;
    private bool? __pbn__disable_money_download;
    private bool? __pbn__disable_position_download;

    /// <summary>
    /// protobuf-net parks unknown fields in __pbn__extensionData through this hook, creating the
    /// store only when createIfMissing is true.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// The tag numbers fix the wire layout, so existing data can only be read while they stay the
    /// same. Required members are written even when they hold their type default, such as 0 for the
    /// two second counts.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, IsRequired = true)]
    public string sftp_host {get;set;}

    [global::ProtoBuf.ProtoMember(11)]
    public uint sftp_port
    {
      // An unset port reads as 0, so callers can tell "unset" from an explicit 0 only through
      // ShouldSerializesftp_port.
      get => __pbn__sftp_port ?? default(uint);
      set => __pbn__sftp_port = value;
    }
    /// <summary>
    /// protobuf-net finds the ShouldSerialize and Reset pair by the member name, and uses it to
    /// decide whether the port is written and to clear it back to unset.
    /// </summary>
    public bool ShouldSerializesftp_port() => __pbn__sftp_port != null;
    public void Resetsftp_port() => __pbn__sftp_port = null;

    [global::ProtoBuf.ProtoMember(12, IsRequired = true)]
    public string sftp_user {get;set;}
    [global::ProtoBuf.ProtoMember(2, IsRequired = true)]
    public string sftp_password {get;set;}
    [global::ProtoBuf.ProtoMember(4, IsRequired = true)]
    public int pause_between_downloads_seconds {get;set;}
    [global::ProtoBuf.ProtoMember(5, IsRequired = true)]
    public int download_timeout_seconds {get;set;}

    [global::ProtoBuf.ProtoMember(6)]
    [global::System.ComponentModel.DefaultValue("22:00")]
    public string download_window_begin
    {
      // The text is neither parsed nor checked here. The "22:00" fallback is returned but not
      // stored, so ShouldSerializedownload_window_begin stays false and nothing is written until a
      // value is assigned.
      get => __pbn__download_window_begin ?? "22:00";
      set => __pbn__download_window_begin = value;
    }
    public bool ShouldSerializedownload_window_begin() => __pbn__download_window_begin != null;
    public void Resetdownload_window_begin() => __pbn__download_window_begin = null;

    [global::ProtoBuf.ProtoMember(7)]
    [global::System.ComponentModel.DefaultValue("23:00")]
    public string download_window_end
    {
      get => __pbn__download_window_end ?? "23:00";
      set => __pbn__download_window_end = value;
    }
    public bool ShouldSerializedownload_window_end() => __pbn__download_window_end != null;
    public void Resetdownload_window_end() => __pbn__download_window_end = null;

    [global::ProtoBuf.ProtoMember(8)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool disable_money_download
    {
      // An unset flag reads false, the same as an explicit false, but only the explicit one is
      // written.
      get => __pbn__disable_money_download ?? default(bool);
      set => __pbn__disable_money_download = value;
    }
    public bool ShouldSerializedisable_money_download() => __pbn__disable_money_download != null;
    public void Resetdisable_money_download() => __pbn__disable_money_download = null;

    [global::ProtoBuf.ProtoMember(9)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool disable_position_download
    {
      get => __pbn__disable_position_download ?? default(bool);
      set => __pbn__disable_position_download = value;
    }
    public bool ShouldSerializedisable_position_download() => __pbn__disable_position_download != null;
    public void Resetdisable_position_download() => __pbn__disable_position_download = null;
  }
}
