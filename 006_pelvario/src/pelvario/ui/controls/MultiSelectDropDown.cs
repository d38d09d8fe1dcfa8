/*
 * Supplies the per-item container for a multi-select drop-down, plus NUnit tests for the
 * drop-down's selection behaviour. A MultiSelectItem is bound to one data item through its
 * DataContext. When the DataContext changes, the item reads its checked state from the owner's
 * SelectedItems. When IsSelected changes, it reports the data item and the new flag to the owner's
 * item_selected. The tests build the drop-down off-screen, realize containers by hand and toggle
 * them. They check selection order, the summary text, and what happens when the source or the
 * selection collection changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using NUnit.Framework;

namespace pelvario.ui.controls {
    class MultiSelectItem : ContentControl {
        /// <summary>
        /// WPF runs the change callback only when the value actually differs, so setting the same
        /// state again does not reach the owner.
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof(bool), typeof(MultiSelectItem),
                new PropertyMetadata(
                    false,
                    (o, a) => {
                        // ReSharper disable PossibleNullReferenceException
                        var item = o as MultiSelectItem;
                        // The as-cast yields null for any object that is not a MultiSelectItem,
                        // and then nothing is reported.
                        if (item != null)
                            item._owner.item_selected(item.DataContext, item.IsSelected);
                        // ReSharper restore PossibleNullReferenceException
                    }
                )
            );

        /// <summary>
        /// The owner is fixed at construction and used in both directions: selection is read from
        /// it and changes are pushed to it.
        /// </summary>
        private MultiSelectDropDown _owner;

        public MultiSelectItem(MultiSelectDropDown owner) {
            _owner = owner;
            DataContextChanged += OnDataContextChanged;
        }

        void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e) {
            // A newly bound item takes its state from the owner's current selection, so a reused
            // container does not keep the previous item's check mark. If the state differs, the
            // change callback also reports it back to the owner.
            IsSelected = _owner.SelectedItems.Contains(e.NewValue);
        }

        public bool IsSelected {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }
    }


    /// <summary>
    /// Every test runs on an STA thread because WPF controls must be created on one.
    /// </summary>
    [TestFixture]
    class MultiSelectDropDownUnitTest {
        [Test, Apartment(System.Threading.ApartmentState.STA)]
        public void select_all() {
            var _dropDown = new MultiSelectDropDown();
            object[] items = new[] { "alice", "bob", "chuck", "dave" };
            _dropDown.ItemsSource = items;
            Assert.False(_dropDown.SelectedItems.Any());
            _dropDown.IsAllSelected = true;
            Assert.AreEqual(items.Count(), _dropDown.SelectedItems.Count);
        }

        [Test, Apartment(System.Threading.ApartmentState.STA)]
        public void select_after_add() {
            var _dropDown = new MultiSelectDropDown();
            object[] items = new[] { "alice", "bob", "chuck", "dave" };
            _dropDown.ItemsSource = items;
            _dropDown.SelectedItems.Add(items[2]);
            Assert.Contains(items[2], _dropDown.SelectedItems);
        }

        [Test, Apartment(System.Threading.ApartmentState.STA)]
        public void selection_maintained_on_collection_changed() {
            var _dropDown = new MultiSelectDropDown();
            object[] items = new[] { "alice", "bob", "chuck", "dave" };
            _dropDown.ItemsSource = items;
            _dropDown.SelectedItems.Add(items[2]);
            // Replacing SelectedItems with an empty collection is expected to carry the previous
            // selection into the new one.
            _dropDown.SelectedItems = new System.Collections.ObjectModel.ObservableCollection<object>();
            Assert.Contains(items[2], _dropDown.SelectedItems);
        }

        /// <summary>
        /// The drop-down is never shown or laid out, so no containers exist until one is generated
        /// explicitly here. Disposing the StartAt result ends the generation batch. Only a newly
        /// realized container is prepared, so calling this again for the same index leaves the
        /// existing container untouched.
        /// </summary>
        void force_item_realization(IItemContainerGenerator generator, int index) {
            using (generator.StartAt(generator.GeneratorPositionFromIndex(index), GeneratorDirection.Forward)) {
                bool isNewlyRealized;
                DependencyObject container = generator.GenerateNext(out isNewlyRealized);
                if (isNewlyRealized)
                    generator.PrepareItemContainer(container);
            }
        }

        /// <summary>
        /// Realizes a container for every index; ItemsSource must be non-null.
        /// </summary>
        void force_item_realization(ItemsControl control) {
            for (int i = 0; i < control.ItemsSource.Cast<object>().Count(); ++i)
                force_item_realization(control.ItemContainerGenerator, i);
        }

        [Test, Apartment(System.Threading.ApartmentState.STA)]
        public void selection_order() {
            var _dropDown = new MultiSelectDropDown {
                Width = 100,
                Height = 100
            };
            object[] items = new object[] { 0, 1, 2, 3, 4, 5 };
            _dropDown.ItemsSource = items;

            _dropDown.IsAllSelected = true;
            // Only index 3 is realized, because that is the only container the test toggles.
            force_item_realization(_dropDown.ItemContainerGenerator, 3);
            Assert.That(items.SequenceEqual(_dropDown.SelectedItems));

            var middle_container = _dropDown.ItemContainerGenerator.ContainerFromIndex(3);
            Assert.IsNotNull(middle_container);
            var middle_item = middle_container as MultiSelectItem;
            middle_item.IsSelected = false;

            // Unchecking index 3 removes only that entry, and the rest keep their source order.
            Assert.That(new object[] { 0, 1, 2, 4, 5 }.SequenceEqual(_dropDown.SelectedItems));

            middle_item.IsSelected = true;
            // Rechecking puts 3 back between 2 and 4 rather than appending it, so the selection
            // follows source order.
            Assert.That(items.SequenceEqual(_dropDown.SelectedItems));
        }

        [Test, Apartment(System.Threading.ApartmentState.STA)]
        public void doesnt_always_say_none() {
            var _dropDown = new MultiSelectDropDown();
            object[] items = new object[] { 0, 1, 2, 3, 4, 5 };
            _dropDown.ItemsSource = items;
            Assert.That(_dropDown.SelectedItemsString == _dropDown.None);
            _dropDown.IsAllSelected = true;
            Assert.That(_dropDown.SelectedItemsString == _dropDown.All);

            force_item_realization(_dropDown.ItemContainerGenerator, 3);
            var middle_container = _dropDown.ItemContainerGenerator.ContainerFromIndex(3);
            var middle_item = middle_container as MultiSelectItem;
            Assert.IsNotNull(middle_item);
            middle_item.IsSelected = false;

            // A partial selection is expected to be the selected items joined with
            // SelectedItemsSeparator.
            Assert.That(_dropDown.SelectedItemsString == string.Join(_dropDown.SelectedItemsSeparator, _dropDown.SelectedItems));
        }

        [Test, Apartment(System.Threading.ApartmentState.STA)]
        public void format_selected_items_string() {
            var _dropDown = new MultiSelectDropDown();
            object[] items = new object[] { 0, 1, 2 };
            _dropDown.ItemsSource = items;
            _dropDown.IsAllSelected = true;

            _dropDown.SelectedItemsSeparator = " ";
            // With everything selected, the text is the All label, whatever the separator.
            Assert.AreEqual("All", _dropDown.SelectedItemsString);

            for (int i = 0; i < 3; ++i)
                force_item_realization(_dropDown.ItemContainerGenerator, i);

            // Index 1 was already realized in the loop above, so this call generates nothing new.
            force_item_realization(_dropDown.ItemContainerGenerator, 1);
            {
                var container = _dropDown.ItemContainerGenerator.ContainerFromIndex(1);
                (container as MultiSelectItem).IsSelected = false;
                Assert.AreEqual("0 2", _dropDown.SelectedItemsString);
            }

            // The format is applied to each item: 0 and 2 with "{0:0.0}" become "0.0" and "2.0".
            _dropDown.SelectedItemStringFormat = "{0:0.0}";
            Assert.AreEqual("0.0 2.0", _dropDown.SelectedItemsString);

            {
                var container = _dropDown.ItemContainerGenerator.ContainerFromIndex(0);
                (container as MultiSelectItem).IsSelected = false;
                Assert.AreEqual("2.0", _dropDown.SelectedItemsString);
            }

            {
                var container = _dropDown.ItemContainerGenerator.ContainerFromIndex(2);
                (container as MultiSelectItem).IsSelected = false;
                // Once nothing is selected, the text falls back to the None label.
                Assert.AreEqual("None", _dropDown.SelectedItemsString);
            }

            // Changing the None label updates the text without any change to the selection.
            _dropDown.None = "All gone";
            Assert.AreEqual("All gone", _dropDown.SelectedItemsString);

            {
                var container = _dropDown.ItemContainerGenerator.ContainerFromIndex(0);
                var item = container as MultiSelectItem;
                item.IsSelected = true;
                Assert.AreEqual("0.0", _dropDown.SelectedItemsString);

                _dropDown.IsAllSelected = true;
                _dropDown.SelectedItemStringFormat = "Dog";
                // Selecting all shows All even though the format no longer has a placeholder.
                Assert.AreEqual("All", _dropDown.SelectedItemsString);

                item.IsSelected = false;
                // Unchecking item 0 leaves items 1 and 2, and the placeholder-free format gives
                // the literal "Dog" for each.
                Assert.AreEqual("Dog Dog", _dropDown.SelectedItemsString);
            }
        }

        [Test, Apartment(System.Threading.ApartmentState.STA)]
        public void selected_item_cleared_when_removed_from_input() {
            var _dropDown = new MultiSelectDropDown();
            var items = new System.Collections.ObjectModel.ObservableCollection<string>(new[] { "Shaggy", "Fred", "Daphne", "Velma", "Scooby" });
            _dropDown.ItemsSource = items;
            _dropDown.IsAllSelected = true;
            _dropDown.SelectedItemsSeparator = " ";
            Assert.That(items.SequenceEqual(_dropDown.SelectedItems.Cast<string>()));
            _dropDown.SelectedItems.Remove("Fred");
            items.Remove("Velma");
            // Removing an item from an observable source is expected to remove it from
            // SelectedItems too.
            Assert.That(_dropDown.SelectedItems.IndexOf("Velma") == -1);
        }

        [Test, Apartment(System.Threading.ApartmentState.STA)]
        public void selected_items_do_not_duplicate_on_collection_changed() {
            var _dropDown = new MultiSelectDropDown();
            var items = new System.Collections.ObjectModel.ObservableCollection<string>(new[] { "Shaggy", "Fred", "Daphne", "Velma", "Scooby" });
            _dropDown.ItemsSource = items;
            _dropDown.IsAllSelected = true;
            force_item_realization(_dropDown);
            Assert.That(_dropDown.SelectedItems.Count == items.Count);

            var selected_items = new System.Collections.ObjectModel.ObservableCollection<object>();
            selected_items.AddRange(new[] { "Shaggy", "Scooby" });
            _dropDown.SelectedItems = selected_items;
            Assert.AreEqual(2, _dropDown.SelectedItems.Count);
            // With IsAllSelected set, replacing SelectedItems with an empty collection is expected
            // to refill it with every source item, once each.
            _dropDown.IsAllSelected = true;

            _dropDown.SelectedItems = new System.Collections.ObjectModel.ObservableCollection<object>();
            Assert.AreEqual(_dropDown.ItemsSource.Cast<object>().Count(), _dropDown.SelectedItems.Count);
        }
    }
}
