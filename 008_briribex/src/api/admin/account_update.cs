/*
 * Wraps eight protobuf messages of the admin API in readonly structs that implement
 * IImmutableMessage and expose each message field as a read-only property. Each struct holds one
 * message instance in _impl and passes size calculation, serialization, equality, hashing and text
 * output to it. A value comes in through the public constructor, which stores a copy, or through
 * the implicit conversion, which wraps the caller's instance itself. It goes out through
 * CloneToMutable, which always returns a copy. Changed values come from with, which builds a new
 * message from the current fields plus any overrides and wraps it without another copy.
 */
using Google.Protobuf;
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Collections.Concurrent;
using System.Collections.Immutable;
using Google.Protobuf.Collections;
using Google.Protobuf.WellKnownTypes;
using proto = briribex.api.admin;
namespace briribex.api.admin
{
    /// <summary>
    /// Read-only view of an account creation argument: parent account id, name, description and
    /// creator user.
    /// </summary>
    public readonly struct AccountCreateAPIArgumentImmutable : IImmutableMessage
    {
        /// <summary>
        /// Both constructors reject null, so this is null only in
        /// default(AccountCreateAPIArgumentImmutable). In that case every member that dereferences
        /// it throws NullReferenceException.
        /// </summary>
        private readonly AccountCreateAPIArgument _impl;
        /// <summary>
        /// The static property gives the descriptor without an instance. The explicit interface
        /// member below returns the same descriptor through IImmutableMessage.
        /// </summary>
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => AccountCreateAPIArgument.Descriptor;
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor => AccountCreateAPIArgument.Descriptor;
        /// <summary>
        /// Returns the byte count the protobuf encoding of the wrapped message takes, which is the
        /// number WriteTo will write.
        /// </summary>
        public int CalculateSize()
        {
            return _impl.CalculateSize();
        }

        /// <summary>
        /// Writes the wrapped message in protobuf wire format to output; nothing in the struct
        /// changes, so repeated calls write the same bytes.
        /// </summary>
        public void WriteTo(CodedOutputStream output)
        {
            _impl.WriteTo(output);
        }

        /// <summary>
        /// Stores a clone, so changes the caller later makes to src do not show through this
        /// struct.
        /// </summary>
        public AccountCreateAPIArgumentImmutable(AccountCreateAPIArgument src)
        {
            if (src == null)
            {
                throw new NullReferenceException(nameof(AccountCreateAPIArgument));
            }

            _impl = src.Clone();
        }

        /// <summary>
        /// Private form whose clone flag lets the implicit conversion and with skip the copy. with
        /// passes a message it has just built, and the conversion wraps the caller's instance as
        /// is.
        /// </summary>
        private AccountCreateAPIArgumentImmutable(AccountCreateAPIArgument src, bool clone)
        {
            if (src == null)
            {
                throw new NullReferenceException(nameof(AccountCreateAPIArgument));
            }

            _impl = clone ? src.Clone() : src;
        }

        /// <summary>
        /// Returns a fresh copy that the caller may edit freely; edits never reach _impl.
        /// </summary>
        public AccountCreateAPIArgument CloneToMutable() => _impl.Clone();

        /// <summary>
        /// A null message becomes a null nullable struct instead of throwing. Any other message is
        /// wrapped without copying, so the struct reflects later changes made through another
        /// reference to that same instance.
        /// </summary>
        public static implicit operator AccountCreateAPIArgumentImmutable?(AccountCreateAPIArgument other) => other == null ? (AccountCreateAPIArgumentImmutable?)null : new AccountCreateAPIArgumentImmutable(other, false);

        /// <summary>
        /// A boxed non-null AccountCreateAPIArgumentImmutable? boxes as the struct itself and
        /// matches here. Null, other types, and the other wrapper structs in this namespace all
        /// give false, even when their fields hold the same values.
        /// </summary>
        public override bool Equals(object other) => other is AccountCreateAPIArgumentImmutable && Equals((AccountCreateAPIArgumentImmutable)other);

        /// <summary>
        /// Equality is by field value of the two wrapped messages, not by reference, so two
        /// wrappers built from separate but equal messages compare equal.
        /// </summary>
        public bool Equals(AccountCreateAPIArgumentImmutable other) => _impl.Equals(other._impl);
        /// <summary>
        /// A nullable with no value is never equal to an existing instance.
        /// </summary>
        public bool Equals(AccountCreateAPIArgumentImmutable? other)
        {
            if (!other.HasValue)
            {
                return false;
            }

            return _impl.Equals(other.Value._impl);
        }

        /// <summary>
        /// Hash comes from the message, so it agrees with Equals: equal field values give equal
        /// hashes.
        /// </summary>
        public override int GetHashCode() => _impl.GetHashCode();
        public override string ToString() => _impl.ToString();

        /// <summary>
        /// object.Equals boxes both sides and ends in Equals(object), so == compares field values
        /// just like Equals.
        /// </summary>
        public static bool operator ==(AccountCreateAPIArgumentImmutable left, AccountCreateAPIArgumentImmutable right) => object.Equals(left, right);
        public static bool operator !=(AccountCreateAPIArgumentImmutable left, AccountCreateAPIArgumentImmutable right) => !(left == right);


        /// <summary>
        /// Each property reads straight from _impl on every access; nothing is cached in the
        /// struct.
        /// </summary>
        public uint ParentAccountId => _impl.ParentAccountId;

        public string AccountName => _impl.AccountName;

        public string Description => _impl.Description;

        public string CreatorUser => _impl.CreatorUser;


        /// <summary>
        /// Each null argument keeps the current value, so x.with(account_name: "b") copies
        /// ParentAccountId, Description and CreatorUser and changes only AccountName. A value type
        /// override such as parent_account_id: 0 is not null, so it does set the id to 0. Only the
        /// four fields listed are copied into the new message.
        /// </summary>
        public AccountCreateAPIArgumentImmutable with(uint? parent_account_id = null, string account_name = null, string description = null, string creator_user = null)
        {
            return new AccountCreateAPIArgumentImmutable(new AccountCreateAPIArgument
            {
                ParentAccountId = parent_account_id ?? _impl.ParentAccountId,
                AccountName = account_name ?? _impl.AccountName,
                Description = description ?? _impl.Description,
                CreatorUser = creator_user ?? _impl.CreatorUser
            }, false);
        }
    }

