/*
 * Builds Algo Studio windows for the shell, both when a saved window is restored through load and
 * when a ShowAlgoStudioTag message arrives on the bus. Bus requests are moved onto the dispatcher,
 * turned into a window by load and posted back as a ShowWindow message, so both paths construct
 * the window the same way.
 */
using System;
using System.Threading.Tasks;
using Stag = pelvario.spark.SparkTags;
using System.Windows;
using ProtoBuf;
using System.Reactive.Subjects;
using System.Reactive.Linq;
using briribex;
using briribex.api;
using briribex.spark;
using System.Linq.Expressions;
using briribex.persist;
using pelvario.persist;
using pelvario.spark;
using pelvario.ui;
using pelvario.ui.controls;
using pelvario.ui.settings;
using pelvario.ui.spark;

namespace briribex.shell
{
    class AlgoStudioWindowFactory : ShellWindowFactory<AlgoStudioWindowFactory.StartupData>
    {
        /// <summary>
        /// Has no members, so a saved Algo Studio window stores nothing beyond its type, yet it is
        /// still marked as a proto contract for serialization.
        /// </summary>
        [ProtoContract]
        public class StartupData
        {
        }

        public AlgoStudioWindowFactory(IShellModule owner, IBus bus, OrdersModel model, ErrorReporter error_reporter)
            : base(owner, "Algo Studio", 1)
        {
            _bus = bus;
            _model = model;
            _error_reporter = error_reporter;

            // The subscription handle is kept in the base class's _dispose field, and OnDispatcher
            // moves window creation onto the UI thread.
            _dispose = _bus.subscribe(Stag.ShowAlgoStudioTag)
                .OnDispatcher()
                .Subscribe(_show);
        }

        public override Task<IShellWindow> load(StartupData state)
        {
            return Task.FromResult((IShellWindow)(new AlgoStudioWindow(_model, this, _bus, state, _error_reporter)));
        }

        private async void _show(StartupData startup_data)
        {
            _bus.post(Stag.ShowWindow, await load(startup_data));
        }

        readonly IBus _bus;
        readonly OrdersModel _model;
        readonly ErrorReporter _error_reporter;

    } // /class
} // /namespace
