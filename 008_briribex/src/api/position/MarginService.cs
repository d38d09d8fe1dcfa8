/*
 * Client for a margin service that sends every call through one ClientChannel and picks the remote
 * operation by a numeric id from 0 to 7. Each request/response operation has an async form that
 * returns the channel's task and a blocking form that waits on that task only when the channel
 * allows it. Each form comes as a public overload for mutable messages and an internal one for
 * immutable messages. Subscription methods open a named stream, project each decoded row to the
 * mutable or immutable type, and pass the stream to reconstitute with a key selector that returns
 * the row's Account. The aliases cb through ce name the four resulting observable types.
 */
using cb = System.IObservable<briribex.api.core.Update<briribex.api.position.MarginResult, string>>;
using cc = System.IObservable<briribex.api.core.Update<briribex.api.position.MarginResultImmutable, string>>;
using cd = System.IObservable<briribex.api.core.Update<briribex.api.position.ExcessLiquidityReport, string>>;
using ce = System.IObservable<briribex.api.core.Update<briribex.api.position.ExcessLiquidityReportImmutable, string>>;

using System;
using System.Reactive.Linq;
using briribex.api.core;

namespace briribex.api.position
{
  /// <summary>
  /// Every operation goes through the single channel stored here; no other state is kept.
  /// </summary>
  public sealed class MarginService : IApiClient
  {
    readonly ClientChannel _channel;

    /// <summary>
    /// The only constructor is private and stores the channel as given, with no null check.
    /// </summary>
    private MarginService(ClientChannel channel)
    {
      _channel = channel;
    }

    /// <summary>
    /// Forwards disposal to the channel, the only resource the service holds.
    /// </summary>
    public void Dispose() => _channel.Dispose();



    /// <summary>
    /// Operation id 0 with the request as given; the returned task wraps a Result whose value the
    /// blocking form extracts.
    /// </summary>
    public global::System.Threading.Tasks.Task<global::briribex.api.core.Result<global::briribex.api.position.MarginResult>> get_margin_async(global::briribex.api.position.MarginRequest request)
    {
      return _channel.send<global::briribex.api.position.MarginRequest,global::briribex.api.position.MarginResult>(0, request);
    }
    /// <summary>
    /// Uses the same id 0 as the public overload, so the two differ only in the request type handed
    /// to the channel.
    /// </summary>
    internal global::System.Threading.Tasks.Task<global::briribex.api.core.Result<global::briribex.api.position.MarginResult>> get_margin_async(global::briribex.api.position.MarginRequestImmutable request)
    {
      return _channel.send<global::briribex.api.position.MarginRequestImmutable,global::briribex.api.position.MarginResult>(0, request);
    }

    public global::briribex.api.position.MarginResult get_margin(global::briribex.api.position.MarginRequest request)
    {
      // Waits on Task.Result only when the channel reports that a blocking wait is allowed on the
      // current thread. Otherwise it throws ApiException and points the caller to the async form.
      // A faulted task surfaces through Result as an AggregateException.
      if (_channel.is_sync_call_ok())
        return get_margin_async(request).Result.value;
      else
        throw new ApiException("API blocking call cannot be made on this thread. Please use get_margin_async instead.");
    }
    /// <summary>
    /// Internal mirror of the blocking call for an immutable request, with the same thread check.
    /// </summary>
    internal global::briribex.api.position.MarginResult get_margin(global::briribex.api.position.MarginRequestImmutable request)
    {
      if (_channel.is_sync_call_ok())
        return get_margin_async(request).Result.value;
      else
        throw new ApiException("API blocking call cannot be made on this thread. Please use get_margin_async instead.");
    }

    /// <summary>
    /// Id 1 also takes a MarginRequest, so one request type serves both the margin and the
    /// excess-liquidity queries; only the result type differs.
    /// </summary>
    public global::System.Threading.Tasks.Task<global::briribex.api.core.Result<global::briribex.api.position.ExcessLiquidityReport>> get_excess_liquidity_report_async(global::briribex.api.position.MarginRequest request)
    {
      return _channel.send<global::briribex.api.position.MarginRequest,global::briribex.api.position.ExcessLiquidityReport>(1, request);
    }
    internal global::System.Threading.Tasks.Task<global::briribex.api.core.Result<global::briribex.api.position.ExcessLiquidityReport>> get_excess_liquidity_report_async(global::briribex.api.position.MarginRequestImmutable request)
    {
      return _channel.send<global::briribex.api.position.MarginRequestImmutable,global::briribex.api.position.ExcessLiquidityReport>(1, request);
    }

