/*
 * Creates browser windows either from a ShowUri bus message or from a saved BrowserWindowState,
 * and passes itself to each window as its ISaveWindow.
 */
using System.Threading.Tasks;
using System;
using briribex;
using briribex.api;
using briribex.spark;
using pelvario.persist;
using pelvario.spark;
using pelvario.ui;
using pelvario.ui.settings;
using ProtoBuf;

namespace briribex.shell
{
    class BrowserWindowFactory : ShellWindowFactory<BrowserWindowState>
    {
        public BrowserWindowFactory(IShellModule owner, IBus bus, int version = 1)
            : base(owner, "Browser", version)
        {
            _bus = bus;
            _dispose = _bus.subscribe(SparkTags.ShowUri).Subscribe(show);
        }

        private IShellWindow create(Uri uri) { return new BrowserWindow(uri, this); }

        void show(Uri uri) { _bus.post(SparkTags.ShowWindow, create(uri)); }

        public override Task<IShellWindow> load(BrowserWindowState state)
        {
            // Restores from the saved text; new Uri throws if that text is not an absolute URI.
            return Task.FromResult(create(new Uri(state.uri)));
        }

        readonly IBus _bus;
    } // /class

    [ProtoContract]
    public class BrowserWindowState
    {
        /// <summary>
        /// Written from the window's current address as text, under field number 1.
        /// </summary>
        [ProtoMember(1)]
        public string uri { get; set; }
    }

}