    /// <summary>
    /// Read-only view of an account update argument, which carries the whole account record as a
    /// single sub-message.
    /// </summary>
    public readonly struct AccountUpdateAPIArgumentImmutable : IImmutableMessage
    {
        private readonly AccountUpdateAPIArgument _impl;
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => AccountUpdateAPIArgument.Descriptor;
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor => AccountUpdateAPIArgument.Descriptor;
        public int CalculateSize()
        {
            return _impl.CalculateSize();
        }

        public void WriteTo(CodedOutputStream output)
        {
            _impl.WriteTo(output);
        }

        /// <summary>
        /// A null source raises NullReferenceException carrying the message type name, not
        /// ArgumentNullException.
        /// </summary>
        public AccountUpdateAPIArgumentImmutable(AccountUpdateAPIArgument src)
        {
            if (src == null)
            {
                throw new NullReferenceException(nameof(AccountUpdateAPIArgument));
            }

            _impl = src.Clone();
        }

        private AccountUpdateAPIArgumentImmutable(AccountUpdateAPIArgument src, bool clone)
        {
            if (src == null)
            {
                throw new NullReferenceException(nameof(AccountUpdateAPIArgument));
            }

            _impl = clone ? src.Clone() : src;
        }

        /// <summary>
        /// Gives a copy; changes made to it leave this wrapper and any struct equal to it
        /// untouched.
        /// </summary>
        public AccountUpdateAPIArgument CloneToMutable() => _impl.Clone();

        /// <summary>
        /// Wraps without copying, as in the other structs here, so this struct and the caller's
        /// message hold the same instance.
        /// </summary>
        public static implicit operator AccountUpdateAPIArgumentImmutable?(AccountUpdateAPIArgument other) => other == null ? (AccountUpdateAPIArgumentImmutable?)null : new AccountUpdateAPIArgumentImmutable(other, false);

        public override bool Equals(object other) => other is AccountUpdateAPIArgumentImmutable && Equals((AccountUpdateAPIArgumentImmutable)other);

        /// <summary>
        /// Compares the wrapped update messages by value, including the nested account record.
        /// </summary>
        public bool Equals(AccountUpdateAPIArgumentImmutable other) => _impl.Equals(other._impl);
        public bool Equals(AccountUpdateAPIArgumentImmutable? other)
        {
            if (!other.HasValue)
            {
                return false;
            }

            return _impl.Equals(other.Value._impl);
        }

        public override int GetHashCode() => _impl.GetHashCode();
        public override string ToString() => _impl.ToString();

        public static bool operator ==(AccountUpdateAPIArgumentImmutable left, AccountUpdateAPIArgumentImmutable right) => object.Equals(left, right);
        public static bool operator !=(AccountUpdateAPIArgumentImmutable left, AccountUpdateAPIArgumentImmutable right) => !(left == right);


        /// <summary>
        /// Throws NullReferenceException when no account record is set, so check HasCompleteData
        /// first. Otherwise the mutable BRIRIBEXAccount goes through the cast to
        /// BRIRIBEXAccountImmutable?, and .Value unwraps the result.
        /// </summary>
        public BRIRIBEXAccountImmutable CompleteData => _impl.CompleteData == null ? throw new NullReferenceException(nameof(CompleteData)) : ((BRIRIBEXAccountImmutable?)_impl.CompleteData).Value;

        /// <summary>
        /// Use this as the guard before reading CompleteData.
        /// </summary>
        public bool HasCompleteData => _impl.CompleteData != null;


        /// <summary>
        /// Passing null keeps the current record, so with cannot unset CompleteData; CloneToMutable
        /// is the route for that. When no override is given, the existing BRIRIBEXAccount object is
        /// assigned into the new message rather than copied, so the old and new wrappers share that
        /// sub-message.
        /// </summary>
        public AccountUpdateAPIArgumentImmutable with(BRIRIBEXAccount complete_data = null)
        {
            return new AccountUpdateAPIArgumentImmutable(new AccountUpdateAPIArgument
            {
                CompleteData = complete_data ?? _impl.CompleteData
            }, false);
        }
    }

