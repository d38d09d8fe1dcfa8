/*
 * A client over a ClientChannel that offers a subscription named "piq" on stream 0 and a security
 * order request on call 1 that returns PositionData. The subscriptions parse OrderPIQ rows,
 * optionally wrap them as immutable structs, and key them by OrderId for reconstitute. The
 * blocking variants check is_sync_call_ok and then wait on the async task. Dispose releases the
 * channel.
 */
using System;
using System.Threading.Tasks;
using briribex.api.core;

namespace briribex.md
{
	public sealed class MBOService: IApiClient, IDisposable
	{
		private readonly ClientChannel _channel;

		private MBOService(ClientChannel channel)
		{
			_channel = channel;
		}
		public void Dispose()
		{
			_channel.Dispose();
		}

		public IObservable<Update<OrderPIQ, uint>> subscribe_piq(string? qualifier = default)
		{
			return _channel.subscribe<OrderPIQ, OrderPIQ>(0, "piq", qualifier, OrderPIQ.Parser, a => a)
				.reconstitute(key);
		}
		
		public IObservable<Update<OrderPIQImmutable, uint>> subscribei_piq(string? qualifier = default)
		{
			// The cast wraps each parsed row without cloning it, because the parser's instance is
			// not used elsewhere.
			return _channel.subscribe<OrderPIQ, OrderPIQImmutable>(0, "piq", qualifier, OrderPIQ.Parser, a => (OrderPIQImmutable)a)
				.reconstitute(key);
		}
		
		static private uint key(OrderPIQ row) { return row.OrderId; }
		static private uint key(OrderPIQImmutable row) { return row.OrderId; }

		public Task<Result<PositionData>> get_orders_for_security_async(MBOSecurityQuery request)
		{
			return _channel.send<MBOSecurityQuery, PositionData>(1, request);
		}

		internal Task<Result<PositionData>> get_orders_for_security_async(MBOSecurityQueryImmutable request)
		{
			return _channel.send<MBOSecurityQueryImmutable, PositionData>(1, request);
		}
		public PositionData get_orders_for_security(MBOSecurityQuery request)
		{
			if (!_channel.is_sync_call_ok())
			{
				throw new ApiException(
					"API blocking call cannot be made on this thread. Please use get_orders_for_security_async instead.");
			}

			// Result blocks until the task finishes. If the task fails, the exception surfaces
			// wrapped in an AggregateException.
			return get_orders_for_security_async(request).Result.value;
		}

		internal PositionData get_orders_for_security(MBOSecurityQueryImmutable request)
		{
			if (!_channel.is_sync_call_ok())
			{
				throw new ApiException(
					"API blocking call cannot be made on this thread. Please use get_orders_for_security_async instead.");
			}

			return get_orders_for_security_async(request).Result.value;
		}
	}
}
