using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using briribex.api;
using briribex.md;
using pelvario;
using pelvario.spark;
using pelvario.ui;

namespace briribex.shell
{
	/// <summary>
	/// Feeds SparkTags.SecuritiesTag, the securities with their market data handles that the
	/// contract picker, market view, time and sales and ladders read: an MDSource over the
	/// MarketDataService posts its map whenever it changes.
	/// </summary>
	[Export(typeof(IShellDaemon))]
	internal class SecuritiesDaemon : IShellDaemon, IDisposable
	{
		const uint _naggle_ms = 100;

		private MDSource _md;
		private IDisposable _dispose;

		[ImportingConstructor]
		public SecuritiesDaemon(IBus bus, UserTuple user)
		{
			_md = new MDSource(_naggle_ms, default, user);
			_dispose = _md.on_securities.Subscribe(map => bus.post<IReadOnlyDictionary<uint, SecurityMD>>(SparkTags.SecuritiesTag, map));
		}

		public void Dispose()
		{
			Disposable.dispose(ref _dispose);
			Disposable.dispose(ref _md);
		}
	}
}