    /// <summary>
    /// Read-only view of a user creation argument: parent group id, login name, password, full
    /// name, company, and optional license data and entitlements sub-messages.
    /// </summary>
    public readonly struct UserCreateAPIArgumentImmutable : IImmutableMessage
    {
        private readonly UserCreateAPIArgument _impl;
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => UserCreateAPIArgument.Descriptor;
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor => UserCreateAPIArgument.Descriptor;
        public int CalculateSize()
        {
            return _impl.CalculateSize();
        }

        public void WriteTo(CodedOutputStream output)
        {
            _impl.WriteTo(output);
        }

        /// <summary>
        /// Copies the source so the stored value stays fixed whatever the caller does with src
        /// afterwards.
        /// </summary>
        public UserCreateAPIArgumentImmutable(UserCreateAPIArgument src)
        {
            if (src == null)
            {
                throw new NullReferenceException(nameof(UserCreateAPIArgument));
            }

            _impl = src.Clone();
        }

        private UserCreateAPIArgumentImmutable(UserCreateAPIArgument src, bool clone)
        {
            if (src == null)
            {
                throw new NullReferenceException(nameof(UserCreateAPIArgument));
            }

            _impl = clone ? src.Clone() : src;
        }

        public UserCreateAPIArgument CloneToMutable() => _impl.Clone();

        public static implicit operator UserCreateAPIArgumentImmutable?(UserCreateAPIArgument other) => other == null ? (UserCreateAPIArgumentImmutable?)null : new UserCreateAPIArgumentImmutable(other, false);

        public override bool Equals(object other) => other is UserCreateAPIArgumentImmutable && Equals((UserCreateAPIArgumentImmutable)other);

        /// <summary>
        /// Field-by-field equality covers the string fields and both optional sub-messages.
        /// </summary>
        public bool Equals(UserCreateAPIArgumentImmutable other) => _impl.Equals(other._impl);
        public bool Equals(UserCreateAPIArgumentImmutable? other)
        {
            if (!other.HasValue)
            {
                return false;
            }

            return _impl.Equals(other.Value._impl);
        }

        public override int GetHashCode() => _impl.GetHashCode();
        public override string ToString() => _impl.ToString();

        public static bool operator ==(UserCreateAPIArgumentImmutable left, UserCreateAPIArgumentImmutable right) => object.Equals(left, right);
        public static bool operator !=(UserCreateAPIArgumentImmutable left, UserCreateAPIArgumentImmutable right) => !(left == right);


        /// <summary>
        /// Scalar and string fields are returned as the message holds them. Only the two
        /// sub-message properties below can throw when unset.
        /// </summary>
        public uint ParentGroupId => _impl.ParentGroupId;

        public string Name => _impl.Name;

        public string Password => _impl.Password;

        public string FullName => _impl.FullName;

        public string Company => _impl.Company;

        /// <summary>
        /// Throws when the message has no license data; HasLicenseData tells whether it is present.
        /// A present value is converted through LicenseDataImmutable's nullable cast and unwrapped.
        /// </summary>
        public LicenseDataImmutable LicenseData => _impl.LicenseData == null ? throw new NullReferenceException(nameof(LicenseData)) : ((LicenseDataImmutable?)_impl.LicenseData).Value;

        public bool HasLicenseData => _impl.LicenseData != null;

        /// <summary>
        /// Same pattern as LicenseData: guard with HasLicenseEntitlements, or an unset field throws
        /// NullReferenceException.
        /// </summary>
        public LicenseEntitlementsImmutable LicenseEntitlements => _impl.LicenseEntitlements == null ? throw new NullReferenceException(nameof(LicenseEntitlements)) : ((LicenseEntitlementsImmutable?)_impl.LicenseEntitlements).Value;

        public bool HasLicenseEntitlements => _impl.LicenseEntitlements != null;


        /// <summary>
        /// Each of the seven fields falls back to its current value when its argument is null. So
        /// x.with(company: "c", parent_group_id: 3) changes only those two and keeps Name,
        /// Password, FullName and both license sub-messages. Kept sub-messages are the same objects
        /// as in the current message, and a sub-message that is already unset stays unset.
        /// </summary>
        public UserCreateAPIArgumentImmutable with(uint? parent_group_id = null, string name = null, string password = null, string full_name = null, string company = null, LicenseData license_data = null, LicenseEntitlements license_entitlements = null)
        {
            return new UserCreateAPIArgumentImmutable(new UserCreateAPIArgument
            {
                ParentGroupId = parent_group_id ?? _impl.ParentGroupId,
                Name = name ?? _impl.Name,
                Password = password ?? _impl.Password,
                FullName = full_name ?? _impl.FullName,
                Company = company ?? _impl.Company,
                LicenseData = license_data ?? _impl.LicenseData,
                LicenseEntitlements = license_entitlements ?? _impl.LicenseEntitlements
            }, false);
        }
    }