    /// <summary>
    /// Follows the same pattern as get_margin: check the thread, wait for the task, then return
    /// Result.value.
    /// </summary>
    public global::briribex.api.position.ExcessLiquidityReport get_excess_liquidity_report(global::briribex.api.position.MarginRequest request)
    {
      if (_channel.is_sync_call_ok())
        return get_excess_liquidity_report_async(request).Result.value;
      else
        throw new ApiException("API blocking call cannot be made on this thread. Please use get_excess_liquidity_report_async instead.");
    }
    internal global::briribex.api.position.ExcessLiquidityReport get_excess_liquidity_report(global::briribex.api.position.MarginRequestImmutable request)
    {
      if (_channel.is_sync_call_ok())
        return get_excess_liquidity_report_async(request).Result.value;
      else
        throw new ApiException("API blocking call cannot be made on this thread. Please use get_excess_liquidity_report_async instead.");
    }

    /// <summary>
    /// Id 2 sends an EnforceUpdate, and the reply is a generic ResultMessage rather than a typed
    /// payload.
    /// </summary>
    public global::System.Threading.Tasks.Task<global::briribex.api.core.Result<ResultMessage>> set_should_enforce_margin_async(global::briribex.api.position.EnforceUpdate request)
    {
      return _channel.send<global::briribex.api.position.EnforceUpdate,ResultMessage>(2, request);
    }
    internal global::System.Threading.Tasks.Task<global::briribex.api.core.Result<ResultMessage>> set_should_enforce_margin_async(global::briribex.api.position.EnforceUpdateImmutable request)
    {
      return _channel.send<global::briribex.api.position.EnforceUpdateImmutable,ResultMessage>(2, request);
    }

    public ResultMessage set_should_enforce_margin(global::briribex.api.position.EnforceUpdate request)
    {
      if (_channel.is_sync_call_ok())
        return set_should_enforce_margin_async(request).Result.value;
      else
        throw new ApiException("API blocking call cannot be made on this thread. Please use set_should_enforce_margin_async instead.");
    }
    internal ResultMessage set_should_enforce_margin(global::briribex.api.position.EnforceUpdateImmutable request)
    {
      if (_channel.is_sync_call_ok())
        return set_should_enforce_margin_async(request).Result.value;
      else
        throw new ApiException("API blocking call cannot be made on this thread. Please use set_should_enforce_margin_async instead.");
    }

    /// <summary>
    /// Id 3 follows the same async, blocking and immutable pattern as the calls above and differs
    /// only in request type.
    /// </summary>
    public global::System.Threading.Tasks.Task<global::briribex.api.core.Result<ResultMessage>> set_cash_factor_async(global::briribex.api.position.CashFactorUpdate request)
    {
      return _channel.send<global::briribex.api.position.CashFactorUpdate,ResultMessage>(3, request);
    }
    internal global::System.Threading.Tasks.Task<global::briribex.api.core.Result<ResultMessage>> set_cash_factor_async(global::briribex.api.position.CashFactorUpdateImmutable request)
    {
      return _channel.send<global::briribex.api.position.CashFactorUpdateImmutable,ResultMessage>(3, request);
    }

    /// <summary>
    /// Returns only after the task completes; on a thread where blocking is not allowed it throws
    /// before anything is sent.
    /// </summary>
    public ResultMessage set_cash_factor(global::briribex.api.position.CashFactorUpdate request)
    {
      if (_channel.is_sync_call_ok())
        return set_cash_factor_async(request).Result.value;
      else
        throw new ApiException("API blocking call cannot be made on this thread. Please use set_cash_factor_async instead.");
    }
    internal ResultMessage set_cash_factor(global::briribex.api.position.CashFactorUpdateImmutable request)
    {
      if (_channel.is_sync_call_ok())
        return set_cash_factor_async(request).Result.value;
      else
        throw new ApiException("API blocking call cannot be made on this thread. Please use set_cash_factor_async instead.");
    }

    /// <summary>
    /// Id 4 carries a single cash balance update.
    /// </summary>
    public global::System.Threading.Tasks.Task<global::briribex.api.core.Result<ResultMessage>> set_cash_balance_async(global::briribex.api.position.CashBalanceUpdate request)
    {
      return _channel.send<global::briribex.api.position.CashBalanceUpdate,ResultMessage>(4, request);
    }
    internal global::System.Threading.Tasks.Task<global::briribex.api.core.Result<ResultMessage>> set_cash_balance_async(global::briribex.api.position.CashBalanceUpdateImmutable request)
    {
      return _channel.send<global::briribex.api.position.CashBalanceUpdateImmutable,ResultMessage>(4, request);
    }

