/*
 * Holds one routing record as a proto3 Protocol Buffers message with sixteen fields: thirteen
 * strings and three enums. Values come in through the checked property setters, through MergeFrom
 * with another record, or through the tag-driven MergeFrom that Parser runs over encoded bytes.
 * WriteTo and CalculateSize walk the fields in the same order and skip any string that is empty or
 * enum that is zero. The two methods must stay in step, because callers size a buffer with
 * CalculateSize before WriteTo fills it. Tags the parser does not know are kept in _unknownFields
 * and written back out unchanged, so they survive a read-then-write round trip.
 */
using System;
using System.Diagnostics;
using Google.Protobuf;
using Google.Protobuf.Reflection;

namespace briribex.api.orderman
{
    /// <summary>
    /// The class is sealed and mutable. Equality, hashing, cloning and merging all cover the same
    /// sixteen fields plus the unknown-field set, so a field added to one of them must be added to
    /// all of them.
    /// </summary>
    public sealed class RoutingRecord : IMessage<RoutingRecord>, IMessage, IEquatable<RoutingRecord>, IDeepCloneable<RoutingRecord>, IImmutableMessage
    {
        /// <summary>
        /// Parser uses the factory to build a fresh, empty record for each parse and then fills it
        /// through MergeFrom(CodedInputStream).
        /// </summary>
        private static readonly MessageParser<RoutingRecord> _parser = new MessageParser<RoutingRecord>(() => new RoutingRecord());

        /// <summary>
        /// Stays null until an unrecognised tag is read or merged in; Equals, GetHashCode, WriteTo
        /// and CalculateSize all allow for null.
        /// </summary>
        private UnknownFieldSet _unknownFields;

        /// <summary>
        /// Each wire tag is (field number &lt;&lt; 3) | wire type, where wire type 2 is
        /// length-delimited (strings) and 0 is varint (enums). Field 1 as a string gives 1*8+2 =
        /// 10, and field 4 as an enum gives 4*8+0 = 32.
        /// </summary>
        public const int RouteNameFieldNumber = 1;
        public const int AccountFieldNumber = 2;
        public const int OperatorIdFieldNumber = 3;
        public const int CtiCodeFieldNumber = 4;
        public const int CustomerOrFirmFieldNumber = 5;
        public const int SmpIdFieldNumber = 6;
        public const int SmpInstructionFieldNumber = 7;
        public const int LocationFieldNumber = 8;
        public const int CustOrderHandlingInstFieldNumber = 9;
        /// <summary>
        /// Field numbers from 16 upward need a two-byte varint tag, so fields 20 to 200 take 2
        /// bytes of tag and fields 1 to 9 take only 1.
        /// </summary>
        public const int ClearingFirmFieldNumber = 20;
        public const int CustomerAccountRefIdFieldNumber = 25;
        public const int AccountCodeFieldNumber = 30;
        public const int CompanyIdFieldNumber = 45;
        public const int AuthorizedTraderFieldNumber = 50;
        public const int AuthorizedGroupFieldNumber = 60;
        /// <summary>
        /// Field 200 as a string gives tag 200*8+2 = 1602, which is the case label the parser
        /// matches.
        /// </summary>
        public const int OrderServerIdFieldNumber = 200;

        /// <summary>
        /// Strings start as "" rather than null, and the setters reject null. Code that reads
        /// .Length on these fields relies on that.
        /// </summary>
        private string routeName_ = "";
        private string account_ = "";
        private string operatorId_ = "";
        /// <summary>
        /// Enum fields default to the value 0, which counts as unset and is never written or
        /// merged.
        /// </summary>
        private CTICode ctiCode_;
        private CustomerOrFirm customerOrFirm_;
        private string smpId_ = "";
        private SelfMatchPreventionInstruction smpInstruction_;
        private string location_ = "";
        private string custOrderHandlingInst_ = "";
        private string clearingFirm_ = "";
        private string customerAccountRefId_ = "";
        private string accountCode_ = "";
        private string companyId_ = "";
        private string authorizedTrader_ = "";
        private string authorizedGroup_ = "";
        private string orderServerId_ = "";

        [DebuggerNonUserCode]
        public static MessageParser<RoutingRecord> Parser => _parser;

