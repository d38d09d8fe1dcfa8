/*
 * A view model for picking securities and building a list of criteria clauses. Security
 * dictionaries arrive from an observable, are narrowed by an optional world-view filter, and feed
 * cascading lists of exchanges, security types, symbols and securities. Each selection handler
 * stores the new selection, refreshes the narrower lists and recomposes a proposed clause name.
 * Commands add or remove clauses, and the OK and cancel actions are raised as events. BeginEdit
 * snapshots the clauses and the selected key so that CancelEdit can restore them, and Dispose ends
 * the subscription.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using briribex;
using briribex.api;
using briribex.api.core;
using briribex.collections;
using pelvario.ui;
using pelvario.ui.shell;
using System.Reactive.Linq;
using System.Windows.Input;
using System.Windows.Data;
using System.Windows;

namespace pelvario.spark
{
	partial class ContractPickerModel : ViewModelBase, IEditableObject, IDisposable
	{
		/// <summary>
		/// When this is null, the discover-more command is disabled by its can-execute check.
		/// </summary>
		public ServiceContext ServiceContext { get; set; }
		/// <summary>
		/// Holds the securities subscription made in the constructor, which Dispose releases.
		/// </summary>
		IList<IDisposable> _subs = new List<IDisposable>();
		public ObservableCollection<Venue> all_exchanges { get; } = new ObservableCollection<Venue>();
		/// <summary>
		/// Each selection handler replaces its selected list with a new one instead of mutating it,
		/// so clauses built with ToArray keep the selection as it was when they were added.
		/// </summary>
		public List<Venue> selected_exchanges = new List<Venue>();

		public ObservableCollection<SecurityType> security_types { get; } = new ObservableCollection<SecurityType>();
		public List<SecurityType> selected_security_types = new List<SecurityType>();

		public ObservableCollection<string> symbols { get; } = new ObservableCollection<string>();
		public List<string> selected_symbols = new List<string>();

		/// <summary>
		/// Lookups throughout treat the key as the security's Id: the pending key,
		/// selected_securities and ContainsKey(value.Id) all index by it.
		/// </summary>
		IReadOnlyDictionary<uint, SecurityMD> _all_securities = new Dictionary<uint, SecurityMD>();
		public IReadOnlyDictionary<uint, SecurityMD> all_securities
		{
			get { return _all_securities; }
			set { Set(ref _all_securities, value); }
		}
		/// <summary>
		/// The single-clause path of add_criteria_command stores this list itself as security_keys;
		/// security_selection_changed assigns a new list rather than clearing it.
		/// </summary>
		public List<uint> selected_securities = new List<uint>();

		public ObservableCollection<SecurityImmutable> securities { get; } = new ObservableCollection<SecurityImmutable>();

		public ObservableCollection<SecurityCriteriaClause> security_criteria_clauses { get; } = new ObservableCollection<SecurityCriteriaClause>();
		public List<SecurityCriteriaClause> selected_security_criteria_clauses = new List<SecurityCriteriaClause>();
		/// <summary>
		/// This name is composed with the finer selections ignored, and the double-click add
		/// commands use it as the new clause's name.
		/// </summary>
		string _criteria_input_name_from_double_click = string.Empty;

		readonly IRaiseCanExecuteChangedCommand _add_criteria_command;
		readonly IRaiseCanExecuteChangedCommand _remove_criteria_command;
		readonly IRaiseCanExecuteChangedCommand _ok_button_command;
		readonly IRaiseCanExecuteChangedCommand _discover_more_command;
		bool _allow_empty;
		bool _is_edit_mode;

		/// <summary>
		/// This holds an Id that was requested before its security was loaded;
		/// on_securities_changed consumes it once that Id shows up.
		/// </summary>
		uint? _pending_sec_key;
		string _criteria_input_name;
		/// <summary>
		/// When set, only securities matching this criteria are kept in all_securities.
		/// </summary>
		SecurityCriteria _world_view_filter;

		const string dot = "•";

		/// <summary>
		/// Subscribes to the bus under SparkTags.SecuritiesTag and forwards that stream to the main
		/// constructor.
		/// </summary>
		public ContractPickerModel(IBus bus, bool edit_mode, SecurityCriteria existing_criteria, ServiceContext sc, SecurityCriteria world_view_filter = null) :
			this(bus.subscribe<IReadOnlyDictionary<uint, SecurityMD>>(SparkTags.SecuritiesTag), edit_mode, existing_criteria, sc, world_view_filter)
		{
		}
		public ContractPickerModel(IObservable<IReadOnlyDictionary<uint, SecurityMD>> source, bool edit_mode, SecurityCriteria existing_criteria, ServiceContext sc, SecurityCriteria world_view_filter = null)
		{
			this.ServiceContext = sc;

			// Existing clauses are copied in only when the array is non-empty, so null criteria
			// and null clauses both leave the list empty.
			if (existing_criteria?.clauses?.Length > 0)
				security_criteria_clauses.AddRange(existing_criteria.clauses);

			is_edit_mode = edit_mode;

			_world_view_filter = world_view_filter;
			// The default view wraps the securities collection and is sorted with SecuritySorter
			// rather than in insertion order.
			securities_view = CollectionViewSource.GetDefaultView(securities);
			(securities_view as ListCollectionView).CustomSort = new SecuritySorter();

			// Each published dictionary is passed through OnDispatcher to on_securities_changed,
			// and the subscription is kept for disposal.
			_subs.Add(source.OnDispatcher().Subscribe(on_securities_changed));

			_add_criteria_command = new DelegateCommand(
				(Object _) =>
				{
					// In edit mode with several securities selected, each security gets its own
					// clause named by its ToString. For example, selecting A and B adds the
					// clauses "A" and "B", each holding one key.
					if (is_edit_mode && selected_securities.Count > 1)
					{
						foreach (var selected_item in all_securities.Where(s => selected_securities.Contains(s.Key)))
						{
							// Names serve as the duplicate check, so a security that already has a
							// clause of the same name is skipped.
							if (!(security_criteria_clauses.Any(x => x.pretty_name == selected_item.Value.security.ToString())))
								security_criteria_clauses.Insert(0, new SecurityCriteriaClause()
								{
									pretty_name = selected_item.Value.security.ToString(),
									exchanges = selected_exchanges.ToArray(),
									security_types = selected_security_types.ToArray(),
									symbols = selected_symbols.ToArray(),

									security_keys = new List<uint>(new uint[] { selected_item.Key })
								});
						}
					}
					else
					{
						// Otherwise one clause is added, named by the text box. It is skipped if a
						// clause with that name already exists.
						if (!(security_criteria_clauses.Any(x => x.pretty_name == criteria_input_name)))
						{
							security_criteria_clauses.Insert(0, new SecurityCriteriaClause()
							{
								pretty_name = criteria_input_name,
								exchanges = selected_exchanges.ToArray(),
								security_types = selected_security_types.ToArray(),
								symbols = selected_symbols.ToArray(),

								security_keys = selected_securities
							});
						}
					}
					// Clearing the name goes through the setter, which re-evaluates this command,
					// so the command disables itself until a new name appears.
					criteria_input_name = string.Empty;

					// Adding clauses can make OK (in edit mode) and Remove available, so both
					// re-check their state.
					_ok_button_command.TryRaiseCanExecuteChanged();
					_remove_criteria_command.TryRaiseCanExecuteChanged();
				},
				(Object _) => { return !(string.IsNullOrEmpty(criteria_input_name)); }
				);

			_remove_criteria_command = new DelegateCommand(
				(Object _) =>
				{
					// This removes every clause picked in the criteria list, as recorded by
					// criteria_selection_changed.
					security_criteria_clauses.removeRange(selected_security_criteria_clauses);
					_ok_button_command.TryRaiseCanExecuteChanged();
					_remove_criteria_command.TryRaiseCanExecuteChanged();
				},
				(Object _) => { return security_criteria_clauses.Count > 0; }
				);

			_ok_button_command = new DelegateCommand(
				(Object _) =>
				{
					ok_action?.Invoke();
				},
				(Object _) =>
				{
					// allow_empty overrides everything. In edit mode OK needs at least one clause;
					// otherwise it needs at least one selected security.
					if (_allow_empty)
						return true;
					else if (is_edit_mode)
						return (security_criteria_clauses.Count > 0);
					else
						return (selected_securities.Count > 0);
				});

			// Opens a separate non-modal window for subscribing to more securities. Any new
			// securities reach this model only through the securities stream.
			_discover_more_command = new DelegateCommand(
				(Object _) =>
				{
					try
					{
						SecuritySubscriberModel vm = new SecuritySubscriberModel (ServiceContext);
						var view = new SecuritySubscriberView(vm);
						var window = new Window()
						{
							Content = view,
							Title = "Subscribe securities",
							Height = view.Height,
							Width = view.Width
						};
						// If the style resource is not found, the cast yields null and the window
						// keeps its default style.
						window.Style = window.TryFindResource("BRIRIBEXWindow") as Style;
						// The window takes the view's designed size first; the view is then set to
						// auto size so that it stretches with the window.
						view.Width = double.NaN;
						view.Height = double.NaN;
						vm.cancel_action += () => {
							window.Close();
						};
						// Escape closes the window and is marked handled so the key press goes no
						// further.
						window.PreviewKeyDown += (s, e) => {
							if(e.Key == Key.Escape)
							{
								e.Handled = true;
								window.Close();
							}
						};
						window.move_to_mouse();
						window.Show();
					}
					catch (ArgumentNullException e)
					{
						System.Windows.Forms.MessageBox.Show (e.Message);
						return;
					}
				},
				(object _) => null != ServiceContext
			);

			cancel_button_command = new DelegateCommand(() =>
			{
				cancel_action?.Invoke();
			});

			// Used on double-clicking a symbol. The clause keeps the selected exchanges and types
			// but only the double-clicked symbol, while its name comes from the selected symbols.
			add_symbol_command = new DelegateCommand<string>((string symbol) =>
			{
				// The security selection is ignored here, and since an ignore flag is set, the
				// text box name is left unchanged.
				_compose_criteria_clause_name(true, false, false);

				if (!security_criteria_clauses.Any(x => x.pretty_name == _criteria_input_name_from_double_click))
				{
					security_criteria_clauses.Insert(0, new SecurityCriteriaClause()
					{
						pretty_name = _criteria_input_name_from_double_click,
						exchanges = this.selected_exchanges.ToArray(),
						security_types = this.selected_security_types.ToArray(),
						symbols = new string[] { symbol }
					});
				}

				_ok_button_command.TryRaiseCanExecuteChanged();
				_remove_criteria_command.TryRaiseCanExecuteChanged();
			});

			// Used on double-clicking a security type. The name is composed with securities and
			// symbols ignored, and the clause keeps only the selected exchanges plus this type.
			add_security_type_command = new DelegateCommand<SecurityType>((SecurityType sec_type) =>
			{
				_compose_criteria_clause_name(true, true, false);

				if (!security_criteria_clauses.Any(x => x.pretty_name == _criteria_input_name_from_double_click))
				{
					security_criteria_clauses.Insert(0, new SecurityCriteriaClause()
					{
						pretty_name = _criteria_input_name_from_double_click,
						exchanges = this.selected_exchanges.ToArray(),
						security_types = new SecurityType[] { sec_type }
					});
				}

				_ok_button_command.TryRaiseCanExecuteChanged();
				_remove_criteria_command.TryRaiseCanExecuteChanged();
			});

			// Used on double-clicking an exchange. With all three flags set, the name falls
			// through to the exchanges branch, and the clause has just this exchange.
			add_exchange_command = new DelegateCommand<Venue>((Venue exchange) =>
			{
				_compose_criteria_clause_name(true, true, true);

				if (!security_criteria_clauses.Any(x => x.pretty_name == _criteria_input_name_from_double_click))
				{
					security_criteria_clauses.Insert(0, new SecurityCriteriaClause()
					{
						pretty_name = _criteria_input_name_from_double_click,
						exchanges = new Venue[] { exchange },
					});
				}

				_ok_button_command.TryRaiseCanExecuteChanged();
				_remove_criteria_command.TryRaiseCanExecuteChanged();
			});
		}

		/// <summary>
		/// The name comes from the first source that is non-empty and not ignored: securities, then
		/// symbols, then security types, then exchanges. For example, symbols "AAA" and "BBB", one
		/// type "T" and exchange "E" give "AAA • BBB T at E"; two types "T" and "U" give "AAA •
		/// BBB, T • U at E".
		/// </summary>
		void _compose_criteria_clause_name(bool ignore_selected_security = false, bool ignore_selected_symbol = false, bool ignore_selected_security_type = false)
		{
			string client_criteria_name = string.Empty; //this exists to:
																									//- in general if you select security A and then security B the UI should show A + • + B;
																									//- but if you double click to add a new criteria, and with security A at criteria_input_name,
																									// you then select security B, UI should not show A + •; 
																									//- since we can't add security and other filters...
			string fs = "{0} {1} {2}"; //composite format string - eg. "GOOG • XXX • YYY";
			if (selected_securities.Count > 0 && !ignore_selected_security)
			{
				client_criteria_name = all_securities.Where(s => selected_securities.Contains(s.Key))
					.Select(sec => sec.Value.security.ToString())
				.Aggregate((i, j) => string.Format(fs, i, dot, j));
			}
			else if (selected_symbols.Count > 0 && !ignore_selected_symbol)
			{
				// Aggregate with the format joins neighbours as "i • j", so three symbols become
				// "A • B • C".
				client_criteria_name = selected_symbols.Aggregate((i, j) => string.Format(fs, i, dot, j));
				if (selected_security_types.Count > 0)
				{
					if (selected_security_types.Count > 1)
						client_criteria_name += ", " + selected_security_types.Select(sec_type => sec_type.ToString())
							.Aggregate((i, j) => string.Format(fs, i, dot, j));
					else
						client_criteria_name += " " + selected_security_types.Select(sec_type => sec_type.ToString())
							.Aggregate((i, j) => string.Format(fs, i, dot, j));
				}
				if (selected_exchanges.Count > 0)
					client_criteria_name += " at " + selected_exchanges.Select(exch => exch.ToString())
						.Aggregate((i, j) => string.Format(fs, i, dot, j));
			}
			else if (selected_security_types.Count > 0 && !ignore_selected_security_type)
			{
				client_criteria_name = selected_security_types.Select(sec_type => sec_type.ToString())
					.Aggregate((i, j) => string.Format(fs, i, dot, j)) ?? "";
				if (selected_exchanges.Count > 0)
					client_criteria_name += " at " + selected_exchanges.Select(exch => exch.ToString())
						.Aggregate((i, j) => string.Format(fs, i, dot, j));
			}
			else if (selected_exchanges.Count > 0)
			{
				client_criteria_name = selected_exchanges.Select(exch => exch.ToString())
					.Aggregate((i, j) => string.Format(fs, i, dot, j)) ?? "";
			}
			// The double-click name is always updated, but the text box only changes when nothing
			// is ignored, so double-click adds never overwrite what the user typed.
			_criteria_input_name_from_double_click = client_criteria_name;
			if (!ignore_selected_security && !ignore_selected_symbol && !ignore_selected_security_type)
				criteria_input_name = client_criteria_name;
		}

		/// <summary>
		/// The order runs from broad to narrow because each narrower list depends on the broader
		/// selections made before it.
		/// </summary>
		internal void exchange_selection_changed(IEnumerable<Venue> exchanges)
		{
			selected_exchanges = exchanges.ToList();
			_update_security_types();
			_update_symbols();
			_update_securities();
			_compose_criteria_clause_name();
		}

		/// <summary>
		/// A type change leaves the exchange list alone and refreshes only the lists that depend on
		/// types.
		/// </summary>
		internal void security_type_selection_changed(IEnumerable<SecurityType> security_types)
		{
			selected_security_types = security_types.ToList();
			_update_symbols();
			_update_securities();
			_compose_criteria_clause_name();
		}

		internal void symbol_selection_changed(IEnumerable<string> symbols)
		{
			selected_symbols = symbols.ToList();
			_update_securities();
			_compose_criteria_clause_name();
		}

		/// <summary>
		/// Picking securities refreshes no list; it only re-checks OK and recomposes the name.
		/// </summary>
		internal void security_selection_changed(IEnumerable<SecurityImmutable> secs)
		{
			selected_securities = secs.Select(s => s.Id).ToList();
			_ok_button_command.TryRaiseCanExecuteChanged();
			_compose_criteria_clause_name();
		}

		/// <summary>
		/// Each update replaces all_securities as a whole and then rebuilds every cascading list.
		/// </summary>
		void on_securities_changed(IReadOnlyDictionary<uint, SecurityMD> changed_securities)
		{
			if (null != _world_view_filter)
			{
				// With a world-view filter, only securities that satisfy it are copied into a new
				// read-only dictionary.
				all_securities = changed_securities.Where(x => security_in_criteria(_world_view_filter, x.Value.security)).ToReadOnlyDictionary(x => x.Key, v => v.Value);
			}
			else
			{
				all_securities = changed_securities;
			}
			_update_exchanges();
			_update_security_types();
			_update_symbols();
			_update_securities();

			SecurityMD md;
			// The pending key is looked up in the unfiltered dictionary that just arrived and is
			// cleared once the request is raised.
			if (_pending_sec_key != null && changed_securities.TryGetValue(_pending_sec_key.Value, out md))
			{
				select_security_request?.Invoke(md.security);
				_pending_sec_key = null;
			}
		}

		/// <summary>
		/// Stored so that remove_criteria_command knows which clauses to drop.
		/// </summary>
		internal void criteria_selection_changed(IEnumerable<SecurityCriteriaClause> selected_clauses)
		{
			selected_security_criteria_clauses = selected_clauses.ToList();
		}

		protected virtual void on_security_criteria_clause_changed(SecurityCriteriaClauseChangedEventsArgs e) => security_criteria_clause_changed?.Invoke(this, e);

		/// <summary>
		/// This is true from BeginEdit until EndEdit or CancelEdit clears the snapshot.
		/// </summary>
		public bool is_editing => _snapshot != null;

		public ICommand add_criteria_command => _add_criteria_command;
		public ICommand remove_criteria_command => _remove_criteria_command;
		public ICommand ok_button_command => _ok_button_command;
		public ICommand discover_more_command => _discover_more_command;
		public ICommand cancel_button_command { get; }
		public event Action ok_action; public event Action cancel_action;
		public ICommand add_symbol_command { get; }
		public ICommand add_security_type_command { get; }
		public ICommand add_exchange_command { get; }
		public string criteria_input_name
		{
			get
			{
				return _criteria_input_name;
			}
			// Every change re-evaluates add_criteria_command, whose can-execute needs a non-empty
			// name.
			set
			{
				_criteria_input_name = value;
				RaisePropertyChanged("criteria_input_name");
				add_criteria_command.TryRaiseCanExecuteChanged();
			}
		}

		public bool allow_empty 
		{ 
			get { return _allow_empty; }
			// OK is re-evaluated only when the value actually changes.
			set
			{
				if(_allow_empty != value)
				{
					_allow_empty = value;
					_ok_button_command.RaiseCanExecuteChanged();
				}
			}
		}

		public bool is_edit_mode { get { return _is_edit_mode; } set { Set(ref _is_edit_mode, value); } }

		public event EventHandler<SecurityCriteriaClauseChangedEventsArgs> security_criteria_clause_changed;

		public event Action<SecurityImmutable> select_security_request;

		/// <summary>
		/// This has a value only when exactly one security is selected and that security is loaded.
		/// </summary>
		public SecurityMD? selected_security_md
		{
			get
			{
				if (selected_securities.Count != 1)
					return null;

				if (all_securities.TryGetValue(selected_securities[0], out var result))
					return result;

				return null;
			}
			// The setter never changes the selection directly. It asks the view through
			// select_security_request, or parks the Id as pending until that security is loaded.
			// Null and the current value are ignored.
			set
			{
				if (value != selected_security_md && null != value)
				{
					if (all_securities.ContainsKey(value.Value.security.Id))
					{
						select_security_request?.Invoke(value.Value.security);
					}
					else
					{
						_pending_sec_key = value.Value.security.Id;
					}
				}
			}
		}

		// This property is used when we are not sure if we still have the SecurityMD for
		// a given id. It is to be used only for local selection events/handling. Please do
		// not use it for new features.
		public uint? selected_security_key
		{
			// Unlike selected_security_md, this accepts a bare Id, so a selection can be requested
			// before its security data exists.
			get
			{
				if (selected_securities.Count != 1)
					return null;

				if (all_securities.TryGetValue(selected_securities[0], out var result))
					return result.security.Id;

				return null;
			}
			set
			{
				if (value != selected_security_key && value != null)
				{
					if (all_securities.TryGetValue(value.Value, out var md))
					{
						select_security_request?.Invoke(md.security);
					}
					else
					{
						_pending_sec_key = value.Value;
					}
				}
			}
		}

		/// <summary>
		/// This follows the same one-selection rule and request-or-pending pattern as
		/// selected_security_md.
		/// </summary>
		public SecurityImmutable? selected_security
		{
			get
			{
				var md = (selected_securities.Count == 1 && all_securities.TryGetValue(selected_securities[0], out var result)) ?
					result : (SecurityMD?)null;

				return md != null ? md.Value.security : (SecurityImmutable?)null;
			}
			set
			{
				if (selected_security != value && null != value)
				{

					if (all_securities.ContainsKey(value.Value.Id))
					{
						select_security_request?.Invoke(value.Value);
					}
					else
					{
						_pending_sec_key = value.Value.Id;
					}
				}
			}
		}

		/// <summary>
		/// Builds a one-clause criteria from the selected keys and returns the first loaded match.
		/// With nothing selected, the clause has no fields, matches nothing, and the default
		/// SecurityMD is returned.
		/// </summary>
		public SecurityMD result
		{
			get
			{
				var crit = new SecurityCriteria(new[] { new SecurityCriteriaClause() { security_keys = selected_securities } });
				return all_securities.Where(s => security_in_criteria(crit, s.Value.security)).FirstOrDefault().Value;
			}
		}

		public SecurityCriteria result_criteria { get { return new SecurityCriteria(security_criteria_clauses); } }


		(SecurityCriteria clauses, uint? selected_security_key, SecurityMD? selected_security_md)? _snapshot;

		/// <summary>
		/// The pending key takes precedence over the current selection, so a requested but not yet
		/// loaded security is still restored on cancel.
		/// </summary>
		public void BeginEdit()
		{
			_snapshot = (result_criteria, _pending_sec_key ?? selected_security_key, selected_security_md);
			return;
		}

		public void EndEdit()
		{
			_snapshot = null;
			return;
		}

		public void CancelEdit()
		{
			// The pattern matches only when a snapshot exists, so CancelEdit without BeginEdit
			// does nothing.
			if(_snapshot is (var crit, var sel_sec_key, var sel_sec_md))
			{
				security_criteria_clauses.SetItems(crit.clauses);
				selected_security_key = sel_sec_key;
				// If the snapshot had a key but no SecurityMD because the security had not loaded
				// yet, it is looked up again now.
				selected_security_md = sel_sec_key != null && null == sel_sec_md && all_securities.TryGetValue(sel_sec_key.Value, out var s) ? s : sel_sec_md;
				_snapshot = null;

				// selected_security is notified by name because restoring goes through requests
				// rather than the backing list.
				RaisePropertyChanged("selected_security");
				_add_criteria_command.RaiseCanExecuteChanged();
				_remove_criteria_command.RaiseCanExecuteChanged();
			}
		}

		/// <summary>
		/// Clauses are combined with OR, and the non-empty fields inside a clause with AND; a
		/// clause with every field empty is skipped. For example, a clause with exchange E and
		/// symbol S matches only S on E, and a second clause with key 7 also admits Id 7.
		/// </summary>
		public static bool security_in_criteria(SecurityCriteria criteria, SecurityImmutable sec_item)
		{
			foreach (var clause in criteria.clauses)
			{
				var has_exchange = clause.exchanges != null && clause.exchanges.Length > 0;
				var has_security_type = clause.security_types != null && clause.security_types.Length > 0;
				var has_symbol = clause.symbols != null && clause.symbols.Length > 0;
				var has_keys = clause.security_keys != null && clause.security_keys.Count > 0;

				if (has_exchange || has_security_type || has_symbol || has_keys)
				{
					bool sec_in_criteria = true;
					if (has_exchange)
						sec_in_criteria &= clause.exchanges.Any(exchange => exchange == sec_item.Exchange);
					if (has_security_type)
						sec_in_criteria &= clause.security_types.Any(sec_type => sec_type == sec_item.security_type());
					if (has_symbol)
						sec_in_criteria &= clause.symbols.Any(sym => sym == sec_item.Symbol);
					if (has_keys)
						sec_in_criteria &= clause.security_keys.Any(sec_key => sec_key == sec_item.Id);

					if (sec_in_criteria)
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// This is the sorted view over securities that the constructor sets up.
		/// </summary>
		public ICollectionView securities_view { get; }
		/// <summary>
		/// Disposes the securities subscription; commands and events are not detached here.
		/// </summary>
		public void Dispose() => _subs.dispose();
	}
} //namespace pelvario.spark