    public ResultMessage set_cash_balance(global::briribex.api.position.CashBalanceUpdate request)
    {
      if (_channel.is_sync_call_ok())
        return set_cash_balance_async(request).Result.value;
      else
        throw new ApiException("API blocking call cannot be made on this thread. Please use set_cash_balance_async instead.");
    }
    internal ResultMessage set_cash_balance(global::briribex.api.position.CashBalanceUpdateImmutable request)
    {
      if (_channel.is_sync_call_ok())
        return set_cash_balance_async(request).Result.value;
      else
        throw new ApiException("API blocking call cannot be made on this thread. Please use set_cash_balance_async instead.");
    }

    /// <summary>
    /// Id 5 sends a whole CashBalanceBatch as one request, answered by one ResultMessage.
    /// </summary>
    public global::System.Threading.Tasks.Task<global::briribex.api.core.Result<ResultMessage>> set_cash_balance_batch_async(global::briribex.api.position.CashBalanceBatch request)
    {
      return _channel.send<global::briribex.api.position.CashBalanceBatch,ResultMessage>(5, request);
    }
    internal global::System.Threading.Tasks.Task<global::briribex.api.core.Result<ResultMessage>> set_cash_balance_batch_async(global::briribex.api.position.CashBalanceBatchImmutable request)
    {
      return _channel.send<global::briribex.api.position.CashBalanceBatchImmutable,ResultMessage>(5, request);
    }

    public ResultMessage set_cash_balance_batch(global::briribex.api.position.CashBalanceBatch request)
    {
      if (_channel.is_sync_call_ok())
        return set_cash_balance_batch_async(request).Result.value;
      else
        throw new ApiException("API blocking call cannot be made on this thread. Please use set_cash_balance_batch_async instead.");
    }
    internal ResultMessage set_cash_balance_batch(global::briribex.api.position.CashBalanceBatchImmutable request)
    {
      if (_channel.is_sync_call_ok())
        return set_cash_balance_batch_async(request).Result.value;
      else
        throw new ApiException("API blocking call cannot be made on this thread. Please use set_cash_balance_batch_async instead.");
    }
    /// <summary>
    /// Subscribes to stream id 6 named "margin_data" and passes the optional qualifier through
    /// unchanged. MarginResult.Parser decodes each row, and the identity projection keeps rows
    /// mutable. reconstitute receives key, which the compiler resolves to the MarginResult
    /// overload.
    /// </summary>
    public cb subscribe_margin_data(string qualifier = null) =>
          _channel.subscribe<MarginResult, MarginResult>(6,"margin_data", qualifier, MarginResult.Parser, a => a)
        .reconstitute(key);
    
    /// <summary>
    /// Same stream as subscribe_margin_data, but immutable() converts each decoded row before
    /// reconstitute, so the MarginResultImmutable key overload is chosen.
    /// </summary>
    public cc subscribei_margin_data(string qualifier = null) =>
          _channel.subscribe<MarginResult, MarginResultImmutable>(6,"margin_data", qualifier, MarginResult.Parser, a => a.immutable())
        .reconstitute(key);
    /// <summary>
    /// Key selectors: every row is keyed by its Account string, so all rows for one account share
    /// one key.
    /// </summary>
    static string key(MarginResult row) => row.Account;
    static string key(MarginResultImmutable row) => row.Account;
    /// <summary>
    /// Stream id 7 named "excess_liquidity_report", built the same way as the margin subscription.
    /// </summary>
    public cd subscribe_excess_liquidity_report(string qualifier = null) =>
          _channel.subscribe<ExcessLiquidityReport, ExcessLiquidityReport>(7,"excess_liquidity_report", qualifier, ExcessLiquidityReport.Parser, a => a)
        .reconstitute(key);
    
    /// <summary>
    /// Immutable variant: decoding still uses the mutable parser, with immutable() applied to each
    /// row afterwards.
    /// </summary>
    public ce subscribei_excess_liquidity_report(string qualifier = null) =>
          _channel.subscribe<ExcessLiquidityReport, ExcessLiquidityReportImmutable>(7,"excess_liquidity_report", qualifier, ExcessLiquidityReport.Parser, a => a.immutable())
        .reconstitute(key);
    /// <summary>
    /// Overloads for excess-liquidity rows, also keyed by Account; the four key methods differ only
    /// in parameter type.
    /// </summary>
    static string key(ExcessLiquidityReport row) => row.Account;
    static string key(ExcessLiquidityReportImmutable row) => row.Account;

  }





}
