/*
 * Protobuf-serialisable instrument kinds. Invalid comes first, so it is the default value.
 */
using ProtoBuf;
namespace briribex.config {

	[ProtoContract()]
	public enum InstrumentType
	{
		Invalid,
		Future,
		Cash,
		Put,
		Call,
		Equity,
		Spread,
		Bond,
		Strategy
	}
}