    /// <summary>
    /// Read-only view of a user update argument, which carries the whole user record as one
    /// sub-message.
    /// </summary>
    public readonly struct UserUpdateAPIArgumentImmutable : IImmutableMessage
    {
        private readonly UserUpdateAPIArgument _impl;
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => UserUpdateAPIArgument.Descriptor;
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor => UserUpdateAPIArgument.Descriptor;
        public int CalculateSize()
        {
            return _impl.CalculateSize();
        }

        public void WriteTo(CodedOutputStream output)
        {
            _impl.WriteTo(output);
        }

        /// <summary>
        /// The public constructor always stores a clone, unlike the implicit conversion below it.
        /// </summary>
        public UserUpdateAPIArgumentImmutable(UserUpdateAPIArgument src)
        {
            if (src == null)
            {
                throw new NullReferenceException(nameof(UserUpdateAPIArgument));
            }

            _impl = src.Clone();
        }

        private UserUpdateAPIArgumentImmutable(UserUpdateAPIArgument src, bool clone)
        {
            if (src == null)
            {
                throw new NullReferenceException(nameof(UserUpdateAPIArgument));
            }

            _impl = clone ? src.Clone() : src;
        }

        public UserUpdateAPIArgument CloneToMutable() => _impl.Clone();

        public static implicit operator UserUpdateAPIArgumentImmutable?(UserUpdateAPIArgument other) => other == null ? (UserUpdateAPIArgumentImmutable?)null : new UserUpdateAPIArgumentImmutable(other, false);

        public override bool Equals(object other) => other is UserUpdateAPIArgumentImmutable && Equals((UserUpdateAPIArgumentImmutable)other);

        /// <summary>
        /// Compares the wrapped user update messages by value, nested user record included.
        /// </summary>
        public bool Equals(UserUpdateAPIArgumentImmutable other) => _impl.Equals(other._impl);
        public bool Equals(UserUpdateAPIArgumentImmutable? other)
        {
            if (!other.HasValue)
            {
                return false;
            }

            return _impl.Equals(other.Value._impl);
        }

        public override int GetHashCode() => _impl.GetHashCode();
        public override string ToString() => _impl.ToString();

        public static bool operator ==(UserUpdateAPIArgumentImmutable left, UserUpdateAPIArgumentImmutable right) => object.Equals(left, right);
        public static bool operator !=(UserUpdateAPIArgumentImmutable left, UserUpdateAPIArgumentImmutable right) => !(left == right);


        /// <summary>
        /// Throws NullReferenceException when no user record is set; read HasCompleteData first. A
        /// present record is converted through BRIRIBEXUserImmutable's nullable cast and then
        /// unwrapped with .Value.
        /// </summary>
        public BRIRIBEXUserImmutable CompleteData => _impl.CompleteData == null ? throw new NullReferenceException(nameof(CompleteData)) : ((BRIRIBEXUserImmutable?)_impl.CompleteData).Value;

        public bool HasCompleteData => _impl.CompleteData != null;


        /// <summary>
        /// Null keeps the current record, so this only replaces it and cannot remove it. The kept
        /// BRIRIBEXUser object is shared with the new message, not copied.
        /// </summary>
        public UserUpdateAPIArgumentImmutable with(BRIRIBEXUser complete_data = null)
        {
            return new UserUpdateAPIArgumentImmutable(new UserUpdateAPIArgument
            {
                CompleteData = complete_data ?? _impl.CompleteData
            }, false);
        }
    }

