/*
 * Gives typed admin operations over a shared ClientChannel: each call sends a request message
 * tagged with a fixed numeric operation id and gets back a Task of Result, and three data feeds
 * are exposed as keyed observable streams. Every operation comes in four forms: async and
 * blocking, each taking either the mutable message or its Immutable counterpart. The blocking
 * forms wrap the async ones. Requests and subscriptions draw their ids from one sequence, 0
 * through 13, and that id, not the argument type, tells the channel which operation is meant.
 */
using System;
using System.Collections.Immutable;
using System.Threading.Tasks;
using System.Reactive.Linq;
using System.Reactive.Subjects;

using briribex.api.core;

namespace briribex.api.admin
{
  /// <summary>
  /// Sealed client for the admin operations; every member forwards to the single channel it holds,
  /// so its behaviour depends on that channel's send and subscribe.
  /// </summary>
  public sealed class AdminService: IApiClient, IDisposable
  {
    /// <summary>
    /// Only state in the class; the service owns it and releases it in Dispose, so it must not be
    /// used after disposal.
    /// </summary>
    private readonly ClientChannel _channel;
    /// <summary>
    /// Private constructor that just stores the channel; it does no validation or connection work
    /// of its own.
    /// </summary>
    private AdminService(ClientChannel channel) { _channel = channel; }
    /// <summary>
    /// Disposing the service disposes the channel too, which ends its requests and subscriptions
    /// with it.
    /// </summary>
    public void Dispose() { _channel.Dispose(); }
    /// <summary>
    /// Operation id 0; the internal overload below sends the Immutable form of the same argument
    /// with the same id, so both reach the same operation.
    /// </summary>
    public Task<Result<AdminServiceCreateAccountResult>> create_account_async(AccountCreateAPIArgument request) { return _channel.send<AccountCreateAPIArgument, AdminServiceCreateAccountResult>(0, request); }
    internal Task<Result<AdminServiceCreateAccountResult>> create_account_async(AccountCreateAPIArgumentImmutable request) { return _channel.send<AccountCreateAPIArgumentImmutable, AdminServiceCreateAccountResult>(0, request); }
    /// <summary>
    /// Blocking form: it asks the channel whether this thread may block, and if so waits on the
    /// async task through Task.Result and returns its value field. Otherwise it throws ApiException
    /// naming the async method to use. A faulted task comes out of Result wrapped in an
    /// AggregateException. The other blocking methods follow this same pattern.
    /// </summary>
    public AdminServiceCreateAccountResult create_account(AccountCreateAPIArgument request) { if (_channel.is_sync_call_ok()) return create_account_async(request).Result.value; else throw new ApiException("API blocking call cannot be made on this thread. Please use create_account_async instead."); }
    internal AdminServiceCreateAccountResult create_account(AccountCreateAPIArgumentImmutable request) { if (_channel.is_sync_call_ok()) return create_account_async(request).Result.value; else throw new ApiException("API blocking call cannot be made on this thread. Please use create_account_async instead."); }
    /// <summary>
    /// Id 1; update_user (id 4) returns the same AdminServiceOperationResult type, so the result
    /// type alone does not show which operation ran.
    /// </summary>
    public Task<Result<AdminServiceOperationResult>> update_account_async(AccountUpdateAPIArgument request) { return _channel.send<AccountUpdateAPIArgument, AdminServiceOperationResult>(1, request); }
    internal Task<Result<AdminServiceOperationResult>> update_account_async(AccountUpdateAPIArgumentImmutable request) { return _channel.send<AccountUpdateAPIArgumentImmutable, AdminServiceOperationResult>(1, request); }
    public AdminServiceOperationResult update_account(AccountUpdateAPIArgument request) { if (_channel.is_sync_call_ok()) return update_account_async(request).Result.value; else throw new ApiException("API blocking call cannot be made on this thread. Please use update_account_async instead."); }
    internal AdminServiceOperationResult update_account(AccountUpdateAPIArgumentImmutable request) { if (_channel.is_sync_call_ok()) return update_account_async(request).Result.value; else throw new ApiException("API blocking call cannot be made on this thread. Please use update_account_async instead."); }
    /// <summary>
    /// delete_account (id 2) and delete_user (id 5) take the same IDAPIArgument, so only the id
    /// decides whether an account or a user is deleted; swapping these numbers would swap the
    /// operations without any compile error.
    /// </summary>
    public Task<Result<AdminServiceOperationResult>> delete_account_async(IDAPIArgument request) { return _channel.send<IDAPIArgument, AdminServiceOperationResult>(2, request); }
    internal Task<Result<AdminServiceOperationResult>> delete_account_async(IDAPIArgumentImmutable request) { return _channel.send<IDAPIArgumentImmutable, AdminServiceOperationResult>(2, request); }
    public AdminServiceOperationResult delete_account(IDAPIArgument request) { if (_channel.is_sync_call_ok()) return delete_account_async(request).Result.value; else throw new ApiException("API blocking call cannot be made on this thread. Please use delete_account_async instead."); }
    internal AdminServiceOperationResult delete_account(IDAPIArgumentImmutable request) { if (_channel.is_sync_call_ok()) return delete_account_async(request).Result.value; else throw new ApiException("API blocking call cannot be made on this thread. Please use delete_account_async instead."); }
    /// <summary>
    /// Id 3; create_test_user_and_account (id 13) takes the same UserCreateAPIArgument but returns
    /// a different result type.
    /// </summary>
    public Task<Result<AdminServiceCreateEntityResult>> create_user_async(UserCreateAPIArgument request) { return _channel.send<UserCreateAPIArgument, AdminServiceCreateEntityResult>(3, request); }
    internal Task<Result<AdminServiceCreateEntityResult>> create_user_async(UserCreateAPIArgumentImmutable request) { return _channel.send<UserCreateAPIArgumentImmutable, AdminServiceCreateEntityResult>(3, request); }
    public AdminServiceCreateEntityResult create_user(UserCreateAPIArgument request) { if (_channel.is_sync_call_ok()) return create_user_async(request).Result.value; else throw new ApiException("API blocking call cannot be made on this thread. Please use create_user_async instead."); }
    internal AdminServiceCreateEntityResult create_user(UserCreateAPIArgumentImmutable request) { if (_channel.is_sync_call_ok()) return create_user_async(request).Result.value; else throw new ApiException("API blocking call cannot be made on this thread. Please use create_user_async instead."); }
    /// <summary>
    /// Id 4, sent with a UserUpdateAPIArgument; its blocking forms use the same thread check as the
    /// others.
    /// </summary>
    public Task<Result<AdminServiceOperationResult>> update_user_async(UserUpdateAPIArgument request) { return _channel.send<UserUpdateAPIArgument, AdminServiceOperationResult>(4, request); }
    internal Task<Result<AdminServiceOperationResult>> update_user_async(UserUpdateAPIArgumentImmutable request) { return _channel.send<UserUpdateAPIArgumentImmutable, AdminServiceOperationResult>(4, request); }
    public AdminServiceOperationResult update_user(UserUpdateAPIArgument request) { if (_channel.is_sync_call_ok()) return update_user_async(request).Result.value; else throw new ApiException("API blocking call cannot be made on this thread. Please use update_user_async instead."); }
    internal AdminServiceOperationResult update_user(UserUpdateAPIArgumentImmutable request) { if (_channel.is_sync_call_ok()) return update_user_async(request).Result.value; else throw new ApiException("API blocking call cannot be made on this thread. Please use update_user_async instead."); }
    /// <summary>
    /// Id 5; see delete_account for why the id, not the argument type, selects the target.
    /// </summary>
    public Task<Result<AdminServiceOperationResult>> delete_user_async(IDAPIArgument request) { return _channel.send<IDAPIArgument, AdminServiceOperationResult>(5, request); }
    internal Task<Result<AdminServiceOperationResult>> delete_user_async(IDAPIArgumentImmutable request) { return _channel.send<IDAPIArgumentImmutable, AdminServiceOperationResult>(5, request); }
    public AdminServiceOperationResult delete_user(IDAPIArgument request) { if (_channel.is_sync_call_ok()) return delete_user_async(request).Result.value; else throw new ApiException("API blocking call cannot be made on this thread. Please use delete_user_async instead."); }
    internal AdminServiceOperationResult delete_user(IDAPIArgumentImmutable request) { if (_channel.is_sync_call_ok()) return delete_user_async(request).Result.value; else throw new ApiException("API blocking call cannot be made on this thread. Please use delete_user_async instead."); }
    /// <summary>
    /// Subscription id 6 on the "admin_data" topic, with an optional qualifier (null by default)
    /// passed through to the channel. Rows are parsed with AdminData.Parser, passed on unchanged by
    /// the identity projection, and fed to reconstitute. The matching key overload returns each
    /// row's int Id, which becomes the second type argument of Update.
    /// </summary>
    public IObservable<Update<AdminData, int>> subscribe_admin_data(string qualifier = null) { return _channel.subscribe<AdminData, AdminData>(6, "admin_data", qualifier, AdminData.Parser, a => a).reconstitute(key); }
    /// <summary>
    /// Same feed and id as above. Rows are still parsed as the mutable AdminData, then each one is
    /// converted through the nullable AdminDataImmutable form and unwrapped with Value before
    /// reconstitution.
    /// </summary>
    public IObservable<Update<AdminDataImmutable, int>> subscribei_admin_data(string qualifier = null) { return _channel.subscribe<AdminData, AdminDataImmutable>(6, "admin_data", qualifier, AdminData.Parser, a => ((AdminDataImmutable?)a).Value).reconstitute(key); }
    /// <summary>
    /// Key selectors are picked by overload resolution on the row type, so the Immutable stream
    /// gets the Immutable overload. Both read the same Id field, so the two streams key rows alike.
    /// </summary>
    private static int key(AdminData row) { return row.Id; }
    private static int key(AdminDataImmutable row) { return row.Id; }
    /// <summary>
    /// Id 7 fetches AdminData as a single reply instead of a stream, using a VoidMessage request
    /// that carries no arguments.
    /// </summary>
    public Task<Result<AdminData>> get_admin_data_async(VoidMessage request) { return _channel.send<VoidMessage, AdminData>(7, request); }
    internal Task<Result<AdminData>> get_admin_data_async(VoidMessageImmutable request) { return _channel.send<VoidMessageImmutable, AdminData>(7, request); }
    public AdminData get_admin_data(VoidMessage request) { if (_channel.is_sync_call_ok()) return get_admin_data_async(request).Result.value; else throw new ApiException("API blocking call cannot be made on this thread. Please use get_admin_data_async instead."); }
    internal AdminData get_admin_data(VoidMessageImmutable request) { if (_channel.is_sync_call_ok()) return get_admin_data_async(request).Result.value; else throw new ApiException("API blocking call cannot be made on this thread. Please use get_admin_data_async instead."); }
    /// <summary>
    /// Id 8, the same AdminData reply as id 7 but driven by a FilteredAdminDataRequest.
    /// </summary>
    public Task<Result<AdminData>> get_filtered_admin_data_async(FilteredAdminDataRequest request) { return _channel.send<FilteredAdminDataRequest, AdminData>(8, request); }
    internal Task<Result<AdminData>> get_filtered_admin_data_async(FilteredAdminDataRequestImmutable request) { return _channel.send<FilteredAdminDataRequestImmutable, AdminData>(8, request); }
    public AdminData get_filtered_admin_data(FilteredAdminDataRequest request) { if (_channel.is_sync_call_ok()) return get_filtered_admin_data_async(request).Result.value; else throw new ApiException("API blocking call cannot be made on this thread. Please use get_filtered_admin_data_async instead."); }
    internal AdminData get_filtered_admin_data(FilteredAdminDataRequestImmutable request) { if (_channel.is_sync_call_ok()) return get_filtered_admin_data_async(request).Result.value; else throw new ApiException("API blocking call cannot be made on this thread. Please use get_filtered_admin_data_async instead."); }
    /// <summary>
    /// Id 9 returns an OrdersSummary, again for an argument-free VoidMessage.
    /// </summary>
    public Task<Result<OrdersSummary>> get_order_summary_async(VoidMessage request) { return _channel.send<VoidMessage, OrdersSummary>(9, request); }
    internal Task<Result<OrdersSummary>> get_order_summary_async(VoidMessageImmutable request) { return _channel.send<VoidMessageImmutable, OrdersSummary>(9, request); }
    public OrdersSummary get_order_summary(VoidMessage request) { if (_channel.is_sync_call_ok()) return get_order_summary_async(request).Result.value; else throw new ApiException("API blocking call cannot be made on this thread. Please use get_order_summary_async instead."); }
    internal OrdersSummary get_order_summary(VoidMessageImmutable request) { if (_channel.is_sync_call_ok()) return get_order_summary_async(request).Result.value; else throw new ApiException("API blocking call cannot be made on this thread. Please use get_order_summary_async instead."); }
    /// <summary>
    /// Id 10; the reply is a VoidMessage, so callers learn about success or failure only from the
    /// Result or the task.
    /// </summary>
    public Task<Result<VoidMessage>> cancel_orders_async(OrderCancelRequest request) { return _channel.send<OrderCancelRequest, VoidMessage>(10, request); }
    internal Task<Result<VoidMessage>> cancel_orders_async(OrderCancelRequestImmutable request) { return _channel.send<OrderCancelRequestImmutable, VoidMessage>(10, request); }
    public VoidMessage cancel_orders(OrderCancelRequest request) { if (_channel.is_sync_call_ok()) return cancel_orders_async(request).Result.value; else throw new ApiException("API blocking call cannot be made on this thread. Please use cancel_orders_async instead."); }
    internal VoidMessage cancel_orders(OrderCancelRequestImmutable request) { if (_channel.is_sync_call_ok()) return cancel_orders_async(request).Result.value; else throw new ApiException("API blocking call cannot be made on this thread. Please use cancel_orders_async instead."); }
    /// <summary>
    /// Subscription id 11 on "md_entitlement_data". It is keyed by the string RecordId rather than
    /// an int, which is why Update here uses string as its key type.
    /// </summary>
    public IObservable<Update<MDEntitlementReportUnit, string>> subscribe_md_entitlement_data(string qualifier = null) { return _channel.subscribe<MDEntitlementReportUnit, MDEntitlementReportUnit>(11, "md_entitlement_data", qualifier, MDEntitlementReportUnit.Parser, a => a).reconstitute(key); }
    /// <summary>
    /// Immutable variant of the entitlement feed, using the same nullable conversion and Value
    /// unwrap as the admin data stream.
    /// </summary>
    public IObservable<Update<MDEntitlementReportUnitImmutable, string>> subscribei_md_entitlement_data(string qualifier = null) { return _channel.subscribe<MDEntitlementReportUnit, MDEntitlementReportUnitImmutable>(11, "md_entitlement_data", qualifier, MDEntitlementReportUnit.Parser, a => ((MDEntitlementReportUnitImmutable?)a).Value).reconstitute(key); }
    /// <summary>
    /// String key overloads for entitlement rows; since reconstitute receives the method group key,
    /// each feed's row type must have exactly one matching key overload.
    /// </summary>
    private static string key(MDEntitlementReportUnit row) { return row.RecordId; }
    private static string key(MDEntitlementReportUnitImmutable row) { return row.RecordId; }
    /// <summary>
    /// Subscription id 12 on "md_permissions_data", keyed by string RecordId in the same way as the
    /// entitlement feed.
    /// </summary>
    public IObservable<Update<UserSymbolMDPermissionUnit, string>> subscribe_md_permissions_data(string qualifier = null) { return _channel.subscribe<UserSymbolMDPermissionUnit, UserSymbolMDPermissionUnit>(12, "md_permissions_data", qualifier, UserSymbolMDPermissionUnit.Parser, a => a).reconstitute(key); }
    /// <summary>
    /// Immutable projection of permission rows. The conversion runs for each parsed row before the
    /// key is taken.
    /// </summary>
    public IObservable<Update<UserSymbolMDPermissionUnitImmutable, string>> subscribei_md_permissions_data(string qualifier = null) { return _channel.subscribe<UserSymbolMDPermissionUnit, UserSymbolMDPermissionUnitImmutable>(12, "md_permissions_data", qualifier, UserSymbolMDPermissionUnit.Parser, a => ((UserSymbolMDPermissionUnitImmutable?)a).Value).reconstitute(key); }
    /// <summary>
    /// The permission rows' key overloads also read RecordId, kept separate from the entitlement
    /// ones because the row types differ.
    /// </summary>
    private static string key(UserSymbolMDPermissionUnit row) { return row.RecordId; }
    private static string key(UserSymbolMDPermissionUnitImmutable row) { return row.RecordId; }
    /// <summary>
    /// Id 13, the last in the sequence. It reuses the user-creation argument type but returns
    /// AdminServiceCreateTestResult, so it is separate from create_user.
    /// </summary>
    public Task<Result<AdminServiceCreateTestResult>> create_test_user_and_account_async(UserCreateAPIArgument request) { return _channel.send<UserCreateAPIArgument, AdminServiceCreateTestResult>(13, request); }
    internal Task<Result<AdminServiceCreateTestResult>> create_test_user_and_account_async(UserCreateAPIArgumentImmutable request) { return _channel.send<UserCreateAPIArgumentImmutable, AdminServiceCreateTestResult>(13, request); }
    /// <summary>
    /// Blocking forms that follow the same thread check, wait and throw pattern as the rest; the
    /// exception text names create_test_user_and_account_async as the method to use instead.
    /// </summary>
    public AdminServiceCreateTestResult create_test_user_and_account(UserCreateAPIArgument request) { if (_channel.is_sync_call_ok()) return create_test_user_and_account_async(request).Result.value; else throw new ApiException("API blocking call cannot be made on this thread. Please use create_test_user_and_account_async instead."); }
    internal AdminServiceCreateTestResult create_test_user_and_account(UserCreateAPIArgumentImmutable request) { if (_channel.is_sync_call_ok()) return create_test_user_and_account_async(request).Result.value; else throw new ApiException("API blocking call cannot be made on this thread. Please use create_test_user_and_account_async instead."); }
  }
}
