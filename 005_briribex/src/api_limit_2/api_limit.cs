/*
 * Defines protobuf-net messages for API limits. ApiLimitRequest carries a uint array named limits,
 * and ApiLimitReport returns a list of ApiLimitEntry items. Each entry holds optional limit,
 * status_code, value and period_sec numbers plus a shared_1.Text description. The optional numbers
 * use nullable backing fields, so unset ones are skipped when writing and read back as 0.
 */
namespace api_limit_2{[global::ProtoBuf.ProtoContract()]public class ApiLimitRequest : global::ProtoBuf.IExtensible{[global::ProtoBuf.ProtoMember(1)]public uint[] limits{get;set;}private global::ProtoBuf.IExtension __pbn__extensionData;global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing){return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData,createIfMissing);}}[global::ProtoBuf.ProtoContract()]public class ApiLimitEntry : global::ProtoBuf.IExtensible{
/// <summary>
/// An unset limit and a limit of 0 both read as 0. ShouldSerializelimit, which checks the backing
/// field, is the only way to tell them apart.
/// </summary>
[global::ProtoBuf.ProtoMember(1,IsRequired=false,Name=@"limit")]
public uint limit{get{return __pbn__limit ?? default(uint);}set{__pbn__limit = value;}}public bool ShouldSerializelimit(){return __pbn__limit != null;}public void Resetlimit(){__pbn__limit = null;}private uint? __pbn__limit;
[global::ProtoBuf.ProtoMember(2,IsRequired=false,Name=@"status_code")]
public uint status_code{get{return __pbn__status_code ?? default(uint);}set{__pbn__status_code = value;}}public bool ShouldSerializestatus_code(){return __pbn__status_code != null;}public void Resetstatus_code(){__pbn__status_code = null;}private uint? __pbn__status_code;
/// <summary>
/// The property named value has a setter whose parameter is also value. The setter stores the
/// incoming uint in the nullable backing field like the other members.
/// </summary>
[global::ProtoBuf.ProtoMember(3,IsRequired=false,Name=@"value")]
public uint value{get{return __pbn__value ?? default(uint);}set{__pbn__value = value;}}public bool ShouldSerializevalue(){return __pbn__value != null;}public void Resetvalue(){__pbn__value = null;}private uint? __pbn__value;
/// <summary>
/// The getter yields 0 when absent, so code that divides or schedules by this number must check
/// ShouldSerializeperiod_sec first.
/// </summary>
[global::ProtoBuf.ProtoMember(4,IsRequired=false,Name=@"period_sec")]
public uint period_sec{get{return __pbn__period_sec ?? default(uint);}set{__pbn__period_sec = value;}}public bool ShouldSerializeperiod_sec(){return __pbn__period_sec != null;}public void Resetperiod_sec(){__pbn__period_sec = null;}private uint? __pbn__period_sec;
/// <summary>
/// The description is null when tag 5 is absent. limit_entries is get-only and starts empty, so a
/// report with no entries still exposes a non-null list.
/// </summary>
[global::ProtoBuf.ProtoMember(5,IsRequired=false,Name=@"description")]public shared_1.Text description{get;set;}private global::ProtoBuf.IExtension __pbn__extensionData;global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing){return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData,createIfMissing);}}[global::ProtoBuf.ProtoContract()]public class ApiLimitReport : global::ProtoBuf.IExtensible{[global::ProtoBuf.ProtoMember(1,Name=@"limit_entries")]public global::System.Collections.Generic.List<ApiLimitEntry> limit_entries{get;} = new global::System.Collections.Generic.List<ApiLimitEntry>();private global::ProtoBuf.IExtension __pbn__extensionData;global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing){return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData,createIfMissing);}}}
