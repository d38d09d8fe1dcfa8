/*
 * Persisted shell layout records serialized with protobuf-net: a window's geometry and display
 * flags, the state of a window together with its owner and opaque application bytes, and a
 * module's named opaque bytes. The numbers in the ProtoMember attributes identify fields in stored
 * data, so renumbering a member makes earlier saved data unreadable for that member.
 */
using System.Windows.Controls;
using ProtoBuf;
using System.ComponentModel;

namespace pelvario.ui.shell
{
	[ProtoContract]
	public class WindowPosition
	{
		[ProtoMember(3)] public int    width;
		[ProtoMember(4)] public int    height;
		[ProtoMember(5)] public int    left;
		[ProtoMember(6)] public int    top;
		[ProtoMember(7)] public bool   is_maximized;
		[ProtoMember(8)] public string host_id;
		[ProtoMember(9)] public int    tab_index;
		/// <summary>
		/// protobuf-net does not write a value that equals its DefaultValue, so false is not stored
		/// here.
		/// </summary>
		[ProtoMember(100), DefaultValue(false)]    public bool   horizontal;
		/// <summary>
		/// The initializer matches DefaultValue(true), so a record stored without this field reads
		/// back as true.
		/// </summary>
		[ProtoMember(101), DefaultValue(true)]     public bool   show_text = true;
		[ProtoMember(102), DefaultValue(true)]     public bool   always_on_top = true;
        [ProtoMember(104)]     public string custom_title;
	}

	[ProtoContract]
	public class WindowState
	{
		[ProtoMember(1)] public string         owner;
		[ProtoMember(2)] public byte[]         app_data;
		[ProtoMember(8)] public WindowPosition position;
		[ProtoMember(9)] public string title;
	}

	[ProtoContract]
	public class ModuleState
	{
		[ProtoMember(1)] public string name;
		[ProtoMember(2)] public byte[] app_data;
	}
}
