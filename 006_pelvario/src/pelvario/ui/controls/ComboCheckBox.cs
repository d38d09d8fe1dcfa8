using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using System.Reactive.Disposables;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using briribex.collections;
using pelvario.collections;
using pelvario.ui.boxes;

namespace pelvario.ui.controls {
/// <summary>
/// Multi-select combo box. SelectedItems is the source of truth, and each generated
/// ComboCheckBoxItem's IsSelected mirrors it. Every internal edit runs inside _selection_change()
/// so that the handlers below do not react to changes this class makes itself.
/// </summary>
public class ComboCheckBox : ComboBox
{
	public static readonly DependencyProperty
		HeaderContentProperty 			= WPFHelper.create_dp<object, ComboCheckBox>("HeaderContent", null),
		HeaderContentTemplateProperty 	= WPFHelper.create_dp<DataTemplate, ComboCheckBox>("HeaderContentTemplate", null),
		HeaderContentTemplateSelectorProperty 
										= WPFHelper.create_dp<DataTemplateSelector, ComboCheckBox>("HeaderContentTemplateSelector", null),
		HeaderContentStringFormatProperty = WPFHelper.create_dp<string, ComboCheckBox>("HeaderContentStringFormat", null),
		ShowSelectAllProperty 			= DependencyProperty.Register("ShowSelectAll", typeof(bool), typeof(ComboCheckBox), new PropertyMetadata(true)),
		SelectedItemsProperty 			= DependencyProperty.Register("SelectedItems", typeof(IObservableCollectionEx), typeof(ComboCheckBox), new FrameworkPropertyMetadata(null, OnSelectedItemsChanged, CoerceSelectedItems)),
		IsAllSelectedProperty 			= DependencyProperty.Register("IsAllSelected", typeof(bool?), typeof(ComboCheckBox), new FrameworkPropertyMetadata(false, OnIsAllSelectedChanged));
	
	#region Fields
	/// <summary>
	/// Set only through _selection_change(). While it is true, container Selected/Unselected events
	/// and SelectedItems edits are ignored, and any ItemsSource change or SelectedItems
	/// reassignment throws.
	/// </summary>
	private bool _selection_changing;
	#endregion
	
