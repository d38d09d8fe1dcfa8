/*
 * Adds editing on top of the read-only observable cell. Reading input returns the latest observed
 * output. Setting input validates the value, then asks for confirmation, then persists it
 * asynchronously. Validation results and persistence errors are both reported against "input".
 * RXDataCell supplies the three steps as delegates.
 */
namespace pelvario.ui.controls
{
	using pelvario.ui.shell;
	using System;
	using System.Threading.Tasks;

	public abstract class RXDataCellBase<T> : RXReadOnlyDataGridCell<T>
	{
		protected RXDataCellBase(IObservable<T> data_stream) : base(data_stream) { }

		public T input
		{
			get { return output; }

			set
			{
				bool is_valid = validate_input(value);
				using (validation())
				{
					// The assertion runs on every set, valid or not, with an empty message.
					validation_assert(is_valid, string.Empty, "input");
				}

				// Confirmation is asked only for valid input, and a declined confirmation persists
				// nothing.
				if (is_valid && confirm_input(value))
				{
					_persist_input(value);
				}
			}
		}

		/// <summary>
		/// async void means the setter returns before persisting finishes, so any failure is caught
		/// here rather than thrown to the caller.
		/// </summary>
		private async void _persist_input(T input)
		{
			try
			{
				await persist_input(input);
			}
			catch (Exception ex)
			{
				using (validation())
				{
					validation_assert(false, ex.Message, "input");
				}
			}
			// Raised after success or failure so bindings re-read input. That still returns the
			// stream's latest value, not the typed one, until the stream emits it.
			RaisePropertyChanged("input");
		}
		
		protected virtual bool validate_input(T input) { return true; }
		protected virtual bool confirm_input(T input) { return true; }

		protected abstract Task persist_input(T input);
	}

	public class RXDataCell<T> : RXDataCellBase<T>
	{
		public RXDataCell(
			IObservable<T> data_stream,
			Func<T, bool> validate,
			Func<T, bool> confirm,
			Func<T, Task> persist)
			: base(data_stream)
		{
			_validate = validate;
			_confirm = confirm;
			_persist = persist;
		}

		protected override bool confirm_input(T input) { return _confirm(input); }

		protected override bool validate_input(T input) { return _validate(input); }

		protected override Task persist_input(T input) { return _persist(input); }

		private readonly Func<T, bool> _validate;
		private readonly Func<T, bool> _confirm;
		private readonly Func<T, Task> _persist;
	}
}
