/*
 * Joins the IModule start and stop lifecycle with disposal, range-bar subscriptions, asynchronous
 * resolution of a symbol to an IInstrument, and events for data errors and data connection status.
 */
using briribex.api.core;
using spark_test.System.Tsys.Common;
using System;
using System.Threading.Tasks;

namespace spark_test.System.Tsys.MarketData
{
    public interface IMarketData : IModule, IDisposable
    {
        IBarSubscription SubscribeOnRangeBars(RangeBarRequest request);
        Task<IInstrument> ResolveInstrument(string symbol);

        event EventHandler<DataErrorHappenedEventArgs> DataErrorHappened;
        event EventHandler<DataConnectionStatusChangedEventArgs> DataConnectionStatusChanged;
    }
}
