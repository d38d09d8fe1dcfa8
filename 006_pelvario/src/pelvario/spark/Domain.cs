/*
 * Holds small market-data value types: a security paired with a trade, a trade price built from
 * mantissa and exponent, and Product, an equality key over symbol, type and exchange. CellProperty
 * holds a value and is both an observer of new values and an observable of (previous, current)
 * pairs. Each CellProperty is tied to an owner that raises property-changed notifications by name.
 * It also caches a formatted text form that is rebuilt after each new value.
 */
using System;
using System.ComponentModel.Composition;
using System.Reactive.Subjects;
using briribex.api.orderman;
using briribex.utils;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using briribex.api;
using briribex.co2;
using NLog;
using briribex.proto;
using pelvario.ui;
using pelvario.ui.shell;
using pelvario.utils;
using Debug = System.Diagnostics.Debug;

namespace pelvario.spark
{
    struct TradeInfo
    {
        public readonly SecurityImmutable security;
        public readonly TradeMessageImmutable trade;

        public TradeInfo(SecurityImmutable security, TradeMessageImmutable trade)
        {
            this.security = security;
            this.trade = trade;
        }
    }

    static class TradeMessageExtensions
    {
        public static double price(this TradeMessageImmutable trade)
        {
            // Price is Mantissa × 10^Exponent as a double, so mantissa 12345 with exponent -2
            // gives 123.45.
            return trade.Mantissa * Math.Pow(10, trade.Exponent);
        }
    }

    //  A record representing the tuple (symbol, type, exchange)
    readonly struct Product : IEquatable<Product>
    {
        public static Product from_security(SecurityImmutable security)
        {
            return new Product(security.Symbol, security.security_type(), security.Exchange);
        }

        public Product(string symbol, SecurityType type, Venue exchange)
        {
            this.symbol = symbol;
            this.type = type;
            this.exchange = exchange;
        }

        public readonly string symbol;
        public readonly SecurityType type;
        public readonly Venue exchange;

        public bool Equals(Product other)
        {
            // All three fields must match; string == compares content, so two null symbols count
            // as equal.
            return (symbol == other.symbol)
                && (type == other.type)
                && (exchange == other.exchange);
        }

        public override bool Equals(object obj)
        {
            // The type test is false for null and for boxed values of any other type, so those
            // compare unequal instead of throwing on the cast.
            if (!(obj is Product))
                return false;
            var p = (Product)obj;
            return Equals(p);
        }

        public override int GetHashCode()
        {
            // A null symbol contributes 0, so Products that are equal under Equals, including
            // those with null symbols, feed the same hashes in.
            return EqualityComparer.auto_phase(new[]
            {
                symbol?.GetHashCode() ?? 0,
                type.GetHashCode(),
                exchange.GetHashCode()
            });
        }

        public static bool operator ==(Product a, Product b) { return a.Equals(b); }
        public static bool operator !=(Product a, Product b) { return !a.Equals(b); }
    }

    /// <summary>
    /// Acts as an observer of T values and an observable of (previous, new) pairs; completion and
    /// errors are ignored.
    /// </summary>
    class CellProperty<T> : ISubject<T, (T, T)>
    {
        public CellProperty(IRaiseNotifyPropertyChanged owner, string prop_name, T initial_value = default(T))
            : this(owner, prop_name, t => t.ToString(), initial_value) { }

        public CellProperty(IRaiseNotifyPropertyChanged owner, string prop_name, Func<T, string> format, T initial_value = default(T))
        {
            _owner = owner;
            _prop_name = prop_name;
            _format = format;
            value = initial_value;
        }

        /// <summary>
        /// Only a value unequal to the current one is pushed, so repeats raise nothing. dirty is
        /// only ever set, never cleared, so a caller can pass one flag through several cells.
        /// Subscribers see the pair before the owner raises the property change.
        /// </summary>
        public void on_next_distinct(T value, ref bool dirty)
        {
            if (!value.Equals(this.value))
            {
                OnNext(value);
                dirty = true;
                _owner.raise_notify_property_changed(_prop_name);
            }
        }

        public void OnCompleted()
        {
        }

        public void OnError(Exception error)
        {
        }

        /// <summary>
        /// Every call stores the value and drops the cached text, even if the value is unchanged.
        /// The (previous, new) pair is raised only when a handler is attached.
        /// </summary>
        public void OnNext(T value)
        {
            if (_value_set != null)
            {
                var prev = this.value;
                this.value = value;
                _text = null;
                _value_set((prev, value));
            }
            else
            {
                this.value = value;
                _text = null;
            }
        }

        public IDisposable Subscribe(IObserver<(T, T)> observer)
        {
            // Each subscription adds a handler to _value_set and disposing removes it. Observers
            // get later changes only, not the current value.
            return Observable.FromEvent<Action<(T, T)>, (T, T)>(cb => _value_set += cb, cb => _value_set -= cb).Subscribe(observer);
        }

        protected event Action<(T, T)> _value_set;
        public T value { get; private set; }

        public string text
        {
            // Formatted on first read and cached until the next OnNext clears it; the default
            // format is ToString.
            get { return _text ?? (_text = _format(value)); }
        }

        readonly Func<T, string> _format;
        readonly IRaiseNotifyPropertyChanged _owner;
        readonly string _prop_name;
        string _text;
    }
}
