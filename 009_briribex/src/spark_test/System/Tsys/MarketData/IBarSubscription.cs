/*
 * Declares an instrument's id, symbol and tick properties, and a range-bar subscription that
 * reports the bar lifecycle through events; most of these events carry BarChangedEventArgs, while
 * resolution and addition have their own argument types.
 */
using briribex.api.core;
using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace spark_test.System.Tsys.MarketData
{
    public interface IInstrument
    {
        uint Id { get; }
        string FullSymbol { get; }
        double TickSize { get; }
        double TickValue { get; }
    }

    public interface IBarSubscription
    {
        RangeBarRequest Request { get; }

        event EventHandler<BarResolvedEventArgs> BarResolved;
        event EventHandler<BarAddedEventArgs> BarAdded;
        event EventHandler<BarChangedEventArgs> BarUpdated;
        event EventHandler<BarChangedEventArgs> BarRemoved;
        event EventHandler<BarChangedEventArgs> BarInserted;
        event EventHandler<BarChangedEventArgs> BarCompleted;
        event EventHandler<BarChangedEventArgs> IncompleteBarUpdated;
    }
}
