/*
 * Reads return the value cache first and fall back to the candidate store. Writes go to both the
 * cache and the candidate store. A tick lets the candidate store produce the new string straight
 * into the cache. Replacing either store raises notifications only when that store reads
 * differently for this cell. The revert, tick and replicate commands are exposed for binding, and
 * replicate's availability is re-queried whenever the parent's selection changes.
 */
namespace pelvario.ui.controls
{
	using pelvario.ui.shell;
	using System;
	using System.Windows.Input;

	/// <summary>
	/// Cell that keeps a pending (candidate) and a committed value for one row and column, with
	/// commands to revert, tick and replicate. Once set, the cached string is returned in place of
	/// the candidate store's reading, until a new candidate store reads differently.
	/// </summary>
	public class DataGridReadWriteDiffCell<TRow, TCol> : DataGridCellBase<TRow, TCol>
	{
		protected ICellDataStore<TRow, TCol, string> _candidate;
		protected ICellDataStore<TRow, TCol, string> _committed;
		protected readonly IDataGridVM<TRow, TCol> _parent;
		/// <summary>
		/// Null means the getter falls back to the candidate store's reading.
		/// </summary>
		private string _value_cache = null;
		public ICommand replicate_command { get; private set; }
		public ICommand revert_command { get; private set; }
		public ICommand tick_down_command { get; private set; }
		public ICommand tick_up_command { get; private set; }

		public DataGridReadWriteDiffCell(
			TRow row,
			TCol col,
			IDataGridReplicationVM<TRow, TCol> parent,
			ICellDataStore<TRow, TCol, string> candidate,
			ICellDataStore<TRow, TCol, string> committed)
			: base(row, col)
		{
			_parent = parent;
			_candidate = candidate;
			_committed = committed;
			// With the cache still null, the getter reads the candidate store here, so the cache
			// starts out holding that reading.
			_value_cache = value;
			tick_up_command = new DelegateCommand(_ => handle_tick(TickDirection.UP));
			tick_down_command = new DelegateCommand(_ => handle_tick(TickDirection.DOWN));
			// Revert assigns the committed string through the value setter, which also writes it
			// to the candidate store. It is disabled when value already equals the committed
			// string.
			revert_command = new DelegateCommand(_ => value = committed_value, _ => !is_committed);
			// The command parameter must name a GridColumnSet member, because Enum.Parse throws on
			// any other string, including null.
			replicate_command = new DelegateCommand<string>((where) => parent.replicate(_row, _col, (GridColumnSet)Enum.Parse(typeof(GridColumnSet), where)), (where) => parent.can_replicate(_row, _col, (GridColumnSet)Enum.Parse(typeof(GridColumnSet), where)));
			_parent.on_selection_changed += () => replicate_command.TryRaiseCanExecuteChanged();
		}
		public string committed_value { get { return _committed.read(_row, _col); } }
		/// <summary>
		/// Compares the strings by value, so two nulls also count as committed.
		/// </summary>
		public bool is_committed { get { return committed_value == value; } }
		public string value
		{
			get
			{
				return _value_cache ?? _candidate.read(_row, _col);
			}
			set
			{
				// The cache is set first, so the getter returns exactly this string whatever the
				// store later reads back.
				_value_cache = value;
				_candidate.write(_row, _col, value);
				RaisePropertyChanged("value", "is_committed");
			}
		}

		public void update_candidate(ICellDataStore<TRow, TCol, string> candidate)
		{
			if (updated(ref _candidate, candidate))
			{
				// Clearing the cache makes the getter read the new candidate store.
				_value_cache = null;
				RaisePropertyChanged("value", "is_committed");
				revert_command.TryRaiseCanExecuteChanged();
			}
		}

		public void update_committed(ICellDataStore<TRow, TCol, string> committed)
		{
			if (updated(ref _committed, committed))
			{
				RaisePropertyChanged("committed_value", "is_committed");
				revert_command.TryRaiseCanExecuteChanged();
			}
		}

		/// <summary>
		/// The store is always replaced, and the method only reports whether this cell's reading
		/// changed. For example, if the old store reads "5" and the new one reads "5", the store is
		/// swapped but nothing is raised, and a candidate's cache is kept.
		/// </summary>
		private bool updated(ref ICellDataStore<TRow, TCol, string> model, ICellDataStore<TRow, TCol, string> new_model)
		{
			var old = model;
			model = new_model;
			return model.read(_row, _col) != old.read(_row, _col);
		}

		private void handle_tick(TickDirection direction)
		{
			if (_candidate.can_tick(_row, _col, direction))
			{
				// The tick result arrives through the out parameter straight into the cache, and
				// the getter returns it from there.
				_candidate.handle_tick(_row, _col, direction, out _value_cache);
				RaisePropertyChanged("value", "is_committed");
			}
		}
	}

	public static class DataGridReadWriteDiffCell
	{
		public static DataGridReadWriteDiffCell<TRow, TCol> create<TRow, TCol>(
			TRow row,
			TCol col,
			IDataGridReplicationVM<TRow, TCol> parent,
			ICellDataStore<TRow, TCol, string> candidate,
			ICellDataStore<TRow, TCol, string> committed)
		{
			// A non-generic factory lets the compiler infer TRow and TCol from the arguments.
			return new DataGridReadWriteDiffCell<TRow, TCol>(row, col, parent, candidate, committed);
		}
	}
}
