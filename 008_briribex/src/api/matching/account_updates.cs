/*
 * Defines two protobuf message classes and a client for a matching-engine service that sends them
 * over a shared channel. BlockTradeExecutionResponse holds a success flag, a message, a signature,
 * a timestamp and a list of trade entries, and encodes and decodes itself in the protobuf wire
 * format. VoidMessage declares no fields and keeps whatever it reads as unknown fields.
 * MatchingEngineService owns a ClientChannel. Each operation goes out as a request tagged with an
 * integer method index, in a Task-returning form and a blocking form that waits on that task.
 * Subscriptions stream decoded rows and rebuild them per string key, taken from Name for engine
 * definitions and from BlockTradeSignature for block trades.
 */
using Google.Protobuf.Collections;
using briribex.api.core;
using System;
using System.Threading.Tasks;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;

namespace briribex.api.matching
{
	#region Messages

	/// <summary>
	/// Response to a block trade execution with fields 1, 2, 10, 20 and 50. Each wire tag is (field
	/// number &lt;&lt; 3) | wire type, so field 1 as a varint gives 8 and field 2 as
	/// length-delimited gives 18.
	/// </summary>
	public sealed class BlockTradeExecutionResponse : pb::IMessage<BlockTradeExecutionResponse>, IImmutableMessage {
		private Google.Protobuf.UnknownFieldSet _unknownFields;
		/// <summary>
		/// A single static parser shared by all callers; its factory makes an empty instance for
		/// each message it parses.
		/// </summary>
		private static readonly pb::MessageParser<BlockTradeExecutionResponse> _parser = new pb::MessageParser<BlockTradeExecutionResponse>(() => new BlockTradeExecutionResponse());
		public static Google.Protobuf.MessageParser<BlockTradeExecutionResponse> Parser { get { return _parser; } }
		/// <summary>
		/// Looks up position 9 in the message types registered by MatchingEngineServiceReflection,
		/// so this index has to agree with that descriptor's ordering.
		/// </summary>
		public static Google.Protobuf.Reflection.MessageDescriptor Descriptor { get { return MatchingEngineServiceReflection.Descriptor.MessageTypes[9]; } }
		Google.Protobuf.Reflection.MessageDescriptor pb::IMessage.Descriptor {
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
			get { return Descriptor; }
		}

		public BlockTradeExecutionResponse() {
		}

		/// <summary>
		/// Copy constructor. The bool and strings are assigned directly, since strings are
		/// immutable. The timestamp, the repeated trades and the unknown fields are cloned, so
		/// later changes to the source's mutable parts do not reach the copy.
		/// </summary>
		public BlockTradeExecutionResponse(BlockTradeExecutionResponse other) : this() {
			success_ = other.success_;
			msg_ = other.msg_;
			blockTradeSignature_ = other.blockTradeSignature_;
			timestamp_ = other.timestamp_ != null ? other.timestamp_.Clone() : null;
			trades_ = other.trades_.Clone();
			_unknownFields = Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
		}

		public BlockTradeExecutionResponse Clone() {
			return new BlockTradeExecutionResponse(this);
		}

		public const int SuccessFieldNumber = 1;
		private bool success_;
		public bool Success {
			get { return success_; }
			set { success_ = value; }
		}

		public const int MsgFieldNumber = 2;
		/// <summary>
		/// Defaults to the empty string, which counts as unset and is never written. The setter
		/// rejects null through CheckNotNull, which throws ArgumentNullException.
		/// </summary>
		private string msg_ = "";
		public string Msg {
			get { return msg_; }
			set {
				msg_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
			}
		}

		/// <summary>
		/// Field 10, length-delimited, gives tag (10 &lt;&lt; 3) | 2 = 82, the value WriteTo and
		/// MergeFrom use.
		/// </summary>
		public const int BlockTradeSignatureFieldNumber = 10;
		private string blockTradeSignature_ = "";
		public string BlockTradeSignature {
			get { return blockTradeSignature_; }
			set {
				blockTradeSignature_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
			}
		}