        [DebuggerNonUserCode]
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => OrderServiceReflection.Descriptor.MessageTypes[33];
        [DebuggerNonUserCode]
        Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor => Descriptor;
        /// <summary>
        /// The immutable-message interface gets the same descriptor as the mutable one.
        /// </summary>
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor => Descriptor;

        [DebuggerNonUserCode]
        public RoutingRecord()
        {
        }

        /// <summary>
        /// Copies field by field. Strings are immutable, so sharing the references is enough, while
        /// the unknown-field set is cloned so the copy and the source do not share it.
        /// </summary>
        [DebuggerNonUserCode]
        public RoutingRecord(RoutingRecord other) : this()
        {
            routeName_ = other.routeName_;
            account_ = other.account_;
            operatorId_ = other.operatorId_;
            ctiCode_ = other.ctiCode_;
            customerOrFirm_ = other.customerOrFirm_;
            smpId_ = other.smpId_;
            smpInstruction_ = other.smpInstruction_;
            location_ = other.location_;
            custOrderHandlingInst_ = other.custOrderHandlingInst_;
            clearingFirm_ = other.clearingFirm_;
            customerAccountRefId_ = other.customerAccountRefId_;
            accountCode_ = other.accountCode_;
            companyId_ = other.companyId_;
            authorizedTrader_ = other.authorizedTrader_;
            authorizedGroup_ = other.authorizedGroup_;
            orderServerId_ = other.orderServerId_;
            // UnknownFieldSet.Clone gives a separate set, so a later merge into one record does
            // not show up in the other.
            _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
        }

        /// <summary>
        /// Clone is a full copy through the copy constructor.
        /// </summary>
        [DebuggerNonUserCode]
        public RoutingRecord Clone() => new RoutingRecord(this);

