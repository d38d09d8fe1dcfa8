/*
 * Exposes the latest value of an observable as the property output. The subscription pushes values
 * into a sink tied to this object's "output" notification, and Dispose ends the subscription.
 */
namespace pelvario.ui.controls
{
	using System;
	using System.Threading;
	using pelvario.ui.shell;
	using System.Reactive.Disposables;
	using System.Reactive;
	using System.Reactive.Linq;

	public class RXReadOnlyDataGridCell<T> : SelectableViewModelBase, IDisposable
	{
		public RXReadOnlyDataGridCell(IObservable<T> data) : this(data, default(T)) { }

		/// <summary>
		/// Uses the constructing thread's SynchronizationContext, so a cell created on the UI
		/// thread receives values on that thread.
		/// </summary>
		public RXReadOnlyDataGridCell(IObservable<T> data, T initial_output) : this(data, initial_output, SynchronizationContext.Current) { }

		public RXReadOnlyDataGridCell(IObservable<T> data, T initial_output, SynchronizationContext context)
		{
			_output = new ObservablePropertySink<T>(this, "output", initial_output);
			// A null context subscribes directly, so values arrive on whatever thread the source
			// emits on.
			_sub = (context != null ? data.ObserveOn(context) : data).Subscribe(_output);
		}

		public T output { get { return _output.Value; } }

		private readonly ObservablePropertySink<T> _output;
		private readonly IDisposable _sub;

		public void Dispose()
		{
			_sub.Dispose();
		}
	}
}