		/// <summary>
		/// Field 20, length-delimited, gives tag (20 &lt;&lt; 3) | 2 = 162. Encoded as a varint
		/// that takes the two bytes 162 and 1, which is why CalculateSize counts 2 for this tag.
		/// Null means unset, and the setter accepts null.
		/// </summary>
		public const int TimestampFieldNumber = 20;
		private Google.Protobuf.WellKnownTypes.Timestamp timestamp_;
		public Google.Protobuf.WellKnownTypes.Timestamp Timestamp {
			get { return timestamp_; }
			set {
				timestamp_ = value;
			}
		}

		public const int TradesFieldNumber = 50;
		/// <summary>
		/// Field 50, length-delimited, gives tag (50 &lt;&lt; 3) | 2 = 402; the codec writes that
		/// tag before each entry.
		/// </summary>
		private static readonly pb::FieldCodec<BlockTradeEntry> _repeated_trades_codec
			= pb::FieldCodec.ForMessage(402, BlockTradeEntry.Parser);
		/// <summary>
		/// Readonly and exposed without a setter, so callers change the list in place. It is never
		/// null, which lets Equals, GetHashCode and WriteTo use it without checks.
		/// </summary>
		private readonly pbc::RepeatedField<BlockTradeEntry> trades_ = new pbc::RepeatedField<BlockTradeEntry>();
		public pbc::RepeatedField<BlockTradeEntry> Trades {
			get { return trades_; }
		}

		public override bool Equals(object other) {
			return Equals(other as BlockTradeExecutionResponse);
		}

		/// <summary>
		/// Compares field by field. The timestamp goes through object.Equals so that two nulls
		/// match. The trade list is compared entry by entry, and unknown fields take part too, so
		/// two messages that differ only in unrecognised data are not equal.
		/// </summary>
		public bool Equals(BlockTradeExecutionResponse other) {
			if (ReferenceEquals(other, null)) {
				return false;
			}
			if (ReferenceEquals(other, this)) {
				return true;
			}
			if (Success != other.Success) return false;
			if (Msg != other.Msg) return false;
			if (BlockTradeSignature != other.BlockTradeSignature) return false;
			if (!object.Equals(Timestamp, other.Timestamp)) return false;
			if (!trades_.Equals(other.trades_)) return false;
			return Equals(_unknownFields, other._unknownFields);
		}

		/// <summary>
		/// Starts at 1 and XORs in only fields holding non-default values, the same rule WriteTo
		/// uses, so messages that Equals treats as equal get the same hash.
		/// </summary>
		public override int GetHashCode() {
			int hash = 1;
			if (Success != false) hash ^= Success.GetHashCode();
			if (Msg.Length != 0) hash ^= Msg.GetHashCode();
			if (BlockTradeSignature.Length != 0) hash ^= BlockTradeSignature.GetHashCode();
			if (timestamp_ != null) hash ^= Timestamp.GetHashCode();
			hash ^= trades_.GetHashCode();
			if (_unknownFields != null) {
				hash ^= _unknownFields.GetHashCode();
			}
			return hash;
		}

		public override string ToString() {
			return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
		}

		/// <summary>
		/// Writes fields in ascending field-number order and skips each scalar at its default
		/// (false, empty string, null timestamp), so a default message with no unknown fields
		/// writes zero bytes.
		/// </summary>
		public void WriteTo(pb::CodedOutputStream output) {
			if (Success != false) {
				output.WriteRawTag(8);
				output.WriteBool(Success);
			}
			if (Msg.Length != 0) {
				output.WriteRawTag(18);
				output.WriteString(Msg);
			}
			if (BlockTradeSignature.Length != 0) {
				output.WriteRawTag(82);
				output.WriteString(BlockTradeSignature);
			}
			if (timestamp_ != null) {
				// The two-byte varint form of tag 162 worked out above.
				output.WriteRawTag(162, 1);
				output.WriteMessage(Timestamp);
			}
			// Writes every entry with tag 402; an empty list writes nothing.
			trades_.WriteTo(output, _repeated_trades_codec);
			if (_unknownFields != null) {
				// Unknown fields picked up by MergeFrom are written back out, so data from newer
				// schemas survives a round trip.
				_unknownFields.WriteTo(output);
			}
		}

