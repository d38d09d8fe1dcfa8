/*
 * Exposes a position API over one ClientChannel. Each request method sends a batch to the channel
 * under a fixed integer id and returns the channel's task. Each blocking variant waits on that
 * task only when the channel reports that a synchronous call is allowed on the current thread. The
 * subscription methods open channel streams under ids 4 to 7, parse rows with the row type's
 * Parser, optionally convert them to an immutable form, and hand the stream to reconstitute with a
 * static key function. Mutable and Immutable overloads of a call share the same id, and disposing
 * the service disposes its channel.
 */
using System;
using System.Collections.Immutable;

using briribex.api.core;

namespace briribex.api.position
{
    public sealed class PositionService : IApiClient, IDisposable
    {
        /// <summary>
        /// The only state: every call goes through it, and Dispose releases it, so the service is
        /// treated as owning the channel.
        /// </summary>
        private readonly ClientChannel _channel;

        /// <summary>
        /// The constructor is private, so instances come only from code inside this class; the
        /// channel is stored as given, with no null check.
        /// </summary>
        PositionService(ClientChannel channel)
        {
            _channel = channel;
        }

        /// <summary>
        /// Disposal is forwarded to the channel; the service keeps no other resource.
        /// </summary>
        public void Dispose()
        {
            _channel.Dispose();
        }

        /// <summary>
        /// The channel's task is returned unchanged. Id 0 is shared with the
        /// ManualFillBatchImmutable overload below, so both request forms reach the same channel
        /// operation.
        /// </summary>
        public System.Threading.Tasks.Task<Result<PositionServiceResponse>> create_manual_fill_async(ManualFillBatch request)
        {
            return _channel.send<ManualFillBatch, PositionServiceResponse>(0, request);
        }

        /// <summary>
        /// An internal overload: send is instantiated with the immutable request type, so the
        /// channel receives that type instead of ManualFillBatch.
        /// </summary>
        internal System.Threading.Tasks.Task<Result<PositionServiceResponse>> create_manual_fill_async(ManualFillBatchImmutable request)
        {
            return _channel.send<ManualFillBatchImmutable, PositionServiceResponse>(0, request);
        }

        /// <summary>
        /// This is the blocking form. Task.Result blocks the calling thread until the task
        /// completes, so is_sync_call_ok gates the wait; when it returns false, ApiException is
        /// thrown instead. A faulted task surfaces from .Result as an AggregateException.
        /// </summary>
        public PositionServiceResponse create_manual_fill(ManualFillBatch request)
        {
            if (_channel.is_sync_call_ok())
                return create_manual_fill_async(request).Result.value;
            else
                throw new ApiException("API blocking call cannot be made on this thread. Please use create_manual_fill_async instead.");
        }

        /// <summary>
        /// Uses the same gate as the public overload, but waits on the task for the immutable
        /// request.
        /// </summary>
        internal PositionServiceResponse create_manual_fill(ManualFillBatchImmutable request)
        {
            if (_channel.is_sync_call_ok())
                return create_manual_fill_async(request).Result.value;
            else
                throw new ApiException("API blocking call cannot be made on this thread. Please use create_manual_fill_async instead.");
        }

        /// <summary>
        /// Id 1 selects update; apart from the id, this matches create_manual_fill_async.
        /// </summary>
        public System.Threading.Tasks.Task<Result<PositionServiceResponse>> update_manual_fill_async(ManualFillBatch request)
        {
            return _channel.send<ManualFillBatch, PositionServiceResponse>(1, request);
        }

        internal System.Threading.Tasks.Task<Result<PositionServiceResponse>> update_manual_fill_async(ManualFillBatchImmutable request)
        {
            return _channel.send<ManualFillBatchImmutable, PositionServiceResponse>(1, request);
        }

        /// <summary>
        /// A blocking update, gated like create_manual_fill; the exception text names the async
        /// method to call instead.
        /// </summary>
        public PositionServiceResponse update_manual_fill(ManualFillBatch request)
        {
            if (_channel.is_sync_call_ok())
                return update_manual_fill_async(request).Result.value;
            else
                throw new ApiException("API blocking call cannot be made on this thread. Please use update_manual_fill_async instead.");
        }

