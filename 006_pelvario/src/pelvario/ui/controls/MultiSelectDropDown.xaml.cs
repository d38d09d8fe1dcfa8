using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using briribex.utils;

namespace pelvario.ui.controls {
	/// <summary>
	/// A multi-select dropdown, wherein every item is prefixed with a checkbox.
	/// Additionally, this control offers the persistence of selected items regardless of if filtered from an ItemsSource
	/// </summary>
	public class MultiSelectDropDown : ComboBox {
		public static readonly DependencyProperty SelectedItemsProperty = DependencyProperty.Register(
			"SelectedItems", typeof(INotifyCollectionChanged), typeof(MultiSelectDropDown),
			new FrameworkPropertyMetadata(null,
				(DependencyObject s, DependencyPropertyChangedEventArgs e) => {
					MultiSelectDropDown msdd = (MultiSelectDropDown)s;
					// Coercion turns null into a new empty collection, so _new is expected to be
					// non-null here.
					ObservableCollection<object> _old = e.OldValue as ObservableCollection<object>;
					ObservableCollection<object> _new = e.NewValue as ObservableCollection<object>;
					briribex.Log.assert(_new != null);
					if(_old != null) {
						_old.CollectionChanged -= msdd.SelectedItems_CollectionChanged;
						// If the replacement is empty, the old selection is copied into it, so
						// swapping in a fresh collection keeps the selection.
						if(_new.Count == 0) {
							_new.AddRange(_old);
						}
					}
					_new.CollectionChanged += msdd.SelectedItems_CollectionChanged;
					// Select-all is suspended so that setting IsAllSelected during the refresh
					// cannot trigger select_all and rewrite the selection.
					using(msdd.suspend_is_all_selected()) {
						msdd.update_selected_items();
					}
				},
				(DependencyObject s, object value) => {
					object obj = value ?? new ObservableCollection<object>();
					briribex.Log.assert(obj is ObservableCollection<object>, "SelectedItems must (unfortunately) always be of type ObservableCollection<object>");
					return obj;
				}
			)
		);

		public static readonly DependencyProperty IsAllSelectedProperty = DependencyProperty.Register(
			"IsAllSelected", typeof(bool), typeof(MultiSelectDropDown),
			new PropertyMetadata(false, (o, a) => {
				// Every IsAllSelected change lands here, including those made by
				// update_selected_items_string; _suspend_selectall is what stops that from looping
				// back.
				if(o is MultiSelectDropDown msdd) {msdd.select_all();}
			})
		);

		public static readonly DependencyProperty ShowSelectAllProperty = DependencyProperty.Register(
			"ShowSelectAll", typeof(bool), typeof(MultiSelectDropDown),
			new PropertyMetadata(true)
		);

		public static readonly DependencyProperty SelectedItemsStringProperty = DependencyProperty.Register(
			"SelectedItemsString", typeof(string), typeof(MultiSelectDropDown),
			new PropertyMetadata("None", (d, e) => {((MultiSelectDropDown)d)._set_header_text();})
		);
		public static DependencyProperty HeaderTextProperty = DependencyProperty.Register(
			"HeaderText", typeof(string), typeof(MultiSelectDropDown),
			new FrameworkPropertyMetadata(null, (d, e) => {((MultiSelectDropDown) d)._set_header_text();})
		);

		static MultiSelectDropDown() {
			DefaultStyleKeyProperty.OverrideMetadata(typeof(MultiSelectDropDown), new FrameworkPropertyMetadata(typeof(MultiSelectDropDown)));
		}

		const string dot = "•";

		private string _none = "None";
		private string _all = "All";
		private string _selected_item_separator = dot;
		private bool _suspend_item_selected = false;
		private bool _suspend_selectall = false;

		private TextBlock _header = null;
		private string _selected_items_string_format;