		/// <summary>
		/// Has to mirror WriteTo exactly, branch for branch, or the length prefixes written for
		/// this message will not match its actual bytes.
		/// </summary>
		public int CalculateSize() {
			int size = 0;
			if (Success != false) {
				// One tag byte plus one byte for the bool value.
				size += 1 + 1;
			}
			if (Msg.Length != 0) {
				size += 1 + pb::CodedOutputStream.ComputeStringSize(Msg);
			}
			if (BlockTradeSignature.Length != 0) {
				size += 1 + pb::CodedOutputStream.ComputeStringSize(BlockTradeSignature);
			}
			if (timestamp_ != null) {
				// Two tag bytes, plus the nested message size, which ComputeMessageSize reports
				// including its length prefix.
				size += 2 + pb::CodedOutputStream.ComputeMessageSize(Timestamp);
			}
			size += trades_.CalculateSize(_repeated_trades_codec);
			if (_unknownFields != null) {
				size += _unknownFields.CalculateSize();
			}
			return size;
		}

		/// <summary>
		/// Merges another message into this one. A null argument does nothing. Scalars are copied
		/// only when the other side is non-default, so a false Success or an empty string there
		/// never clears a value here.
		/// </summary>
		public void MergeFrom(BlockTradeExecutionResponse other) {
			if (other == null) {
				return;
			}
			if (other.Success != false) {
				Success = other.Success;
			}
			if (other.Msg.Length != 0) {
				Msg = other.Msg;
			}
			if (other.BlockTradeSignature.Length != 0) {
				BlockTradeSignature = other.BlockTradeSignature;
			}
			// Merges the timestamp field by field instead of replacing it, creating an empty one
			// first when this side has none.
			if (other.timestamp_ != null) {
				if (timestamp_ == null) {
					timestamp_ = new Google.Protobuf.WellKnownTypes.Timestamp();
				}
				Timestamp.MergeFrom(other.Timestamp);
			}
			// Appends rather than replaces: 2 trades here merged with 3 from the other leaves 5.
			trades_.Add(other.trades_);
			_unknownFields = Google.Protobuf.UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
		}

		/// <summary>
		/// Reads tags until ReadTag returns 0 at the end of input. Fields already set are
		/// overwritten or appended to, so parsing into a non-empty message merges into it.
		/// </summary>
		public void MergeFrom(pb::CodedInputStream input) {
			uint tag;
			while ((tag = input.ReadTag()) != 0) {
				switch (tag) {
				default:
					// Any tag not listed below, including a known field number arriving with an
					// unexpected wire type, is kept in the unknown field set instead of being
					// dropped.
					_unknownFields = Google.Protobuf.UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
					break;
				case 8: {
					Success = input.ReadBool();
					break;
				}
				case 18: {
					Msg = input.ReadString();
					break;
				}
				case 82: {
					BlockTradeSignature = input.ReadString();
					break;
				}
				// ReadTag returns the decoded tag value, so the two-byte tag arrives here as 162.
				// Repeated occurrences merge into the same Timestamp instance.
				case 162: {
					if (timestamp_ == null) {
						timestamp_ = new Google.Protobuf.WellKnownTypes.Timestamp();
					}
					input.ReadMessage(timestamp_);
					break;
				}
				// Each occurrence of tag 402 appends the entries it carries to the list.
				case 402: {
					trades_.AddEntriesFrom(input, _repeated_trades_codec);
					break;
				}
				}
			}
		}
		#region IImmutableMessage Members
		Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor { get { return Descriptor; } }
		/// <summary>
		/// Convert this message to an immutable message
		/// </summary>
		public BlockTradeExecutionResponseImmutable immutable() {
			return new BlockTradeExecutionResponseImmutable(this);
		}
		#endregion IMmutableMessage Members
	}

	/// <summary>
	/// Message with no declared fields, at position 10 in the reflection descriptor. Everything it
	/// parses lands in the unknown field set, so it writes nothing unless unknown data was merged
	/// in.
	/// </summary>
	public sealed class VoidMessage : Google.Protobuf.IMessage<VoidMessage>, IImmutableMessage {
		private Google.Protobuf.UnknownFieldSet _unknownFields;
		private static readonly pb::MessageParser<VoidMessage> _parser = new pb::MessageParser<VoidMessage>(() => new VoidMessage());
		public static Google.Protobuf.MessageParser<VoidMessage> Parser { get { return _parser; } }
		public static Google.Protobuf.Reflection.MessageDescriptor Descriptor { get { return MatchingEngineServiceReflection.Descriptor.MessageTypes[10]; } }
		Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor {
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
			get { return Descriptor; }
		}

