/*
 * Adapts a service contract whose admin operations take an optional auth token to a simpler
 * contract whose operations take only the request. Each override drops the token and forwards the
 * request to a same-named abstract method, so a concrete subclass implements only the one-argument
 * versions and never sees the token. The returned task is passed through untouched, so results and
 * faults come straight from the subclass implementation.
 */
namespace briribex.api.admin {
    using System;
    using System.Threading.Tasks;
    using briribex.api.core;

    abstract class AdminServiceBase : AuthenticatedAdminServiceBase, IDisposable {
        /// <summary>
        /// Both the context and the optional qualifier go unchanged to the base constructor; this
        /// class keeps no state of its own.
        /// </summary>
        public AdminServiceBase(ServiceContext context, string qualifier = "") :
           base(context, qualifier) { }

        public abstract Task<AdminServiceCreateAccountResult> create_account(AccountCreateAPIArgument request);
        /// <summary>
        /// The token, null or not, is ignored here. The call binds to the one-argument abstract
        /// overload because it has a single parameter, so it cannot recurse into this override.
        /// </summary>
        public override Task<AdminServiceCreateAccountResult> create_account(AuthTokenImmutable? token, AccountCreateAPIArgument request) {
            return create_account(request);
        }

        public abstract Task<AdminServiceOperationResult> update_account(AccountUpdateAPIArgument request);
        public override Task<AdminServiceOperationResult> update_account(AuthTokenImmutable? token, AccountUpdateAPIArgument request) {
            return update_account(request);
        }

        public abstract Task<AdminServiceOperationResult> delete_account(IDAPIArgument request);
        public override Task<AdminServiceOperationResult> delete_account(AuthTokenImmutable? token, IDAPIArgument request) {
            return delete_account(request);
        }

        public abstract Task<AdminServiceCreateEntityResult> create_user(UserCreateAPIArgument request);
        public override Task<AdminServiceCreateEntityResult> create_user(AuthTokenImmutable? token, UserCreateAPIArgument request) {
            return create_user(request);
        }

        public abstract Task<AdminServiceOperationResult> update_user(UserUpdateAPIArgument request);
        public override Task<AdminServiceOperationResult> update_user(AuthTokenImmutable? token, UserUpdateAPIArgument request) {
            return update_user(request);
        }

        public abstract Task<AdminServiceOperationResult> delete_user(IDAPIArgument request);
        public override Task<AdminServiceOperationResult> delete_user(AuthTokenImmutable? token, IDAPIArgument request) {
            return delete_user(request);
        }

        public abstract Task<AdminData> get_admin_data(VoidMessage request);
        public override Task<AdminData> get_admin_data(AuthTokenImmutable? token, VoidMessage request) {
            return get_admin_data(request);
        }

        public abstract Task<AdminData> get_filtered_admin_data(FilteredAdminDataRequest request);
        /// <summary>
        /// The filter request is passed through as is; any filtering is up to the subclass.
        /// </summary>
        public override Task<AdminData> get_filtered_admin_data(AuthTokenImmutable? token, FilteredAdminDataRequest request) {
            return get_filtered_admin_data(request);
        }

        public abstract Task<OrdersSummary> get_order_summary(VoidMessage request);
        public override Task<OrdersSummary> get_order_summary(AuthTokenImmutable? token, VoidMessage request) {
            return get_order_summary(request);
        }

        /// <summary>
        /// The result is an empty message, so callers learn only whether the returned task
        /// completes or faults.
        /// </summary>
        public abstract Task<VoidMessage> cancel_orders(OrderCancelRequest request);
        public override Task<VoidMessage> cancel_orders(AuthTokenImmutable? token, OrderCancelRequest request) {
            return cancel_orders(request);
        }


        /// <summary>
        /// This takes the same argument type as create_user but returns its own result type,
        /// letting one subclass call create both a user and an account.
        /// </summary>
        public abstract Task<AdminServiceCreateTestResult> create_test_user_and_account(UserCreateAPIArgument request);
        public override Task<AdminServiceCreateTestResult> create_test_user_and_account(AuthTokenImmutable? token, UserCreateAPIArgument request) {
            return create_test_user_and_account(request);
        }
    }
}
