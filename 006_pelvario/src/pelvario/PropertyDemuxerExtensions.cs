/*
 * Subscribes one callback to several properties of a demuxer and returns a single
 * CompositeDisposable that ends all of those subscriptions.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using NLog;

namespace pelvario
{
    static class PropertyDemuxerExtensions
    {
        public static IDisposable subscribe_many(
            this IPropertyChangedDemuxer demuxer,
            Action callback,
            params string[] properties
            )
        {
            // Drops the property name and value for callers that only need to know something
            // changed.
            return demuxer.subscribe_many((p, v) => callback(), properties);
        }

        public static IDisposable subscribe_many(
            this IPropertyChangedDemuxer demuxer,
            Action<string, object> callback,
            params string[] properties
            )
        {
            // The cast throws InvalidCastException unless the demuxer also implements the
            // object-typed interface. With PropertyChangedDemuxer, each property's current value
            // reaches the callback immediately.
            return new CompositeDisposable(
                properties.Select(
                    p =>
                        ((IObservableDemuxer<string, PropertyChangedEventArgs, object>) demuxer)
                            .subscribe(p)
                            .Subscribe(v => callback(p, v))));
        }
    }
}
