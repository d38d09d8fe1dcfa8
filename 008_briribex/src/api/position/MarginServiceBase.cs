/*
 * Adapter for margin services that do not use the caller's token. Each token-taking endpoint of
 * the base class is overridden to forward the request to a token-less abstract method, so a
 * subclass implements only those. Channel publishing, dispatch and the stream tables are inherited
 * unchanged.
 */
using System;
using System.Collections.Immutable;
using System.Threading.Tasks;
using briribex.utils;
using briribex.api.core;

namespace briribex.api.position
{
	internal abstract class MarginServiceBase : AuthenticatedMarginServiceBase, IDisposable
	{
		#region Endpoint Stubs
		/// <summary>
		/// These are the methods a concrete service implements; they never see the token.
		/// </summary>
		public abstract Task<MarginResult> get_margin(MarginRequest request);
		public abstract Task<ExcessLiquidityReport> get_excess_liquidity_report(MarginRequest request);
		public abstract Task<ResultMessage> set_should_enforce_margin(EnforceUpdate request);
		public abstract Task<ResultMessage> set_cash_factor(CashFactorUpdate request);
		public abstract Task<ResultMessage> set_cash_balance(CashBalanceUpdate request);
		public abstract Task<ResultMessage> set_cash_balance_batch(CashBalanceBatch request);
		#endregion
	
		#region ctor, dctor
		/// <summary>
		/// All setup, including registering the service on the channel, happens in the base
		/// constructor.
		/// </summary>
		public MarginServiceBase(ServiceContext context, string qualifier = "") : base(context, qualifier)
		{
		}
		#endregion

		#region Beginpoints
		/// <summary>
		/// The token is dropped here, so any access check has to happen before dispatch or in the
		/// stream allow_ methods.
		/// </summary>
		public override Task<MarginResult> get_margin(AuthTokenImmutable? token, MarginRequest request)
		{
			return get_margin(request);
		}
		public override Task<ExcessLiquidityReport> get_excess_liquidity_report(AuthTokenImmutable? token, MarginRequest request)
		{
			return get_excess_liquidity_report(request);
		}
		public override Task<ResultMessage> set_should_enforce_margin(AuthTokenImmutable? token, EnforceUpdate request)
		{
			return set_should_enforce_margin(request);
		}
		public override Task<ResultMessage> set_cash_factor(AuthTokenImmutable? token, CashFactorUpdate request)
		{
			return set_cash_factor(request);
		}
		public override Task<ResultMessage> set_cash_balance(AuthTokenImmutable? token, CashBalanceUpdate request)
		{
			return set_cash_balance(request);
		}
		public override Task<ResultMessage> set_cash_balance_batch(AuthTokenImmutable? token, CashBalanceBatch request)
		{
			return set_cash_balance_batch(request);
		}
		#endregion
	}
}
