/*
 * Defines the column types of the order book grid, which show, sort and filter order rows. Some
 * columns draw text for each row straight into a DrawingContext through
 * DIYGrid.CellRender.draw_text. Others build a WPF element tree for each cell in view_factory, and
 * their bindings resolve against the row's data context. The data columns supply a persistent
 * filter, the name of a filter editor template and a row comparer for sorting. Columns that
 * implement ICVOrderBookColumn keep a cached copy of their sort direction, which
 * OnSortDirectionChanged refreshes. The check, cancel, detach and update columns bind to row
 * properties or commands and carry no filter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;
using briribex.api;
using briribex.api.orderman;
using pelvario.ui.utility.text;
using briribex.utils;
using pelvario.ui;
using pelvario.ui.controls;
using pelvario.ui.converters;
using pelvario.ui.shell;
using pelvario.ui.utility;

namespace pelvario.spark
{
	internal partial class OrderBookVM
	: DisposableViewModelBase, IHandleRowSelection, IHandleGridSorting, IRequestRowSelection
	{
		#region Column types

		public abstract partial class OrderbookColumnBase<T>
		: DIYGrid.ColumnBase<OrderBookGridView.ColumnKeys>
		, DIYGrid.IFilterableColumn
		, ICVOrderBookColumn
		{
			/// <summary>
			/// Reports the template name that the derived column passed to the base constructor, so
			/// the grid knows which filter editor to show for this column.
			/// </summary>
			string DIYGrid.IFilterableColumn.filter_template
			{ 
				get
				{
					return _filter_template;
				}
			}

			/// <summary>
			/// The getter returns the cached copy rather than the base SortDirection. The setter
			/// writes through to SortDirection.
			/// </summary>
			Nullable<ListSortDirection> ICVOrderBookColumn.SortDirection
			{
				get
				{
					return _cached_sort_direction;
				}
				set
				{
					SortDirection = value;
				}
			}

			/// <summary>
			/// Stores the new direction before passing it on to the base, so the cached value
			/// already matches by the time any base handling runs.
			/// </summary>
			protected override void OnSortDirectionChanged(Nullable<ListSortDirection> new_value)
			{
				_cached_sort_direction = new_value;
				base.OnSortDirectionChanged(new_value);
			}

			/// <summary>
			/// Chooses the glyph context from is_child, so child rows and root rows can be laid out
			/// with different glyph settings.
			/// </summary>
			protected GlyphContext _get_glyph_context(OrderBookRowVM row)
			{
				return row.is_child ? _child_glyph_context : _root_glyph_context;
			}
		}

		/// <summary>
		/// A general drawn text column. The get_text delegate passed to the constructor is also the
		/// text that draw renders, so the shown text and the text-based handling in the base stay
		/// the same.
		/// </summary>
		public class SimpleTextColumn<TFilterState>
		: OrderbookColumnBase<TFilterState>
		, DIYGrid.IRenderColumn<OrderBookRowVM>
		{
			/// <summary>
			/// Every setting is passed through to the base: the key, the header, the text delegate,
			/// the width in device-independent units, the filter, the filter editor template and
			/// the sort comparer.
			/// </summary>
			public SimpleTextColumn(OrderBookGridView.ColumnKeys key, string header, Func<OrderBookRowVM, string> get_text, double width, filters.IDataGridColumnPersistentFilter<OrderSecurityRootPair, TFilterState> filter, string filter_template, IComparer<OrderBookRowVM> comparer)
			: base(key, header, get_text, width, filter, filter_template, comparer)
			{
			}

			/// <summary>
			/// Colours the text with RenderUtils.get_foreground using this column's font_brush, and
			/// aligns it with the column's own horizontal_alignment.
			/// </summary>
			public void draw(OrderBookRowVM row, DrawingContext dc, DIYGrid.ColumnGeometry position, double row_height)
			{
				DIYGrid.CellRender.draw_text(
					dc,
					_get_glyph_context(row),
					font_size,
					_get_text(row),
					position,
					row_height,
					RenderUtils.get_foreground(row, font_brush),
					null,
					horizontal_alignment,
					VerticalAlignment.Center,
					DIYGrid.DefaultCellPadding);
			}
		}

		/// <summary>
		/// Buy/sell column. Its filter state is an array of the selected Side values, which the
		/// "EnumValuesTemplate" editor works with.
		/// </summary>
		public class SideColumn
		: OrderbookColumnBase<Side[]>
		, DIYGrid.IRenderColumn<OrderBookRowVM>
		{
			/// <summary>
			/// The grid sorts this column by the Side value itself through the wrapped comparer,
			/// not by the string it displays.
			/// </summary>
			public SideColumn(filters.IDataGridColumnPersistentFilter<OrderSecurityRootPair, Side[]> filter)
			: base(OrderBookGridView.ColumnKeys.Side, "B/S", r => r.side.ToString(), 47, filter, "EnumValuesTemplate", _wrap_comparer<Side>(r => r.side))
			{
			}

			/// <summary>
			/// Uses the side brush instead of the column font brush, so the text is coloured by
			/// whether the order is a buy or a sell.
			/// </summary>
			public void draw(OrderBookRowVM row, DrawingContext dc, DIYGrid.ColumnGeometry position, double row_height)
			{
				DIYGrid.CellRender.draw_text(
					dc,
					_get_glyph_context(row),
					font_size,
					row.side.ToString(),
					position,
					row_height,
					RenderUtils.get_side_brush(row),
					null,
					horizontal_alignment,
					VerticalAlignment.Center,
					DIYGrid.DefaultCellPadding);
			}
		}

		/// <summary>
		/// Order quantity column, filtered by a minimum/maximum range state.
		/// </summary>
		public class SizeColumn
		: OrderbookColumnBase<filters.QtyMinMaxState>
		, DIYGrid.IRenderColumn<OrderBookRowVM>
		{
			/// <summary>
			/// Sorts on the long quantity, not on its text. For example, 9 sorts before 10 here,
			/// while a string comparison would put "10" first.
			/// </summary>
			public SizeColumn(filters.IDataGridColumnPersistentFilter<OrderSecurityRootPair, filters.QtyMinMaxState> filter)
			: base(OrderBookGridView.ColumnKeys.Size, "Qty", r => r.quantity.ToString(), 48, filter, "QtyMinMaxTemplate", _wrap_comparer<long>(r => r.quantity))
			{
			}

			/// <summary>
			/// Formats row.quantity directly instead of calling the text delegate. The result is
			/// the same ToString text that was given to the base.
			/// </summary>
			public void draw(OrderBookRowVM row, DrawingContext dc, DIYGrid.ColumnGeometry position, double row_height)
			{
				DIYGrid.CellRender.draw_text(
					dc,
					_get_glyph_context(row),
					font_size,
					row.quantity.ToString(),
					position,
					row_height,
					RenderUtils.get_side_brush(row),
					null,
					horizontal_alignment,
					VerticalAlignment.Center,
					DIYGrid.DefaultCellPadding);
			}
		}

		/// <summary>
		/// Filled quantity column. It shares the range filter state and the "QtyMinMaxTemplate"
		/// editor with the size column.
		/// </summary>
		public class FilledColumn
		: OrderbookColumnBase<filters.QtyMinMaxState>
		, DIYGrid.IRenderColumn<OrderBookRowVM>
		{
			/// <summary>
			/// The sort key is filled_quantity as a long, so ordering is numeric.
			/// </summary>
			public FilledColumn(filters.IDataGridColumnPersistentFilter<OrderSecurityRootPair, filters.QtyMinMaxState> filter)
			: base(OrderBookGridView.ColumnKeys.Filled, "Filled Qty", r => r.filled_quantity.ToString(), 48, filter, "QtyMinMaxTemplate", _wrap_comparer<long>(r => r.filled_quantity))
			{
			}

			public void draw(OrderBookRowVM row, DrawingContext dc, DIYGrid.ColumnGeometry position, double row_height)
			{
				DIYGrid.CellRender.draw_text(
					dc,
					_get_glyph_context(row),
					font_size,
					row.filled_quantity.ToString(),
					position,
					row_height,
					RenderUtils.get_side_brush(row),
					null,
					horizontal_alignment,
					VerticalAlignment.Center,
					DIYGrid.DefaultCellPadding);
			}
		}

		/// <summary>
		/// Order type column built on the shared DIYGrid order type column. It adds order book
		/// sorting, an AlgoID[] filter, and foreground and font weight styling that depend on the
		/// row.
		/// </summary>
		public class OrderBookOrderTypeColumn
		: ui.controls.DIYGrid.OrderTypeColumn<OrderBookGridView.ColumnKeys>
		, ICVOrderBookColumn
		{
			private readonly BindingBase _foreground_binding;
			private Nullable<ListSortDirection> _cached_sort_direction;

			/// <summary>
			/// The badge fill and display name arguments are binding paths, not values. Each one is
			/// wrapped in a new Binding that resolves against each row's data context.
			/// </summary>
			public OrderBookOrderTypeColumn(
				OrderBookGridView.ColumnKeys key,
				string badge_fill_binding_path,
				string display_name_binding_path,
				IComparer<OrderBookRowVM> row_comparer,
				filters.IDataGridColumnPersistentFilter<OrderSecurityRootPair, AlgoID[]> filter,
				string header = "Order Type")
			: base(
				key,
				new Binding(badge_fill_binding_path),
				new Binding(display_name_binding_path),
				filter,
				header)
			{
				// The id comes from the column key, so it matches the key's enum name.
				id = key.ToString();
				this.filter = filter;

				// Both bindings come from RenderUtils, so this element-based column is styled the
				// same way as the drawn columns.
				font_weight_binding = RenderUtils.get_font_weight_binding();
				_foreground_binding = RenderUtils.get_foreground_binding(this);

				// Starts the cache from the base's current value, because OnSortDirectionChanged
				// only updates it on later changes.
				_cached_sort_direction = SortDirection;
				comparer = row_comparer;
			}

			public filters.IDataGridColumnPersistentFilter<OrderSecurityRootPair, AlgoID[]> filter
			{
				get;
				private set;
			}

			/// <summary>
			/// Overrides the base template name so the filter popup shows the algo type picker.
			/// </summary>
			public override string filter_template
			{
				get { return "AlgoTypeTemplate"; }
			}

			public IComparer<OrderBookRowVM> comparer
			{
				get;
				private set;
			}

			filters.IDataGridColumnFilter<OrderSecurityRootPair> ICVOrderBookColumn.filter
			{
				get
				{
					return filter;
				}
			}

			Nullable<ListSortDirection> ICVOrderBookColumn.SortDirection
			{
				get
				{
					return _cached_sort_direction;
				}
				set
				{
					SortDirection = value;
				}
			}

			/// <summary>
			/// Builds the base cell element first and then adds the row-dependent foreground. Any
			/// foreground set by the base is replaced.
			/// </summary>
			public override FrameworkElement view_factory()
			{
				var elem = base.view_factory();
				elem.SetBinding(Control.ForegroundProperty, _foreground_binding);

				return elem;
			}

			protected override void OnSortDirectionChanged(Nullable<ListSortDirection> new_value)
			{
				_cached_sort_direction = new_value;
				base.OnSortDirectionChanged(new_value);
			}
		}

		/// <summary>
		/// Shows the last message text of an order as a plain text column with a regular expression
		/// filter.
		/// </summary>
		public class OrderBookLastMessageColumn
		: ui.controls.DIYGrid.TextColumn<OrderBookGridView.ColumnKeys>
		, ICVOrderBookColumn
		{
			private Nullable<ListSortDirection> _cached_sort_direction;

			/// <summary>
			/// The "RegexTemplate" editor and the string filter state belong together: the filter
			/// state is the pattern text.
			/// </summary>
			public OrderBookLastMessageColumn(filters.IDataGridColumnPersistentFilter<OrderSecurityRootPair, string> filter)
			: base(OrderBookGridView.ColumnKeys.LastMessage, filter, "RegexTemplate")
			{
				id = key.ToString();
				this.filter = filter;
				Header = "Last Message";
				Width = 100;
				// Binds the cell text and the tooltip to the same last_msg path, so a message cut
				// off by the width can still be read in full on hover.
				TextBinding = new Binding("last_msg");
				ToolTipBinding = new Binding("last_msg");
			}

			public filters.IDataGridColumnPersistentFilter<OrderSecurityRootPair, string> filter
			{
				get;
				private set;
			}

			/// <summary>
			/// Builds a new wrapped comparer on every read. It compares rows by last_msg.
			/// </summary>
			public IComparer<OrderBookRowVM> comparer
			{
				get 
				{ 
					return _wrap_comparer<string>(r => r.last_msg);
				}
			}

			filters.IDataGridColumnFilter<OrderSecurityRootPair> ICVOrderBookColumn.filter
			{
				get
				{
					return filter;
				}
			}

			Nullable<ListSortDirection> ICVOrderBookColumn.SortDirection
			{
				get
				{
					return _cached_sort_direction;
				}
				set
				{
					SortDirection = value;
				}
			}

			protected override void OnSortDirectionChanged(Nullable<ListSortDirection> new_value)
			{
				_cached_sort_direction = new_value;
				base.OnSortDirectionChanged(new_value);
			}
		}

		/// <summary>
		/// Priority-in-queue style column. It displays piq_text but sorts on the numeric piq value.
		/// </summary>
		public class PiqColumn
		: OrderbookColumnBase<filters.UIntMinMaxState>
		, DIYGrid.IRenderColumn<OrderBookRowVM>
		{
			/// <summary>
			/// The display text and the sort key differ: the text comes from piq_text, while
			/// ordering uses the UInt32 piq.
			/// </summary>
			public PiqColumn(filters.IDataGridColumnPersistentFilter<OrderSecurityRootPair, filters.UIntMinMaxState> filter)
			: base(OrderBookGridView.ColumnKeys.Piq, "PIQ", row => row.piq_text, 48, filter, "UIntMinMaxTemplate", _wrap_comparer<UInt32>(row => row.piq))
			{
			}

			public void draw(OrderBookRowVM row, DrawingContext dc, DIYGrid.ColumnGeometry position, double row_height)
			{
				// Always right-aligned, whatever the column's horizontal_alignment setting, so
				// numbers line up by their last digit.
				DIYGrid.CellRender.draw_text(
					dc,
					_get_glyph_context(row),
					font_size,
					row.piq_text,
					position,
					row_height,
					RenderUtils.get_foreground(row, font_brush),
					null,
					HorizontalAlignment.Right,
					VerticalAlignment.Center,
					DIYGrid.DefaultCellPadding);
			}
		}

		/// <summary>
		/// Security column, shown as a tree cell. An expand/collapse toggle is indented by depth,
		/// followed by the security text.
		/// </summary>
		public class SecurityColumn
		: ui.controls.DIYGrid.FrameworkElementColumnBase<OrderBookGridView.ColumnKeys>
		, ICVOrderBookColumn
		, DIYGrid.IFilterableColumn
		{
			private readonly BindingBase _foreground_binding;
			private Nullable<ListSortDirection> _cached_sort_direction;

			/// <summary>
			/// Width 80 and the header text are set here. Filtering uses SecurityCriteria through
			/// the "DiscreteValuesTemplate" editor.
			/// </summary>
			public SecurityColumn(filters.IDataGridColumnPersistentFilter<OrderSecurityRootPair, SecurityCriteria> filter)
			: base(OrderBookGridView.ColumnKeys.Security)
			{
				id = key.ToString();

				this.filter = filter;
				_foreground_binding = RenderUtils.get_foreground_binding(this);

				Header = "Security";
				Width = 80;

				_cached_sort_direction = SortDirection;
			}

			private readonly BindingBase _font_weight_binding = RenderUtils.get_font_weight_binding();
			/// <summary>
			/// Hidden rather than Collapsed keeps the toggle's space for rows that are not parents,
			/// so their text lines up with the text of parent rows.
			/// </summary>
			private readonly IValueConverter _expander_visiblilty_converter = new AnonymousValueConverter<bool, Visibility>(b => b ? Visibility.Visible : Visibility.Hidden);
			/// <summary>
			/// Indents by 10 units per depth level. For example, depth_level 2 gives a left margin
			/// of 20.
			/// </summary>
			private readonly IValueConverter _margin_converter = new AnonymousValueConverter<int, Thickness>(level => new Thickness(level * 10, 0, 0, 0));

			public filters.IDataGridColumnPersistentFilter<OrderSecurityRootPair, SecurityCriteria> filter
			{
				get;
				private set;
			}

			/// <summary>
			/// Compares the nullable SecurityImmutable values using SecurityHelper's immutable
			/// comparer, lifted to nullable through CompareUtils.to_nullable. A new comparer is
			/// made on every read.
			/// </summary>
			public IComparer<OrderBookRowVM> comparer
			{
				get
				{
					return _wrap_comparer<SecurityImmutable?>(
						r => r.security,
						pelvario.utils.CompareUtils.to_nullable(SecurityHelper.Comparer.InstanceImmutable));
				}
			}

			filters.IDataGridColumnFilter<OrderSecurityRootPair> ICVOrderBookColumn.filter
			{
				get
				{
					return filter;
				}
			}

			filters.IDataGridColumnFilter DIYGrid.IFilterableColumn.filter
			{
				get
				{
					return filter;
				}
			}

			string DIYGrid.IFilterableColumn.filter_template
			{
				get
				{
					return "DiscreteValuesTemplate";
				}
			}

			Nullable<ListSortDirection> ICVOrderBookColumn.SortDirection
			{
				get
				{
					return _cached_sort_direction;
				}
				set
				{
					SortDirection = value;
				}
			}

			/// <summary>
			/// Builds the cell: a two-column grid with the toggle in an auto-sized column and the
			/// text in the star column, wrapped in a Border with a left margin of 10.
			/// </summary>
			public override FrameworkElement view_factory()
			{
				// ClickMode.Press toggles on mouse-down. IsThreeState false limits the toggle to
				// expanded or collapsed.
				var toggle_button = new ToggleButton
				{
					ClickMode = ClickMode.Press,
					IsThreeState = false
				};

				// Binds is_expanded on the row. Row properties are used for expand state,
				// indentation and toggle visibility.
				toggle_button.SetBinding(ToggleButton.IsCheckedProperty, new Binding("is_expanded"));
				toggle_button.SetBinding(FrameworkElement.MarginProperty, new Binding("depth_level") { Converter = _margin_converter });
				toggle_button.SetBinding(UIElement.VisibilityProperty, new Binding("is_parent") { Converter = _expander_visiblilty_converter });
				toggle_button.SetResourceReference(FrameworkElement.StyleProperty, "ExpandCollapseToggleStyle");

				// The font family, size and alignment bindings use the column itself as Source, so
				// they follow the column settings rather than the row.
				var security_text = new TextBlock
				{
					Foreground = font_brush
				};
				security_text.SetBinding(TextBlock.FontFamilyProperty, new Binding("font_family") { Source = this });
				security_text.SetBinding(TextBlock.FontSizeProperty, new Binding("font_size") { Source = this });
				// This path resolves against the row's data context, because no Source is given.
				security_text.SetBinding(TextBlock.TextProperty, "security_text");
				security_text.SetBinding(FrameworkElement.HorizontalAlignmentProperty, new Binding("horizontal_alignment") { Source = this });
				security_text.SetBinding(TextBlock.ForegroundProperty, _foreground_binding);
				security_text.SetBinding(TextBlock.FontFamilyProperty, new Binding("font_family") { Source = this });
				security_text.SetBinding(TextBlock.FontWeightProperty, _font_weight_binding);

				var grid = new Grid { VerticalAlignment = VerticalAlignment.Center };
				Grid.SetColumn(security_text, 1);
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.0, GridUnitType.Star) });
				grid.Children.Add(toggle_button);
				grid.Children.Add(security_text);

				return new Border { Child = grid, Margin = new Thickness(10, 0, 0, 0) };
			}

			protected override void OnSortDirectionChanged(Nullable<ListSortDirection> new_value)
			{
				_cached_sort_direction = new_value;
				base.OnSortDirectionChanged(new_value);
			}
		}

		/// <summary>
		/// Selection checkbox column. The header holds a select/unselect-all checkbox, and each
		/// cell holds a checkbox for its row.
		/// </summary>
		public class CheckColumn
		: ui.controls.DIYGrid.FrameworkElementColumnBase<OrderBookGridView.ColumnKeys>
		{
			private readonly BindingBase _checked_binding;

			/// <summary>
			/// checked_property is a binding path on the row that the cell checkboxes bind to.
			/// </summary>
			public CheckColumn(string checked_property)
			: base(OrderBookGridView.ColumnKeys.Check)
			{
				id = key.ToString();
				Width = 30;

				_checked_binding = new Binding(checked_property);

				var check = new CheckBox
				{
					HorizontalAlignment = HorizontalAlignment.Center,
					VerticalAlignment = VerticalAlignment.Center,
					ToolTip = "Select / Unselect All"
				};

				// The header checkbox binds all_rows_selected without an explicit Source, so it
				// resolves against the header's own data context.
				check.SetBinding(ToggleButton.IsCheckedProperty, new Binding("all_rows_selected"));

				Header = check;
				is_visible = true;
			}

			/// <summary>
			/// Each call creates a new checkbox inside a centred grid and reuses the one binding
			/// built in the constructor.
			/// </summary>
			public override FrameworkElement view_factory()
			{
				var grid = new Grid
				{
					HorizontalAlignment = HorizontalAlignment.Center,
					VerticalAlignment = VerticalAlignment.Center
				};

				var check = new CheckBox();
				check.Name = "check_col";
				check.SetBinding(ToggleButton.IsCheckedProperty, _checked_binding);

				grid.Children.Add(check);

				return grid;
			}
		}

		/// <summary>
		/// Cancel button column. Each cell shows a small red button drawn with an X and bound to a
		/// row command.
		/// </summary>
		public class CancelColumn
		: ui.controls.DIYGrid.FrameworkElementColumnBase<OrderBookGridView.ColumnKeys>
		{
			private readonly BindingBase _command_binding;

			/// <summary>
			/// command_property is the path of the cancel command on the row.
			/// </summary>
			public CancelColumn(string command_property)
			: base(OrderBookGridView.ColumnKeys.Cancel)
			{
				id = key.ToString();

				Header = "Cancel";
				_command_binding = new Binding(command_property);
			}

			public override FrameworkElement view_factory()
			{
				var x = new Grid
				{
					HorizontalAlignment = HorizontalAlignment.Center,
					VerticalAlignment = VerticalAlignment.Center
				};

				// The two lines cross from corner to corner inside a box of about 7 by 7 units,
				// which makes the X on a 14 by 14 button.
				var line1 = new Line
				{
					StrokeThickness = 1,
					Stroke = Brushes.White,
					X1 = 0.5,
					Y1 = 0.5,
					X2 = 7,
					Y2 = 7
				};

				var line2 = new Line
				{
					StrokeThickness = 1,
					Stroke = Brushes.White,
					X1 = 0.5,
					Y1 = 7,
					X2 = 7,
					Y2 = 0.5
				};

				x.Children.Add(line1);
				x.Children.Add(line2);

				// Focusable is false, so clicking the button does not take keyboard focus from the
				// grid.
				var button = new Button
				{
					Content = x,
					Background = Brushes.Red,
					Foreground = Brushes.White,
					Margin = new Thickness(2),
					VerticalAlignment = VerticalAlignment.Center,
					Height = 14,
					Width = 14,
					Focusable = false
				};

				button.SetBinding(ButtonBase.CommandProperty, _command_binding);

				return button;
			}
		}

		/// <summary>
		/// Detach button column. Its button runs the row's detach_command and is shown only where
		/// the row is detachable.
		/// </summary>
		public class DetachColumn
		: ui.controls.DIYGrid.FrameworkElementColumnBase<OrderBookGridView.ColumnKeys>
		{
			private readonly Type _mini_or_full_ob_type;

			/// <summary>
			/// Accepts only MiniOrderBookView or OrderBookView as the view type. Any other type
			/// throws ArgumentException.
			/// </summary>
			public DetachColumn(Type mini_or_full_ob_type)
			: base(OrderBookGridView.ColumnKeys.Detach)
			{
				if(mini_or_full_ob_type != typeof(MiniOrderBookView) &&
				   mini_or_full_ob_type != typeof(OrderBookView))
				{
					throw new ArgumentException();
				}

				id = key.ToString();
				Header = "Detach";
				Width = 45;
				_mini_or_full_ob_type = mini_or_full_ob_type;
			}

			public override FrameworkElement view_factory()
			{
				var popup = new Popup();

				var button = new Button
				{
					Name = "detach_button",
					Content = new Image { Source = Icons.DetachAlgos },
					HorizontalAlignment = HorizontalAlignment.Stretch,
					VerticalAlignment = VerticalAlignment.Stretch,
					Focusable = false,
					ToolTip = "Detach"
				};

				button.SetBinding(ButtonBase.CommandProperty, new Binding("detach_command"));
                // BooleanToVisibilityConverter collapses the button when is_detachable is false,
                // so no gap is left in the cell.
                button.SetBinding(UIElement.VisibilityProperty, new Binding("is_detachable") { Converter = new BooleanToVisibilityConverter() });

				var grid = new Grid
				{
					HorizontalAlignment = HorizontalAlignment.Center,
					VerticalAlignment = VerticalAlignment.Center,
					Width = 20,
					Height = 20
				};

				grid.Children.Add(button);

				return new Grid { Children = { grid, popup } };
			}
		}

		public partial class UpdateColumn
		: ui.controls.DIYGrid.FrameworkElementColumnBase<OrderBookGridView.ColumnKeys>
		{
			private readonly Type _mini_or_full_ob_type;

			/// <summary>
			/// Takes the same view type check as DetachColumn. The type is later used to find the
			/// hosting view in the visual tree.
			/// </summary>
			public UpdateColumn(Type mini_or_full_ob_type)
			: base(OrderBookGridView.ColumnKeys.Update)
			{
				if(mini_or_full_ob_type != typeof(MiniOrderBookView) &&
					mini_or_full_ob_type != typeof(OrderBookView))
				{
					throw new ArgumentException();
				}

				id = key.ToString();
				Header = "Update";
				Width = 45;
				_mini_or_full_ob_type = mini_or_full_ob_type;
			}

			/// <summary>
			/// Builds an "···" button that toggles a popup below it. The button and the popup share
			/// a grid, so both live in the cell.
			/// </summary>
			public override FrameworkElement view_factory()
			{
				var popup = new Popup();

				var button = new Button
				{
					Name = "update_button",
					Content = "···",
					Margin = new Thickness(2),
					VerticalAlignment = VerticalAlignment.Center,
					Focusable = false,
					ToolTip = "Update"
				};

				// The popup content is rebuilt by _make_content on every click, before the open
				// state is flipped.
				button.Click += (s, e) =>
				{
					popup.Child = _make_content(popup);
					popup.IsOpen = !popup.IsOpen;
				};

				// Sets the button's DataContext to the DataContext of the nearest ancestor of the
				// given order book view type. The popup later inherits this DataContext.
				button.SetBinding(
					FrameworkElement.DataContextProperty,
					new Binding("DataContext") 
					{ 
						RelativeSource = new RelativeSource(
							RelativeSourceMode.FindAncestor,
							_mini_or_full_ob_type,
							1)
					});

				// Because the button's DataContext has been replaced, the command is found by
				// walking up to the nearest MiniOrderBookRowView and reading its
				// DataContext.update_command.
				button.SetBinding(
					ButtonBase.CommandProperty,
					new Binding(WPFHelper.join_binding_paths("DataContext", "update_command"))
					{
						RelativeSource = new RelativeSource(
						RelativeSourceMode.FindAncestor,
						typeof(MiniOrderBookRowView),
						1)
					});

				// Shows the button only for rows whose parent_order_key is 0, which are root
				// orders. For example, a key of 0 gives Visible and a key of 5 gives Hidden, so
				// space is kept for the button either way.
				button.SetBinding(
					UIElement.VisibilityProperty,
					new Binding(WPFHelper.join_binding_paths("DataContext", "parent_order_key"))
					{
						Converter = ValueConverter.create<UInt32, Visibility>(parent_key => (parent_key == 0) ? Visibility.Visible : Visibility.Hidden),
						RelativeSource = new RelativeSource(
						RelativeSourceMode.FindAncestor,
						typeof(MiniOrderBookRowView),
						1)
					});

				// With StaysOpen false, a click outside the popup closes it. Bottom placement puts
				// it under the button.
				popup.StaysOpen = false;
				popup.PlacementTarget = button;
				popup.Placement = PlacementMode.Bottom;
				// The popup takes the DataContext of its placement target, which is the button's
				// order book view context.
				popup.SetBinding(
					FrameworkElement.DataContextProperty,
					new Binding("PlacementTarget.DataContext") 
					{ 
						RelativeSource = new RelativeSource(RelativeSourceMode.Self)
					});

				return new Grid { Children = { button, popup } };
			}
		}
		#endregion
	}
}