		public VoidMessage() {
		}

		public VoidMessage(VoidMessage other) : this() {
			_unknownFields = Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
		}

		public VoidMessage Clone() {
			return new VoidMessage(this);
		}

		public override bool Equals(object other) {
			return Equals(other as VoidMessage);
		}

		public bool Equals(VoidMessage other) {
			if (ReferenceEquals(other, null)) {
				return false;
			}
			if (ReferenceEquals(other, this)) {
				return true;
			}
			return Equals(_unknownFields, other._unknownFields);
		}

		/// <summary>
		/// Gives 1 for every instance that carries no unknown fields.
		/// </summary>
		public override int GetHashCode() {
			int hash = 1;
			if (_unknownFields != null) {
				hash ^= _unknownFields.GetHashCode();
			}
			return hash;
		}

		public override string ToString() {
			return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
		}

		public void WriteTo(pb::CodedOutputStream output) {
			if (_unknownFields != null) {
				_unknownFields.WriteTo(output);
			}
		}

		public int CalculateSize() {
			int size = 0;
			if (_unknownFields != null) {
				size += _unknownFields.CalculateSize();
			}
			return size;
		}

		public void MergeFrom(VoidMessage other) {
			if (other == null) {
				return;
			}
			_unknownFields = Google.Protobuf.UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
		}

		public void MergeFrom(pb::CodedInputStream input) {
			uint tag;
			while ((tag = input.ReadTag()) != 0) {
				// There are no case labels, so every tag takes the default branch and is stored as
				// unknown.
				switch (tag) {
				default:
					_unknownFields = Google.Protobuf.UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
					break;
				}
			}
		}
		#region IImmutableMessage Members
		Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor { get { return Descriptor; } }
		/// <summary>
		/// Convert this message to an immutable message
		/// </summary>
		public VoidMessageImmutable immutable() {
			return new VoidMessageImmutable(this);
		}
		#endregion IMmutableMessage Members
	}

	#endregion
	#region Services
	/// <summary>
	/// Client for the matching-engine operations. The constructor is private, so instances can only
	/// be built from inside the class. Dispose disposes the channel passed in, so this object owns
	/// it.
	/// </summary>
	public sealed class MatchingEngineService : briribex.api.core.IApiClient, IDisposable {
		private readonly briribex.api.core.ClientChannel _channel;

		private MatchingEngineService(briribex.api.core.ClientChannel channel) {
			_channel = channel;
		}
		public void Dispose() {
			_channel.Dispose();
		}

		/// <summary>
		/// Sends the request with method index 0 and returns the pending result. Indexes 0 to 9
		/// each identify one operation, and the mutable and immutable overloads of an operation
		/// share the same index.
		/// </summary>
		public Task<briribex.api.core.Result<ResultMessage>> add_security_async(StaticSecurityWrapper request) {
			return _channel.send<StaticSecurityWrapper, ResultMessage>(0, request);
		}
		internal Task<briribex.api.core.Result<ResultMessage>> add_security_async(StaticSecurityWrapperImmutable request) {
			return _channel.send<StaticSecurityWrapperImmutable, ResultMessage>(0, request);
		}

		/// <summary>
		/// Blocking form. It calls is_sync_call_ok first and throws ApiException when the current
		/// thread may not block. Otherwise it waits through Task.Result, which rethrows a task
		/// failure wrapped in AggregateException, and returns the value inside the Result.
		/// </summary>
		public ResultMessage add_security(StaticSecurityWrapper request) {
			if (_channel.is_sync_call_ok()) {
				return add_security_async(request).Result.value;
			}
			throw new briribex.api.core.ApiException("API blocking call cannot be made on this thread. Please use add_security_async instead.");
		}
		/// <summary>
		/// Internal overload taking the immutable request; it follows the same check-then-wait path
		/// as the public one.
		/// </summary>
		internal ResultMessage add_security(StaticSecurityWrapperImmutable request) {
			if (_channel.is_sync_call_ok()) {
				return add_security_async(request).Result.value;
			}
			throw new briribex.api.core.ApiException("API blocking call cannot be made on this thread. Please use add_security_async instead.");
		}