        internal PositionServiceResponse update_manual_fill(ManualFillBatchImmutable request)
        {
            if (_channel.is_sync_call_ok())
                return update_manual_fill_async(request).Result.value;
            else
                throw new ApiException("API blocking call cannot be made on this thread. Please use update_manual_fill_async instead.");
        }

        /// <summary>
        /// Id 2 selects remove; the request and response types are the same as for create and
        /// update.
        /// </summary>
        public System.Threading.Tasks.Task<Result<PositionServiceResponse>> remove_manual_fill_async(ManualFillBatch request)
        {
            return _channel.send<ManualFillBatch, PositionServiceResponse>(2, request);
        }

        internal System.Threading.Tasks.Task<Result<PositionServiceResponse>> remove_manual_fill_async(ManualFillBatchImmutable request)
        {
            return _channel.send<ManualFillBatchImmutable, PositionServiceResponse>(2, request);
        }

        public PositionServiceResponse remove_manual_fill(ManualFillBatch request)
        {
            if (_channel.is_sync_call_ok())
                return remove_manual_fill_async(request).Result.value;
            else
                throw new ApiException("API blocking call cannot be made on this thread. Please use remove_manual_fill_async instead.");
        }

        internal PositionServiceResponse remove_manual_fill(ManualFillBatchImmutable request)
        {
            if (_channel.is_sync_call_ok())
                return remove_manual_fill_async(request).Result.value;
            else
                throw new ApiException("API blocking call cannot be made on this thread. Please use remove_manual_fill_async instead.");
        }

        /// <summary>
        /// Id 3. Unlike the manual-fill calls, both the request and response types differ here, so
        /// the generic arguments to send change with them.
        /// </summary>
        public System.Threading.Tasks.Task<Result<SecurityParametersBatchOpResponse>> update_security_parameters_async(SecurityParametersBatchOp request)
        {
            return _channel.send<SecurityParametersBatchOp, SecurityParametersBatchOpResponse>(3, request);
        }

        internal System.Threading.Tasks.Task<Result<SecurityParametersBatchOpResponse>> update_security_parameters_async(SecurityParametersBatchOpImmutable request)
        {
            return _channel.send<SecurityParametersBatchOpImmutable, SecurityParametersBatchOpResponse>(3, request);
        }

        /// <summary>
        /// Gated like the other blocking calls; it returns the value field of the
        /// SecurityParametersBatchOpResponse result.
        /// </summary>
        public SecurityParametersBatchOpResponse update_security_parameters(SecurityParametersBatchOp request)
        {
            if (_channel.is_sync_call_ok())
                return update_security_parameters_async(request).Result.value;
            else
                throw new ApiException("API blocking call cannot be made on this thread. Please use update_security_parameters_async instead.");
        }

        internal SecurityParametersBatchOpResponse update_security_parameters(SecurityParametersBatchOpImmutable request)
        {
            if (_channel.is_sync_call_ok())
                return update_security_parameters_async(request).Result.value;
            else
                throw new ApiException("API blocking call cannot be made on this thread. Please use update_security_parameters_async instead.");
        }

        /// <summary>
        /// Opens stream id 4 under the name "manual_fills", and qualifier is passed through as
        /// given, including null. Rows are parsed with ManualFill.Parser and passed on unchanged by
        /// the identity lambda; reconstitute then keys each update by the int that key returns.
        /// </summary>
        public System.IObservable<Update<ManualFill, int>> subscribe_manual_fills(string qualifier = null)
        {
            return _channel.subscribe<ManualFill, ManualFill>(4, "manual_fills", qualifier, ManualFill.Parser, (a) => a).reconstitute(key);
        }

