/*
 * Defines protobuf-net message contracts for account logon, logoff and password change. Each has a
 * request message and a result message, plus client and server routine messages that carry
 * password requests and responses from user_session_2. Every class implements IExtensible. Fields
 * whose tags a class does not declare are kept in its private extension object, so they are
 * written back out when the message is re-serialized. Result messages hold result_code as a raw
 * uint, which is compared against that class's own nested ResultCode enum, and may carry an
 * optional shared_1.Text message. Routine messages keep their scalars in nullable backing fields,
 * so a value that was never set is left off the wire.
 */
namespace account_authorization_2{[global::ProtoBuf.ProtoContract()]public class AccountLogon : global::ProtoBuf.IExtensible{[global::ProtoBuf.ProtoMember(1,DataFormat=global::ProtoBuf.DataFormat.ZigZag,IsRequired=true,Name=@"account_id")]public int account_id{get;set;}
/// <summary>
/// Tag numbers, not property names, identify each field on the wire. Renaming a property is
/// harmless, but changing a tag number breaks compatibility with peers built from the same
/// contract.
/// </summary>
[global::ProtoBuf.ProtoMember(2,IsRequired=true,Name=@"username")]public string username{get;set;}
/// <summary>
/// GetExtensionObject creates the extension object only when createIfMissing is true. The object
/// holds unrecognised fields so they survive a read-then-write round trip.
/// </summary>
[global::ProtoBuf.ProtoMember(3,IsRequired=true,Name=@"password")]public string password{get;set;}private global::ProtoBuf.IExtension __pbn__extensionData;global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing){return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData,createIfMissing);}}[global::ProtoBuf.ProtoContract()]public class AccountLogonResult : global::ProtoBuf.IExtensible{[global::ProtoBuf.ProtoMember(1,DataFormat=global::ProtoBuf.DataFormat.ZigZag,IsRequired=true,Name=@"account_id")]public int account_id{get;set;}
/// <summary>
/// This field is a uint, not the nested enum, so compare it with a cast such as
/// (uint)ResultCode.RESULT_CODE_FAILURE, which is 101. A value the enum does not name still
/// deserializes without error.
/// </summary>
[global::ProtoBuf.ProtoMember(2,IsRequired=true,Name=@"result_code")]public uint result_code{get;set;}
/// <summary>
/// Optional nested message. It is null whenever the peer omitted tag 3, so check for null before
/// use.
/// </summary>
[global::ProtoBuf.ProtoMember(3,IsRequired=false,Name=@"text_message")]public shared_1.Text text_message{get;set;}
/// <summary>
/// CompatibilityLevel Level300 makes protobuf-net encode this DateTime? as a
/// google.protobuf.Timestamp. Peers must read it with that same representation.
/// </summary>
[global::ProtoBuf.ProtoMember(4,IsRequired=true,Name=@"server_utc_timestamp")][global::ProtoBuf.CompatibilityLevel(global::ProtoBuf.CompatibilityLevel.Level300)]public global::System.DateTime? server_utc_timestamp{get;set;}private global::ProtoBuf.IExtension __pbn__extensionData;global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing){return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData,createIfMissing);}
/// <summary>
/// The logon codes 0–2 are the named non-failure outcomes and 101 is failure; values 3–100 are
/// unnamed. ZigZag on account_id maps signed values to small unsigned varints (0→0, -1→1, 1→2,
/// -2→3), so negative ids stay short instead of taking ten bytes.
/// </summary>
[global::ProtoBuf.ProtoContract()]public enum ResultCode{RESULT_CODE_SUCCESS = 0,RESULT_CODE_PASSWORD_CHANGE_REQUIRED = 1,RESULT_CODE_PASSWORD_EXPIRED = 2,RESULT_CODE_FAILURE = 101,}}[global::ProtoBuf.ProtoContract()]public class AccountPasswordChange : global::ProtoBuf.IExtensible{[global::ProtoBuf.ProtoMember(1,DataFormat=global::ProtoBuf.DataFormat.ZigZag,IsRequired=true,Name=@"account_id")]public int account_id{get;set;}
[global::ProtoBuf.ProtoMember(2,IsRequired=true,Name=@"old_password")]public string old_password{get;set;}
/// <summary>
/// Both sides must agree on the ZigZag DataFormat. If they don't, ids decode differently: -1 is
/// sent as wire value 1, and a plain-varint reader would see 1.
/// </summary>
[global::ProtoBuf.ProtoMember(3,IsRequired=true,Name=@"new_password")]public string new_password{get;set;}private global::ProtoBuf.IExtension __pbn__extensionData;global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing){return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData,createIfMissing);}}[global::ProtoBuf.ProtoContract()]public class AccountPasswordChangeResult : global::ProtoBuf.IExtensible{[global::ProtoBuf.ProtoMember(1,DataFormat=global::ProtoBuf.DataFormat.ZigZag,IsRequired=true,Name=@"account_id")]public int account_id{get;set;}
/// <summary>
/// Compare this code with AccountPasswordChangeResult.ResultCode, not the logon enum. The two enums
/// are separate types with different members.
/// </summary>
[global::ProtoBuf.ProtoMember(2,IsRequired=true,Name=@"result_code")]public uint result_code{get;set;}
[global::ProtoBuf.ProtoMember(3,IsRequired=false,Name=@"text_message")]public shared_1.Text text_message{get;set;}private global::ProtoBuf.IExtension __pbn__extensionData;global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing){return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData,createIfMissing);}
/// <summary>
/// This ResultCode names only 0 and 101, so the logon-only codes 1 and 2 have no name here.
/// AccountLogoff carries nothing but the account id.
/// </summary>
[global::ProtoBuf.ProtoContract()]public enum ResultCode{RESULT_CODE_SUCCESS = 0,RESULT_CODE_FAILURE = 101,}}[global::ProtoBuf.ProtoContract()]public class AccountLogoff : global::ProtoBuf.IExtensible{[global::ProtoBuf.ProtoMember(1,DataFormat=global::ProtoBuf.DataFormat.ZigZag,IsRequired=true,Name=@"account_id")]public int account_id{get;set;}private global::ProtoBuf.IExtension __pbn__extensionData;global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing){return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData,createIfMissing);}}[global::ProtoBuf.ProtoContract()]public class AccountLogoffResult : global::ProtoBuf.IExtensible{[global::ProtoBuf.ProtoMember(1,DataFormat=global::ProtoBuf.DataFormat.ZigZag,IsRequired=true,Name=@"account_id")]public int account_id{get;set;}
[global::ProtoBuf.ProtoMember(2,IsRequired=true,Name=@"result_code")]public uint result_code{get;set;}
[global::ProtoBuf.ProtoMember(3,IsRequired=false,Name=@"text_message")]public shared_1.Text text_message{get;set;}
[global::ProtoBuf.ProtoMember(4,IsRequired=true,Name=@"server_utc_timestamp")][global::ProtoBuf.CompatibilityLevel(global::ProtoBuf.CompatibilityLevel.Level300)]public global::System.DateTime? server_utc_timestamp{get;set;}private global::ProtoBuf.IExtension __pbn__extensionData;global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing){return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData,createIfMissing);}
/// <summary>
/// From here on, the routine messages declare every scalar optional, so a tag is written only when
/// its value was set. The required fields above are written every time.
/// </summary>
[global::ProtoBuf.ProtoContract()]public enum ResultCode{RESULT_CODE_SUCCESS = 0,RESULT_CODE_FAILURE = 101,}}[global::ProtoBuf.ProtoContract()]public class AccountLogonRoutineClient : global::ProtoBuf.IExtensible{
/// <summary>
/// The int? backing field separates "unset" from zero. The getter returns 0 when unset,
/// ShouldSerializeaccount_id tells protobuf-net to skip the tag, and Resetaccount_id clears it
/// again. Assigning 0 explicitly still writes the tag.
/// </summary>
[global::ProtoBuf.ProtoMember(1,DataFormat=global::ProtoBuf.DataFormat.ZigZag,IsRequired=false,Name=@"account_id")]
public int account_id{get{return __pbn__account_id ?? default(int);}set{__pbn__account_id = value;}}public bool ShouldSerializeaccount_id(){return __pbn__account_id != null;}public void Resetaccount_id(){__pbn__account_id = null;}private int? __pbn__account_id;
/// <summary>
/// AccountLogonInit has no fields of its own, so the wire carries only whether logon_init is
/// present (non-null) or absent.
/// </summary>
[global::ProtoBuf.ProtoMember(2,IsRequired=false,Name=@"logon_init")]public AccountLogonInit logon_init{get;set;}
/// <summary>
/// This member is declared before password_responses but uses tag 4. Encoding follows tag numbers,
/// not the order in the source.
/// </summary>
[global::ProtoBuf.ProtoMember(4,IsRequired=false,Name=@"abort_logon")]public user_session_2.AbortRoutine abort_logon{get;set;}
/// <summary>
/// The list is get-only and created empty, so it is never null. Deserialization appends decoded
/// items to it, and an empty list writes nothing.
/// </summary>
[global::ProtoBuf.ProtoMember(3,Name=@"password_responses")]public global::System.Collections.Generic.List<user_session_2.PasswordResponse> password_responses{get;} = new global::System.Collections.Generic.List<user_session_2.PasswordResponse>();private global::ProtoBuf.IExtension __pbn__extensionData;global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing){return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData,createIfMissing);}}[global::ProtoBuf.ProtoContract()]public class AccountLogonInit : global::ProtoBuf.IExtensible{private global::ProtoBuf.IExtension __pbn__extensionData;global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing){return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData,createIfMissing);}}[global::ProtoBuf.ProtoContract()]public class AccountLogonRoutineServer : global::ProtoBuf.IExtensible{
/// <summary>
/// Same optional account_id handling as the client routine message.
/// </summary>
[global::ProtoBuf.ProtoMember(1,DataFormat=global::ProtoBuf.DataFormat.ZigZag,IsRequired=false,Name=@"account_id")]
public int account_id{get{return __pbn__account_id ?? default(int);}set{__pbn__account_id = value;}}public bool ShouldSerializeaccount_id(){return __pbn__account_id != null;}public void Resetaccount_id(){__pbn__account_id = null;}private int? __pbn__account_id;
/// <summary>
/// Null unless the incoming message included tag 2.
/// </summary>
[global::ProtoBuf.ProtoMember(2,IsRequired=false,Name=@"logon_result")]public user_session_2.LogonResult logon_result{get;set;}
/// <summary>
/// This request list and the client's response list are separate fields in separate messages. Each
/// starts empty per instance.
/// </summary>
[global::ProtoBuf.ProtoMember(3,Name=@"password_requests")]public global::System.Collections.Generic.List<user_session_2.PasswordRequest> password_requests{get;} = new global::System.Collections.Generic.List<user_session_2.PasswordRequest>();private global::ProtoBuf.IExtension __pbn__extensionData;global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing){return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData,createIfMissing);}}[global::ProtoBuf.ProtoContract()]public class AccountPasswordChangeRoutineClient : global::ProtoBuf.IExtensible{
[global::ProtoBuf.ProtoMember(1,DataFormat=global::ProtoBuf.DataFormat.ZigZag,IsRequired=false,Name=@"account_id")]
public int account_id{get{return __pbn__account_id ?? default(int);}set{__pbn__account_id = value;}}public bool ShouldSerializeaccount_id(){return __pbn__account_id != null;}public void Resetaccount_id(){__pbn__account_id = null;}private int? __pbn__account_id;
/// <summary>
/// The bool? backing field lets "false" and "unset" differ on the wire. The getter returns false in
/// both cases, so use ShouldSerializeinit_password_change to tell them apart.
/// </summary>
[global::ProtoBuf.ProtoMember(2,IsRequired=false,Name=@"init_password_change")]
public bool init_password_change{get{return __pbn__init_password_change ?? default(bool);}set{__pbn__init_password_change = value;}}public bool ShouldSerializeinit_password_change(){return __pbn__init_password_change != null;}public void Resetinit_password_change(){__pbn__init_password_change = null;}private bool? __pbn__init_password_change;
/// <summary>
/// Tag 4 sits before tag 3 in the source, as in the logon client message. Only the numbers matter
/// for encoding.
/// </summary>
[global::ProtoBuf.ProtoMember(4,IsRequired=false,Name=@"abort_password_change")]public user_session_2.AbortRoutine abort_password_change{get;set;}
[global::ProtoBuf.ProtoMember(3,Name=@"password_responses")]public global::System.Collections.Generic.List<user_session_2.PasswordResponse> password_responses{get;} = new global::System.Collections.Generic.List<user_session_2.PasswordResponse>();private global::ProtoBuf.IExtension __pbn__extensionData;global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing){return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData,createIfMissing);}}[global::ProtoBuf.ProtoContract()]public class AccountPasswordChangeRoutineServer : global::ProtoBuf.IExtensible{
[global::ProtoBuf.ProtoMember(1,DataFormat=global::ProtoBuf.DataFormat.ZigZag,IsRequired=false,Name=@"account_id")]
public int account_id{get{return __pbn__account_id ?? default(int);}set{__pbn__account_id = value;}}public bool ShouldSerializeaccount_id(){return __pbn__account_id != null;}public void Resetaccount_id(){__pbn__account_id = null;}private int? __pbn__account_id;
/// <summary>
/// Here tag 3 holds the result and tag 2 the request list. That is the reverse of
/// AccountLogonRoutineServer, where logon_result is tag 2 and password_requests is tag 3.
/// </summary>
[global::ProtoBuf.ProtoMember(3,IsRequired=false,Name=@"password_change_result")]public user_session_2.PasswordChangeResult password_change_result{get;set;}
[global::ProtoBuf.ProtoMember(2,Name=@"password_requests")]public global::System.Collections.Generic.List<user_session_2.PasswordRequest> password_requests{get;} = new global::System.Collections.Generic.List<user_session_2.PasswordRequest>();private global::ProtoBuf.IExtension __pbn__extensionData;global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing){return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData,createIfMissing);}}}
