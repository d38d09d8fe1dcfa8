/*
 * Declares protobuf-net message shapes. PersistMessage holds one item: an optional security key,
 * two strings and a byte payload. PersistedItems wraps a list of these so a batch can be
 * serialized as one message.
 */
using Newtonsoft.Json.Linq;
using ProtoBuf;
using System;
using System.Collections.Generic;
using Guid = System.Guid;
using Int64 = System.Int64;
using briribex.api;

namespace pelvario.spark
{
	static class SparkBusData
	{
		[ProtoContract(Name = "PersistMessage")]
		public class PersistMessage
		{
			/// <summary>
			/// The ProtoMember numbers are the wire tags. Renumbering a field stops earlier
			/// serialized data from mapping back to it.
			/// </summary>
			[ProtoMember(10)]
			public uint? security_key;

			[ProtoMember(20)]
			public string data_type;	//	- instrument

			[ProtoMember(30)]
			public string instance;		//	- security

			[ProtoMember(40)]
			public byte[] data;			//	- data

			/// <summary>
			/// The parameterless constructor gives a null key, empty strings and an empty array, so
			/// these fields start non-null.
			/// </summary>
			public PersistMessage( ) : this( default(uint?), string.Empty, string.Empty, new byte[ ] { } ) { }

			public PersistMessage(uint? security_key, string data_type, string instance, byte[] data)
			{
				this.security_key = security_key;
				this.data_type = data_type;
				this.instance = instance;
				this.data = data;
			}
		}


		[ProtoContract(Name = "PersistedItems")]
		public class PersistedItems
		{
			[ProtoMember(10)]
			public List<PersistMessage> items;

			/// <summary>
			/// Starts with an empty list rather than null, so items can be added at once.
			/// </summary>
			public PersistedItems( ) : this( new List<PersistMessage>( ) )
			{

			}

			public PersistedItems(List<PersistMessage> items)
			{
				this.items = items;
			}
		}

	}
}
