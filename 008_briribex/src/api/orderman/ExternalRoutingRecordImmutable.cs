/*
 * Wraps an ExternalRoutingRecord in a readonly struct that exposes only getters, serialization and
 * equality, so holders cannot change the record's fields. Every way in keeps its own copy: the
 * public constructor and the implicit conversion clone the source, and with() builds a fresh
 * record and skips the clone because nothing else can reach it. CloneToMutable hands out a copy
 * for editing, and equality, hashing and ToString all defer to the wrapped record.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.api.orderman {

  public readonly struct ExternalRoutingRecordImmutable : IImmutableMessage {
    /// <summary>
    /// Never handed out or modified after construction; reads and serialization delegate to it.
    /// </summary>
    private readonly ExternalRoutingRecord _impl;

    public static pbr::MessageDescriptor Descriptor {
      get { return ExternalRoutingRecord.Descriptor; }
    }

    pbr::MessageDescriptor IImmutableMessage.Descriptor {
      get { return ExternalRoutingRecord.Descriptor; }
    }

    public int CalculateSize() { return _impl.CalculateSize(); }

    public void WriteTo(pb::CodedOutputStream output) { _impl.WriteTo(output); }

    public ExternalRoutingRecordImmutable(ExternalRoutingRecord src) {
      if (src == null) {
        // A null source throws NullReferenceException naming the record type, not
        // ArgumentNullException.
        throw new global::System.NullReferenceException("ExternalRoutingRecord");
      }
      _impl = src.Clone();
    }

    private ExternalRoutingRecordImmutable(ExternalRoutingRecord src, bool clone) {
      if (src == null) {
        throw new global::System.NullReferenceException("ExternalRoutingRecord");
      }
      // clone is false only from with(), whose freshly built record has no other reference.
      _impl = clone ? src.Clone() : src;
    }

    /// <summary>
    /// Returns a separate copy, so edits to it leave this wrapper unchanged.
    /// </summary>
    public ExternalRoutingRecord CloneToMutable() { return _impl.Clone(); }

    /// <summary>
    /// Null maps to a null wrapper. A non-null record is cloned, so later changes made through
    /// other do not show in the result.
    /// </summary>
    public static implicit operator ExternalRoutingRecordImmutable?(
      ExternalRoutingRecord other
    ) {
      if (other == null) {
        return null;
      }
      return new ExternalRoutingRecordImmutable(other, true);
    }

    public override bool Equals(object other) {
      // Only a boxed ExternalRoutingRecordImmutable can match; a plain ExternalRoutingRecord with
      // the same fields compares unequal.
      return other is ExternalRoutingRecordImmutable && Equals((ExternalRoutingRecordImmutable)other);
    }

    public bool Equals(ExternalRoutingRecordImmutable other) {
      return _impl.Equals(other._impl);
    }

    public bool Equals(ExternalRoutingRecordImmutable? other) {
      // A null nullable argument is never equal, since this value always exists.
      if (!other.HasValue) {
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

    public static bool operator==(
      ExternalRoutingRecordImmutable left,
      ExternalRoutingRecordImmutable right
    ) {
      // object.Equals boxes both structs and reaches Equals(object), so == compares field values
      // through the wrapped records, not references.
      return object.Equals(left, right);
    }

    public static bool operator!=(
      ExternalRoutingRecordImmutable left,
      ExternalRoutingRecordImmutable right
    ) {
      return !(left == right);
    }
    public string QuareviaAccountId {
      get { return _impl.QuareviaAccountId; }
    }

    public string Account {
      get { return _impl.Account; }
    }

    public string QuareviaTraderName {
      get { return _impl.QuareviaTraderName; }
    }

    public string OperatorId {
      get { return _impl.OperatorId; }
    }

    public CTICode CtiCode {
      get { return _impl.CtiCode; }
    }

    public global::briribex.api.orderman.CustomerOrFirm CustomerOrFirm {
      get { return _impl.CustomerOrFirm; }
    }

    public string SmpId {
      get { return _impl.SmpId; }
    }

    public global::briribex.api.orderman.SelfMatchPreventionInstruction SmpInstruction {
      get { return _impl.SmpInstruction; }
    }

    public string Location {
      get { return _impl.Location; }
    }

    public string CustOrderHandlingInst {
      get { return _impl.CustOrderHandlingInst; }
    }

    public ExternalRoutingRecordImmutable with(
        string quarevia_account_id = null,
        string account = null,
        string quarevia_trader_name = null,
        string operator_id = null,
        CTICode? cti_code = null,
        global::briribex.api.orderman.CustomerOrFirm? customer_or_firm = null,
        string smp_id = null,
        global::briribex.api.orderman.SelfMatchPreventionInstruction? smp_instruction = null,
        string location = null,
        string cust_order_handling_inst = null
    ) {
      // A null argument keeps the current value and any non-null value replaces it, including ""
      // or an enum's zero value, which is how a field is cleared: with(location: "") yields a copy
      // whose Location is empty and whose other fields match. Only the ten known fields are set,
      // so unrecognized data kept in the original is not carried into the new record.
      var result = new ExternalRoutingRecord{QuareviaAccountId =
          quarevia_account_id ?? _impl.QuareviaAccountId,
        Account = account ?? _impl.Account,
        QuareviaTraderName = quarevia_trader_name ?? _impl.QuareviaTraderName,
        OperatorId = operator_id ?? _impl.OperatorId,
        CtiCode = cti_code ?? _impl.CtiCode,
        CustomerOrFirm = customer_or_firm ?? _impl.CustomerOrFirm,
        SmpId = smp_id ?? _impl.SmpId,
        SmpInstruction = smp_instruction ?? _impl.SmpInstruction,
        Location = location ?? _impl.Location,
        CustOrderHandlingInst = cust_order_handling_inst ?? _impl.CustOrderHandlingInst
      };
      return new ExternalRoutingRecordImmutable(result, false);
    }
  }

}