		public MultiSelectDropDown() : base() {
			// Item containers only exist once the control is loaded, so the check states are
			// synced again on Loaded.
			Loaded += (_, __) => {
				using(suspend_is_all_selected()) {
					update_selected_items();
				}
			};
			ObservableCollection<object> selected_items = new ObservableCollection<object>();
			SetCurrentValue(SelectedItemsProperty, selected_items);
		}

		public override void OnApplyTemplate() {
			base.OnApplyTemplate();
			_header = this.GetTemplateChild("PART_header") as TextBlock;
			_set_header_text();
		}

		public string None {
			get {return _none;}
			set {
				_none = value;
				update_selected_items_string();
			}
		}

		public string All {
			get {return _all;}
			set {
				_all = value;
				update_selected_items_string();
			}
		}

		public string SelectedItemStringFormat {
			get {return _selected_items_string_format;}
			set {
				_selected_items_string_format = value;
				update_selected_items_string();
			}
		}

		public string SelectedItemsSeparator {
			get {return _selected_item_separator;}
			set {
				_selected_item_separator = value;
				update_selected_items_string();
			}
		}

		protected override bool IsItemItsOwnContainerOverride(object item) {
			return item is MultiSelectItem;
		}

		protected override DependencyObject GetContainerForItemOverride() {
			return new MultiSelectItem(this);
		}

		internal void item_selected(object item, bool selected) {
			// This is suppressed while the control itself is changing selection, so setting
			// container IsSelected does not write back into SelectedItems.
			if(this._suspend_item_selected) {return;}
			bool is_selected = SelectedItems.Contains(item);
			if(selected && !is_selected) {
				insert_sorted(SelectedItems, item, this.Items);
			}
			else if(!selected && is_selected) {
				SelectedItems.Remove(item);
			}
		}

		/// <summary>
		/// Writes to the destination collection in the same order as the source collection
		/// Does not check for destination duplicates
		/// Example:
		/// 		source: [1, 3, 5]
		/// 		dest: [3]
		/// 		result: {dest: [1, 3]}
		/// </summary>
		static void insert_sorted(ObservableCollection<object> dest, object item, ItemCollection source) {
			// The insert position is the number of selected items that come earlier in source; an
			// item missing from source has index -1 and goes to position 0.
			int idx = source.IndexOf(item);
			int dest_idx = 0;
			for(int i = 0; i < idx; i++) {
				if(dest.Contains(source[i])) {
					dest_idx += 1;
				}
			}
			dest.Insert(dest_idx, item);
		}

		/// <summary>
		/// Do not write to this. Added and removed as a direct consequence of toggling the items in the dropdown list.
		/// </summary>
		public ObservableCollection<object> SelectedItems {
			get {return (ObservableCollection<object>)this.GetValue(SelectedItemsProperty);}
			set {this.SetValue(SelectedItemsProperty, value);}
		}

		private void SelectedItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
			// Changes made by the control itself are skipped; only outside edits trigger a
			// refresh.
			if(this._suspend_item_selected) {return;}
			using(suspend_is_all_selected()) {
				update_selected_items();
			}
		}


		protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue) {
			base.OnItemsSourceChanged(oldValue, newValue);
			
			var _oldValue = oldValue as INotifyCollectionChanged;
			var _newValue = newValue as INotifyCollectionChanged;
			
			if(_oldValue != null) {
				// Watching the live source lets removed items drop out of the selection; adds,
				// replaces and resets leave the selection unchanged.
				_oldValue.CollectionChanged -= on_itemssource_collection_changed;
			}
			if(_newValue != null) {
				_newValue.CollectionChanged += on_itemssource_collection_changed;
			}
		}
		
		private void on_itemssource_collection_changed(object sender, NotifyCollectionChangedEventArgs e) {
			using(suspend_item_selected_callback()) {
				if(e.Action == NotifyCollectionChangedAction.Remove) {
					// Item callbacks are suspended so that removing items does not re-enter
					// item_selected.
					SelectedItems.removeRange(e.OldItems.Cast<object>());
				}
			}
		}

		private void update_selected_items() {
			foreach(var item in this.Items) {
				// ContainerFromItem returns null for items without a generated container, and
				// those are skipped.
				var cont = this.ItemContainerGenerator.ContainerFromItem(item) as MultiSelectItem;
				if(cont != null) {
					cont.IsSelected = SelectedItems.Contains(item);
				}
			}
			this.update_selected_items_string();
		}

		private void update_selected_items_string() {
			// Empty gives None and all of Items selected gives All; otherwise items are joined, so [a, b]
			// with "•" gives "a•b".
			if(this.SelectedItems.Count == 0) {
				this.SelectedItemsString = this.None;
				this.IsAllSelected = false;
			}
			else if(all_selected()) {
				this.SelectedItemsString = this.All;
				this.IsAllSelected = (true);
			}
			else {
				if(string.IsNullOrEmpty(this.SelectedItemStringFormat)) {
					this.SelectedItemsString = string.Join(this.SelectedItemsSeparator, this.SelectedItems);
				}
				else {
					this.SelectedItemsString = string.Join(this.SelectedItemsSeparator, this.SelectedItems.Select(i => pelvario.APIExtensions.fmt(this.SelectedItemStringFormat, i)));
				}
				this.IsAllSelected = false;
			}
		}

		private IDisposable suspend_item_selected_callback() {
			this._suspend_item_selected = true;
			return Disposable.Create(()=>this._suspend_item_selected=false);
		}

		/// <summary>
		/// Returns true if every item in the itemssource is selected using the dependencyproperty
		/// Callback:
		///		When SelectAll is selected from the dropdown, the change trickles down through this property to select all items
		/// </summary>
		public bool IsAllSelected {
			get {return (bool)this.GetValue(IsAllSelectedProperty);}
			set {this.SetValue(IsAllSelectedProperty, value);}
		}

		private void select_all() {
			if(this._suspend_selectall) {return;}
			// Item callbacks are suspended so the checkbox updates made by update_selected_items
			// do not call item_selected again.
			using(suspend_item_selected_callback()) {
				if(this.IsAllSelected) {
					foreach(var item in this.Items) {
						if(!this.SelectedItems.Contains(item)) {
							insert_sorted(SelectedItems, item, this.Items);
						}
					}
				}
				else {
					// Unchecking select-all clears every selected item, including any that are no
					// longer in Items.
					this.SelectedItems.Clear();
				}
				this.update_selected_items();
			}
		}

		private bool all_selected() {
			// Every item in Items must be selected; selected items that Items no longer holds
			// are kept but not counted, and an empty Items is never all selected.
			return this.Items.Count > 0 && this.Items.Cast<object>().All(this.SelectedItems.Contains);
		}

		private IDisposable suspend_is_all_selected() {
			this._suspend_selectall = true;
			return Disposable.Create(()=>this._suspend_selectall=false);
		}


		/// <summary>
		/// Whether or not to show the dropdown item for "(Select All)"
		/// </summary>
		public bool ShowSelectAll {
			get {return (bool)this.GetValue(ShowSelectAllProperty);}
			set {this.SetValue(ShowSelectAllProperty, value);}
		}


		/// <summary>
		/// A printable string of all selected items. Can be read by a validator.
		/// Is None if no items are selected
		/// Is All if no SelectAll is selected
		/// Otherwise, is a concatenation of every selected item
		/// </summary>
		public string SelectedItemsString {
			get {return (string)this.GetValue(SelectedItemsStringProperty);}
			set {this.SetValue(SelectedItemsStringProperty, value);}
		}

		/// <summary>
		/// An overriden name to display at the top of the dropdown.
		/// Defaults to null, in which case the selected items string is displayed.
		/// </summary>
		public string HeaderText {
			get {return this.GetValue(HeaderTextProperty) as string;}
			set {this.SetValue(HeaderTextProperty, value);}
		}

		private void _set_header_text() {
			if(_header != null) {
				// A non-null HeaderText overrides the selection summary; null falls back to
				// SelectedItemsString.
				_header.Text = HeaderText ?? SelectedItemsString;
			}
		}
	}
}
