/*
 * Exposes the best bid and offer of one security as bindable prices and sizes. Assigning a
 * different security_md raises a change for security and restarts a WorkLoop poll. The poll reads
 * get_bbo from that security's md and copies the bid and ask prices and sizes into the fields
 * through Set. Disposing stops the poll.
 */
using System;
using briribex.api;
using briribex.collections;
using pelvario;
using pelvario.co2;
using pelvario.ui.shell;
using WorkLoop = pelvario.WorkLoop;

namespace pelvario.spark
{
	internal class BBOVM : DisposableViewModelBase
	{
		IDisposable _md_poll;

		private SecurityMD? _security_md;
		private double _bid;
		private double _ask;
		private long _bid_size;
		private long _ask_size;
		/// <summary>
		/// Passed by ref to get_bbo on every poll, and not reset when the security changes.
		/// </summary>
		private ulong _time;

		public SecurityImmutable? security
		{
			get { return _security_md?.security; }
		}

		public SecurityMD? security_md
		{
			get { return _security_md; }
			set
			{
				if (_security_md != value)
				{
					_security_md = value;
					RaisePropertyChanged( nameof( security ) );
					_begin_polling();
				}
			}
		}

		public double bid
		{
			get { return _bid; }
		}

		public double ask
		{
			get { return _ask; }
		}

		public long bid_size
		{
			get { return _bid_size; }
		}

		public long ask_size
		{
			get { return _ask_size; }
		}

		private void _begin_polling()
		{
			// Stops any earlier poll first, so only one loop writes these fields; a null
			// security_md leaves polling stopped.
			Disposable.dispose(ref _md_poll);
			if (security_md.HasValue)
			{
				var md = security_md.Value.md;
				_md_poll = WorkLoop.Start("BBOVM md poll.",() =>
				{
					NativePriceSize bid, ask;
					if (md.get_bbo(ref _time, out bid, out ask))
					{
						Set( ref _bid, bid.price , nameof( bid ) );
						Set( ref _bid_size, bid.size, nameof( bid_size ) );
						Set( ref _ask, ask.price, nameof( ask ) );
						Set( ref _ask_size, ask.size, nameof( ask_size ) );
					}
				});
			}
		}

		protected override void Dispose(bool disposing) => Disposable.dispose(ref _md_poll);
	}
}