    /// <summary>
    /// Read-only view of an argument that holds a single numeric id.
    /// </summary>
    public readonly struct IDAPIArgumentImmutable : IImmutableMessage
    {
        private readonly IDAPIArgument _impl;
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => IDAPIArgument.Descriptor;
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor => IDAPIArgument.Descriptor;
        public int CalculateSize()
        {
            return _impl.CalculateSize();
        }

        public void WriteTo(CodedOutputStream output)
        {
            _impl.WriteTo(output);
        }

        /// <summary>
        /// Clones src; a null src throws before any field is set.
        /// </summary>
        public IDAPIArgumentImmutable(IDAPIArgument src)
        {
            if (src == null)
            {
                throw new NullReferenceException(nameof(IDAPIArgument));
            }

            _impl = src.Clone();
        }

        private IDAPIArgumentImmutable(IDAPIArgument src, bool clone)
        {
            if (src == null)
            {
                throw new NullReferenceException(nameof(IDAPIArgument));
            }

            _impl = clone ? src.Clone() : src;
        }

        public IDAPIArgument CloneToMutable() => _impl.Clone();

        public static implicit operator IDAPIArgumentImmutable?(IDAPIArgument other) => other == null ? (IDAPIArgumentImmutable?)null : new IDAPIArgumentImmutable(other, false);

        public override bool Equals(object other) => other is IDAPIArgumentImmutable && Equals((IDAPIArgumentImmutable)other);

        /// <summary>
        /// Two wrappers are equal exactly when their messages compare equal, which for this message
        /// means equal Id values.
        /// </summary>
        public bool Equals(IDAPIArgumentImmutable other) => _impl.Equals(other._impl);
        public bool Equals(IDAPIArgumentImmutable? other)
        {
            if (!other.HasValue)
            {
                return false;
            }

            return _impl.Equals(other.Value._impl);
        }

        public override int GetHashCode() => _impl.GetHashCode();
        public override string ToString() => _impl.ToString();

        public static bool operator ==(IDAPIArgumentImmutable left, IDAPIArgumentImmutable right) => object.Equals(left, right);
        public static bool operator !=(IDAPIArgumentImmutable left, IDAPIArgumentImmutable right) => !(left == right);


        /// <summary>
        /// Reads the id from the message on every access.
        /// </summary>
        public uint Id => _impl.Id;


        /// <summary>
        /// x.with(id: 7) gives a new wrapper with Id 7, and x.with() gives one with the same Id as
        /// x. Because the parameter is uint?, with(id: 0) really does set 0.
        /// </summary>
        public IDAPIArgumentImmutable with(uint? id = null)
        {
            return new IDAPIArgumentImmutable(new IDAPIArgument
            {
                Id = id ?? _impl.Id
            }, false);
        }
    }

