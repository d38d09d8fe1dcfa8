/*
 * Wraps a RoutingRecord protobuf message in a read-only struct. The public constructor clones its
 * source, while the implicit conversion from RoutingRecord wraps the given instance itself.
 * Getters read the wrapped message directly, and serialization, equality, hashing and text output
 * all come from it. Changes are made only through @with, which copies all sixteen fields into a
 * fresh RoutingRecord, replacing the ones given, and wraps the result without another copy.
 */
using System;
using Google.Protobuf;
using ProtoBuf;
using Google.Protobuf.Reflection;

namespace briribex.api.orderman {
  public readonly struct RoutingRecordImmutable : IImmutableMessage {
    /// <summary>
    /// This is null only in default(RoutingRecordImmutable), and every member then throws
    /// NullReferenceException.
    /// </summary>
    private readonly RoutingRecord _impl;
    public static MessageDescriptor Descriptor {
      get { return RoutingRecord.Descriptor; }
    }
    MessageDescriptor IImmutableMessage.Descriptor {
      get { return RoutingRecord.Descriptor; }
    }
    /// <summary>
    /// Size and bytes are those of the wrapped message, so serializing the wrapper matches
    /// serializing the message.
    /// </summary>
    public int CalculateSize() {
      return _impl.CalculateSize();
    }
    public void WriteTo(CodedOutputStream output) {
      _impl.WriteTo(output);
    }

    /// <summary>
    /// The clone keeps later edits to src from reaching this wrapper.
    /// </summary>
    public RoutingRecordImmutable(RoutingRecord src) {
      if (src == null) {
        throw new NullReferenceException(nameof(RoutingRecord));
      }
      _impl = src.Clone();
    }

    private RoutingRecordImmutable(RoutingRecord src, bool clone) {
      if (src == null) {
        throw new NullReferenceException(nameof(RoutingRecord));
      }
      _impl = clone ? src.Clone() : src;
    }

    public RoutingRecord CloneToMutable() {
      return _impl.Clone();
    }

    /// <summary>
    /// This passes clone false, so the wrapper shares the RoutingRecord it was converted from
    /// instead of copying it. Null converts to a null wrapper.
    /// </summary>
    public static implicit operator RoutingRecordImmutable?(RoutingRecord other) {
      if (other == null) {
        return null;
      } else {
        return new RoutingRecordImmutable(other, false);
      }
    }

    /// <summary>
    /// Only a boxed RoutingRecordImmutable matches; a RoutingRecord passed as object gives false.
    /// </summary>
    public override bool Equals(object other) {
      return (other is RoutingRecordImmutable) && Equals((RoutingRecordImmutable) other);
    }

    public bool Equals(RoutingRecordImmutable other) {
      return _impl.Equals(other._impl);
    }

    /// <summary>
    /// When the argument is null, null is passed to the wrapped message's Equals.
    /// </summary>
    public bool Equals(RoutingRecordImmutable? other) {
      return _impl.Equals(other?._impl);
    }

    public override int GetHashCode() {
      return _impl.GetHashCode();
    }

    public override string ToString() {
      return _impl.ToString();
    }

    /// <summary>
    /// Object.Equals boxes both operands and reaches Equals(RoutingRecordImmutable), which compares
    /// the wrapped messages by value.
    /// </summary>
    public static bool operator ==(RoutingRecordImmutable left, RoutingRecordImmutable right) {
      return Object.Equals(left, right);
    }

    public static bool operator !=(RoutingRecordImmutable left, RoutingRecordImmutable right) {
      return !(left == right);
    }



    public string RouteName => _impl.RouteName;
    public string Account => _impl.Account;
    public string OperatorId => _impl.OperatorId;
    public CTICode CtiCode => _impl.CtiCode;
    public CustomerOrFirm CustomerOrFirm => _impl.CustomerOrFirm;
    public string SmpId => _impl.SmpId;
    public SelfMatchPreventionInstruction SmpInstruction => _impl.SmpInstruction;
    public string Location => _impl.Location;
    public string CustOrderHandlingInst => _impl.CustOrderHandlingInst;
    public string ClearingFirm => _impl.ClearingFirm;
    public string CustomerAccountRefId => _impl.CustomerAccountRefId;
    public string AccountCode => _impl.AccountCode;
    public string CompanyId => _impl.CompanyId;
    public string AuthorizedTrader => _impl.AuthorizedTrader;
    public string AuthorizedGroup => _impl.AuthorizedGroup;
    public string OrderServerId => _impl.OrderServerId;

    /// <summary>
    /// Each of the sixteen parameters keeps its field when null and replaces it otherwise. For
    /// example, with(cti_code: c) for some CTICode c changes only CtiCode and copies the other
    /// fifteen fields unchanged.
    /// </summary>
    public RoutingRecordImmutable @with(string route_name = null,
      string account = null,
      string operator_id = null,
      CTICode? cti_code = null,
      CustomerOrFirm? customer_or_firm = null,
      string smp_id = null,
      SelfMatchPreventionInstruction? smp_instruction = null,
      string location = null,
      string cust_order_handling_inst = null,
      string clearing_firm = null,
      string customer_account_ref_id = null,
      string account_code = null,
      string company_id = null,
      string authorized_trader = null,
      string authorized_group = null,
      string order_server_id = null) {
      var inst = new RoutingRecord();
      inst.RouteName = route_name ?? _impl.RouteName;
      inst.Account = account ?? _impl.Account;
      inst.OperatorId = operator_id ?? _impl.OperatorId;
      // The enum parameters are nullable so that null can mean "keep". Passing an enum value
      // explicitly, including its zero value, overwrites the field.
      inst.CtiCode = cti_code ?? _impl.CtiCode;
      inst.CustomerOrFirm = customer_or_firm ?? _impl.CustomerOrFirm;
      inst.SmpId = smp_id ?? _impl.SmpId;
      inst.SmpInstruction = smp_instruction ?? _impl.SmpInstruction;
      inst.Location = location ?? _impl.Location;
      inst.CustOrderHandlingInst = cust_order_handling_inst ?? _impl.CustOrderHandlingInst;
      inst.ClearingFirm = clearing_firm ?? _impl.ClearingFirm;
      inst.CustomerAccountRefId = customer_account_ref_id ?? _impl.CustomerAccountRefId;
      inst.AccountCode = account_code ?? _impl.AccountCode;
      inst.CompanyId = company_id ?? _impl.CompanyId;
      inst.AuthorizedTrader = authorized_trader ?? _impl.AuthorizedTrader;
      inst.AuthorizedGroup = authorized_group ?? _impl.AuthorizedGroup;
      inst.OrderServerId = order_server_id ?? _impl.OrderServerId;
      // inst was created in this method and is referenced nowhere else, so it is wrapped without
      // cloning.
      return new RoutingRecordImmutable(inst, false);
    }
  }
}
