/*
 * Defines the protobuf messages for a fungible commodity lookup and a client that sends such
 * lookups and contract lookups over a ClientChannel. The request carries one unsigned id and the
 * response carries a list of Product messages. Each message writes itself with WriteTo and
 * CalculateSize and reads with MergeFrom, keeping unrecognized fields in _unknownFields so they
 * are written back out. The service passes a method index (0 for contract, 1 for fungible
 * commodity) and the request to _channel.send. Its blocking variants first ask the channel whether
 * a synchronous call is allowed and throw ApiException if not.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
using scgio = global::System.IO;
using sctf = System.Threading.Tasks;
using briribex.api;
using briribex.api.core;
using System;
using System.Diagnostics;
namespace briribex.api.md
{

	/// <summary>
	/// Request message with a single commodity id; an id of 0 is the proto3 default and is treated
	/// as absent.
	/// </summary>
	public sealed class QUAREVIAFungibleComodityRequest : pb::IMessage<QUAREVIAFungibleComodityRequest>, IImmutableMessage
	{
		/// <summary>
		/// The factory yields an empty message that the parser then fills through MergeFrom.
		/// </summary>
		private static readonly pb::MessageParser<QUAREVIAFungibleComodityRequest> _parser = new pb::MessageParser<QUAREVIAFungibleComodityRequest>(() => new QUAREVIAFungibleComodityRequest());
		/// <summary>
		/// Stays null until an unrecognized tag is read or merged, which is why every use checks
		/// for null.
		/// </summary>
		private pb::UnknownFieldSet _unknownFields;

		[DebuggerNonUserCode]
		public static pb::MessageParser<QUAREVIAFungibleComodityRequest> Parser { get { return _parser; } }

		[DebuggerNonUserCode]
		public static pbr::MessageDescriptor Descriptor {
			// Index 3 in the descriptor's message list; it must match this message's position in
			// the reflection data.
			get { return global::briribex.api.md.QUAREVIASymbolServiceReflection.Descriptor.MessageTypes[3]; }
		}

		[DebuggerNonUserCode]
		pbr::MessageDescriptor pb::IMessage.Descriptor {
			get { return Descriptor; }
		}

		[DebuggerNonUserCode]
		public QUAREVIAFungibleComodityRequest() {
		}

		[DebuggerNonUserCode]
		public QUAREVIAFungibleComodityRequest(QUAREVIAFungibleComodityRequest other) : this() {
			fungibleCommodityId_ = other.fungibleCommodityId_;
			// Clones the unknown field set rather than sharing the other message's reference.
			_unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
		}

		[DebuggerNonUserCode]
		public QUAREVIAFungibleComodityRequest Clone() {
			return new QUAREVIAFungibleComodityRequest(this);
		}

		/// <summary>Field number for the "fungible_commodity_id" field.</summary>
		public const int FungibleCommodityIdFieldNumber = 1;
		private uint fungibleCommodityId_;
		/// <summary>
		/// Commodity Identifier
		/// </summary>
		[DebuggerNonUserCode]
		public uint FungibleCommodityId {
			get { return fungibleCommodityId_; }
			set {
				fungibleCommodityId_ = value;
			}
		}

		[DebuggerNonUserCode]
		public override bool Equals(object other) {
			return Equals(other as QUAREVIAFungibleComodityRequest);
		}

		[DebuggerNonUserCode]
		public bool Equals(QUAREVIAFungibleComodityRequest other) {
			if (ReferenceEquals(other, null)) {
				return false;
			}
			if (ReferenceEquals(other, this)) {
				return true;
			}
			if (FungibleCommodityId != other.FungibleCommodityId) return false;
			return Equals(_unknownFields, other._unknownFields);
		}

		[DebuggerNonUserCode]
		public override int GetHashCode() {
			int hash = 1;
			// A zero id adds nothing, so an empty message with no unknown fields hashes to 1.
			if (FungibleCommodityId != 0) hash ^= FungibleCommodityId.GetHashCode();
			if (_unknownFields != null) {
				hash ^= _unknownFields.GetHashCode();
			}
			return hash;
		}

		[DebuggerNonUserCode]
		public override string ToString() {
			return pb::JsonFormatter.ToDiagnosticString(this);
		}

		[DebuggerNonUserCode]
		public void WriteTo(pb::CodedOutputStream output) {
			// Tag 8 is (field 1 << 3) | wire type 0 (varint); a zero id writes nothing at all.
			if (FungibleCommodityId != 0) {
				output.WriteRawTag(8);
				output.WriteUInt32(FungibleCommodityId);
			}
			if (_unknownFields != null) {
				_unknownFields.WriteTo(output);
			}
		}

		[DebuggerNonUserCode]
		public int CalculateSize() {
			int size = 0;
			if (FungibleCommodityId != 0) {
				// One byte for the tag plus the varint length; for example, id 300 needs 2 varint
				// bytes, giving 3.
				size += 1 + pb::CodedOutputStream.ComputeUInt32Size(FungibleCommodityId);
			}
			if (_unknownFields != null) {
				size += _unknownFields.CalculateSize();
			}
			return size;
		}

		[DebuggerNonUserCode]
		public void MergeFrom(QUAREVIAFungibleComodityRequest other) {
			if (other == null) {
				return;
			}
			// Only a nonzero id overwrites, so merging a message whose id is 0 cannot clear an id
			// already set.
			if (other.FungibleCommodityId != 0) {
				FungibleCommodityId = other.FungibleCommodityId;
			}
			_unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
		}

		[DebuggerNonUserCode]
		public void MergeFrom(pb::CodedInputStream input) {
			uint tag;
			// ReadTag returns 0 at end of input, which ends the loop.
			while ((tag = input.ReadTag()) != 0) {
				switch (tag) {
					default:
						// Any tag other than 8 is kept as an unknown field instead of being
						// dropped.
						_unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
						break;
					case 8: {
						FungibleCommodityId = input.ReadUInt32();
						break;
					}
				}
			}
		}

		pbr::MessageDescriptor IImmutableMessage.Descriptor {
			get { return Descriptor; }
		}
		/// <summary>
		/// Builds the immutable form of this request that the internal service overloads accept.
		/// </summary>
		public QUAREVIAFungibleComodityRequestImmutable immutable() { return new QUAREVIAFungibleComodityRequestImmutable(this); }
	}

	/// <summary>
	/// Response message holding a repeated list of Product messages under field 1.
	/// </summary>
	public sealed class QUAREVIAFungibleComodityResponse : pb::IMessage<QUAREVIAFungibleComodityResponse>, IImmutableMessage
	{
		private static readonly pb::MessageParser<QUAREVIAFungibleComodityResponse> _parser = new pb::MessageParser<QUAREVIAFungibleComodityResponse>(() => new QUAREVIAFungibleComodityResponse());
		private pb::UnknownFieldSet _unknownFields;

		[DebuggerNonUserCode]
		public static pb::MessageParser<QUAREVIAFungibleComodityResponse> Parser { get { return _parser; } }

		[DebuggerNonUserCode]
		public static pbr::MessageDescriptor Descriptor {
			get { return global::briribex.api.md.QUAREVIASymbolServiceReflection.Descriptor.MessageTypes[4]; }
		}

		[DebuggerNonUserCode]
		pbr::MessageDescriptor pb::IMessage.Descriptor {
			get { return Descriptor; }
		}

		/// <summary>
		/// Tag 10 is (field 1 &lt;&lt; 3) | wire type 2 (length-delimited), the encoding for each
		/// embedded Product.
		/// </summary>
		private static readonly pb::FieldCodec<global::briribex.api.Product> _repeated_product_codec
			= pb::FieldCodec.ForMessage(10, global::briribex.api.Product.Parser);
		/// <summary>
		/// The field is readonly and never null, so callers change the list in place through the
		/// Product property.
		/// </summary>
		private readonly pbc::RepeatedField<global::briribex.api.Product> product_ = new pbc::RepeatedField<global::briribex.api.Product>();

		[DebuggerNonUserCode]
		public QUAREVIAFungibleComodityResponse() {
		}

		[DebuggerNonUserCode]
		public QUAREVIAFungibleComodityResponse(QUAREVIAFungibleComodityResponse other) : this() {
			// The readonly field may still be reassigned here because this is a constructor; the
			// copy gets its own cloned list.
			product_ = other.product_.Clone();
			_unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
		}

		[DebuggerNonUserCode]
		public QUAREVIAFungibleComodityResponse Clone() {
			return new QUAREVIAFungibleComodityResponse(this);
		}

		/// <summary>Field number for the "product" field.</summary>
		public const int ProductFieldNumber = 1;
		[DebuggerNonUserCode]
		public pbc::RepeatedField<global::briribex.api.Product> Product {
			get { return product_; }
		}

		[DebuggerNonUserCode]
		public override bool Equals(object other) {
			return Equals(other as QUAREVIAFungibleComodityResponse);
		}

		[DebuggerNonUserCode]
		public bool Equals(QUAREVIAFungibleComodityResponse other) {
			if (ReferenceEquals(other, null)) {
				return false;
			}
			if (ReferenceEquals(other, this)) {
				return true;
			}
			// RepeatedField equality compares the elements in order, so the same products in a
			// different order are unequal.
			if(!product_.Equals(other.product_)) return false;
			return Equals(_unknownFields, other._unknownFields);
		}

		[DebuggerNonUserCode]
		public override int GetHashCode() {
			int hash = 1;
			// The list always contributes to the hash, even when it is empty.
			hash ^= product_.GetHashCode();
			if (_unknownFields != null) {
				hash ^= _unknownFields.GetHashCode();
			}
			return hash;
		}

		[DebuggerNonUserCode]
		public override string ToString() {
			return pb::JsonFormatter.ToDiagnosticString(this);
		}

		[DebuggerNonUserCode]
		public void WriteTo(pb::CodedOutputStream output) {
			// Each product is written as its own tag 10 record with a length prefix.
			product_.WriteTo(output, _repeated_product_codec);
			if (_unknownFields != null) {
				_unknownFields.WriteTo(output);
			}
		}

		[DebuggerNonUserCode]
		public int CalculateSize() {
			int size = 0;
			size += product_.CalculateSize(_repeated_product_codec);
			if (_unknownFields != null) {
				size += _unknownFields.CalculateSize();
			}
			return size;
		}

		[DebuggerNonUserCode]
		public void MergeFrom(QUAREVIAFungibleComodityResponse other) {
			if (other == null) {
				return;
			}
			// Merging appends the other message's products; merging the same response twice
			// duplicates them.
			product_.Add(other.product_);
			_unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
		}

		[DebuggerNonUserCode]
		public void MergeFrom(pb::CodedInputStream input) {
			uint tag;
			while ((tag = input.ReadTag()) != 0) {
				switch (tag) {
					default:
						_unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
						break;
					case 10: {
						// Each tag 10 record read adds one Product to the end of the list.
						product_.AddEntriesFrom(input, _repeated_product_codec);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Both IImmutableMessage.Descriptor and IMessage.Descriptor resolve to the same static
		/// descriptor.
		/// </summary>
		pbr::MessageDescriptor IImmutableMessage.Descriptor {
			get { return Descriptor; }
		}
		public QUAREVIAFungibleComodityResponseImmutable immutable() { return new QUAREVIAFungibleComodityResponseImmutable(this); }
	}

	/// <summary>
	/// Provides retrieval of the symbol metadata.
	/// </summary>
	public sealed class QUAREVIASymbolService : IApiClient, IDisposable
	{
		/// <summary>
		/// The service owns this channel; Dispose on the service disposes it.
		/// </summary>
		private readonly ClientChannel _channel;

		/// <summary>
		/// Private, so callers cannot create the service with new.
		/// </summary>
		private QUAREVIASymbolService(ClientChannel channel) {
			_channel = channel;
		}
		public void Dispose() {
			_channel.Dispose();
		}
		public sctf.Task<Result<global::briribex.api.md.QUAREVIAContractResponse>> get_quarevia_contract_async(QUAREVIAContractRequest request) {
			// Method index 0 selects the contract call on the channel; the index must match the
			// one the receiving side uses.
			return _channel.send<QUAREVIAContractRequest, QUAREVIAContractResponse>(0, request);
		}
		/// <summary>
		/// Internal overload taking the immutable request, sent with the same index 0.
		/// </summary>
		internal sctf.Task<Result<global::briribex.api.md.QUAREVIAContractResponse>> get_quarevia_contract_async(QUAREVIAContractRequestImmutable request) {
			return _channel.send<QUAREVIAContractRequestImmutable, QUAREVIAContractResponse>(0, request);
		}
		public global::briribex.api.md.QUAREVIAContractResponse get_quarevia_contract(QUAREVIAContractRequest request) {
			// Blocking on .Result is tried only when the channel reports that synchronous calls
			// are allowed on this thread; otherwise an ApiException tells the caller to use the
			// async method.
			if(_channel.is_sync_call_ok())
				return get_quarevia_contract_async(request).Result.value;
			throw new ApiException("API blocking call cannot be made on this thread. Please use get_quarevia_contract_async instead.");
		}
		internal global::briribex.api.md.QUAREVIAContractResponse get_quarevia_contract(QUAREVIAContractRequestImmutable request) {
			if(_channel.is_sync_call_ok())
				return get_quarevia_contract_async(request).Result.value;
			throw new ApiException("API blocking call cannot be made on this thread. Please use get_quarevia_contract_async instead.");
		}

		public sctf.Task<Result<global::briribex.api.md.QUAREVIAFungibleComodityResponse>> get_fungible_commodity_async(QUAREVIAFungibleComodityRequest request) {
			// Method index 1 selects the fungible commodity call.
			return _channel.send<QUAREVIAFungibleComodityRequest, QUAREVIAFungibleComodityResponse>(1, request);
		}
		internal sctf.Task<Result<global::briribex.api.md.QUAREVIAFungibleComodityResponse>> get_fungible_commodity_async(QUAREVIAFungibleComodityRequestImmutable request) {
			// Immutable request variant, sent with the same index 1 as the public overload.
			return _channel.send<QUAREVIAFungibleComodityRequestImmutable, QUAREVIAFungibleComodityResponse>(1, request);
		}
		public global::briribex.api.md.QUAREVIAFungibleComodityResponse get_fungible_commodity(QUAREVIAFungibleComodityRequest request) {
			// Waits for the async call and returns the value held in its Result, only when the
			// channel permits a synchronous call.
			if(_channel.is_sync_call_ok())
				return get_fungible_commodity_async(request).Result.value;
			throw new ApiException("API blocking call cannot be made on this thread. Please use get_fungible_commodity_async instead.");
		}
		internal global::briribex.api.md.QUAREVIAFungibleComodityResponse get_fungible_commodity(QUAREVIAFungibleComodityRequestImmutable request) {
			// Same check and blocking wait as the public overload, for the immutable request.
			if(_channel.is_sync_call_ok())
				return get_fungible_commodity_async(request).Result.value;
			throw new ApiException("API blocking call cannot be made on this thread. Please use get_fungible_commodity_async instead.");
		}
	}
}

#endregion Designer generated code