		/// <summary>
		/// Adjustment request on method index 1, answered with a ResultMessage.
		/// </summary>
		public Task<briribex.api.core.Result<ResultMessage>> request_adjustment_async(TradeAdjustRequest request) {
			return _channel.send<TradeAdjustRequest, ResultMessage>(1, request);
		}
		internal Task<briribex.api.core.Result<ResultMessage>> request_adjustment_async(TradeAdjustRequestImmutable request) {
			return _channel.send<TradeAdjustRequestImmutable, ResultMessage>(1, request);
		}

		/// <summary>
		/// Blocking counterpart on index 1, with the same thread check as the other blocking calls.
		/// </summary>
		public ResultMessage request_adjustment(TradeAdjustRequest request) {
			if (_channel.is_sync_call_ok()) {
				return request_adjustment_async(request).Result.value;
			}
			throw new briribex.api.core.ApiException("API blocking call cannot be made on this thread. Please use request_adjustment_async instead.");
		}
		internal ResultMessage request_adjustment(TradeAdjustRequestImmutable request) {
			if (_channel.is_sync_call_ok()) {
				return request_adjustment_async(request).Result.value;
			}
			throw new briribex.api.core.ApiException("API blocking call cannot be made on this thread. Please use request_adjustment_async instead.");
		}


		/// <summary>
		/// Adds a matching engine through method index 2.
		/// </summary>
		public Task<briribex.api.core.Result<ResultMessage>> add_matching_engine_async(AddMatchingEngineRequest request) {
			return _channel.send<AddMatchingEngineRequest, ResultMessage>(2, request);
		}
		internal Task<briribex.api.core.Result<ResultMessage>> add_matching_engine_async(AddMatchingEngineRequestImmutable request) {
			return _channel.send<AddMatchingEngineRequestImmutable, ResultMessage>(2, request);
		}
		public ResultMessage add_matching_engine(AddMatchingEngineRequest request) {
			if (_channel.is_sync_call_ok()) {
				return add_matching_engine_async(request).Result.value;
			}
			throw new briribex.api.core.ApiException("API blocking call cannot be made on this thread. Please use add_matching_engine_async instead.");
		}
		internal ResultMessage add_matching_engine(AddMatchingEngineRequestImmutable request) {
			if (_channel.is_sync_call_ok()) {
				return add_matching_engine_async(request).Result.value;
			}
			throw new briribex.api.core.ApiException("API blocking call cannot be made on this thread. Please use add_matching_engine_async instead.");
		}


		/// <summary>
		/// Updates a matching engine through method index 3.
		/// </summary>
		public Task<briribex.api.core.Result<ResultMessage>> update_matching_engine_async(UpdateMatchingEngineRequest request) {
			return _channel.send<UpdateMatchingEngineRequest, ResultMessage>(3, request);
		}
		internal Task<briribex.api.core.Result<ResultMessage>> update_matching_engine_async(UpdateMatchingEngineRequestImmutable request) {
			return _channel.send<UpdateMatchingEngineRequestImmutable, ResultMessage>(3, request);
		}
		public ResultMessage update_matching_engine(UpdateMatchingEngineRequest request) {
			if (_channel.is_sync_call_ok()) {
				return update_matching_engine_async(request).Result.value;
			}
			throw new briribex.api.core.ApiException("API blocking call cannot be made on this thread. Please use update_matching_engine_async instead.");
		}
		internal ResultMessage update_matching_engine(UpdateMatchingEngineRequestImmutable request) {
			if (_channel.is_sync_call_ok()) {
				return update_matching_engine_async(request).Result.value;
			}
			throw new briribex.api.core.ApiException("API blocking call cannot be made on this thread. Please use update_matching_engine_async instead.");
		}