    /// <summary>
    /// Read-only view of an admin operation outcome: a success flag and an error text.
    /// </summary>
    public readonly struct AdminServiceOperationResultImmutable : IImmutableMessage
    {
        private readonly AdminServiceOperationResult _impl;
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => AdminServiceOperationResult.Descriptor;
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor => AdminServiceOperationResult.Descriptor;
        public int CalculateSize()
        {
            return _impl.CalculateSize();
        }

        public void WriteTo(CodedOutputStream output)
        {
            _impl.WriteTo(output);
        }

        /// <summary>
        /// Stores a clone so the result stays as it was when wrapped.
        /// </summary>
        public AdminServiceOperationResultImmutable(AdminServiceOperationResult src)
        {
            if (src == null)
            {
                throw new NullReferenceException(nameof(AdminServiceOperationResult));
            }

            _impl = src.Clone();
        }

        private AdminServiceOperationResultImmutable(AdminServiceOperationResult src, bool clone)
        {
            if (src == null)
            {
                throw new NullReferenceException(nameof(AdminServiceOperationResult));
            }

            _impl = clone ? src.Clone() : src;
        }

        public AdminServiceOperationResult CloneToMutable() => _impl.Clone();

        /// <summary>
        /// A null result converts to a null nullable; otherwise the caller's instance is wrapped
        /// without copying.
        /// </summary>
        public static implicit operator AdminServiceOperationResultImmutable?(AdminServiceOperationResult other) => other == null ? (AdminServiceOperationResultImmutable?)null : new AdminServiceOperationResultImmutable(other, false);

        public override bool Equals(object other) => other is AdminServiceOperationResultImmutable && Equals((AdminServiceOperationResultImmutable)other);

        /// <summary>
        /// Compares flag and error text by value through the wrapped messages.
        /// </summary>
        public bool Equals(AdminServiceOperationResultImmutable other) => _impl.Equals(other._impl);
        public bool Equals(AdminServiceOperationResultImmutable? other)
        {
            if (!other.HasValue)
            {
                return false;
            }

            return _impl.Equals(other.Value._impl);
        }

        public override int GetHashCode() => _impl.GetHashCode();
        public override string ToString() => _impl.ToString();

        public static bool operator ==(AdminServiceOperationResultImmutable left, AdminServiceOperationResultImmutable right) => object.Equals(left, right);
        public static bool operator !=(AdminServiceOperationResultImmutable left, AdminServiceOperationResultImmutable right) => !(left == right);


        /// <summary>
        /// Both values come straight from the wrapped message.
        /// </summary>
        public bool IsSuccess => _impl.IsSuccess;

        public string ErrorText => _impl.ErrorText;


        /// <summary>
        /// is_success is bool?, so with(is_success: false) sets false while keeping ErrorText.
        /// with(error_text: "x") keeps IsSuccess and replaces only the text.
        /// </summary>
        public AdminServiceOperationResultImmutable with(bool? is_success = null, string error_text = null)
        {
            return new AdminServiceOperationResultImmutable(new AdminServiceOperationResult
            {
                IsSuccess = is_success ?? _impl.IsSuccess,
                ErrorText = error_text ?? _impl.ErrorText
            }, false);
        }
    }

