/*
 * Code-behind for a grid editor of algo parameters with a drop-down of algo roots. The constructor
 * loads the XAML, then builds a collection view source over the AlgoRoots property, grouped by
 * each root's group and sorted by a custom comparer, and binds the _algo_roots list to it.
 * Dependency properties carry the inputs from the hosting view. Static converters map flags and
 * widths to visual states and margins, and commit_edit and cancel_edit relay requests through
 * private events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Documents;
using System.ComponentModel;
using pelvario.ui.controls;
using pelvario.ui.extensions;
using pelvario.ui.converters;
using pelvario.spark;
using NLog;
using briribex.utils;
using pelvario.ui.utility;
using briribex.collections;

namespace pelvario.ui.spark
{
	/// <summary>
	/// Interaction logic for AlgoEditorGridView.xaml
	/// </summary>

	internal partial class AlgoEditorGridView : UserControl
	{
		public static class VisualStateNames
		{
			public static class General
			{
				public const string GroupName = "General";

				public static readonly string
					Normal										= "GeneralNormal",
					ReadOnly									= "GeneralReadOnly";
			}

			public static class AlgoRoot
			{
				public const string GroupName = "AlgoRoot";

				public static readonly string
					Active										= "AlgoRootActive",
					Inactive									= "AlgoRootInactive";
			}
		};

		public AlgoEditorGridView()
		{
			InitializeComponent();
			_set_value_column_width();
			AlgoRootsViewSource = new CollectionViewSource<_AlgoRootsCollectionView>();
			// Binding Source to this control's AlgoRoots, rather than assigning it once, means a
			// new collection assigned to AlgoRoots becomes the view source's source with no
			// further code here.
			BindingOperations.SetBinding(AlgoRootsViewSource, CollectionViewSource.SourceProperty, new Binding(nameof(AlgoRoots)) { Source = this });
			AlgoRootsViewSource.GroupDescriptions.Add(new PropertyGroupDescription(nameof(IAlgoVM.group)));
			// A binding whose source is the view source shows its current view, a new one whenever
			// AlgoRoots changes.
			_algo_roots.SetBinding(ItemsControl.ItemsSourceProperty, new Binding { Source = AlgoRootsViewSource });
		}

		private class _AlgoRootsCollectionView : ListCollectionView<IAlgoVM>
		{
			public _AlgoRootsCollectionView(IList<IAlgoVM> list) : base(list)
			{
				// CustomSort takes a non-generic IComparer, hence the adapter around the shared
				// algo comparer.
				CustomSort = AlgoCollectionHelper.algo_vm_comparer.to_non_generic();
			}
		}

		public CollectionViewSource AlgoRootsViewSource { get; }

		public static readonly IValueConverter GeneralVisualStateConverter = ValueConverter.create(
			(bool is_read_only) => is_read_only ? VisualStateNames.General.ReadOnly : VisualStateNames.General.Normal);

		public static readonly IValueConverter AlgoRootVisualStateConverter = ValueConverter.create(
			(bool show_bbo) => show_bbo ? VisualStateNames.AlgoRoot.Active : VisualStateNames.AlgoRoot.Inactive);

		/// <summary>
		/// Offsets the combo box 8 units past the name column: a 120-wide column gives a left
		/// margin of 128.
		/// </summary>
		public static readonly IValueConverter AlgoRootComboBoxMarginConverter = ValueConverter.create(
			(double name_col_width) => new Thickness(name_col_width + 8, 0, 0, 0)
		);

		private event Action CommitEditRequested;
		private event Action CancelEditRequested;

		/// <summary>
		/// Raises CommitEditRequested; with no handler attached the call does nothing.
		/// </summary>
		public void commit_edit()
		{
			this.CommitEditRequested?.Invoke();
		}

		/// <summary>
		/// Same as commit_edit, but for CancelEditRequested.
		/// </summary>
		public void cancel_edit()
		{
			this.CancelEditRequested?.Invoke();
		}

		public bool StretchValueColumn
		{
			get { return _stretch_value_column; }
			set
			{
				// Only a real change calls _set_value_column_width, so setting the same value
				// twice does no work.
				if (_stretch_value_column != value)
				{
					_stretch_value_column = value;
					_set_value_column_width();
				}
			}
		}

		public bool AnimateDirty
		{
			get { return (bool)GetValue(AnimateDirtyProperty); }
			set { SetValue(AnimateDirtyProperty, value); }
		}

		public bool IsReadOnly
		{
			get { return (bool)GetValue(IsReadOnlyProperty); }
			set { SetValue(IsReadOnlyProperty, value); }
		}

		public bool CanUserChangeAlgoRoot
		{
			get { return (bool)GetValue(CanUserChangeAlgoRootProperty); }
			set { SetValue(CanUserChangeAlgoRootProperty, value); }
		}

		public IReadOnlyObservableCollection<IAlgoVM> AlgoRoots
		{
			get { return GetValue(AlgoRootsProperty) as IReadOnlyObservableCollection<IAlgoVM>; }
			set { SetValue(AlgoRootsProperty, value); }
		}

		public IAlgoVM SelectedAlgoRoot
		{
			get { return GetValue(SelectedAlgoRootProperty) as IAlgoVM; }
			set { SetValue(SelectedAlgoRootProperty, value); }
		}

		public ObservableCollection<AlgoParamsGroupVM> AlgoParams
		{
			get { return GetValue(AlgoParamsProperty) as ObservableCollection<AlgoParamsGroupVM>; }
			set { SetValue(AlgoParamsProperty, value); }
		}


		/// <summary>
		/// Defaults: AnimateDirty is on, read-only and root switching are off, and there are no
		/// roots, no selection and no params. SelectedAlgoRoot binds two-way by default, so a
		/// selection made in the control flows back to its bound source without Mode=TwoWay in the
		/// XAML.
		/// </summary>
		public static readonly DependencyProperty AnimateDirtyProperty		= WPFHelper.create_dp<bool, AlgoEditorGridView>(nameof(AnimateDirty), true);
		public static readonly DependencyProperty IsReadOnlyProperty		= WPFHelper.create_dp<bool, AlgoEditorGridView>(nameof(IsReadOnly), false);
		public static readonly DependencyProperty CanUserChangeAlgoRootProperty = WPFHelper.create_dp<bool, AlgoEditorGridView>(nameof(CanUserChangeAlgoRoot), false);
		public static readonly DependencyProperty AlgoRootsProperty = WPFHelper.create_dp<IReadOnlyObservableCollection<IAlgoVM>, AlgoEditorGridView>(nameof(AlgoRoots), null);
		public static readonly DependencyProperty SelectedAlgoRootProperty	= WPFHelper.create_dp<IAlgoVM, AlgoEditorGridView>(nameof(SelectedAlgoRoot), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, null);
		public static readonly DependencyProperty AlgoParamsProperty		= WPFHelper.create_dp<ObservableCollection<AlgoParamsGroupVM>, AlgoEditorGridView>(nameof(AlgoParams), null);


		private void _set_value_column_width()
		{
		}

		private	bool	_stretch_value_column = true;

		/// <summary>
		/// Mouse button handler for a hyperlink: executes the hyperlink's command with the currently pressed number key (0 if none) as parameter.
		/// </summary>
		public static readonly MouseButtonEventHandler PayupTicksMouseButtonHandler =
			(object s, MouseButtonEventArgs e) => {
				// Only a Hyperlink with a command marks the event handled; with any other sender
				// the event keeps routing unchanged.
				if ((s as Hyperlink)?.Command is ICommand command)
				{
					// For example, clicking while 3 is held passes 3, and clicking with no number
					// key held passes 0.
					command.TryExecuteIfCan(KeyboardExtensions.GetPressedNumber() ?? 0);
					e.Handled = true;
				}
			};


		/// <summary>
		/// Creates a new view and returns it
		/// </summary>
		public static AlgoEditorGridView create_attach_view()
		{
			// Unlike the dependency property defaults, a view built here lets the user change the
			// algo root, and it has a 6-unit margin on every side.
			return new AlgoEditorGridView()
			{
				Margin = new Thickness(6),
				CanUserChangeAlgoRoot = true,
			};
		}
	}
}
