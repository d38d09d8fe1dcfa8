/*
 * A protobuf-net message holding an optional request_id and an optional timestamp. Fields with
 * unknown tags are kept in an extension object, so they survive a round trip.
 */
using System;
using ProtoBuf;

namespace order_2
{
	[ProtoContract]
	public class OrderRequestAck : IExtensible
	{
		private IExtension __pbn__extensionData;
		private uint? __pbn__request_id;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			=> Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

		[ProtoMember(1)]
		public uint request_id
		{
			get => __pbn__request_id ?? default;
			set => __pbn__request_id = value;
		}
		/// <summary>
		/// An unset id reads as 0 but is left off the wire.
		/// </summary>
		public bool ShouldSerializerequest_id() => __pbn__request_id != null;
		public void Resetrequest_id() => __pbn__request_id = null;

		[ProtoMember(2), CompatibilityLevel(CompatibilityLevel.Level300)]
		public DateTime? when { get; set; }
	}
}
