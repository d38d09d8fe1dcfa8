/*
 * Defines a protobuf message carrying an account string and a boolean flag, with hand-written wire
 * serialization. Values are set through properties, written by WriteTo in the byte count
 * CalculateSize predicts, and read back by MergeFrom over a CodedInputStream. Fields left at their
 * defaults are never written or hashed. Tags the parser does not recognise go into an
 * unknown-field set that is carried through copying, equality, merging and output. immutable()
 * produces the read-only counterpart.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
namespace briribex.api.position
{
    public sealed class EnforceUpdate : pb::IMessage<EnforceUpdate>, IImmutableMessage {
        /// <summary>
        /// Shared parser whose factory creates an empty instance for each parse, which MergeFrom
        /// then fills from the input.
        /// </summary>
        private static readonly pb::MessageParser<EnforceUpdate> _parser = new pb::MessageParser<EnforceUpdate>(() => new EnforceUpdate());
        /// <summary>
        /// Stays null until an unrecognised field is read or merged in, which is why WriteTo,
        /// CalculateSize and GetHashCode test it before use.
        /// </summary>
        private pb::UnknownFieldSet _unknownFields;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<global::briribex.api.position.EnforceUpdate> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
            // Looked up by position 7 in the descriptor's message list, so the index must match
            // this message's place in MarginServiceReflection.
            get { return global::briribex.api.position.MarginServiceReflection.Descriptor.MessageTypes[7]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
            get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public EnforceUpdate() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public EnforceUpdate(global::briribex.api.position.EnforceUpdate other) : this() {
            account_ = other.account_;
            shouldEnforceMargin_ = other.shouldEnforceMargin_;
            // Unknown fields are cloned so the copy and the source do not share one mutable set;
            // the string and bool need no cloning.
            _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::briribex.api.position.EnforceUpdate Clone() {
            return new global::briribex.api.position.EnforceUpdate(this);
        }

        /// <summary>Field number for the "account" field.</summary>
        public const int AccountFieldNumber = 10;
        /// <summary>
        /// Starts as empty rather than null, and the setter keeps it non-null.
        /// </summary>
        private string account_ = "";

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string Account {
            get { return account_; }
            set {
                // A null assignment throws instead of being stored, so the Account.Length checks
                // elsewhere never meet null.
                account_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        /// <summary>Field number for the "shouldEnforceMargin" field.</summary>
        public const int ShouldEnforceMarginFieldNumber = 20;
        private bool shouldEnforceMargin_;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool ShouldEnforceMargin {
            get { return shouldEnforceMargin_; }
            set {
                shouldEnforceMargin_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
            return Equals(other as global::briribex.api.position.EnforceUpdate);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(global::briribex.api.position.EnforceUpdate other) {
            if (ReferenceEquals(other, null)) {
                return false;
            }
            if (ReferenceEquals(other, this)) {
                return true;
            }
            if (Account != other.Account) return false;
            if (ShouldEnforceMargin != other.ShouldEnforceMargin) return false;
            // Unknown fields take part in equality, so two messages with the same known fields but
            // different unrecognised data compare unequal.
            return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
            int hash = 1;
            // Default-valued fields are skipped, matching WriteTo's rule of omitting them.
            if (Account.Length != 0) hash ^= Account.GetHashCode();
            if (ShouldEnforceMargin != false) hash ^= ShouldEnforceMargin.GetHashCode();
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
            // An empty account is not written at all. Tag 82 is field 10 with the length-delimited
            // wire type: (10 << 3) | 2.
            if (Account.Length != 0) {
                output.WriteRawTag(82);
                output.WriteString(Account);
            }
            if (ShouldEnforceMargin != false) {
                // Field 20 as a varint gives tag 160, which takes two varint bytes: 160 (low bits
                // 32 plus the continuation bit), then 1. A false value is omitted.
                output.WriteRawTag(160, 1);
                output.WriteBool(ShouldEnforceMargin);
            }
            if (_unknownFields != null) {
                _unknownFields.WriteTo(output);
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
            int size = 0;
            if (Account.Length != 0) {
                // One tag byte plus the length prefix and UTF-8 bytes; for "ab" that is 1 + 1 + 2
                // = 4.
                size += 1 + pb::CodedOutputStream.ComputeStringSize(Account);
            }
            if (ShouldEnforceMargin != false) {
                // Two tag bytes plus one byte for the encoded bool, matching what WriteTo emits.
                size += 2 + 1;
            }
            if (_unknownFields != null) {
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(global::briribex.api.position.EnforceUpdate other) {
            if (other == null) {
                return;
            }
            // Only non-default values overwrite, so merging a message whose flag is false cannot
            // clear a true flag here.
            if (other.Account.Length != 0) {
                Account = other.Account;
            }
            if (other.ShouldEnforceMargin != false) {
                ShouldEnforceMargin = other.ShouldEnforceMargin;
            }
            _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
            uint tag;
            // ReadTag returns 0 at end of input, which ends the loop. Tags arrive as whole varint
            // values, so 160 is matched as one number.
            while ((tag = input.ReadTag()) != 0) {
                switch (tag) {
                    default:
                        // Unrecognised tags, including field 10 or 20 sent with a different wire
                        // type, are kept rather than dropped, so they are written out again by
                        // WriteTo.
                        _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                        break;
                    case 82: {
                        // If a field appears more than once, each read overwrites the earlier
                        // value, so the last occurrence wins.
                        Account = input.ReadString();
                        break;
                    }
                    case 160: {
                        ShouldEnforceMargin = input.ReadBool();
                        break;
                    }
                }
            }
        }


        #region IImmutableMessage implementation
        pbr::MessageDescriptor IImmutableMessage.Descriptor {
            get { return global::briribex.api.position.EnforceUpdate.Descriptor; }
        }

        public global::briribex.api.position.EnforceUpdateImmutable immutable() {
            // Hands this instance to EnforceUpdateImmutable's constructor, which decides what is
            // copied.
            return new global::briribex.api.position.EnforceUpdateImmutable(this);
        }
        #endregion
    }

}
#endregion
