/*
 * Holds a market data request made of a list of SecurityChannel entries, a host string, a raw
 * flags word and a discovery mode, and converts it to and from the protocol buffers wire format.
 * Callers fill the properties, then CalculateSize and WriteTo produce the bytes. Parser or
 * MergeFrom(CodedInputStream) rebuild an instance from bytes and keep any unrecognized fields so
 * they are written back out. Scalar fields left at their default (empty string or zero) are
 * skipped by WriteTo, CalculateSize, GetHashCode and MergeFrom(MDRequest), so a default value
 * cannot be told apart from an absent one. immutable() passes the finished message to
 * MDRequestImmutable.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.co2 {

  #region Messages
  /// <summary>
  /// *
  /// MDRequest - market data request for SPARK service
  /// Uses separate channel for EVERY instrument
  /// </summary>
  public sealed class MDRequest : pb::IMessage<MDRequest>, briribex.api.IImmutableMessage
      {
    /// <summary>
    /// Shared parser; each parse creates a fresh MDRequest through the factory lambda and merges
    /// the input bytes into it.
    /// </summary>
    private static readonly pb::MessageParser<MDRequest> _parser = new pb::MessageParser<MDRequest>(() => new MDRequest());
    /// <summary>
    /// Holds fields read from input whose tags this class does not handle. It stays null until one
    /// appears, and is then written, sized, hashed, compared and merged along with the known
    /// fields.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<MDRequest> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looked up by position in the Co2Reflection descriptor's message list; SecurityChannel uses
      // position 0.
      get { return Co2Reflection.Descriptor.MessageTypes[1]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MDRequest() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MDRequest(MDRequest other) : this() {
      // The channel list is cloned into a new list, so adding or removing entries on the copy
      // leaves the original's list as it was.
      channels_ = other.channels_.Clone();
      host_ = other.host_;
      flags_ = other.flags_;
      discoverNewChannels_ = other.discoverNewChannels_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MDRequest Clone() {
      return new MDRequest(this);
    }

    /// <summary>Field number for the "Channels" field.</summary>
    public const int ChannelsFieldNumber = 1;
    /// <summary>
    /// Tag 10 is field 1 with wire type 2 (length-delimited): 1 &lt;&lt; 3 | 2 = 10. Each
    /// SecurityChannel goes out as its own tagged, length-prefixed entry.
    /// </summary>
    private static readonly pb::FieldCodec<global::briribex.co2.SecurityChannel> _repeated_channels_codec
        = pb::FieldCodec.ForMessage(10, global::briribex.co2.SecurityChannel.Parser);
    /// <summary>
    /// Readonly and created up front, so Channels never returns null; callers change the list's
    /// contents but cannot replace the list.
    /// </summary>
    private readonly pbc::RepeatedField<global::briribex.co2.SecurityChannel> channels_ = new pbc::RepeatedField<global::briribex.co2.SecurityChannel>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::briribex.co2.SecurityChannel> Channels {
      get { return channels_; }
    }

    /// <summary>Field number for the "Host" field.</summary>
    public const int HostFieldNumber = 2;
    /// <summary>
    /// Empty string is the unset value and is never written to the wire.
    /// </summary>
    private string host_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Host {
      get { return host_; }
      set {
          // Null is rejected here; assign an empty string to clear the host.
          host_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Flags" field.</summary>
    public const int FlagsFieldNumber = 4;
    /// <summary>
    /// Raw unsigned word with no validation on set; zero means unset and produces no bytes.
    /// </summary>
    private uint flags_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint Flags {
      get { return flags_; }
      set {
          flags_ = value;
      }
    }

    /// <summary>Field number for the "DiscoverNewChannels" field.</summary>
    public const int DiscoverNewChannelsFieldNumber = 5;
    /// <summary>
    /// Defaults to None (0), which is also the value WriteTo omits.
    /// </summary>
    private global::briribex.co2.MDRequest.Types.Discover discoverNewChannels_ = global::briribex.co2.MDRequest.Types.Discover.None;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.co2.MDRequest.Types.Discover DiscoverNewChannels {
      get { return discoverNewChannels_; }
      set {
          discoverNewChannels_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as MDRequest);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(MDRequest other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // RepeatedField equality compares count and then each element in order, so the same channels
      // in a different order make two requests unequal.
      if(!channels_.Equals(other.channels_)) return false;
      if (Host != other.Host) return false;
      if (Flags != other.Flags) return false;
      if (DiscoverNewChannels != other.DiscoverNewChannels) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      hash ^= channels_.GetHashCode();
      // Fields at their default are left out of the hash; this stays consistent with Equals
      // because equal requests hold the same values.
      if (Host.Length != 0) hash ^= Host.GetHashCode();
      if (Flags != 0) hash ^= Flags.GetHashCode();
      if (DiscoverNewChannels != 0) hash ^= DiscoverNewChannels.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Fields are written in ascending field number: channels first, then host, flags and
      // discovery mode.
      channels_.WriteTo(output, _repeated_channels_codec);
      if (Host.Length != 0) {
        // 18 = field 2 << 3 | wire type 2, a length-delimited string.
        output.WriteRawTag(18);
        output.WriteString(Host);
      }
      if (Flags != 0) {
        // 32 = field 4 << 3 | wire type 0, a varint.
        output.WriteRawTag(32);
        output.WriteUInt32(Flags);
      }
      if (DiscoverNewChannels != 0) {
        // 40 = field 5 << 3 | varint; the enum is written as its int value.
        output.WriteRawTag(40);
        output.WriteEnum((int) DiscoverNewChannels);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // Must agree with WriteTo byte for byte, because the result is used to size buffers and
      // length prefixes.
      size += channels_.CalculateSize(_repeated_channels_codec);
      if (Host.Length != 0) {
        // One tag byte plus the length prefix and UTF-8 bytes; for Host = "abc" that is 1 + 1 + 3
        // = 5.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Host);
      }
      if (Flags != 0) {
        // Flags = 300 needs a two-byte varint, giving 1 + 2 = 3.
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(Flags);
      }
      if (DiscoverNewChannels != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) DiscoverNewChannels);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(MDRequest other) {
      if (other == null) {
        return;
      }
      // Channels from other are appended after the existing ones and do not replace them.
      channels_.Add(other.channels_);
      // A default value in other cannot clear a field here: merging a request whose Host is empty
      // leaves this Host unchanged.
      if (other.Host.Length != 0) {
        Host = other.Host;
      }
      if (other.Flags != 0) {
        Flags = other.Flags;
      }
      if (other.DiscoverNewChannels != 0) {
        DiscoverNewChannels = other.DiscoverNewChannels;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop. A tag seen twice is applied
      // twice, so the last scalar value wins and every channels occurrence appends.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unrecognized tags, including a known field number arriving with a different wire
            // type, are kept in _unknownFields rather than dropped.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            channels_.AddEntriesFrom(input, _repeated_channels_codec);
            break;
          }
          case 18: {
            Host = input.ReadString();
            break;
          }
          case 32: {
            Flags = input.ReadUInt32();
            break;
          }
          case 40: {
            // Assigned straight to the backing field; an int with no matching Discover name is
            // still stored as that number.
            discoverNewChannels_ = (global::briribex.co2.MDRequest.Types.Discover) input.ReadEnum();
            break;
          }
        }
      }
    }

    pbr::MessageDescriptor briribex.api.IImmutableMessage.Descriptor {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      get { return Descriptor; }
    }

    /// <summary>
    /// Passes this instance to the MDRequestImmutable constructor.
    /// </summary>
    public MDRequestImmutable immutable() {
      return new MDRequestImmutable(this);
    }

    #region Nested types
    /// <summary>Container for nested types declared in the MDRequest message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static class Types {
      /// <summary>
      /// --- specify whether to subscribe for brand new channels that SPARK connects to ---
      /// </summary>
      public enum Discover {
        /// <summary>
        /// Zero is the default and the value left off the wire.
        /// </summary>
        [pbr::OriginalName("DISCOVER_NONE")] None = 0,
        [pbr::OriginalName("DISCOVER_REAL")] Real = 1,
        [pbr::OriginalName("DISCOVER_ALL")] All = 2,
      }

      public enum Flags {
        [pbr::OriginalName("SECURITY")] Security = 0,
        [pbr::OriginalName("BBO")] Bbo = 1,
        [pbr::OriginalName("DIRECT")] Direct = 2,
        [pbr::OriginalName("LAST_TRADE")] LastTrade = 4,
        [pbr::OriginalName("TRADE_LOG")] TradeLog = 8,
        [pbr::OriginalName("RFQ")] Rfq = 16,
        [pbr::OriginalName("MISC")] Misc = 48,
        [pbr::OriginalName("IMPLIED")] Implied = 64,
      }

    }
    #endregion
  }

  #endregion

}

#endregion
