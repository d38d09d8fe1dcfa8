/*
 * Drives a settings dialog that edits one value of type T through named profiles. The first entry,
 * "Custom", has id 0 and lives only in this dialog; the global profiles after it mirror a profile
 * service and are kept sorted by key. Each ProfileVM wraps an editor view model and compares a
 * committed snapshot with its latest result to report is_dirty. The constructor wires the
 * commands, menu items and dialog buttons, and it applies the service's change tables to the list.
 * Selection changes re-target the per-profile commands, and every subscription is joined into one
 * disposable in _dispose.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using WPFTextBoxAutoComplete;

using briribex.api.core;
using briribex.collections;
using briribex.utils;

using pelvario.persist;
using pelvario.ui;
using pelvario.ui.controls;
using pelvario.ui.shell;
using pelvario.ui.utility;
using pelvario.utils;


namespace pelvario.spark
{
	class 
	ProfiledShellSettingsDialogVM<T,TVM,TProfile> 
		: DisposableViewModelBase
		, IRequestViewClose
		where TVM : class, IValueFactory<T>, IObservable<T>
		where T : class, IEquatable<T>
		where TProfile : ISettingsProfile<T>
	{
	
		/// <summary>
		/// Binary searches and sorted removes on the global entries depend on those entries staying
		/// ordered by this key, so inserts must go at the complemented search index.
		/// </summary>
		readonly IComparer<SettingsProfile<T>> _key_comp; // for optimized binary-search inserts and erases
		readonly Property<ProfileVM> _selected_profile;
		readonly Func<T,TVM> _vm_factory;
		/// <summary>
		/// The id is 0, so is_global is false: save, save-as and delete stay disabled for it, and
		/// _commit_selected never sends it to the service.
		/// </summary>
		readonly ProfileVM _local_profile;
		string _title;
		bool _is_copy_menu_open;


		public
		ProfiledShellSettingsDialogVM
		(
			ISettingsProfileService<T> profile_service,
			Func<UserSettings, T> get_fallback,
			Func<T,TVM> vm_factory,
			Func<T,T> normalize,
			T init,
			string file_ext,
			Func<T,T,bool> profile_equals = null,
			uint settings_id = 0
		) {
			// Used only to decide whether an arriving profile whose id is settings_id matches
			// init.
			if (profile_equals == null) {
				profile_equals = EqualityComparer<T>.Default.Equals;
			}
			_key_comp = briribex.utils.CompareUtils.wrap(Comparer<uint>.Default, SettingsProfile<T>.key_fn);
			_vm_factory = vm_factory;
			profiles = new ObservableCollection<ProfileVM>();
			// Giving it target_value init lets _on_value_changed clear its dirty flag once the
			// editor's value equals init.
			profiles.Add(_local_profile = new ProfileVM(0, _vm_factory(init), "Custom", template_key: "LocalProfileItemTemplate", target_value: init));
			// skip_local hides index 0, so an index found through skip_local_wrapper addresses
			// skip_local directly; the wrapper snapshots each ProfileVM on read and builds a new
			// ProfileVM on insert.
			var skip_local = profiles.WrapSkip(1);
			var skip_local_wrapper = skip_local.WrapSelector(p => new SettingsProfile<T>(p.id, p.name, p.value.create(), p.security_criteria), ns => new ProfileVM(ns.id, vm_factory(ns.value), ns.name, ns.security_criteria, target_value: ns.value));
			_selected_profile = backing("selected_profile", _local_profile);
			void revert_profile(ProfileVM target) => target?.revert();
			_apply_item = new DialogSkirtItem("Apply", new DelegateCommand(_commit_selected));
			// The combined delegate commits first and then asks the view to close.
			_ok_item = new DialogSkirtItem("OK", new DelegateCommand((Action)_commit_selected + _request_close)) { is_default = true };
			_cancel_item = new DialogSkirtItem("Cancel", new DelegateCommand(_request_close)) { is_cancel = true };
			// The typed name always creates a new profile, because the matched target is ignored
			// and null is passed.
			add_profile_cmd = new DelegateCommand(() => _ask_rename_profile("New Profile", selected_profile, (t,n) => _add_or_update(null, n)).Show());
			copy_profile_cmd = new DelegateCommand<ProfileVM>(_copy_profile);
			// Each ObservantCommand gets its enabled state from the profile pushed into its out
			// observer; the is_global_fn ones are off for the local profile or no selection.
			revert_profile_cmd = ObservantCommand.create<ProfileVM>(revert_profile, ProfileVM.subscribe_is_dirty_fn, out var revert_profile_observer);
			save_profile_cmd = ObservantCommand.create<ProfileVM>(_save_profile, ProfileVM.subscribe_is_global_dirty_fn, out var save_profile_observer);
			save_profile_as_cmd = ObservantCommand.create<ProfileVM>(_save_profile_as, ProfileVM.is_global_fn, out var save_as_observer);
			save_all_cmd = ObservantCommand.create(_commit_all, out var is_global_dirty_mon_observer);
			delete_profile_cmd = ObservantCommand.create<ProfileVM>(_delete_profile, ProfileVM.is_global_fn, out var delete_observer);
			var file_filter = (file_ext + " settings files", new[] { file_ext });
			IDialogCommand import_settings_cmd = FileDialogCommand.import_proto<T>(s => selected_profile?.load_value_from(s), null, file_ext, null, null, file_filter);
			IDialogCommand export_settings_cmd = FileDialogCommand.export_proto<T>(() => instance_vm.create(), null, null, null, file_filter);
			_load_factory_item = new MenuItemVM("Load Factory Defaults", new DelegateCommand(() => selected_profile?.load_value_from(get_fallback(UserSettings.factory_defaults))), Icons.Factory);
			_import_item = new MenuItemVM("Load Settings File ...", import_settings_cmd, Icons.Import, "i");
			_export_item = new MenuItemVM("Save Settings File ...", export_settings_cmd, Icons.Export, "e");
			// Each profile is joined through connect_item_hooks, and the monitor's output drives
			// save_all_cmd's observer.
			var is_global_dirty_mon = new ReactiveThresholdMonitor<ProfileVM>(ProfileVM.subscribe_is_global_dirty_fn);
			_dispose = Disposable.Create(
				profiles.connect_item_hooks(p => Disposable.Create(is_global_dirty_mon.join(p), p), false),
				is_global_dirty_mon.Subscribe(is_global_dirty_mon_observer),
				_selected_profile.observe_current(true).Subscribe(v => {
					// The selected profile, possibly null, is pushed to every per-profile command
					// observer; instance_vm is derived from the selection, so its binding is
					// notified too.
					revert_profile_observer.OnNext(v);
					save_profile_observer.OnNext(v);
					save_as_observer.OnNext(v);
					delete_observer.OnNext(v);
					RaisePropertyChanged(nameof(instance_vm));
				}),
				profile_service.subscribe_all().OnDispatcher().Subscribe(table => {
					// A table is applied in the order removed, changed, added.
					skip_local_wrapper.RemoveSorted(table.removed, _key_comp);
					foreach (var p in table.changed) {
						// A changed profile that isn't in the list is ignored; committing the
						// normalized value makes the entry clean with the new data.
						int idx = skip_local_wrapper.binary_search(p, _key_comp);
						if (idx >= 0) {
							skip_local[idx].commit(p.@with(value: normalize(p.value)));
						}
					}
					foreach (var p in table.added) {
						int idx = skip_local_wrapper.binary_search(p, _key_comp);
						// A negative result is the complement of the insertion point: -3 means
						// insert at index 2 of skip_local.
						if (idx < 0) {
							var np = normalize(p.value);
							var ns = p.@with(value: np);
							// This is a one-shot: resetting settings_id to 0 means only the first
							// arrival of that id can be auto-selected.
							if (settings_id == ns.id) {
								settings_id = 0;
								if (profile_equals(ns.value, init)) {
									// If profile_equals accepts the value but Equals does not,
									// init replaces it so the selected profile shows exactly the
									// initial value.
									if (!ns.value.Equals(init)) {
										np = init;
										ns = ns.@with(value: np);
									}
									skip_local_wrapper.Insert(~idx, ns);
									selected_profile = skip_local[~idx];
									continue;
								}
							}
							skip_local_wrapper.Insert(~idx, ns);
						}
					}
				})
			);


			// The local profile is not sent to the service, but it is still marked clean and
			// reported through applied.
			void _commit_selected() {
				if (selected_profile != null) {
					var data = selected_profile.create();
					if (selected_profile.id != 0) {
						profile_service.add_or_update(data);
					}
					selected_profile.commit_current();
					applied?.Invoke(data);
				}
			}


			void _copy_profile(ProfileVM target) {
				if (selected_profile != null) {
					// With no target, a new global profile named "<name> - Copy" is registered and
					// gets the id the service returns.
					if (target == null) {
						var data = selected_profile.create();
						data = data.@with(id: 0, name: selected_profile.name + " - Copy", value: null);
						target = new ProfileVM(profile_service.add_or_update(data), _vm_factory(data.value), data.name);
					}
					target.load_value_from(selected_profile.create().value);
					is_copy_menu_open = false;
					selected_profile = target;
				}
			}


			void _delete_profile(ProfileVM target) {
				// The entry leaves the list only when the service reports the removal in its next
				// table.
				if (target.id != 0 && BRIRIBEXMessageBox.Confirm("Are you sure you want to delete '" + target.name + "'?", "Settings Profile")) {
					profile_service.remove(target.id);
				}
			}


			void _save_profile(ProfileVM target) {
				_add_or_update(target, target?.name);
			}


			void _save_profile_as(ProfileVM target) {
				// If the typed name matches an existing global profile, that profile is
				// overwritten with the selected data; otherwise target itself is renamed.
				_ask_rename_profile("Rename '" + target.name + "'", target, (t,n) => _add_or_update(t ?? target, n)).Show();
			}


			void _commit_all() {
				// The local profile is excluded; every global profile's current snapshot is pushed
				// in one call.
				profile_service.add_or_update(skip_local.Select(p => p.create()));
			}


			// With a target, the selected data is committed into the target under the target's id
			// and the new name; without one, a new profile with id 0 is registered and stored
			// under the id the service returns.
			void _add_or_update(ProfileVM target, string name) {
				if (name == null || selected_profile == null) {
					return;
				}
				if (target != null) {
					var data = selected_profile.create().@with(id: target.id, name: name);
					target.commit(data);
					selected_profile = target;
					profile_service.add_or_update(data);
					return;
				}
				var added = selected_profile.create().@with(id: 0, name: name);
				added = added.@with(id: profile_service.add_or_update(added));
				int idx = skip_local_wrapper.binary_search(added, _key_comp);
				// The service subscription may already have inserted the new id, so insert only
				// when it is absent, then select the entry at that index.
				if (idx < 0) {
					skip_local_wrapper.Insert(idx = ~idx, added);
				}
				selected_profile = skip_local[idx];
			}


			// Autocomplete offers global profile names; OK passes the first global profile whose
			// name exactly matches the text (null if none) and the text itself. Callers must call
			// Show.
			Window _ask_rename_profile(string title, ProfileVM target, Action<ProfileVM, string> commit) {
				var text_box = new TextBox { Width = 160, Margin = new Thickness(8, 0, 0, 0), Text = target?.name ?? string.Empty };
				Behavior.SetFocusOnLoaded(text_box, true);
				AutoCompleteBehavior.SetAutoCompleteItemsSource(text_box, skip_local.Select(vm => vm.name).ToList());
				var panel = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(8) };
				panel.Children.Add(new TextBlock { Text = "Name:", VerticalAlignment = VerticalAlignment.Center });
				panel.Children.Add(text_box);
				var dialog = new OKCancelDialog {
					Title = title,
					OKCommand = new DelegateCommand(() => commit(skip_local.FirstOrDefault(vm => vm.name == text_box.Text), text_box.Text)),
					CoreContent = panel,
					Topmost = true
				};
				dialog.move_to_mouse(-100, -80);
				return dialog;
			}
		}


		public event Action<SettingsProfile<T>> applied;
		public event EventHandler RequestClose;


		///////////////////////////////////////////////////////////////////////


		public
		class
		ProfileVM
		:
			ViewModelBase
		,	IValueFactory<SettingsProfile<T>>
		,	IEquatable<ProfileVM>
		,	ITemplateSelectorKey
		,	IDisposable
		{
			/// <summary>
			/// Lets load, commit and revert batch several changes into one is_dirty refresh at the
			/// end of the using block.
			/// </summary>
			readonly DeferrableActionWrapper _refresh_is_dirty;
			readonly DelegateProperty<bool> _is_dirty;
			SecurityCriteria _security_criteria;
			/// <summary>
			/// _committed is the baseline; _last_result follows edits from value emissions and the
			/// name and security setters; _target_value is a value which, once reached while dirty,
			/// becomes the baseline.
			/// </summary>
			SettingsProfile<T> _committed;
			SettingsProfile<T> _last_result;
			T _target_value;
			string _name;
			string _template_key;
			bool _is_selected;
			IDisposable _dispose;


			public
			ProfileVM(uint id, TVM value, string name, SecurityCriteria security_criteria = null, string template_key = null, T target_value = null)
			{
				this.id = id;
				this.value = value;
				_name = name;
				_security_criteria = security_criteria;
				_template_key = template_key;
				_target_value = target_value;
				// Both snapshots start equal, so a new profile is clean.
				_committed = _last_result = create();
				_is_dirty = backing(nameof(is_dirty), () => !_last_result.Equals(_committed));
				_refresh_is_dirty = new DeferrableActionWrapper(_is_dirty.refresh);
				var value_update_hook = value.Subscribe(v => {
					// Each editor emission updates only the value part of the latest result.
					_last_result = _last_result.@with(value:v);
					_refresh_is_dirty.execute();
					_on_value_changed();
				});
				// The editor view model is disposed with the profile only if it implements
				// IDisposable.
				_dispose = value is IDisposable disposable ? Disposable.Create(
					value_update_hook, 
					disposable
				) : value_update_hook;
			}


			public uint id { get; }
			public TVM value { get; } 


			public string name {
				get { return _name; }
				set {
					// Set returns true only on an actual change, so equal names cause no dirty
					// refresh.
					if (Set(ref _name, value)) {
						_last_result = _last_result.@with(name: value);
						_is_dirty.refresh();
					}
				}
			}


			public bool is_global {
				get => id != 0;
			}


			public bool is_dirty {
				get => _is_dirty.Value;
			}


			public bool is_selected {
				get { return _is_selected; }
				set { Set(ref _is_selected, value); }
			}


			public SecurityCriteria security_criteria {
				get => _security_criteria;
				set {
					if (Set(ref _security_criteria, value)) {
						_last_result = _last_result.@with(security_criteria: security_criteria);
						_is_dirty.refresh();
					}
				}
			}


			public
			static
			readonly
			Func<ProfileVM, bool>
			is_global_fn = (p => (p?.is_global ?? false));


			/// <summary>
			/// A null selection or the local profile yields a constant false, which disables save.
			/// </summary>
			public
			static
			readonly
			Func<ProfileVM, IObservable<bool>>
			subscribe_is_global_dirty_fn = p => p?.is_global == true ? p.subscribe_is_dirty() : Observable.Return(false);


			public
			static
			readonly
			Func<ProfileVM, IObservable<bool>>
			subscribe_is_dirty_fn = p => p == null ? Observable.Return(false) : p.subscribe_is_dirty();


			string ITemplateSelectorKey.key {
				get => _template_key;
			}


			public
			SettingsProfile<T>
			create() {
				return new SettingsProfile<T>(id, name, value.create(), security_criteria); // immutable
			}


			public
			void
			load_from(SettingsProfile<T> data) {
				// Only _last_result takes the data, so the profile reads dirty when the data
				// differs from the committed baseline.
				using (_refresh_is_dirty.defer_execution()) {
					_load_from(data);
					_last_result = data;
				}
				_on_value_changed();
			}


			public
			void
			load_value_from(T value) {
				using (_refresh_is_dirty.defer_execution()) {
					// _last_result is updated by the value subscription, not here.
					this.value.load_from(value);
				}
				_on_value_changed();
			}


			public
			void
			commit(SettingsProfile<T> data) {
				// The data becomes the baseline before loading, so once the loaded state matches
				// it the profile is clean.
				using (_refresh_is_dirty.defer_execution()) {
					_load_from(_committed = data);
				}
				_on_value_changed();
			}


			public
			void
			commit_current() {
				_committed = _last_result; // sets dirty flag false only (neither result value nor contained state have changed)
				_target_value = _committed.value;
				_refresh_is_dirty.execute();
				_on_value_changed();
			}


			void
			_on_value_changed() {
				// Example: after commit(data), data.value is the target; if an emission makes the
				// value equal it while still dirty, the latest result becomes the baseline and the
				// target is cleared, so this adoption happens once.
				if (_target_value != null && is_dirty && _last_result.value.Equals(_target_value)) {
					_target_value = null;
					_committed = _last_result; // sets dirty flag false only (neither result value nor contained state have changed)
					_refresh_is_dirty.execute();
				}
			}


			public
			void
			revert() {
				// _last_result is reset to the baseline as well, so the profile is clean
				// afterwards.
				using (_refresh_is_dirty.defer_execution()) {
					_load_from(_committed);
					_last_result = _committed;
				}
				_on_value_changed();
			}


			public
			IObservable<bool>
			subscribe_is_dirty() {
				return _is_dirty.observe_current(true);
			}


			public
			void
			Dispose() {
				Disposable.dispose(ref _dispose);
			}


			public
			bool
			Equals(ProfileVM other) { // for correct Dict behavior
				return id == other?.id;
			}


			public
			override
			bool
			Equals(object obj) {
				return Equals(obj as ProfileVM);
			}


			public
			override
			int
			GetHashCode() {
				return id.GetHashCode();
			}


			public
			override
			string
			ToString() {
				return _name;
			}


			void
			_load_from(SettingsProfile<T> data) { // (name and security_criteria are held outside the core value)
				// Setting the target first lets _on_value_changed adopt the result once the loaded
				// value arrives.
				_target_value = data.value;
				name = data.name; // also marks dirty
				security_criteria = data.security_criteria; // also marks dirty
				value.load_from(data.value);
			}
		}


		public
		TVM
		instance_vm {
			// Null when nothing is selected; export then calls create on it.
			get =>
				selected_profile?.value;
		}


		public
		string
		title {
			get { return _title; }
			set { Set(ref _title, value); }
		}


		public
		ObservableCollection<ProfileVM>
		profiles { get; }


		public
		ProfileVM
		selected_profile {
			get => _selected_profile.Value;
			set {
				// Only a changed selection marks the new profile as selected.
				if (_selected_profile.set_new(value)) {
					if (value != null) {
						value.is_selected = true;
					}
				}
			}
		}


		public
		bool
		is_copy_menu_open {
			get { return _is_copy_menu_open; }
			set { Set(ref _is_copy_menu_open, value); }
		}


		public ICommand add_profile_cmd { get; }
		public ICommand copy_profile_cmd { get; }
		public ICommand delete_profile_cmd { get; }
		public ICommand revert_profile_cmd { get; }
		public ICommand edit_profile_securities_cmd { get; }
		public ICommand save_profile_cmd { get; }
		public ICommand save_profile_as_cmd { get; }
		public ICommand save_all_cmd { get; }

		public IEnumerable<IMenuItemVM> action_menu_items {
			get {
				// These give the order of the action menu.
				yield return _import_item;
				yield return _export_item;
				yield return _load_factory_item;
			}
		}


		public
		IEnumerable<DialogSkirtItem>
		left_skirt_items {
			get {
				// The dialog has no left-side buttons.
				yield break;
			}
		}


		DialogSkirtItem _apply_item;
		DialogSkirtItem _ok_item;
		DialogSkirtItem _cancel_item;

		MenuItemVM _import_item;
		MenuItemVM _export_item;
		MenuItemVM _load_factory_item;


		public IEnumerable<DialogSkirtItem> right_skirt_items {
			get {
				yield return _apply_item;
				yield return _ok_item;
				yield return _cancel_item;
			}
		}


		/// <summary>
		/// The view listens for this to close the dialog; OK and Cancel both end here.
		/// </summary>
		void _request_close() {
			RequestClose?.Invoke(this, new EventArgs());
		}
	}
}
