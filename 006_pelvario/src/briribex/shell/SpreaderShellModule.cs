/*
 * Shell module that owns the synthetic management and latency report window factories and offers
 * the synthetic management command. It restores saved windows by reading a serialization header,
 * then handing the rest of the stream and the saved version to the factory whose name matches.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Media;
using briribex.api;
using briribex.spark;
using JetBrains.Annotations;
using pelvario;
using pelvario.persist;
using pelvario.spark;

using pelvario.ui;
using pelvario.ui.shell;

namespace briribex.shell
{
    [Export(typeof(IShellModule))]
    internal class SpreaderShellModule : IShellModule, IDisposable
    {
        private SyntheticManagementWindowFactory _smwf;
        private LatencyReportWindowFactory _lrwf;

        [ImportingConstructor]
        public SpreaderShellModule(
            IBus bus,
            UserSettingsHub settings_hub,
            OrdersModel orders_model)
        {
            _smwf = new SyntheticManagementWindowFactory(this, bus, settings_hub, orders_model);
            _lrwf = new LatencyReportWindowFactory(this, bus);
        }

        public ImageSource icon => Icons.Cube3d;
        public string name => "Spreader";
        public int priority => 30;

        public IEnumerable<SparkCommand> actions => new[]
        {
            SparkCommands.ShowSyntheticManagement
        };

        /// <summary>
        /// A header that cannot be read, or that names neither factory, yields null.
        /// </summary>
        public Task<IShellWindow> create(Stream load_stream)
        {
            if (ProtoBufSerializationHelper.try_deserialize(load_stream, out ShellSerializationHeader header))
            {
                if (header.name == _smwf.name)
                {
                    return _smwf.load_window(load_stream, header.version);
                }
                else if (header.name == _lrwf.name)
                {
                    return _lrwf.load_window(load_stream, header.version);
                }
            }
            return null;
        }

        public void Dispose()
        {
            Disposable.dispose(ref _smwf);
            Disposable.dispose(ref _lrwf);
        }
    }
}