    /// <summary>
    /// Read-only view of an entity creation outcome: success flag, error text and the id assigned
    /// to the new entity.
    /// </summary>
    public readonly struct AdminServiceCreateEntityResultImmutable : IImmutableMessage
    {
        private readonly AdminServiceCreateEntityResult _impl;
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => AdminServiceCreateEntityResult.Descriptor;
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor => AdminServiceCreateEntityResult.Descriptor;
        public int CalculateSize()
        {
            return _impl.CalculateSize();
        }

        public void WriteTo(CodedOutputStream output)
        {
            _impl.WriteTo(output);
        }

        /// <summary>
        /// Clones the source message; null throws NullReferenceException naming the message type.
        /// </summary>
        public AdminServiceCreateEntityResultImmutable(AdminServiceCreateEntityResult src)
        {
            if (src == null)
            {
                throw new NullReferenceException(nameof(AdminServiceCreateEntityResult));
            }

            _impl = src.Clone();
        }

        private AdminServiceCreateEntityResultImmutable(AdminServiceCreateEntityResult src, bool clone)
        {
            if (src == null)
            {
                throw new NullReferenceException(nameof(AdminServiceCreateEntityResult));
            }

            _impl = clone ? src.Clone() : src;
        }

        public AdminServiceCreateEntityResult CloneToMutable() => _impl.Clone();

        /// <summary>
        /// Wraps the given result itself, with no copy, when it is not null.
        /// </summary>
        public static implicit operator AdminServiceCreateEntityResultImmutable?(AdminServiceCreateEntityResult other) => other == null ? (AdminServiceCreateEntityResultImmutable?)null : new AdminServiceCreateEntityResultImmutable(other, false);

        public override bool Equals(object other) => other is AdminServiceCreateEntityResultImmutable && Equals((AdminServiceCreateEntityResultImmutable)other);

        /// <summary>
        /// Compares all three fields by value through the wrapped messages.
        /// </summary>
        public bool Equals(AdminServiceCreateEntityResultImmutable other) => _impl.Equals(other._impl);
        public bool Equals(AdminServiceCreateEntityResultImmutable? other)
        {
            if (!other.HasValue)
            {
                return false;
            }

            return _impl.Equals(other.Value._impl);
        }

        public override int GetHashCode() => _impl.GetHashCode();
        public override string ToString() => _impl.ToString();

        public static bool operator ==(AdminServiceCreateEntityResultImmutable left, AdminServiceCreateEntityResultImmutable right) => object.Equals(left, right);
        public static bool operator !=(AdminServiceCreateEntityResultImmutable left, AdminServiceCreateEntityResultImmutable right) => !(left == right);


        /// <summary>
        /// All three properties read the message directly; the struct adds no checks or defaults.
        /// </summary>
        public bool IsSuccess => _impl.IsSuccess;

        public string ErrorText => _impl.ErrorText;

        public uint NewId => _impl.NewId;


        /// <summary>
        /// Any subset of the three fields can be overridden. For example, with(new_id: 42) keeps
        /// IsSuccess and ErrorText and sets NewId to 42, while with() builds an equal copy.
        /// </summary>
        public AdminServiceCreateEntityResultImmutable with(bool? is_success = null, string error_text = null, uint? new_id = null)
        {
            return new AdminServiceCreateEntityResultImmutable(new AdminServiceCreateEntityResult
            {
                IsSuccess = is_success ?? _impl.IsSuccess,
                ErrorText = error_text ?? _impl.ErrorText,
                NewId = new_id ?? _impl.NewId
            }, false);
        }
    }