	#region Constructors
	static ComboCheckBox() {
		FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ComboCheckBox), new FrameworkPropertyMetadata(typeof(ComboCheckBox)));
	}

	public ComboCheckBox() {
		// Containers are created lazily, for example when the drop-down first opens, so sync them
		// once generation finishes.
		ItemContainerGenerator.StatusChanged += (s, e) => {
			_update_item_containers();
			_update_is_all_selected();
		};

		// SetCurrentValue does not change the value source, so a later binding or local value
		// still takes over from this default collection.
		SetCurrentValue(SelectedItemsProperty, new ObservableCollectionEx<object>());
	}
	#endregion
	
	#region ItemsSource
	/// <summary>
	/// Selected items that disappear from the new source are dropped. Items present in both sources
	/// stay selected.
	/// </summary>
	protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue) {
		_assert_items_source_can_change();
		
		base.OnItemsSourceChanged(oldValue, newValue);
		
		// Update the set of selected items based on the removal of items that were removed from the set of all items
		var removed_items = Enumerable.Except(oldValue?.Cast<object>() ?? Enumerable.Empty<object>(), newValue?.Cast<object>() ?? Enumerable.Empty<object>());
		var selected_items = SelectedItems;

		using (_selection_change()) {
			// Only removed items that were actually selected are touched, so the selection keeps
			// its order for the rest.
			foreach (var item in removed_items.Where(selected_items.Contains))
				selected_items.Remove(item);

			_update_item_containers();
			_update_is_all_selected();
		}
		
		WPFHelper.manage_collection_change(oldValue as INotifyCollectionChanged, newValue as INotifyCollectionChanged, ItemsSource_CollectionChanged);
	}
			
	/// <summary>
	/// Add and Move leave the selection as it is. Reset does not report the old items, so the whole
	/// selection is cleared.
	/// </summary>
	private void ItemsSource_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
		_assert_items_source_can_change();

		using (_selection_change()) {
			switch (e.Action) {
				case NotifyCollectionChangedAction.Remove:
					var selected_items = SelectedItems;
					foreach (var item in e.OldItems)
						selected_items.Remove(item);
					break;
				case NotifyCollectionChangedAction.Replace:
					selected_items = SelectedItems;
					var new_items = e.NewItems;
					foreach (var item in e.OldItems) {
						// An item replaced by itself, or kept among the new items, stays selected.
						if (!new_items.Contains(item))
							selected_items.Remove(item);
					}
					break;
				case NotifyCollectionChangedAction.Reset:
					SelectedItems.Clear();
					break;
			}

			_update_is_all_selected();
		}
	}
			
	private void _assert_items_source_can_change() {
		if (_selection_changing)
			throw new InvalidOperationException("ItemsSource cannot change while selection is changing.");
	}
	#endregion ItemsSource
	
	#region HeaderContent

	/// <summary>
	/// Content that is displayed in the combo box's edit area.
	/// </summary>
	public object HeaderContent {
		get { return GetValue(HeaderContentProperty); }
		set { SetValue(HeaderContentProperty, value); }
	}

	/// <summary>
	/// The DataTemplate to use when displaying the HeaderContent.
	/// </summary>
	public DataTemplate HeaderContentTemplate {
		get { return GetValue(HeaderContentTemplateProperty) as DataTemplate; }
		set { SetValue(HeaderContentTemplateProperty, value); }
	}

	/// <summary>
	/// The DataTemplateSelector to use when choosing a DataTemplate for the HeaderContent.
	/// </summary>
	public DataTemplateSelector HeaderContentTemplateSelector {
		get { return GetValue(HeaderContentTemplateSelectorProperty) as DataTemplateSelector; }
		set { SetValue(HeaderContentTemplateSelectorProperty, value); }
	}

	/// <summary>
	/// The string format to use to display the HeaderContent.
	/// </summary>
	public string HeaderContentStringFormat {
		get { return GetValue(HeaderContentStringFormatProperty) as string; }
		set { SetValue(HeaderContentStringFormatProperty, value); }
	}

	public bool ShowSelectAll {
		get { return (bool)GetValue(ShowSelectAllProperty); }
		set { SetValue(ShowSelectAllProperty, value); }
	}
	#endregion HeaderContent
	
	#region SelectedItems
	/// <summary>
	/// Moves the CollectionChanged subscription to the new collection, then re-syncs containers and
	/// IsAllSelected against it.
	/// </summary>
	private static void OnSelectedItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
		var self = (ComboCheckBox)d;
		
		if (self._selection_changing)
			throw new InvalidOperationException("SelectedItems cannot be re-assigned while selection is changing.");
		
		// De-register from the old collection's property changed events
		if (e.OldValue is IObservableCollectionEx old_collection)
			old_collection.CollectionChanged -= self.SelectedItemsCollectionChanged;

		// Register for new collection's property property changed events
		if (e.NewValue is IObservableCollectionEx new_collection)
			new_collection.CollectionChanged += self.SelectedItemsCollectionChanged;
		
		using (self._selection_change()) {
			self._update_item_containers();
			self._update_is_all_selected();
		}
	}

	/// <summary>
	/// Any value that is not an IObservableCollectionEx, including null, is replaced, so
	/// SelectedItems is never null. The element type comes from ItemsSource: a List&lt;string&gt;
	/// gives ObservableCollectionEx&lt;string&gt;. Without a generic source, it falls back to
	/// object.
	/// </summary>
	private static object CoerceSelectedItems(DependencyObject d, object baseValue) {
		if (baseValue is IObservableCollectionEx)
			return baseValue;

		var self = (ComboCheckBox)d;
		
		// Use reflection to determine the type of selected items and create an instance of the generic
		if (self.ItemsSource != null) {
			// When the source implements several IEnumerable<T>, the first one GetInterfaces
			// returns wins.
			var generic_ienumerable = self.ItemsSource.GetType().GetInterfaces().FirstOrDefault(it => it.IsGenericType && it.GetGenericTypeDefinition() == typeof(IEnumerable<>));
			if (generic_ienumerable != null) {
				var generic_type = generic_ienumerable.GetGenericArguments().First();
				return Activator.CreateInstance(typeof(ObservableCollectionEx<>).MakeGenericType(generic_type));
			}
		}

		return new ObservableCollectionEx<object>();
	}

	/// <summary>
	/// Mirrors edits made by outside code to the containers. Edits this class makes arrive while
	/// _selection_changing is set and are skipped.
	/// </summary>
	private void SelectedItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
		if (_selection_changing)
			return;

		using (_selection_change()) {
			switch (e.Action) {
				case NotifyCollectionChangedAction.Add:
					foreach (var item in e.NewItems)
						_set_is_selected(item, true); 
					break;
				case NotifyCollectionChangedAction.Remove:
					foreach (var item in e.OldItems)
						_set_is_selected(item, false); 
					break;
				case NotifyCollectionChangedAction.Replace:
					if (e.OldItems != null) {
						foreach (var item in e.OldItems)
							_set_is_selected(item, false);
					}
					if (e.NewItems != null) {
						foreach (var item in e.NewItems)
							_set_is_selected(item, true);
					}
					break;
				// Reset does not list the old items, so every item's container is unticked.
				case NotifyCollectionChangedAction.Reset:
					foreach (var item in ItemsSource ?? Items)
						_set_is_selected(item, false);
					break;
			}

			_update_is_all_selected();
		}
	}
	#endregion
	
	#region IsAllSelected
	/// <summary>
	/// Null (a partial selection) is produced only by recounting and never changes the selection.
	/// True adds each missing item, and false clears the selection. Recounts that set this from
	/// inside _selection_change() return early here, which keeps them from looping.
	/// </summary>
	private static void OnIsAllSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
		var self = (ComboCheckBox)d;
		
		if (self._selection_changing)
			return;

		var is_all_selected = e.NewValue as bool?;
		if (is_all_selected == null)
			return;

		using (self._selection_change()) {
			var selected_items = self.SelectedItems;
			if (is_all_selected.Value) {
				foreach (var item in self.ItemsSource ?? self.Items) {
					if (!selected_items.Contains(item))
						selected_items.Add(item);
				}
			} else {
				selected_items.Clear();
			}

			self._update_item_containers();
		}
	}
	#endregion
	
	#region Items
	/// <summary>
	/// Nested calls throw, so handlers that can fire during a selection change must check
	/// _selection_changing first. Disposing always resets the flag to false.
	/// </summary>
	private IDisposable _selection_change() {
		if (_selection_changing)
			throw new InvalidOperationException("Selection-change is already underway.");

		_selection_changing = true;

		return Disposable.Create(() => _selection_changing = false);
	}

	private void _update_item_containers() {
		// Only containers that have been generated (such as after a call to Measure()) should update their IsSelected.
		// Item containers are generated with the items as their DataContext, so are synced on DataContextChanged.
		if (ItemContainerGenerator.Status != System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
			return;

		// Get whichever collection is the active data-source
		var items = ItemsSource ?? Items;
		if (items == null)
			return;

		var selected_items = SelectedItems;
		foreach (var item in items)
			_set_is_selected(item, selected_items.Contains(item));
	}

	/// <summary>
	/// Compares counts only, so it assumes SelectedItems holds only items from the list. With 3
	/// items: 3 selected gives true, 0 gives false, 1 gives null. An empty list also gives null.
	/// </summary>
	private void _update_is_all_selected() {
		// Get whichever collection is the active data-source
		var items = ItemsSource ?? Items;
		if (items == null)
			return;

		var item_count = items.Cast<object>().Count();
		if (item_count == 0) {
			IsAllSelected = null;
			return;
		}

		// If the count of selected items is equal to the count of all items, all items must be selected.
		// If the count of selected items is 0, no items can be selected.
		// Otherwise, some items are selected, so leave at the default value of null.
		var selected_count = SelectedItems.Count;
		IsAllSelected = selected_count == item_count ? true : selected_count == 0 ? false : (bool?)null;
	}

	/// <summary>
	/// Items without a generated container are skipped. They are synced later through
	/// DataContextChanged or StatusChanged.
	/// </summary>
	private void _set_is_selected(object item, bool is_selected) {
		var container = ItemContainerGenerator.ContainerFromItem(item) as ComboCheckBoxItem;
		if (container != null)
			container.IsSelected = is_selected;
	}

	/// <summary>
	/// Invoked when the user ticks a box. The Contains check keeps duplicates out of SelectedItems.
	/// </summary>
	private void item_Selected(object sender, RoutedEventArgs e) {
		// Don't do anything if this is already called within _selection_change()
		if (_selection_changing)
			return;

		// Add the DataContext to the selected items.
		var data_context = ((ComboCheckBoxItem)sender).DataContext;
		var selected_items = SelectedItems;
		if (!selected_items.Contains(data_context)) {
			using (_selection_change()) {
				selected_items.Add(data_context);
				_update_is_all_selected();
			}
		}
	}

	private void item_Unselected(object sender, RoutedEventArgs e) {
		// Don't do anything if this is already called within _selection_change()
		if (_selection_changing)
			return;

		// Remove the DataContext from the selected items.
		var data_context = ((ComboCheckBoxItem)sender).DataContext;
		var selected_items = SelectedItems;
		if (selected_items.Contains(data_context)) {
			using (_selection_change()) {
				selected_items.Remove(data_context);
				_update_is_all_selected();
			}
		}
	}

	/// <summary>
	/// Update IsSelected on the container when the DataContext changes.
	/// </summary>
	private void item_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e) {
		// Wrapped so that the Selected/Unselected event raised by setting IsSelected does not
		// write back into SelectedItems.
		using (_selection_change())
			((ComboCheckBoxItem)sender).IsSelected = SelectedItems.Contains(e.NewValue);
	}

	protected override DependencyObject GetContainerForItemOverride() {
		var ret = new ComboCheckBoxItem();
		_initialize_item_container(ret);
		return ret;
	}

	/// <summary>
	/// Items that are already ComboCheckBoxItems serve as their own containers and need the same
	/// handlers attached.
	/// </summary>
	protected override bool IsItemItsOwnContainerOverride(object item) {
		if (!(item is ComboCheckBoxItem container))
			return false;

		_initialize_item_container(container);
		return true;
	}

	private void _initialize_item_container(ComboCheckBoxItem container) {
		container.Selected += this.item_Selected;
		container.Unselected += this.item_Unselected;
		container.DataContextChanged += this.item_DataContextChanged;
	}
	
	
	public IObservableCollectionEx SelectedItems {
		get { return GetValue(SelectedItemsProperty) as IObservableCollectionEx; }
		set { SetValue(SelectedItemsProperty, value); }
	}

	/// <summary>
	/// Null means some but not all items are selected, or the list is empty.
	/// </summary>
	public bool? IsAllSelected {
		get { return GetValue(IsAllSelectedProperty) as bool?; }
		set { SetValue(IsAllSelectedProperty, value == null ? (object)null : BooleanBoxes.Box(value.Value)); }
	}
	#endregion Items

}
}
