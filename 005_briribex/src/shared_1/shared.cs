/*
 * Defines protobuf-net contracts shared by other message namespaces. Text bundles optional key,
 * text and format strings with a repeated param list; shared_1.Text is the type behind the
 * text_message and description fields elsewhere. OrderStatus and TransactionStatus only scope
 * their nested Status enums, and SignOnRequest and SignOnResult form a sign-on exchange.
 * EntitlementRequest, EntitlementReport and Entitlement describe entitlements with an optional
 * signature. Destination groups optional per-channel notification targets. Optional strings pair
 * DefaultValue("") with a null-coalescing getter: they read as "" when unset, while
 * ShouldSerialize checks the raw backing field.
 */
namespace shared_1{[global::ProtoBuf.ProtoContract()]public class Text : global::ProtoBuf.IExtensible{
/// <summary>
/// Leaving key unset writes nothing, while assigning "" explicitly still writes tag 1, because
/// ShouldSerializekey tests for null rather than empty. Resetkey restores the unset state.
/// </summary>
[global::ProtoBuf.ProtoMember(1,IsRequired=false,Name=@"key")][global::System.ComponentModel.DefaultValue("")]
public string key{get{return __pbn__key ?? "";}set{__pbn__key = value;}}public bool ShouldSerializekey(){return __pbn__key != null;}public void Resetkey(){__pbn__key = null;}private string __pbn__key;
[global::ProtoBuf.ProtoMember(2,IsRequired=false,Name=@"text")][global::System.ComponentModel.DefaultValue("")]
public string text{get{return __pbn__text ?? "";}set{__pbn__text = value;}}public bool ShouldSerializetext(){return __pbn__text != null;}public void Resettext(){__pbn__text = null;}private string __pbn__text;
/// <summary>
/// format and param are separate fields. Nothing in this class combines them, so it never
/// substitutes param values into format.
/// </summary>
[global::ProtoBuf.ProtoMember(3,IsRequired=false,Name=@"format")][global::System.ComponentModel.DefaultValue("")]
public string format{get{return __pbn__format ?? "";}set{__pbn__format = value;}}public bool ShouldSerializeformat(){return __pbn__format != null;}public void Resetformat(){__pbn__format = null;}private string __pbn__format;
/// <summary>
/// param starts as an empty list and only grows as items are decoded. OrderStatus has no fields of
/// its own, only a nested Status enum and extension data.
/// </summary>
[global::ProtoBuf.ProtoMember(4,Name=@"param")]public global::System.Collections.Generic.List<string> param{get;} = new global::System.Collections.Generic.List<string>();private global::ProtoBuf.IExtension __pbn__extensionData;global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing){return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData,createIfMissing);}}[global::ProtoBuf.ProtoContract()]public class OrderStatus : global::ProtoBuf.IExtensible{private global::ProtoBuf.IExtension __pbn__extensionData;global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing){return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData,createIfMissing);}
/// <summary>
/// Status starts at 1, so default(Status), which is 0, is not any listed state.
/// </summary>
[global::ProtoBuf.ProtoContract()]public enum Status{IN_TRANSIT = 1,REJECTED = 2,WORKING = 3,EXPIRED = 4,IN_CANCEL = 5,IN_MODIFY = 6,CANCELLED = 7,FILLED = 8,SUSPENDED = 9,DISCONNECTED = 10,ACTIVEAT = 11,APPROVE_REQUIRED = 12,APPROVED_BY_EXCHANGE = 13,APPROVE_REJECTED = 14,MATCHED = 15,PARTIALLY_MATCHED = 16,TRADE_BROKEN = 17,}}[global::ProtoBuf.ProtoContract()]public class TransactionStatus : global::ProtoBuf.IExtensible{private global::ProtoBuf.IExtension __pbn__extensionData;global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing){return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData,createIfMissing);}
/// <summary>
/// Members with the same name carry different numbers in the two enums: ACTIVEAT is 11 in
/// OrderStatus and 16 here, MATCHED is 15 and 27, IN_MODIFY is 6 and 8. Casting between the enums
/// by number therefore gives a wrong state. SignOnRequest requires access_key, and SignOnResult
/// stores result_code as a raw uint.
/// </summary>
[global::ProtoBuf.ProtoContract()]public enum Status{IN_TRANSIT = 1,REJECTED = 2,ACK_PLACE = 3,EXPIRED = 4,IN_CANCEL = 5,ACK_CANCEL = 6,REJECT_CANCEL = 7,IN_MODIFY = 8,ACK_MODIFY = 9,REJECT_MODIFY = 10,FILL = 11,SUSPEND = 12,FILL_CORRECT = 13,FILL_CANCEL = 14,FILL_BUST = 15,ACTIVEAT = 16,DISCONNECT = 17,SYNTHETIC_ACTIVATED = 18,UPDATE = 19,SYNTHETIC_FAILED = 20,SYNTHETIC_OVERFILL = 21,SYNTHETIC_HANG = 22,APPROVING = 23,APPROVE_REQUESTED = 24,APPROVED_BY_EXCHANGE = 25,REJECTED_BY_USER = 26,MATCHED = 27,TRADE_BROKEN = 28,TRADE_AMENDED = 29,}}[global::ProtoBuf.ProtoContract()]public class SignOnRequest : global::ProtoBuf.IExtensible{[global::ProtoBuf.ProtoMember(1,IsRequired=true,Name=@"access_key")]public string access_key{get;set;}private global::ProtoBuf.IExtension __pbn__extensionData;global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing){return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData,createIfMissing);}}[global::ProtoBuf.ProtoContract()]public class SignOnResult : global::ProtoBuf.IExtensible{[global::ProtoBuf.ProtoMember(1,IsRequired=true,Name=@"result_code")]public uint result_code{get;set;}
/// <summary>
/// details is null when the result omits tag 2.
/// </summary>
[global::ProtoBuf.ProtoMember(2,IsRequired=false,Name=@"details")]public Text details{get;set;}private global::ProtoBuf.IExtension __pbn__extensionData;global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing){return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData,createIfMissing);}
/// <summary>
/// SUCCESS is 0 and FAILURE is 101; other codes deserialize but have no name. EntitlementRequest
/// starts here.
/// </summary>
[global::ProtoBuf.ProtoContract()]public enum ResultCode{SUCCESS = 0,FAILURE = 101,}}[global::ProtoBuf.ProtoContract()]public class EntitlementRequest : global::ProtoBuf.IExtensible{
/// <summary>
/// Unset reads as false, the same as an explicit false. ShouldSerializesign_responses shows whether
/// the field was actually sent.
/// </summary>
[global::ProtoBuf.ProtoMember(1,IsRequired=false,Name=@"sign_responses")]
public bool sign_responses{get{return __pbn__sign_responses ?? default(bool);}set{__pbn__sign_responses = value;}}public bool ShouldSerializesign_responses(){return __pbn__sign_responses != null;}public void Resetsign_responses(){__pbn__sign_responses = null;}private bool? __pbn__sign_responses;private global::ProtoBuf.IExtension __pbn__extensionData;global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing){return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData,createIfMissing);}}[global::ProtoBuf.ProtoContract()]public class EntitlementReport : global::ProtoBuf.IExtensible{
/// <summary>
/// The getter returns the stored array itself and yields null when the field is absent; unlike the
/// strings, there is no empty default. Tag 2 is declared before the entitlement list's tag 1, which
/// does not affect encoding.
/// </summary>
[global::ProtoBuf.ProtoMember(2,IsRequired=false,Name=@"signature")]
public byte[] signature{get{return __pbn__signature;}set{__pbn__signature = value;}}public bool ShouldSerializesignature(){return __pbn__signature != null;}public void Resetsignature(){__pbn__signature = null;}private byte[] __pbn__signature;
/// <summary>
/// Each Entitlement requires entitlement_type as a uint. It is compared against the nested
/// EntitlementType enum, whose values are sparse (8, 10, 26, 36, 49–51), so unlisted numbers still
/// read without error.
/// </summary>
[global::ProtoBuf.ProtoMember(1,Name=@"entitlement")]public global::System.Collections.Generic.List<Entitlement> entitlement{get;} = new global::System.Collections.Generic.List<Entitlement>();private global::ProtoBuf.IExtension __pbn__extensionData;global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing){return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData,createIfMissing);}}[global::ProtoBuf.ProtoContract()]public class Entitlement : global::ProtoBuf.IExtensible{[global::ProtoBuf.ProtoMember(1,IsRequired=true,Name=@"entitlement_type")]public uint entitlement_type{get;set;}
/// <summary>
/// Required string, written on every serialization.
/// </summary>
[global::ProtoBuf.ProtoMember(2,IsRequired=true,Name=@"entitlement_code")]public string entitlement_code{get;set;}
/// <summary>
/// The nullable backing field separates "not sent" from "false". The getter reports both as false.
/// </summary>
[global::ProtoBuf.ProtoMember(3,IsRequired=false,Name=@"deleted")]
public bool deleted{get{return __pbn__deleted ?? default(bool);}set{__pbn__deleted = value;}}public bool ShouldSerializedeleted(){return __pbn__deleted != null;}public void Resetdeleted(){__pbn__deleted = null;}private bool? __pbn__deleted;private global::ProtoBuf.IExtension __pbn__extensionData;global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing){return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData,createIfMissing);}
/// <summary>
/// There is no zero member, so default(EntitlementType) matches no name. Destination begins here.
/// Each of its channels is a plain optional property with no oneof grouping, so any number of them
/// can be non-null at once.
/// </summary>
[global::ProtoBuf.ProtoContract()]public enum EntitlementType{FEATURE = 8,NEWS = 10,DJNEWS = 26,STUDIES = 36,MANAGE_SECURITY_METADATA = 49,MANAGE_CONTRACT_METADATA = 50,OTC_MANAGE_TAILS = 51,}}[global::ProtoBuf.ProtoContract()]public class Destination : global::ProtoBuf.IExtensible{
/// <summary>
/// Same unset-versus-empty behaviour as the Text strings: unset reads "" but writes nothing.
/// </summary>
[global::ProtoBuf.ProtoMember(1,IsRequired=false,Name=@"description")][global::System.ComponentModel.DefaultValue("")]
public string description{get{return __pbn__description ?? "";}set{__pbn__description = value;}}public bool ShouldSerializedescription(){return __pbn__description != null;}public void Resetdescription(){__pbn__description = null;}private string __pbn__description;
/// <summary>
/// Null unless tag 2 was present.
/// </summary>
[global::ProtoBuf.ProtoMember(2,IsRequired=false,Name=@"apple_push_notif")]public ApplePushNotif apple_push_notif{get;set;}
[global::ProtoBuf.ProtoMember(3,IsRequired=false,Name=@"google_push_notif")]public GooglePushNotif google_push_notif{get;set;}
[global::ProtoBuf.ProtoMember(4,IsRequired=false,Name=@"email_notif")]public EmailNotif email_notif{get;set;}
/// <summary>
/// Declared before sms_notif but uses tag 6, while sms_notif uses tag 5. EmailFromProfileNotif has
/// no fields, so only its presence carries information.
/// </summary>
[global::ProtoBuf.ProtoMember(6,IsRequired=false,Name=@"profile_email_notif")]public EmailFromProfileNotif profile_email_notif{get;set;}
[global::ProtoBuf.ProtoMember(5,IsRequired=false,Name=@"sms_notif")]public SmsNotif sms_notif{get;set;}
/// <summary>
/// The profile SMS channel is likewise presence-only, since no fields are shown for its type.
/// ApplePushNotif requires both device_token and app_id on every write.
/// </summary>
[global::ProtoBuf.ProtoMember(7,IsRequired=false,Name=@"profile_sms_notif")]public SmsToPhoneFromProfileNotif profile_sms_notif{get;set;}private global::ProtoBuf.IExtension __pbn__extensionData;global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing){return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData,createIfMissing);}}[global::ProtoBuf.ProtoContract()]public class ApplePushNotif : global::ProtoBuf.IExtensible{[global::ProtoBuf.ProtoMember(1,IsRequired=true,Name=@"device_token")]public string device_token{get;set;}
/// <summary>
/// GooglePushNotif requires both registration_token and sender_id.
/// </summary>
[global::ProtoBuf.ProtoMember(2,IsRequired=true,Name=@"app_id")]public string app_id{get;set;}private global::ProtoBuf.IExtension __pbn__extensionData;global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing){return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData,createIfMissing);}}[global::ProtoBuf.ProtoContract()]public class GooglePushNotif : global::ProtoBuf.IExtensible{[global::ProtoBuf.ProtoMember(1,IsRequired=true,Name=@"registration_token")]public string registration_token{get;set;}
/// <summary>
/// NotificationProperty is a required name/value string pair. No class shown here refers to it.
/// </summary>
[global::ProtoBuf.ProtoMember(2,IsRequired=true,Name=@"sender_id")]public string sender_id{get;set;}private global::ProtoBuf.IExtension __pbn__extensionData;global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing){return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData,createIfMissing);}}[global::ProtoBuf.ProtoContract()]public class NotificationProperty : global::ProtoBuf.IExtensible{[global::ProtoBuf.ProtoMember(1,IsRequired=true,Name=@"property_name")]public string property_name{get;set;}
/// <summary>
/// recipients is a get-only list, so an EmailNotif with no recipients writes no tag-1 entries.
/// EmailFromProfileNotif holds only extension data.
/// </summary>
[global::ProtoBuf.ProtoMember(2,IsRequired=true,Name=@"property_value")]public string property_value{get;set;}private global::ProtoBuf.IExtension __pbn__extensionData;global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing){return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData,createIfMissing);}}[global::ProtoBuf.ProtoContract()]public class EmailNotif : global::ProtoBuf.IExtensible{[global::ProtoBuf.ProtoMember(1,Name=@"recipients")]public global::System.Collections.Generic.List<string> recipients{get;} = new global::System.Collections.Generic.List<string>();private global::ProtoBuf.IExtension __pbn__extensionData;global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing){return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData,createIfMissing);}}[global::ProtoBuf.ProtoContract()]public class EmailFromProfileNotif : global::ProtoBuf.IExtensible{private global::ProtoBuf.IExtension __pbn__extensionData;global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing){return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData,createIfMissing);}}[global::ProtoBuf.ProtoContract()]public class SmsNotif : global::ProtoBuf.IExtensible{
/// <summary>
/// Required string, written on every serialization.
/// </summary>
[global::ProtoBuf.ProtoMember(1,IsRequired=true,Name=@"phone_number")]public string phone_number{get;set;}private global::ProtoBuf.IExtension __pbn__extensionData;global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing){return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData,createIfMissing);}}}