		/// <summary>
		/// Removes a matching engine through method index 4.
		/// </summary>
		public Task<briribex.api.core.Result<ResultMessage>> remove_matching_engine_async(RemoveMatchingEngineRequest request) {
			return _channel.send<RemoveMatchingEngineRequest, ResultMessage>(4, request);
		}
		internal Task<briribex.api.core.Result<ResultMessage>> remove_matching_engine_async(RemoveMatchingEngineRequestImmutable request) {
			return _channel.send<RemoveMatchingEngineRequestImmutable, ResultMessage>(4, request);
		}
		public ResultMessage remove_matching_engine(RemoveMatchingEngineRequest request) {
			if (_channel.is_sync_call_ok()) {
				return remove_matching_engine_async(request).Result.value;
			}
			throw new briribex.api.core.ApiException("API blocking call cannot be made on this thread. Please use remove_matching_engine_async instead.");
		}
		internal ResultMessage remove_matching_engine(RemoveMatchingEngineRequestImmutable request) {
			if (_channel.is_sync_call_ok()) {
				return remove_matching_engine_async(request).Result.value;
			}
			throw new briribex.api.core.ApiException("API blocking call cannot be made on this thread. Please use remove_matching_engine_async instead.");
		}


		/// <summary>
		/// Opens stream 5 on topic "matching_engines", with an optional qualifier passed through to
		/// the channel. It decodes each item with the MatchingEngineDefinition parser and keeps it
		/// unchanged, then hands the stream to reconstitute, keyed by engine Name.
		/// </summary>
		public IObservable<core.Update<MatchingEngineDefinition, string>> subscribe_matching_engines(string qualifier = null) {
			return _channel.subscribe<MatchingEngineDefinition, MatchingEngineDefinition>(5, "matching_engines", qualifier, MatchingEngineDefinition.Parser, a => a).reconstitute<MatchingEngineDefinition, string>(key);
		}
		/// <summary>
		/// Same stream and parser as above, but each decoded definition is cast to its immutable
		/// form before reconstitution. The key overload for the immutable type is then selected by
		/// its parameter type.
		/// </summary>
		public IObservable<core.Update<MatchingEngineDefinitionImmutable, string>> subscribei_matching_engines(string qualifier = null) {
			return _channel.subscribe<MatchingEngineDefinition, MatchingEngineDefinitionImmutable>(5, "matching_engines", qualifier, MatchingEngineDefinition.Parser, a => (MatchingEngineDefinitionImmutable)a).reconstitute<MatchingEngineDefinitionImmutable, string>(key);
		}

		/// <summary>
		/// The Name becomes the key, so rows that share a name are treated as the same engine by
		/// reconstitute.
		/// </summary>
		private static string key(MatchingEngineDefinition row) {
			return row.Name;
		}
		private static string key(MatchingEngineDefinitionImmutable row) {
			return row.Name;
		}

		/// <summary>
		/// Creates a block trade through method index 6, answered with a BlockTradeResponse.
		/// </summary>
		public Task<briribex.api.core.Result<BlockTradeResponse>> create_block_trade_async(BlockTradeCreate request) {
			return _channel.send<BlockTradeCreate, BlockTradeResponse>(6, request);
		}
		internal Task<briribex.api.core.Result<BlockTradeResponse>> create_block_trade_async(BlockTradeCreateImmutable request) {
			return _channel.send<BlockTradeCreateImmutable, BlockTradeResponse>(6, request);
		}

		/// <summary>
		/// Blocking form of create on index 6, under the same thread check.
		/// </summary>
		public BlockTradeResponse create_block_trade(BlockTradeCreate request) {
			if (_channel.is_sync_call_ok()) {
				return create_block_trade_async(request).Result.value;
			}
			throw new briribex.api.core.ApiException("API blocking call cannot be made on this thread. Please use create_block_trade_async instead.");
		}
		internal BlockTradeResponse create_block_trade(BlockTradeCreateImmutable request) {
			if (_channel.is_sync_call_ok()) {
				return create_block_trade_async(request).Result.value;
			}
			throw new briribex.api.core.ApiException("API blocking call cannot be made on this thread. Please use create_block_trade_async instead.");
		}