        /// <summary>
        /// Uses the same stream id and name as subscribe_manual_fills. Each parsed row is converted
        /// to a nullable ManualFillImmutable and unwrapped with .Value, so the updates carry the
        /// immutable form.
        /// </summary>
        public System.IObservable<Update<ManualFillImmutable, int>> subscribei_manual_fills(string qualifier = null)
        {
            return _channel.subscribe<ManualFill, ManualFillImmutable>(4, "manual_fills", qualifier, ManualFill.Parser, (a) => ((ManualFillImmutable?)a).Value).reconstitute(key);
        }
        
        /// <summary>
        /// There are two key overloads per row type, and the compiler picks one from the row type
        /// that reconstitute expects. RecordId is the key, so two rows with the same RecordId map
        /// to the same key.
        /// </summary>
        static int key(ManualFill row)
        {
            return row.RecordId;
        }

        static int key(ManualFillImmutable row)
        {
            return row.RecordId;
        }

        /// <summary>
        /// Stream id 5, named "position_data", built the same way as the manual-fill stream.
        /// </summary>
        public System.IObservable<Update<PositionUnit, int>> subscribe_position_data(string qualifier = null)
        {
            return _channel.subscribe<PositionUnit, PositionUnit>(5, "position_data", qualifier, PositionUnit.Parser, (a) => a).reconstitute(key);
        }

        /// <summary>
        /// The immutable position stream uses the same id and name as the mutable one, differing
        /// only in the conversion lambda.
        /// </summary>
        public System.IObservable<Update<PositionUnitImmutable, int>> subscribei_position_data(string qualifier = null)
        {
            return _channel.subscribe<PositionUnit, PositionUnitImmutable>(5, "position_data", qualifier, PositionUnit.Parser, (a) => ((PositionUnitImmutable?)a).Value).reconstitute(key);
        }
        
        /// <summary>
        /// PositionUnit rows are keyed by RecordId, like manual fills.
        /// </summary>
        static int key(PositionUnit row)
        {
            return row.RecordId;
        }

        static int key(PositionUnitImmutable row)
        {
            return row.RecordId;
        }

        /// <summary>
        /// Stream id 6, named "pnl_data"; rows are keyed by an int, as in the two streams above.
        /// </summary>
        public System.IObservable<Update<PNLUnit, int>> subscribe_pnl_data(string qualifier = null)
        {
            return _channel.subscribe<PNLUnit, PNLUnit>(6, "pnl_data", qualifier, PNLUnit.Parser, (a) => a).reconstitute(key);
        }

        public System.IObservable<Update<PNLUnitImmutable, int>> subscribei_pnl_data(string qualifier = null)
        {
            return _channel.subscribe<PNLUnit, PNLUnitImmutable>(6, "pnl_data", qualifier, PNLUnit.Parser, (a) => ((PNLUnitImmutable?)a).Value).reconstitute(key);
        }
        
        /// <summary>
        /// PNLUnit rows are also keyed by RecordId.
        /// </summary>
        static int key(PNLUnit row)
        {
            return row.RecordId;
        }

        static int key(PNLUnitImmutable row)
        {
            return row.RecordId;
        }

        /// <summary>
        /// Stream id 7. The key type is uint here because rows are keyed by AccountId rather than
        /// RecordId, so Update carries uint.
        /// </summary>
        public System.IObservable<Update<AccountPNL, uint>> subscribe_pnl_account_data(string qualifier = null)
        {
            return _channel.subscribe<AccountPNL, AccountPNL>(7, "pnl_account_data", qualifier, AccountPNL.Parser, (a) => a).reconstitute(key);
        }

        public System.IObservable<Update<AccountPNLImmutable, uint>> subscribei_pnl_account_data(string qualifier = null)
        {
            return _channel.subscribe<AccountPNL, AccountPNLImmutable>(7, "pnl_account_data", qualifier, AccountPNL.Parser, (a) => ((AccountPNLImmutable?)a).Value).reconstitute(key);
        }
        
        /// <summary>
        /// This overload is chosen for AccountPNL rows; AccountId yields the uint key.
        /// </summary>
        static uint key(AccountPNL row)
        {
            return row.AccountId;
        }

        static uint key(AccountPNLImmutable row)
        {
            return row.AccountId;
        }
    }
}
