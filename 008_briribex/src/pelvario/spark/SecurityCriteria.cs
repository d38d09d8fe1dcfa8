/*
 * Protobuf message classes for security selection criteria: a SecurityCriteria holds an ordered
 * list of SecurityCriteriaClause messages, and each clause can carry a name, venues, security
 * types, symbols and numeric security keys. The reflection class builds the file descriptor once
 * from embedded bytes, and each message's Descriptor picks its entry from it by index. Besides the
 * Google.Protobuf members that size, write, parse and merge the wire form, both classes expose
 * lowercase protobuf-net properties that copy into and out of the repeated fields, plus internal
 * factories that build a single clause from security keys.
 */
#pragma warning disable 1591 

#region Designer generated code

using System.Linq;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace pelvario.spark {

  /// <summary>Holder for reflection information generated from lib/spark_proto/SecurityCriteria.proto</summary>
  public static class SecurityCriteriaReflection {

    #region Descriptor
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Runs once per type. The two dependency descriptors must be loaded first, and the order of
    /// the type-info list fixes the MessageTypes indices: the clause is 0 and the criteria is 1.
    /// </summary>
    static SecurityCriteriaReflection() {
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CiVsaWIvc3Bhcmtwcm90by9TZWN1cml0eUNyaXRlcmlhLnByb3RvEgptYnRz",
            "LnNwYXJrGilsaWIvbGlic3BhcmstY29yZS9wcm90b3MvQXBpb3B0aW9ucy5w",
            "cm90bxonbGliL2xpYnNwYXJrLWNvcmUvcHJvdG9zL1NlY3VyaXR5LnByb3Rv",
            "IqcBChZTZWN1cml0eUNyaXRlcmlhQ2xhdXNlEhMKC3ByZXR0eV9uYW1lGAEg",
            "ASgJEiEKCWV4Y2hhbmdlcxgCIAMoDjIOLmJ0cy5hcGkuVmVudWUSLQoOc2Vj",
            "dXJpdHlfdHlwZXMYAyADKA4yFS5idHMuYXBpLlNlY3VyaXR5VHlwZRIPCgdz",
            "eW1ib2xzGAQgAygJEhUKDXNlY3VyaXR5X2tleXMYBSADKA0iRwoQU2VjdXJp",
            "dHlDcml0ZXJpYRIzCgdjbGF1c2VzGAEgAygLMiIubWJ0cy5zcGFyay5TZWN1",
            "cml0eUNyaXRlcmlhQ2xhdXNlQg2qAgptYnRzLnNwYXJrYgZwcm90bzM="));
      // The name lists map descriptor fields, in field-number order, to the generated C#
      // properties, and each message's Parser is registered for reflection-based parsing.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::briribex.api.ApioptionsReflection.Descriptor, global::briribex.api.SecurityReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::pelvario.spark.SecurityCriteriaClause), global::pelvario.spark.SecurityCriteriaClause.Parser, new[]{ "PrettyName", "Exchanges", "SecurityTypes", "Symbols", "SecurityKeys" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::pelvario.spark.SecurityCriteria), global::pelvario.spark.SecurityCriteria.Parser, new[]{ "Clauses" }, null, null, null)
          }));
    }
    #endregion

  }
  #region Messages
  /// <summary>
  /// Top-level message: an ordered, repeated list of clauses under field 1.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute()]
  public sealed class SecurityCriteria : pb::IMessage<SecurityCriteria>, briribex.api.IImmutableMessage {
    /// <summary>
    /// The parser creates empty instances and fills them through MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<SecurityCriteria> _parser = new pb::MessageParser<SecurityCriteria>(() => new SecurityCriteria());
    /// <summary>
    /// Holds fields read from the wire whose tags this class does not know, so that WriteTo writes
    /// them back unchanged.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pb::MessageParser<SecurityCriteria> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pbr::MessageDescriptor Descriptor {
      // Index 1 matches the second GeneratedClrTypeInfo entry in the reflection class.
      get { return global::pelvario.spark.SecurityCriteriaReflection.Descriptor.MessageTypes[1]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Goes through the clauses setter, which clears clauses_ before adding, so the result holds
    /// exactly the given clauses in order.
    /// </summary>
    public SecurityCriteria(scg::IEnumerable<SecurityCriteriaClause> c)
        => clauses = c.ToArray();

    /// <summary>
    /// Wraps all securities in one clause keyed by their Id values; an empty sequence yields one
    /// clause with no keys.
    /// </summary>
    internal SecurityCriteria(scg::IEnumerable<briribex.api.SecurityImmutable> securities)
        => this.clauses = new []{new SecurityCriteriaClause(securities)};
    /// <summary>
    /// With no arguments, the parameterless constructor is picked instead, so this path needs at
    /// least one security or an explicit array.
    /// </summary>
    internal SecurityCriteria(params briribex.api.SecurityImmutable[] securities) 
        : this(securities.AsEnumerable()) {}

    /// <summary>
    /// The getter returns a new array on each call, so editing that array does not change the
    /// message; the setter replaces the whole contents.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1)]
    public SecurityCriteriaClause[] clauses {
        get { return Clauses.ToArray(); }
        set { Clauses.Clear(); 
              Clauses.AddRange(value); }
    }

    /// <summary>
    /// Builds one clause holding the given keys in their order, with duplicates kept.
    /// </summary>
    internal static SecurityCriteria from_keys(scg::IEnumerable<uint> keys)  =>
                new SecurityCriteria(new []{new SecurityCriteriaClause(keys)});

    /// <summary>
    /// A null sequence is treated as empty and gives one keyless clause, not zero clauses.
    /// </summary>
    internal static SecurityCriteria from_securities(scg::IEnumerable<briribex.api.SecurityImmutable> securities) =>
            new SecurityCriteria(securities ?? Enumerable.Empty<briribex.api.SecurityImmutable>());

    [global::System.Diagnostics.DebuggerNonUserCode]
    public SecurityCriteria() {}

    [global::System.Diagnostics.DebuggerNonUserCode]
    public SecurityCriteria(SecurityCriteria other) : this() {
      // Clones the repeated field, so adding to or removing from either message afterwards does
      // not affect the other.
      clauses_ = other.clauses_.Clone();
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public SecurityCriteria Clone() {
      return new SecurityCriteria(this);
    }

    /// <summary>Field number for the "clauses" field.</summary>
    public const int ClausesFieldNumber = 1;
    /// <summary>
    /// 10 is the tag for field 1 with wire type 2 (1 &lt;&lt; 3 | 2), the length-delimited form in
    /// which each clause is written.
    /// </summary>
    private static readonly pb::FieldCodec<global::pelvario.spark.SecurityCriteriaClause> _repeated_clauses_codec
        = pb::FieldCodec.ForMessage(10, global::pelvario.spark.SecurityCriteriaClause.Parser);
    private readonly pbc::RepeatedField<global::pelvario.spark.SecurityCriteriaClause> clauses_ = new pbc::RepeatedField<global::pelvario.spark.SecurityCriteriaClause>();
    [global::System.Diagnostics.DebuggerNonUserCode]
    public pbc::RepeatedField<global::pelvario.spark.SecurityCriteriaClause> Clauses {
      get { return clauses_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override bool Equals(object other) {
      return Equals(other as SecurityCriteria);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool Equals(SecurityCriteria other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // RepeatedField.Equals compares count and elements in order, so the same clauses in a
      // different order are unequal.
      if(!clauses_.Equals(other.clauses_)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each part; unknown fields count only when present.
      int hash = 1;
      hash ^= clauses_.GetHashCode();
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
      // Each clause is written as tag 10, a length, then its bytes; unknown fields follow after
      // the known ones.
      clauses_.WriteTo(output, _repeated_clauses_codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public int CalculateSize() {
      // Must count exactly the bytes WriteTo emits, so a change to one needs the matching change
      // in the other.
      int size = 0;
      size += clauses_.CalculateSize(_repeated_clauses_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(SecurityCriteria other) {
      if (other == null) {
        return;
      }
      // Appends the other message's clauses after the existing ones rather than replacing them.
      clauses_.Add(other.clauses_);
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognized tags are kept rather than dropped, so they survive a parse-and-write
            // round trip.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            clauses_.AddEntriesFrom(input, _repeated_clauses_codec);
            break;
          }
        }
      }
    }

        /// <summary>
        /// Explicit interface member returning the same static Descriptor as pb::IMessage.
        /// </summary>
        pbr::MessageDescriptor briribex.api.IImmutableMessage.Descriptor
            => Descriptor;

        public SecurityCriteriaImmutable immutable() => 
            new SecurityCriteriaImmutable(this);
  }

  /// <summary>
  /// One clause of the criteria. Its five fields are numbered 1 to 5, and it supplies its own
  /// diagnostic string through ICustomDiagnosticMessage.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute()]
  public sealed class SecurityCriteriaClause : pb::IMessage<SecurityCriteriaClause>, briribex.api.IImmutableMessage, System.IEquatable<SecurityCriteriaClause>, Google.Protobuf.ICustomDiagnosticMessage {
    private static readonly pb::MessageParser<SecurityCriteriaClause> _parser = new pb::MessageParser<SecurityCriteriaClause>(() => new SecurityCriteriaClause());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pb::MessageParser<SecurityCriteriaClause> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pbr::MessageDescriptor Descriptor {
      // Index 0 matches the first GeneratedClrTypeInfo entry in the reflection class.
      get { return global::pelvario.spark.SecurityCriteriaReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }


        /// <summary>
        /// These protobuf-net properties copy. Each getter builds a new array or list from the
        /// repeated field on every call, and each setter clears the field before adding the new
        /// values. A null pretty_name is rejected by the PrettyName setter.
        /// </summary>
        [ProtoBuf.ProtoMember(1)] public string                         pretty_name { get => PrettyName; set => PrettyName = value; }
        [ProtoBuf.ProtoMember(2)] public briribex.api.Venue[]                exchanges { get => Exchanges.ToArray(); set { Exchanges.Clear(); Exchanges.AddRange(value); } }
        [ProtoBuf.ProtoMember(3)] public briribex.api.SecurityType[]         security_types {get => SecurityTypes.ToArray(); set { SecurityTypes.Clear(); SecurityTypes.AddRange(value); } }
        [ProtoBuf.ProtoMember(4)] public string[]                       symbols { get => Symbols.ToArray(); set { Symbols.Clear(); Symbols.AddRange(value); } }
        /// <summary>
        /// Unlike the others, this one is a List&lt;uint&gt;, but it is still a fresh copy on each
        /// call.
        /// </summary>
        [ProtoBuf.ProtoMember(5)] public scg::List<uint>                security_keys { get => SecurityKeys.ToList(); set { SecurityKeys.Clear(); SecurityKeys.AddRange(value); } }
        
        /// <summary>
        /// Stores the keys in the given order, with duplicates kept.
        /// </summary>
        internal SecurityCriteriaClause(scg::IEnumerable<uint> security_keys)
            => this.security_keys = security_keys.ToList();

        /// <summary>
        /// Keeps only each security's Id, in sequence order.
        /// </summary>
        internal SecurityCriteriaClause(scg::IEnumerable<briribex.api.SecurityImmutable> securities)
            => this.security_keys = securities.Select(s => s.Id).ToList();

        /// <summary>
        /// True when any of the five fields has content. The collection getters never return null,
        /// so null_or_empty here only tests for emptiness, and each check builds a copy of its
        /// field.
        /// </summary>
        public bool is_defined => !string.IsNullOrEmpty(pretty_name) ||
                                    !exchanges.null_or_empty() ||
                                    !security_types.null_or_empty() ||
                                    !symbols.null_or_empty() ||
                                    !security_keys.null_or_empty();

        /// <summary>
        /// JsonFormatter.ToDiagnosticString uses this through ICustomDiagnosticMessage, so ToString
        /// returns only the pretty name, which is empty when unset.
        /// </summary>
        public string ToDiagnosticString() => pretty_name;

   [global::System.Diagnostics.DebuggerNonUserCode]
    public SecurityCriteriaClause() {}

    [global::System.Diagnostics.DebuggerNonUserCode]
    public SecurityCriteriaClause(SecurityCriteriaClause other) : this() {
      // Strings are immutable, so the name is assigned directly; each repeated field is cloned so
      // that later edits to either copy stay separate.
      prettyName_ = other.prettyName_;
      exchanges_ = other.exchanges_.Clone();
      securityTypes_ = other.securityTypes_.Clone();
      symbols_ = other.symbols_.Clone();
      securityKeys_ = other.securityKeys_.Clone();
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public SecurityCriteriaClause Clone() {
      return new SecurityCriteriaClause(this);
    }

    /// <summary>Field number for the "pretty_name" field.</summary>
    public const int PrettyNameFieldNumber = 1;
    /// <summary>
    /// Starts empty and is never null; an empty name counts as unset and is not written.
    /// </summary>
    private string prettyName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCode]
    public string PrettyName {
      get { return prettyName_; }
      set {
        // Rejects null with an ArgumentNullException, so the name is never null.
        prettyName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "exchanges" field.</summary>
    public const int ExchangesFieldNumber = 2;
    /// <summary>
    /// 18 is field 2 with wire type 2 (2 &lt;&lt; 3 | 2), so venues are written packed, as one
    /// length followed by varints.
    /// </summary>
    private static readonly pb::FieldCodec<global::briribex.api.Venue> _repeated_exchanges_codec
        = pb::FieldCodec.ForEnum(18, x => (int) x, x => (global::briribex.api.Venue) x);
    private readonly pbc::RepeatedField<global::briribex.api.Venue> exchanges_ = new pbc::RepeatedField<global::briribex.api.Venue>();

    [global::System.Diagnostics.DebuggerNonUserCode]
    public pbc::RepeatedField<global::briribex.api.Venue> Exchanges {
      get { return exchanges_; }
    }


    /// <summary>Field number for the "security_types" field.</summary>
    public const int SecurityTypesFieldNumber = 3;
    /// <summary>
    /// 26 is field 3 with wire type 2, the packed form of the type list.
    /// </summary>
    private static readonly pb::FieldCodec<global::briribex.api.SecurityType> _repeated_securityTypes_codec
        = pb::FieldCodec.ForEnum(26, x => (int) x, x => (global::briribex.api.SecurityType) x);
    private readonly pbc::RepeatedField<global::briribex.api.SecurityType> securityTypes_ = new pbc::RepeatedField<global::briribex.api.SecurityType>();
    [global::System.Diagnostics.DebuggerNonUserCode]
    public pbc::RepeatedField<global::briribex.api.SecurityType> SecurityTypes {
      get { return securityTypes_; }
    }

    /// <summary>Field number for the "symbols" field.</summary>
    public const int SymbolsFieldNumber = 4;
    /// <summary>
    /// 34 is field 4 with wire type 2; strings are never packed, so each symbol gets its own tag.
    /// </summary>
    private static readonly pb::FieldCodec<string> _repeated_symbols_codec
        = pb::FieldCodec.ForString(34);
    private readonly pbc::RepeatedField<string> symbols_ = new pbc::RepeatedField<string>();
    [global::System.Diagnostics.DebuggerNonUserCode]
    public pbc::RepeatedField<string> Symbols {
      get { return symbols_; }
    }

    /// <summary>Field number for the "security_keys" field.</summary>
    public const int SecurityKeysFieldNumber = 5;
    /// <summary>
    /// 42 is field 5 with wire type 2, the packed form; 40 would be a single unpacked key.
    /// </summary>
    private static readonly pb::FieldCodec<uint> _repeated_securityKeys_codec = pb::FieldCodec.ForUInt32(42);
    private readonly pbc::RepeatedField<uint> securityKeys_ = new pbc::RepeatedField<uint>();
    [global::System.Diagnostics.DebuggerNonUserCode]
    public pbc::RepeatedField<uint> SecurityKeys {
      get { return securityKeys_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override bool Equals(object other) {
      return Equals(other as SecurityCriteriaClause);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool Equals(SecurityCriteriaClause other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Compares each field in declaration order and stops at the first difference; repeated
      // fields must match element by element and in order.
      if (PrettyName != other.PrettyName) return false;
      if(!exchanges_.Equals(other.exchanges_)) return false;
      if(!securityTypes_.Equals(other.securityTypes_)) return false;
      if(!symbols_.Equals(other.symbols_)) return false;
      if(!securityKeys_.Equals(other.securityKeys_)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override int GetHashCode() {
      int hash = 1;
      // An empty name adds nothing, which matches its being left out of the wire form.
      if (PrettyName.Length != 0) hash ^= PrettyName.GetHashCode();
      hash ^= exchanges_.GetHashCode();
      hash ^= securityTypes_.GetHashCode();
      hash ^= symbols_.GetHashCode();
      hash ^= securityKeys_.GetHashCode();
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
      // Proto3 leaves default values out, so an empty name writes no bytes at all.
      if (PrettyName.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(PrettyName);
      }
      // Each repeated field writes nothing when it is empty.
      exchanges_.WriteTo(output, _repeated_exchanges_codec);
      securityTypes_.WriteTo(output, _repeated_securityTypes_codec);
      symbols_.WriteTo(output, _repeated_symbols_codec);
      securityKeys_.WriteTo(output, _repeated_securityKeys_codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public int CalculateSize() {
      int size = 0;
      if (PrettyName.Length != 0) {
        // One byte for tag 10, plus the length prefix and the UTF-8 bytes; for "ab" that is 1 + 1
        // + 2 = 4.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(PrettyName);
      }
      size += exchanges_.CalculateSize(_repeated_exchanges_codec);
      size += securityTypes_.CalculateSize(_repeated_securityTypes_codec);
      size += symbols_.CalculateSize(_repeated_symbols_codec);
      size += securityKeys_.CalculateSize(_repeated_securityKeys_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(SecurityCriteriaClause other) {
      if (other == null) {
        return;
      }
      // Only a non-empty name overwrites, so merging a clause without a name keeps the current
      // one; the lists below are appended, not replaced.
      if (other.PrettyName.Length != 0) {
        PrettyName = other.PrettyName;
      }
      exchanges_.Add(other.exchanges_);
      securityTypes_.Add(other.securityTypes_);
      symbols_.Add(other.symbols_);
      securityKeys_.Add(other.securityKeys_);
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            PrettyName = input.ReadString();
            break;
          }
          // Each repeated scalar field accepts two tags: packed (wire type 2) and one value per
          // tag (wire type 0). For example, 16 = 2 << 3 | 0 and 18 = 2 << 3 | 2, and a protobuf
          // reader must accept either.
          case 16:
          case 18: {
            exchanges_.AddEntriesFrom(input, _repeated_exchanges_codec);
            break;
          }
          case 26:
          // 24 and 26 are field 3 in its two encodings; the order of the cases makes no
          // difference.
          case 24: {
            securityTypes_.AddEntriesFrom(input, _repeated_securityTypes_codec);
            break;
          }
          case 34: {
            symbols_.AddEntriesFrom(input, _repeated_symbols_codec);
            break;
          }
          // 40 and 42 are field 5, read as single varints or as a packed block.
          case 40:
          case 42: {
            securityKeys_.AddEntriesFrom(input, _repeated_securityKeys_codec);
            break;
          }
        }
      }
    }

        pbr::MessageDescriptor briribex.api.IImmutableMessage.Descriptor
            => Descriptor;

        public SecurityCriteriaClauseImmutable immutable() => 
            new SecurityCriteriaClauseImmutable(this);
    }

  #endregion

}

#endregion Designer generated code