		/// <summary>
		/// Cancels a block trade through method index 7, also answered with a BlockTradeResponse.
		/// </summary>
		public Task<briribex.api.core.Result<BlockTradeResponse>> cancel_block_trade_async(BlockTradeCancelRequest request) {
			return _channel.send<BlockTradeCancelRequest, BlockTradeResponse>(7, request);
		}
		internal Task<briribex.api.core.Result<BlockTradeResponse>> cancel_block_trade_async(BlockTradeCancelRequestImmutable request) {
			return _channel.send<BlockTradeCancelRequestImmutable, BlockTradeResponse>(7, request);
		}
		public BlockTradeResponse cancel_block_trade(BlockTradeCancelRequest request) {
			if (_channel.is_sync_call_ok()) {
				return cancel_block_trade_async(request).Result.value;
			}
			throw new briribex.api.core.ApiException("API blocking call cannot be made on this thread. Please use cancel_block_trade_async instead.");
		}
		internal BlockTradeResponse cancel_block_trade(BlockTradeCancelRequestImmutable request) {
			if (_channel.is_sync_call_ok()) {
				return cancel_block_trade_async(request).Result.value;
			}
			throw new briribex.api.core.ApiException("API blocking call cannot be made on this thread. Please use cancel_block_trade_async instead.");
		}


		/// <summary>
		/// Executes a block trade through method index 8. The reply is the
		/// BlockTradeExecutionResponse defined above.
		/// </summary>
		public Task<briribex.api.core.Result<BlockTradeExecutionResponse>> execute_block_trade_async(BlockTradeExecution request) {
			return _channel.send<BlockTradeExecution, BlockTradeExecutionResponse>(8, request);
		}
		internal Task<briribex.api.core.Result<BlockTradeExecutionResponse>> execute_block_trade_async(BlockTradeExecutionImmutable request) {
			return _channel.send<BlockTradeExecutionImmutable, BlockTradeExecutionResponse>(8, request);
		}
		/// <summary>
		/// Blocking execute; when it is allowed it waits on index 8 and returns the response
		/// message.
		/// </summary>
		public BlockTradeExecutionResponse execute_block_trade(BlockTradeExecution request) {
			if (_channel.is_sync_call_ok()) {
				return execute_block_trade_async(request).Result.value;
			}
			throw new briribex.api.core.ApiException("API blocking call cannot be made on this thread. Please use execute_block_trade_async instead.");
		}
		internal BlockTradeExecutionResponse execute_block_trade(BlockTradeExecutionImmutable request) {
			if (_channel.is_sync_call_ok()) {
				return execute_block_trade_async(request).Result.value;
			}
			throw new briribex.api.core.ApiException("API blocking call cannot be made on this thread. Please use execute_block_trade_async instead.");
		}


		/// <summary>
		/// Opens stream 9 on topic "block_trades", decoding each item as a
		/// BlockTradeExecutionResponse, and reconstitutes it keyed by BlockTradeSignature.
		/// </summary>
		public IObservable<core.Update<BlockTradeExecutionResponse, string>> subscribe_block_trades(string qualifier = null) {
			return _channel.subscribe<BlockTradeExecutionResponse, BlockTradeExecutionResponse>(9, "block_trades", qualifier, BlockTradeExecutionResponse.Parser, a => a).reconstitute<BlockTradeExecutionResponse, string>(key);
		}
		/// <summary>
		/// Immutable variant of the block trade stream, casting each decoded response before keying
		/// it.
		/// </summary>
		public IObservable<core.Update<BlockTradeExecutionResponseImmutable, string>> subscribei_block_trades(string qualifier = null) {
			return _channel.subscribe<BlockTradeExecutionResponse, BlockTradeExecutionResponseImmutable>(9, "block_trades", qualifier, BlockTradeExecutionResponse.Parser, a => (BlockTradeExecutionResponseImmutable)a).reconstitute<BlockTradeExecutionResponseImmutable, string>(key);
		}

		/// <summary>
		/// The signature, field 10 of the response, becomes the key, so updates carrying the same
		/// signature refer to the same block trade.
		/// </summary>
		private static string key(BlockTradeExecutionResponse row) {
			return row.BlockTradeSignature;
		}
		private static string key(BlockTradeExecutionResponseImmutable row) {
			return row.BlockTradeSignature;
		}


	}
	#endregion
}
