/*
 * Holds five port numbers as a protobuf-net message. Each port keeps a nullable int, so an unset
 * port reads as 0 and is not written. Only the matching ShouldSerialize method tells an unset port
 * from an explicit 0.
 */
namespace briribex.config
{
	[global::ProtoBuf.ProtoContract()]
	public class Ports : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension __pbn__extensionData;
		private int? __pbn__config_port;
		private int? __pbn__zalsator_port;
		private int? __pbn__glbx_sim_fix_port;
		private int? __pbn__ice_sim_fix_port;
		private int? __pbn__replicator_port;

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			=> global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

		[global::ProtoBuf.ProtoMember(1)]
		public int config_port
		{
			// The values are plain ints with no range check, so negative values or values above
			// 65535 are stored as given.
			get { return __pbn__config_port ?? default(int); }
			set { __pbn__config_port = value; }
		}
		public bool ShouldSerializeconfig_port() => __pbn__config_port != null;
		public void Resetconfig_port() => __pbn__config_port = null;

		[global::ProtoBuf.ProtoMember(2)]
		public int zalsator_port
		{
			get { return __pbn__zalsator_port ?? default(int); }
			set { __pbn__zalsator_port = value; }
		}
		public bool ShouldSerializeqbus_port() => __pbn__zalsator_port != null;
		public void Resetqbus_port() => __pbn__zalsator_port = null;

		[global::ProtoBuf.ProtoMember(3)]
		public int glbx_sim_fix_port
		{
			get { return __pbn__glbx_sim_fix_port ?? default(int); }
			set { __pbn__glbx_sim_fix_port = value; }
		}
		public bool ShouldSerializeglbx_sim_fix_port() => __pbn__glbx_sim_fix_port != null;
		public void Resetglbx_sim_fix_port() => __pbn__glbx_sim_fix_port = null;

		/// <summary>
		/// ice_sim_fix_port uses tag 5 and sits before replicator_port with tag 4. Wire identity
		/// comes from the tag, not from source order, so moving members is harmless, but changing
		/// tags is not.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5)]
		public int ice_sim_fix_port
		{
			get { return __pbn__ice_sim_fix_port ?? default(int); }
			set { __pbn__ice_sim_fix_port = value; }
		}
		public bool ShouldSerializeice_sim_fix_port() => __pbn__ice_sim_fix_port != null;
		public void Resetice_sim_fix_port() => __pbn__ice_sim_fix_port = null;

		[global::ProtoBuf.ProtoMember(4)]
		public int replicator_port
		{
			get { return __pbn__replicator_port ?? default(int); }
			set { __pbn__replicator_port = value; }
		}
		public bool ShouldSerializereplicator_port() => __pbn__replicator_port != null;
		public void Resetreplicator_port() => __pbn__replicator_port = null;
	}

}
