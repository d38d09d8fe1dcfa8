/*
 * Turns the PropertyChanged event of one INotifyPropertyChanged source into one stream per
 * property, creating a channel per property name on first subscribe. Each channel reads its
 * property through a getter, keeps the last value and sends it to each new observer at once. It
 * re-reads the value when the event names that property, or names none, which refreshes all
 * channels. The typed subscribe<T> and the object-typed interface method share one dictionary; the
 * latter finds the property type by reflection. Dispose detaches the handler and completes the
 * channels' observers, after which OnNext and OnCompleted throw ObjectDisposedException.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reflection;

namespace pelvario
{
    /// <summary>
    /// Transforms the PropertyChanged event of INotifyPropertyChanged
    /// to an observable for consuming individual properties from each object.
    /// </summary>
    interface IPropertyChangedDemuxer
    {
        IObservable<T> subscribe<T>(string property);
    }

    class PropertyChangedDemuxer
        : IPropertyChangedDemuxer, IObserver<PropertyChangedEventArgs>,
          IObservableDemuxer<string, PropertyChangedEventArgs, object>, IDisposable
    {
        interface IPropertyChannel : IDisposable
        {
            void on_change();
            IObservable<object> subscribe();
        }

        class PropertyChannel<T> : IPropertyChannel, IObservable<T>
        {
            readonly Func<T> _get;
            /// <summary>
            /// Each subscription gets its own id, so the same observer subscribed twice holds two
            /// entries, and disposing one removes only that entry.
            /// </summary>
            long _id_counter;

            /// <summary>
            /// The dictionary is replaced rather than mutated, so on_change walks a fixed snapshot
            /// even if an observer unsubscribes during OnNext.
            /// </summary>
            ImmutableDictionary<long, IObserver<T>> _observers =
                ImmutableDictionary<long, IObserver<T>>.Empty;

            T _last_value;

            public PropertyChannel(Func<T> get)
            {
                // The value is read once at construction, so the first subscriber receives a value
                // even before any event fires.
                _last_value = (_get = get)();
            }

            public void on_change()
            {
                _last_value = _get();
                foreach (var observer in _observers.Values)
                    observer.OnNext(_last_value);
            }

            public IDisposable Subscribe(IObserver<T> observer)
            {
                long id = _id_counter++;

                _observers = _observers.Add(id, observer);
                observer.OnNext(_last_value);

                return Disposable.Create(() =>
                {
                    _observers = _observers.Remove(id);
                });
            }

            /// <summary>
            /// Boxes the value to object for the untyped demuxer interface.
            /// </summary>
            IObservable<object> IPropertyChannel.subscribe()
            {
                return this.Select(v => (object) v);
            }

            public void Dispose()
            {
                ImmutableDictionary<long, IObserver<T>> observers;
                // The pass repeats whenever _observers was replaced while observers were being
                // completed, for example by a subscription made inside OnCompleted.
                do
                {
                    observers = _observers;
                    foreach (var observer in observers.Values)
                        observer.OnCompleted();
                } while (observers != _observers);

                _observers = _observers.Clear();
            }
        }

        readonly Type _type;
        readonly INotifyPropertyChanged _source;

        Dictionary<string, IPropertyChannel> _property_sources =
            new Dictionary<string, IPropertyChannel>();

        public PropertyChangedDemuxer(INotifyPropertyChanged source)
        {
            if (source == null)
                throw new ArgumentNullException("source");

            _type = source.GetType();
            _source = source;

            _source.PropertyChanged += _on_source_PropertyChanged;
        }

        public IObservable<T> subscribe<T>(string property)
        {
            // The first call fixes the channel's type. A later call for the same property with a
            // different T, or after the reflection path made the channel, throws
            // InvalidCastException unless the types match.
            return (IObservable<T>)
                   _property_sources.GetOrAdd(
                       property,
                       p => new PropertyChannel<T>(_source.create_property_getter<T>(property))
                       );
        }
        public void OnNext(PropertyChangedEventArgs value)
        {
            _check_disposed();

            IPropertyChannel channel;
            // A null or empty name means every property may have changed. The values are copied
            // first so a handler that subscribes another property does not alter the dictionary
            // mid-enumeration.
            if (string.IsNullOrEmpty(value.PropertyName))
            {
                foreach (var all in new List<IPropertyChannel>(_property_sources.Values))
                    all.on_change();
                return;
            }
            // Events for properties nobody subscribed to are ignored.
            if (_property_sources.TryGetValue(value.PropertyName, out channel))
                channel.on_change();
        }

        public void OnError(Exception error) { }

        public void OnCompleted()
        {
            _check_disposed();
            Dispose();
        }


        IObservable<object> IObservableDemuxer<string, PropertyChangedEventArgs, object>.
            subscribe(string property)
        {
            return
                _property_sources.GetOrAdd(
                    property,
                    p =>
                    {
                        // Looks up a public property by name; an unknown name throws
                        // ArgumentException.
                        var propInfo =
                            _type.GetProperty(property) ??
                            throw new ArgumentException(
                                $"Property '{property}' not found on type '{_type}.'");

                        var getter = _source.create_property_getter(propInfo);
                        var channelType = typeof(PropertyChannel<>).MakeGenericType(propInfo.PropertyType);

                        // Activator runs the PropertyChannel constructor with the getter as its
                        // Func argument, closing the channel over the property's declared type.
                        return (IPropertyChannel) Activator.CreateInstance(channelType, getter);
                    }).subscribe();
        }

        public void Dispose()
        {
            // The handler is detached first so no event arrives while channels are being
            // completed.
            _source.PropertyChanged -= _on_source_PropertyChanged;
            _property_sources.Values.DisposeAll();
            _property_sources = null;
        }

        void _check_disposed()
        {
            if (_property_sources == null)
                throw new ObjectDisposedException(typeof(PropertyChangedDemuxer).ToString());
        }

        void _on_source_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnNext(e);
        }
    }
}