    /// <summary>
    /// Read-only view of an account creation outcome. It has the same three fields as the entity
    /// result, but the two are separate types that never compare equal to each other.
    /// </summary>
    public readonly struct AdminServiceCreateAccountResultImmutable : IImmutableMessage
    {
        private readonly AdminServiceCreateAccountResult _impl;
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => AdminServiceCreateAccountResult.Descriptor;
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor => AdminServiceCreateAccountResult.Descriptor;
        public int CalculateSize()
        {
            return _impl.CalculateSize();
        }

        public void WriteTo(CodedOutputStream output)
        {
            _impl.WriteTo(output);
        }

        /// <summary>
        /// The public constructor stores a clone; only the private constructor path skips the copy.
        /// </summary>
        public AdminServiceCreateAccountResultImmutable(AdminServiceCreateAccountResult src)
        {
            if (src == null)
            {
                throw new NullReferenceException(nameof(AdminServiceCreateAccountResult));
            }

            _impl = src.Clone();
        }

        private AdminServiceCreateAccountResultImmutable(AdminServiceCreateAccountResult src, bool clone)
        {
            if (src == null)
            {
                throw new NullReferenceException(nameof(AdminServiceCreateAccountResult));
            }

            _impl = clone ? src.Clone() : src;
        }

        /// <summary>
        /// Returns an editable copy of the wrapped result.
        /// </summary>
        public AdminServiceCreateAccountResult CloneToMutable() => _impl.Clone();

        /// <summary>
        /// A null source gives a null nullable; a non-null one is wrapped as the same instance.
        /// </summary>
        public static implicit operator AdminServiceCreateAccountResultImmutable?(AdminServiceCreateAccountResult other) => other == null ? (AdminServiceCreateAccountResultImmutable?)null : new AdminServiceCreateAccountResultImmutable(other, false);

        public override bool Equals(object other) => other is AdminServiceCreateAccountResultImmutable && Equals((AdminServiceCreateAccountResultImmutable)other);

        /// <summary>
        /// Compares success flag, error text and new id by value through the wrapped messages.
        /// </summary>
        public bool Equals(AdminServiceCreateAccountResultImmutable other) => _impl.Equals(other._impl);
        public bool Equals(AdminServiceCreateAccountResultImmutable? other)
        {
            if (!other.HasValue)
            {
                return false;
            }

            return _impl.Equals(other.Value._impl);
        }

        public override int GetHashCode() => _impl.GetHashCode();
        public override string ToString() => _impl.ToString();

        public static bool operator ==(AdminServiceCreateAccountResultImmutable left, AdminServiceCreateAccountResultImmutable right) => object.Equals(left, right);
        public static bool operator !=(AdminServiceCreateAccountResultImmutable left, AdminServiceCreateAccountResultImmutable right) => !(left == right);


        /// <summary>
        /// Values pass through unchanged from the wrapped message on each read.
        /// </summary>
        public bool IsSuccess => _impl.IsSuccess;

        public string ErrorText => _impl.ErrorText;

        public uint NewId => _impl.NewId;


        /// <summary>
        /// Works like the entity result's with. with(is_success: true, new_id: 5) sets those two
        /// fields and keeps ErrorText from the current message.
        /// </summary>
        public AdminServiceCreateAccountResultImmutable with(bool? is_success = null, string error_text = null, uint? new_id = null)
        {
            return new AdminServiceCreateAccountResultImmutable(new AdminServiceCreateAccountResult
            {
                IsSuccess = is_success ?? _impl.IsSuccess,
                ErrorText = error_text ?? _impl.ErrorText,
                NewId = new_id ?? _impl.NewId
            }, false);
        }
    }
}
