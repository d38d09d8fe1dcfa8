/*
 * A protobuf message with three scalar fields (an unsigned id, a double price level and an
 * unsigned limit), plus a struct that wraps it as a read-only value. The class writes a field only
 * when it is non-zero. It reads fields back by wire tag, and it keeps tags it does not recognise
 * in an unknown-field set so they survive a round trip. The struct holds its own message and
 * forwards size, serialization, equality, hashing and field reads to it. Its with method builds a
 * new message from overrides and wraps it without copying it again.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

namespace briribex.md
{
	[global::System.Diagnostics.DebuggerNonUserCode]
	public sealed class MBOSecurityQuery : pb::IMessage<MBOSecurityQuery>
	, pb::IMessage
	, briribex.api.IImmutableMessage
	{
		/// <summary>
		/// Each parse starts from a new empty instance and fills it through
		/// MergeFrom(CodedInputStream).
		/// </summary>
		private static readonly pb::MessageParser<MBOSecurityQuery> _parser = new pb::MessageParser<MBOSecurityQuery>(() => new MBOSecurityQuery());
		private pb::UnknownFieldSet _unknownFields;

		[global::System.Diagnostics.DebuggerNonUserCode]
		public static pb::MessageParser<MBOSecurityQuery> Parser { get { return _parser; } }

		[global::System.Diagnostics.DebuggerNonUserCode]
		public static pbr::MessageDescriptor Descriptor {
			// Index 3 is this message's position in the reflection descriptor's message list, so
			// reordering the messages there changes which descriptor is returned.
			get { return global::briribex.md.MBOServiceReflection.Descriptor.MessageTypes[3]; }
		}

		[global::System.Diagnostics.DebuggerNonUserCode]
		pbr::MessageDescriptor pb::IMessage.Descriptor {
			get { return Descriptor; }
		}

		[global::System.Diagnostics.DebuggerNonUserCode]
		public MBOSecurityQuery() {
		}

		[global::System.Diagnostics.DebuggerNonUserCode]
		public MBOSecurityQuery(MBOSecurityQuery other) : this() {
			securityId_ = other.securityId_;
			priceLevel_ = other.priceLevel_;
			limit_ = other.limit_;
			// The unknown-field set is cloned rather than shared, so later merges into the copy
			// leave the source untouched.
			_unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
		}

		[global::System.Diagnostics.DebuggerNonUserCode]
		public MBOSecurityQuery Clone() {
			return new MBOSecurityQuery(this);
		}

		/// <summary>Field number for the "security_id" field.</summary>
		public const int SecurityIdFieldNumber = 1;
		private uint securityId_;
		[global::System.Diagnostics.DebuggerNonUserCode]
		public uint SecurityId {
			get { return securityId_; }
			set { securityId_ = value; }
		}

		/// <summary>Field number for the "price_level" field.</summary>
		public const int PriceLevelFieldNumber = 2;
		private double priceLevel_;
		[global::System.Diagnostics.DebuggerNonUserCode]
		public double PriceLevel {
			get { return priceLevel_; }
			set { priceLevel_ = value; }
		}

		/// <summary>Field number for the "limit" field.</summary>
		public const int LimitFieldNumber = 3;
		private uint limit_;
		[global::System.Diagnostics.DebuggerNonUserCode]
		public uint Limit {
			get { return limit_; }
			set { limit_ = value; }
		}

		[global::System.Diagnostics.DebuggerNonUserCode]
		public override bool Equals(object other) {
			return Equals(other as MBOSecurityQuery);
		}

		[global::System.Diagnostics.DebuggerNonUserCode]
		public bool Equals(MBOSecurityQuery other) {
			if (ReferenceEquals(other, null)) {
				return false;
			}
			if (ReferenceEquals(other, this)) {
				return true;
			}
			if (SecurityId != other.SecurityId) return false;
			// Bitwise comparison treats two NaNs with the same bits as equal, and it treats 0.0
			// and -0.0 as different, unlike the == operator.
			if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(PriceLevel, other.PriceLevel)) return false;
			if (Limit != other.Limit) return false;
			return Equals(_unknownFields, other._unknownFields);
		}

		[global::System.Diagnostics.DebuggerNonUserCode]
		public override int GetHashCode() {
			// Zero-valued fields add nothing to the hash, in the same way that WriteTo leaves them
			// out.
			int hash = 1;
			if (SecurityId != 0) hash ^= SecurityId.GetHashCode();
			if (PriceLevel != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(PriceLevel);
			if (Limit != 0) hash ^= Limit.GetHashCode();
			if (_unknownFields != null) {
				hash ^= _unknownFields.GetHashCode();
			}
			return hash;
		}

		[global::System.Diagnostics.DebuggerNonUserCode]
		public override string ToString() {
			return pb::JsonFormatter.ToDiagnosticString(this);
		}

		[global::System.Diagnostics.DebuggerNonUserCode]
		public void WriteTo(pb::CodedOutputStream output) {
			if (SecurityId != 0) {
				// Tag 8 is field 1 shifted left three bits with wire type 0 (varint), giving
				// 1<<3|0.
				output.WriteRawTag(8);
				output.WriteUInt32(SecurityId);
			}
			if (PriceLevel != 0D) {
				// Tag 17 is field 2 with wire type 1 (fixed 64-bit), giving 2<<3|1.
				output.WriteRawTag(17);
				output.WriteDouble(PriceLevel);
			}
			if (Limit != 0) {
				// Tag 24 is field 3 with wire type 0, giving 3<<3|0.
				output.WriteRawTag(24);
				output.WriteUInt32(Limit);
			}
			if (_unknownFields != null) {
				_unknownFields.WriteTo(output);
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCode]
		public int CalculateSize() {
			int size = 0;
			if (SecurityId != 0) {
				// One byte covers the tag, and the varint adds more bytes. For example, SecurityId
				// 300 takes two varint bytes, so the field adds 3 in total.
				size += 1 + pb::CodedOutputStream.ComputeUInt32Size(SecurityId);
			}
			if (PriceLevel != 0D) {
				// One tag byte plus the fixed eight bytes of a double.
				size += 1 + 8;
			}
			if (Limit != 0) {
				size += 1 + pb::CodedOutputStream.ComputeUInt32Size(Limit);
			}
			if (_unknownFields != null) {
				size += _unknownFields.CalculateSize();
			}
			return size;
		}

		[global::System.Diagnostics.DebuggerNonUserCode]
		public void MergeFrom(MBOSecurityQuery other) {
			if (other == null) {
				return;
			}
			// Only non-zero values overwrite, so a zero in other cannot clear a value already set
			// here.
			if (other.SecurityId != 0) {
				SecurityId = other.SecurityId;
			}
			if (other.PriceLevel != 0D) {
				PriceLevel = other.PriceLevel;
			}
			if (other.Limit != 0) {
				Limit = other.Limit;
			}
			_unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
		}

		[global::System.Diagnostics.DebuggerNonUserCode]
		public void MergeFrom(pb::CodedInputStream input) {
			uint tag;
			// ReadTag returns 0 at the end of input, which ends the loop.
			while ((tag = input.ReadTag()) != 0) {
				switch(tag) {
					default:
						// Unrecognised tags, including a known field number arriving with a
						// different wire type, are stored here and written out again by WriteTo.
						_unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
						break;
					case 8: {
						SecurityId = input.ReadUInt32();
						break;
					}
					case 17: {
						PriceLevel = input.ReadDouble();
						break;
					}
					case 24: {
						Limit = input.ReadUInt32();
						break;
					}
				}
			}
		}


		pbr::MessageDescriptor briribex.api.IImmutableMessage.Descriptor {
			get { return Descriptor; }
		}

		/// <summary>
		/// Goes through the cloning constructor, so later changes to this message do not reach the
		/// returned struct.
		/// </summary>
		public MBOSecurityQueryImmutable immutable() {
			return new MBOSecurityQueryImmutable(this);
		}
	}

	/// <summary>
	/// Immutable version of the associated message type.
	/// Wrapping a mutable message in an immutable message doesn't offer any performance benefit and is intended only
	/// for situations where an existing mutable message should be made immutable.
	/// </summary>
	public readonly struct MBOSecurityQueryImmutable: briribex.api.IImmutableMessage
	{
		/// <summary>
		/// The constructors set this field and nothing reassigns it afterwards. Every member of the
		/// struct reads through it.
		/// </summary>
		private readonly MBOSecurityQuery _impl;

		public static pbr::MessageDescriptor Descriptor {
			get { return MBOSecurityQuery.Descriptor; }
		}

		pbr::MessageDescriptor briribex.api.IImmutableMessage.Descriptor {
			get { return MBOSecurityQuery.Descriptor; }
		}

		public int CalculateSize() {
			return _impl.CalculateSize();
		}

		public void WriteTo(pb::CodedOutputStream output) {
			_impl.WriteTo(output);
		}

		public MBOSecurityQueryImmutable(MBOSecurityQuery src) {
			//copy construct the mutable contents to ensure thread safety, and to preserve immutability guarantees with ill-behaved users holding onto mutable references
			if(src == null) {
				throw new global::System.NullReferenceException(nameof(src));
			}
			// Cloning means a caller who keeps the source message cannot change this value by
			// mutating that message.
			_impl = src.Clone();
		}

		private MBOSecurityQueryImmutable(MBOSecurityQuery src, bool clone) {
			if(src == null) {
				throw new global::System.NullReferenceException(nameof(src));
			}
			// Lets code inside the struct wrap a message it has just built without paying for a
			// second copy.
			_impl = clone ? src.Clone() : src;
		}

		/// <summary> /// Produces a new mutable copy of this message. /// </summary>
		public MBOSecurityQuery CloneToMutable() {
			return _impl.Clone();
		}

		public static implicit operator MBOSecurityQueryImmutable?(MBOSecurityQuery other) {
			// Wraps without cloning, so the struct shares the caller's message. A null input gives
			// a null nullable rather than throwing.
			return other == null ? (MBOSecurityQueryImmutable?)null : new MBOSecurityQueryImmutable(other, false);
		}

		public override bool Equals(object other) {
			// Only another boxed instance of this struct can match. A plain MBOSecurityQuery
			// compares as false here.
			return other is MBOSecurityQueryImmutable && Equals((MBOSecurityQueryImmutable)other);
		}

		public bool Equals(MBOSecurityQueryImmutable other) {
			return _impl.Equals(other._impl);
		}

		public bool Equals(MBOSecurityQueryImmutable? other) {
			if(!other.HasValue) {
				return false;
			}
			return _impl.Equals(other.Value._impl);
		}

		public override int GetHashCode() {
			return _impl.GetHashCode();
		}

		public override string ToString() {
			return _impl.ToString();
		}

		public static bool operator ==(MBOSecurityQueryImmutable left, MBOSecurityQueryImmutable right) {
			// object.Equals boxes both operands and ends in the field-by-field message comparison.
			return object.Equals(left, right);
		}

		public static bool operator !=(MBOSecurityQueryImmutable left, MBOSecurityQueryImmutable right) {
			return !(left == right);
		}
		public uint SecurityId {
			get { return _impl.SecurityId; }
		}

		public double PriceLevel {
			get { return _impl.PriceLevel; }
		}

		public uint Limit {
			get { return _impl.Limit; }
		}

		/// <summary>
		/// A null argument keeps the current value. For example, with(limit: 10) on id 5, price 1.5
		/// and limit 0 gives id 5, price 1.5 and limit 10.
		/// </summary>
		public MBOSecurityQueryImmutable with(uint? security_id=null, double? price_level=null, uint? limit=null) {
			var x = new MBOSecurityQuery();
			x.SecurityId = security_id ?? _impl.SecurityId;
			x.PriceLevel = price_level ?? _impl.PriceLevel;
			x.Limit = limit ?? _impl.Limit;
			return new MBOSecurityQueryImmutable(x, false);
		}
	}
}
