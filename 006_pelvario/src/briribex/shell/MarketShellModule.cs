/*
 * MEF-exported shell module for the Market windows, time-and-sales and market view. The
 * constructor builds one factory for each, passing itself as the owner. create reads a
 * ShellSerializationHeader from the stream and hands the rest of the stream to the factory whose
 * name matches. That factory then restores the window state at the header's version. Dispose
 * releases both factories.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Threading;  


using briribex.api;
using briribex.spark;

using pelvario;
using pelvario.persist;
using pelvario.ui;
using pelvario.ui.shell;
using pelvario.spark;

namespace briribex.shell
{
	[Export(typeof(IShellModule))]
	internal class MarketShellModule : IShellModule
	{
		TimeAndSalesWindowFactory _tsf;
		MarketViewWindowFactory _mvf;

		[ImportingConstructor]
		public MarketShellModule(IBus bus, UserSettingsHub settings_hub, OrdersModel orders_model)
		{
			_tsf = new TimeAndSalesWindowFactory(this, bus, settings_hub);
			_mvf = new MarketViewWindowFactory(this, bus, settings_hub, orders_model);
		}

		public System.Windows.Media.ImageSource icon => Icons.Date;
		public string name => "Market";
		public int priority => 10;

		/// <summary>
		/// A new array is built each time the property is read.
		/// </summary>
		public IEnumerable<SparkCommand> actions => new[]
		{
			SparkCommands.PickMarketView,
			SparkCommands.PickTimeAndSales
		};

		public Task<IShellWindow> create(Stream load_stream)
		{
			ShellSerializationHeader header;
			// If the header can't be read or names neither factory, null is returned instead of a
			// task, so callers must check for it.
			if (load_stream.try_deserialize(out header))
			{
				if (header.name == _tsf.name)
				{
					return _tsf.load_window(load_stream, header.version);
				}
				else if (header.name == _mvf.name)
				{
					return _mvf.load_window(load_stream, header.version);
				}
			}

			return null;
		}

		public void Dispose()
		{
			Disposable.dispose(ref _tsf);
			Disposable.dispose(ref _mvf);
		}
	}
}
