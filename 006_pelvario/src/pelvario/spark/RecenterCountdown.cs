/*
 * Countdown control for ladder recentring, wired to a message bus through its Bus dependency
 * property. A begin message starts the countdown, a now message runs the base click behaviour, and
 * a user click posts a recenter request instead. Subscriptions are replaced whenever a non-null
 * bus is set and disposed on unload.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using pelvario.ui.controls;
using briribex.api;
using pelvario.persist;
using pelvario.ui.utility;
using pelvario.ui.shell;
using briribex.api.orderman;
using pelvario.ui;
using briribex.shell.orderbook;
using pelvario.spark.filters;
using NLog;
using System.Collections.Concurrent;
using Google.Protobuf;
using System.IO;
using System.Reactive.Linq;
using System.Reactive.Concurrency;
using System.Windows.Media.Animation;

namespace pelvario.spark { 
    public class RecenterCountdown : CountDownTimer {
        public static readonly DependencyProperty busProperty =
            DependencyProperty.Register("Bus",
                typeof(IBus),
                typeof(RecenterCountdown), new PropertyMetadata(null, bus_changed));
        public IBus Bus {
            get { return (IBus)this.GetValue(busProperty); }
            set { this.SetValue(busProperty, value);}
        }

        private static void bus_changed(object sender, DependencyPropertyChangedEventArgs args) {
            var obj = sender as RecenterCountdown;
            if (obj != null) {
                obj.setbus(args.NewValue as IBus);
            }
        }
        
        /// <summary>
        /// A null bus is ignored and keeps the current subscriptions; otherwise the old ones are
        /// disposed first so only the latest bus is heard, with both handlers run on the
        /// dispatcher.
        /// </summary>
        private void setbus(IBus value) {
            if (value != null) {
                Disposable.dispose(ref _dispose);
                _bus = value;
                _dispose = Disposable.Create(
                    (_bus as ISubscribe)?.subscribe<DateTime>(SparkTags.RecenterLadderBegin).OnDispatcher().Subscribe(begin_recenter),
                    (_bus as ISubscribe)?.subscribe<DateTime>(SparkTags.RecenterLadderNow).OnDispatcher().Subscribe((_) => base.OnClick())
                );
            }
        }

        private void on_unload(bool a) => Disposable.dispose(ref _dispose);

        private void begin_recenter(DateTime a) => start();

        public RecenterCountdown() {
            this.Unloaded += (o, e) => on_unload(false);
        }

        private IDisposable _dispose;

        private IBus _bus;

        /// <summary>
        /// Posts a request instead of running the base click; the RecenterLadderNow handler calls
        /// base.OnClick directly to get the base behaviour.
        /// </summary>
        protected override void OnClick()
        {
            _bus?.post(SparkTags.RequestRecenterLadder);
        }
    }
}