        [DebuggerNonUserCode]
        public string RouteName
        {
            get { return routeName_; }
            // ProtoPreconditions.CheckNotNull throws ArgumentNullException on null, which keeps
            // every string field non-null.
            set { routeName_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        [DebuggerNonUserCode]
        public string Account
        {
            get { return account_; }
            set { account_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        [DebuggerNonUserCode]
        public string OperatorId
        {
            get { return operatorId_; }
            set { operatorId_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        [DebuggerNonUserCode]
        public CTICode CtiCode
        {
            get { return ctiCode_; }
            // Enum setters take any value, including numbers the enum does not name, and only the
            // value 0 is treated as unset.
            set { ctiCode_ = value; }
        }

        [DebuggerNonUserCode]
        public CustomerOrFirm CustomerOrFirm
        {
            get { return customerOrFirm_; }
            set { customerOrFirm_ = value; }
        }

        [DebuggerNonUserCode]
        public string SmpId
        {
            get { return smpId_; }
            set { smpId_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        [DebuggerNonUserCode]
        public SelfMatchPreventionInstruction SmpInstruction
        {
            get { return smpInstruction_; }
            set { smpInstruction_ = value; }
        }

        [DebuggerNonUserCode]
        public string Location
        {
            get { return location_; }
            set { location_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        [DebuggerNonUserCode]
        public string CustOrderHandlingInst
        {
            get { return custOrderHandlingInst_; }
            set { custOrderHandlingInst_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        [DebuggerNonUserCode]
        public string ClearingFirm
        {
            get { return clearingFirm_; }
            set { clearingFirm_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        [DebuggerNonUserCode]
        public string CustomerAccountRefId
        {
            get { return customerAccountRefId_; }
            set { customerAccountRefId_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        [DebuggerNonUserCode]
        public string AccountCode
        {
            get { return accountCode_; }
            set { accountCode_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        [DebuggerNonUserCode]
        public string CompanyId
        {
            get { return companyId_; }
            set { companyId_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        [DebuggerNonUserCode]
        public string AuthorizedTrader
        {
            get { return authorizedTrader_; }
            set { authorizedTrader_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        [DebuggerNonUserCode]
        public string AuthorizedGroup
        {
            get { return authorizedGroup_; }
            set { authorizedGroup_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        [DebuggerNonUserCode]
        public string OrderServerId
        {
            get { return orderServerId_; }
            set { orderServerId_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        [DebuggerNonUserCode]
        public override bool Equals(object other) => Equals(other as RoutingRecord);

        [DebuggerNonUserCode]
        public bool Equals(RoutingRecord other)
        {
            // Null is never equal, and the same instance short-circuits to true before any field
            // is compared.
            if (ReferenceEquals(other, null)) return false;
            if (ReferenceEquals(other, this)) return true;
            // String != is an ordinal, case-sensitive comparison.
            if (RouteName != other.RouteName) return false;
            if (Account != other.Account) return false;
            if (OperatorId != other.OperatorId) return false;
            if (CtiCode != other.CtiCode) return false;
            if (CustomerOrFirm != other.CustomerOrFirm) return false;
            if (SmpId != other.SmpId) return false;
            if (SmpInstruction != other.SmpInstruction) return false;
            if (Location != other.Location) return false;
            if (CustOrderHandlingInst != other.CustOrderHandlingInst) return false;
            if (ClearingFirm != other.ClearingFirm) return false;
            if (CustomerAccountRefId != other.CustomerAccountRefId) return false;
            if (AccountCode != other.AccountCode) return false;
            if (CompanyId != other.CompanyId) return false;
            if (AuthorizedTrader != other.AuthorizedTrader) return false;
            if (AuthorizedGroup != other.AuthorizedGroup) return false;
            if (OrderServerId != other.OrderServerId) return false;
            // The static object.Equals treats two null unknown-field sets as equal and a null set
            // against a non-null one as unequal.
            return Equals(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode]
        public override int GetHashCode()
        {
            // Starts at 1 and XORs in the hash of each non-default field. A field left at "" or 0
            // adds nothing, so records equal under Equals get equal hashes.
            int hash = 1;
            if (RouteName.Length != 0) hash ^= RouteName.GetHashCode();
            if (Account.Length != 0) hash ^= Account.GetHashCode();
            if (OperatorId.Length != 0) hash ^= OperatorId.GetHashCode();
            // Enum hashes are folded in only when the value is non-zero, which mirrors the
            // empty-string checks.
            if (CtiCode != 0) hash ^= CtiCode.GetHashCode();
            if (CustomerOrFirm != 0) hash ^= CustomerOrFirm.GetHashCode();
            if (SmpId.Length != 0) hash ^= SmpId.GetHashCode();
            if (SmpInstruction != 0) hash ^= SmpInstruction.GetHashCode();
            if (Location.Length != 0) hash ^= Location.GetHashCode();
            if (CustOrderHandlingInst.Length != 0) hash ^= CustOrderHandlingInst.GetHashCode();
            if (ClearingFirm.Length != 0) hash ^= ClearingFirm.GetHashCode();
            if (CustomerAccountRefId.Length != 0) hash ^= CustomerAccountRefId.GetHashCode();
            if (AccountCode.Length != 0) hash ^= AccountCode.GetHashCode();
            if (CompanyId.Length != 0) hash ^= CompanyId.GetHashCode();
            if (AuthorizedTrader.Length != 0) hash ^= AuthorizedTrader.GetHashCode();
            if (AuthorizedGroup.Length != 0) hash ^= AuthorizedGroup.GetHashCode();
            if (OrderServerId.Length != 0) hash ^= OrderServerId.GetHashCode();
            // Unknown fields take part in the hash just as they do in Equals.
            if (_unknownFields != null) hash ^= _unknownFields.GetHashCode();
            return hash;
        }

        [DebuggerNonUserCode]
        public override string ToString() => JsonFormatter.ToDiagnosticString(this);

        [DebuggerNonUserCode]
        public void WriteTo(CodedOutputStream output)
        {
            // Fields are written in ascending field-number order. Per proto3, empty strings are
            // left out, so a record with every field at its default encodes to zero bytes.
            if (RouteName.Length != 0)
            {
                output.WriteRawTag(10);
                output.WriteString(RouteName);
            }
            if (Account.Length != 0)
            {
                output.WriteRawTag(18);
                output.WriteString(Account);
            }
            if (OperatorId.Length != 0)
            {
                output.WriteRawTag(26);
                output.WriteString(OperatorId);
            }
            // Enums are written as varints of their int value, so a value the enum does not name
            // still round-trips.
            if (CtiCode != 0)
            {
                output.WriteRawTag(32);
                output.WriteEnum((int)CtiCode);
            }
            if (CustomerOrFirm != 0)
            {
                output.WriteRawTag(40);
                output.WriteEnum((int)CustomerOrFirm);
            }
            if (SmpId.Length != 0)
            {
                output.WriteRawTag(50);
                output.WriteString(SmpId);
            }
            if (SmpInstruction != 0)
            {
                output.WriteRawTag(56);
                output.WriteEnum((int)SmpInstruction);
            }
            if (Location.Length != 0)
            {
                output.WriteRawTag(66);
                output.WriteString(Location);
            }
            if (CustOrderHandlingInst.Length != 0)
            {
                output.WriteRawTag(74);
                output.WriteString(CustOrderHandlingInst);
            }
            if (ClearingFirm.Length != 0)
            {
                // Field 20 tag 162 does not fit in 7 bits, so as a varint it becomes the bytes 162
                // (low seven bits 34 with the continuation bit set) and 1 (162 >> 7).
                output.WriteRawTag(162, 1);
                output.WriteString(ClearingFirm);
            }
            if (CustomerAccountRefId.Length != 0)
            {
                output.WriteRawTag(202, 1);
                output.WriteString(CustomerAccountRefId);
            }
            if (AccountCode.Length != 0)
            {
                output.WriteRawTag(242, 1);
                output.WriteString(AccountCode);
            }
            if (CompanyId.Length != 0)
            {
                // Field 45 gives tag 45*8+2 = 362. As a varint that is 362 & 127 = 106 with the
                // high bit set, which is 234, then 362 >> 7 = 2.
                output.WriteRawTag(234, 2);
                output.WriteString(CompanyId);
            }
            if (AuthorizedTrader.Length != 0)
            {
                output.WriteRawTag(146, 3);
                output.WriteString(AuthorizedTrader);
            }
            if (AuthorizedGroup.Length != 0)
            {
                output.WriteRawTag(226, 3);
                output.WriteString(AuthorizedGroup);
            }
            if (OrderServerId.Length != 0)
            {
                // Field 200 gives tag 1602. As a varint that is 1602 & 127 = 66 with the high bit
                // set, which is 194, then 1602 >> 7 = 12.
                output.WriteRawTag(194, 12);
                output.WriteString(OrderServerId);
            }
            // Unknown fields are written last, after all known fields.
            if (_unknownFields != null)
            {
                _unknownFields.WriteTo(output);
            }
        }

        [DebuggerNonUserCode]
        public int CalculateSize()
        {
            // Mirrors WriteTo exactly: for each field that WriteTo would write, it adds the tag
            // length plus the encoded value length. ComputeStringSize already includes the length
            // prefix, so "abc" in RouteName costs 1 + (1 + 3) = 5 bytes.
            int size = 0;
            if (RouteName.Length != 0) size += 1 + CodedOutputStream.ComputeStringSize(RouteName);
            if (Account.Length != 0) size += 1 + CodedOutputStream.ComputeStringSize(Account);
            if (OperatorId.Length != 0) size += 1 + CodedOutputStream.ComputeStringSize(OperatorId);
            if (CtiCode != 0) size += 1 + CodedOutputStream.ComputeEnumSize((int)CtiCode);
            if (CustomerOrFirm != 0) size += 1 + CodedOutputStream.ComputeEnumSize((int)CustomerOrFirm);
            if (SmpId.Length != 0) size += 1 + CodedOutputStream.ComputeStringSize(SmpId);
            if (SmpInstruction != 0) size += 1 + CodedOutputStream.ComputeEnumSize((int)SmpInstruction);
            if (Location.Length != 0) size += 1 + CodedOutputStream.ComputeStringSize(Location);
            if (CustOrderHandlingInst.Length != 0) size += 1 + CodedOutputStream.ComputeStringSize(CustOrderHandlingInst);
            // Fields 20 and above add 2 for their two-byte tags, matching the two-byte WriteRawTag
            // calls.
            if (ClearingFirm.Length != 0) size += 2 + CodedOutputStream.ComputeStringSize(ClearingFirm);
            if (CustomerAccountRefId.Length != 0) size += 2 + CodedOutputStream.ComputeStringSize(CustomerAccountRefId);
            if (AccountCode.Length != 0) size += 2 + CodedOutputStream.ComputeStringSize(AccountCode);
            if (CompanyId.Length != 0) size += 2 + CodedOutputStream.ComputeStringSize(CompanyId);
            if (AuthorizedTrader.Length != 0) size += 2 + CodedOutputStream.ComputeStringSize(AuthorizedTrader);
            if (AuthorizedGroup.Length != 0) size += 2 + CodedOutputStream.ComputeStringSize(AuthorizedGroup);
            if (OrderServerId.Length != 0) size += 2 + CodedOutputStream.ComputeStringSize(OrderServerId);
            // Unknown fields add their own encoded size, and a null set adds nothing.
            if (_unknownFields != null) size += _unknownFields.CalculateSize();
            return size;
        }

        [DebuggerNonUserCode]
        public void MergeFrom(RoutingRecord other)
        {
            // A null source leaves this record unchanged.
            if (other == null) return;
            // Only non-empty source strings overwrite, so merging cannot clear a field. Merging a
            // record whose RouteName is "" keeps this record's RouteName.
            if (other.RouteName.Length != 0) RouteName = other.RouteName;
            if (other.Account.Length != 0) Account = other.Account;
            if (other.OperatorId.Length != 0) OperatorId = other.OperatorId;
            // A zero enum in the source counts as unset and does not overwrite a non-zero value
            // here.
            if (other.CtiCode != 0) CtiCode = other.CtiCode;
            if (other.CustomerOrFirm != 0) CustomerOrFirm = other.CustomerOrFirm;
            if (other.SmpId.Length != 0) SmpId = other.SmpId;
            if (other.SmpInstruction != 0) SmpInstruction = other.SmpInstruction;
            if (other.Location.Length != 0) Location = other.Location;
            if (other.CustOrderHandlingInst.Length != 0) CustOrderHandlingInst = other.CustOrderHandlingInst;
            if (other.ClearingFirm.Length != 0) ClearingFirm = other.ClearingFirm;
            if (other.CustomerAccountRefId.Length != 0) CustomerAccountRefId = other.CustomerAccountRefId;
            if (other.AccountCode.Length != 0) AccountCode = other.AccountCode;
            if (other.CompanyId.Length != 0) CompanyId = other.CompanyId;
            if (other.AuthorizedTrader.Length != 0) AuthorizedTrader = other.AuthorizedTrader;
            if (other.AuthorizedGroup.Length != 0) AuthorizedGroup = other.AuthorizedGroup;
            if (other.OrderServerId.Length != 0) OrderServerId = other.OrderServerId;
            // Source unknown fields are added to this record's set, which is created if it was
            // null.
            _unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode]
        public void MergeFrom(CodedInputStream input)
        {
            uint tag;
            // ReadTag returns 0 at the end of the input, which ends the loop. A repeated tag
            // simply overwrites the earlier value, so the last one wins.
            while ((tag = input.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 10:
                        RouteName = input.ReadString();
                        break;
                    case 18:
                        Account = input.ReadString();
                        break;
                    case 26:
                        OperatorId = input.ReadString();
                        break;
                    case 32:
                        // Enum fields are assigned straight to the backing field, and an int that
                        // the enum does not name is kept as that number.
                        ctiCode_ = (CTICode)input.ReadEnum();
                        break;
                    case 40:
                        customerOrFirm_ = (CustomerOrFirm)input.ReadEnum();
                        break;
                    case 50:
                        SmpId = input.ReadString();
                        break;
                    case 56:
                        smpInstruction_ = (SelfMatchPreventionInstruction)input.ReadEnum();
                        break;
                    case 66:
                        Location = input.ReadString();
                        break;
                    case 74:
                        CustOrderHandlingInst = input.ReadString();
                        break;
                    // The case labels are the decoded tag values (162, 202, 242, 362, 402, 482,
                    // 1602), not the raw bytes passed to WriteRawTag.
                    case 162:
                        ClearingFirm = input.ReadString();
                        break;
                    case 202:
                        CustomerAccountRefId = input.ReadString();
                        break;
                    case 242:
                        AccountCode = input.ReadString();
                        break;
                    case 362:
                        CompanyId = input.ReadString();
                        break;
                    case 402:
                        AuthorizedTrader = input.ReadString();
                        break;
                    case 482:
                        AuthorizedGroup = input.ReadString();
                        break;
                    // Field 200 string, decoded tag 1602.
                    case 1602:
                        OrderServerId = input.ReadString();
                        break;
                    default:
                        // Any other tag, including a known field number sent with a different wire
                        // type, is stored in the unknown-field set so that WriteTo can reproduce
                        // it.
                        _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                        break;
                }
            }
        }

        /// <summary>
        /// Builds a RoutingRecordImmutable from this record, a new object on each call.
        /// </summary>
        public RoutingRecordImmutable immutable() => new RoutingRecordImmutable(this);
    }
}
