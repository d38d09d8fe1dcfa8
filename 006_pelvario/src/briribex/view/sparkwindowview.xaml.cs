/*
 * A control that lays out arbitrary content next to a command menu that can dock on any side of a
 * three-by-three grid. When commands are given, the constructor adds the menu, binds its
 * visibility and label display to MenuDisplayState, registers key gestures, fills the context menu
 * and registers one visual state per dock side. Changing MenuDock calls StateManager.GoToState
 * with the dock's name, which selects the matching DockStates state. That state's zero-length
 * storyboard moves the menu, expander and content into grid slots, sets row and column sizes and
 * turns the menu vertical or horizontal. With no commands, the expander and context menu are
 * removed and no dock states are registered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Input;
using System.Collections.ObjectModel;
using pelvario.ui.controls;
using pelvario.ui.converters;
using pelvario.ui;
using WPFTextBoxAutoComplete;
using briribex.api;
using briribex.spark;

namespace briribex.view
{
    /// <summary>
    /// Interaction logic for SparkWindowView.xaml
    /// </summary>
    partial class SparkWindowView : UserControl
    {
        /// <summary>
        /// This is the fixed 5-pixel size given to the middle grid row or column that holds the
        /// expander button.
        /// </summary>
        public static readonly GridLength ExpanderControlLength = new GridLength(5, GridUnitType.Pixel);

        /// <summary>
        /// The property-changed callback passes the Dock value's name, "Left", "Top", "Right" or
        /// "Bottom", which matches DockStates.Names, so the layout changes with the property.
        /// </summary>
        public static readonly DependencyProperty MenuDockProperty = WPFHelper.create_dp<Dock, SparkWindowView>("MenuDock", (o, v) => StateManager.GoToState(o, v.ToString(), _ => true), Dock.Left);

        public static readonly DependencyProperty MenuDisplayStateProperty = WPFHelper.create_dp<SparkMenuDisplayState, SparkWindowView>("MenuDisplayState", SparkMenuDisplayState.Collapsed);

        public SparkWindowView(IBus bus, IEnumerable<SparkCommand> commands, UIElement content)
        {
            this.InitializeComponent();
            // The content starts in column 2 across all three rows, which is the Left-dock layout
            // and matches the default Dock.Left.
            Grid.SetColumn(content, 2);
            Grid.SetRowSpan(content, 3);
            _grid.Children.Add(content);

            if ((commands != null) && commands.Any())
            {
                _menu = new SparkMenu(commands, bus)
                {
                    RenderTransform = new RotateTransform()
                };
                // Only Hidden collapses the menu. Collapsed and Expanded both keep it visible.
                _menu.SetBinding(VisibilityProperty, new Binding
                {
                    Path = new PropertyPath(MenuDisplayStateProperty),
                    Source = this,
                    Converter = ValueConverter.create<SparkMenuDisplayState, Visibility>(mds => mds == SparkMenuDisplayState.Hidden ? Visibility.Collapsed : Visibility.Visible)
                });
                // Labels show only in the Expanded state. In Collapsed the menu stays visible
                // without text.
                _menu.SetBinding(SparkMenu.ShowTextProperty, new Binding
                {
                    Path = new PropertyPath(MenuDisplayStateProperty),
                    Mode = BindingMode.OneWay,
                    Source = this,
                    Converter = ValueConverter.create<SparkMenuDisplayState, bool>(mds => mds == SparkMenuDisplayState.Expanded)
                });
                Grid.SetColumn(_menu, 0);
                Grid.SetRow(_menu, 0);
                Grid.SetRowSpan(_menu, 3);
                _menu.BorderThickness = new Thickness(0, 0, 0, 0);
                _grid.Children.Add(_menu);

                // Each command with a key gesture gets a KeyBinding on this control, so its
                // shortcut works while focus is inside the view.
                foreach (var command in commands)
                {
                    if (command.key_gesture != null)
                        InputBindings.Add(new KeyBinding(command.ICommand(bus), command.key_gesture));
                }
                // ContextMenu may be null here, in which case no context-menu items are built and
                // ContextMenuItems stays null.
                if (ContextMenu != null)
                {
                    // GroupStyle entries apply by grouping depth, so the first style is for the
                    // outermost groups and the second for levels below them.
                    ContextMenu.GroupStyle.Add(new GroupStyle
                    {
                        ContainerStyle = Resources["ContextMenuRootGroupItemContainerStyle"] as Style
                    });
                    ContextMenu.GroupStyle.Add(new GroupStyle
                    {
                        ContainerStyle = Resources["ContextMenuGroupItemContainerStyle"] as Style
                    });
                    ContextMenuItems = new ObservableCollection<SparkCommandVM>(commands.Select(c => new SparkCommandVM(c, bus)));
                    // The filter keeps only commands whose show_in_context_menu is true. Live
                    // filtering, together with the property added below, re-applies the filter
                    // when an item reports a change to that property.
                    var view = new ListCollectionView(ContextMenuItems)
                    {
                        Filter = item => (item as SparkCommandVM)?.show_in_context_menu ?? false,
                        IsLiveFiltering = true
                    };
                    // Items are grouped by each view model's "group" property, which gives a
                    // single level of grouping.
                    view.GroupDescriptions.Add(new PropertyGroupDescription("group"));
                    view.LiveFilteringProperties.Add(nameof(SparkCommandVM.show_in_context_menu));
                    ContextMenu.ItemsSource = view;
                }
                // The dock states are registered only when a menu exists, because each state
                // animates the menu.
                VisualStateManager.GetVisualStateGroups(this).Add(DockStates.get(this, _grid, content, _menu, expand_button));
                // The click cycles the state: Collapsed goes to Expanded, while Expanded or Hidden
                // go to Collapsed. So clicking from Hidden shows the menu without labels.
                // SetCurrentValue changes the value without replacing any binding set on the
                // property.
                expand_button.Command = new DelegateCommand(() => SetCurrentValue(MenuDisplayStateProperty, MenuDisplayState != SparkMenuDisplayState.Collapsed ? SparkMenuDisplayState.Collapsed : SparkMenuDisplayState.Expanded));
            }
            else
            {
                expand_button.Visibility = Visibility.Collapsed;
                // With no commands there is no menu, so right-clicking the view shows no context
                // menu at all.
                ContextMenu = null;
            }
        }

        /// get-only list of commands in the window's context menu
        public ObservableCollection<SparkCommandVM> ContextMenuItems
        {
            get;
        }

        public Dock MenuDock
        {
            get { return (Dock)GetValue(MenuDockProperty); }
            set { SetValue(MenuDockProperty, value); }
        }

        public SparkMenuDisplayState MenuDisplayState
        {
            get { return (SparkMenuDisplayState)GetValue(MenuDisplayStateProperty); }
            set { SetValue(MenuDisplayStateProperty, value); }
        }

        public static IMultiValueConverter ExpanderCursorConverter
        {
            get
            {
                // The arrow shows where a click will move the menu edge. For example, with
                // Dock.Left an expanded menu shows ScrollW (collapse toward the left), and a
                // collapsed one shows ScrollE.
                return ValueConverter.create<SparkMenuDisplayState, Dock, System.Windows.Input.Cursor>((display_state, dock) =>
                {
                    bool expanded = display_state == SparkMenuDisplayState.Expanded;
                    switch (dock)
                    {
                        case Dock.Left: return expanded ? Cursors.ScrollW : Cursors.ScrollE;
                        case Dock.Top: return expanded ? Cursors.ScrollN : Cursors.ScrollS;
                        case Dock.Right: return expanded ? Cursors.ScrollE : Cursors.ScrollW;
                        case Dock.Bottom: return expanded ? Cursors.ScrollS : Cursors.ScrollN;
                        default: return Cursors.Arrow;
                    }
                });
            }
        }

        public static IValueConverter ExpanderToolTipConverter
        {
            get
            {
                return ValueConverter.create<SparkMenuDisplayState, string>(display_state =>
                {
                    switch (display_state)
                    {
                        case SparkMenuDisplayState.Hidden: return "Show Menu";
                        case SparkMenuDisplayState.Collapsed: return "Expand";
                        case SparkMenuDisplayState.Expanded: return "Collapse";
                    }
                    // This is returned for any value outside the three named states.
                    return "(N/A)";
                });
            }
        }

        /// <summary>
        /// Null when the view was built without commands.
        /// </summary>
        private readonly SparkMenu _menu;

        private static class DockStates
        {
            public static class Names
            {
                public const string Left = "Left";
                public const string Top = "Top";
                public const string Right = "Right";
                public const string Bottom = "Bottom";
            }

            /// <summary>
            /// The four states share one pattern. The menu, expander and content each span all
            /// three slots on one axis and take one slot on the other. Left and Top put the menu in
            /// slot 0 and content in slot 2. Right and Bottom reverse this. Slot 1, at
            /// ExpanderControlLength, always holds the expander.
            /// </summary>
            public static VisualStateGroup get(SparkWindowView spark_window_view, Grid grid, UIElement content, SparkMenu menu, Button expander)
            {
                var result = new VisualStateGroup();

                // These sizes (Auto, Auto, Star) are used for the axis the menu spans, where every
                // element crosses all three slots.
                var column_defs = new[] { GridLength.Auto, GridLength.Auto, new GridLength(1, GridUnitType.Star) };
                result.States.Add(_dock(Names.Left, spark_window_view, grid, content, menu, expander,
                                        _row_prop, _row_span_prop, _column_prop, _column_span_prop, 0, 1, 2,
                                        new[] { GridLength.Auto, SparkWindowView.ExpanderControlLength, new GridLength(1, GridUnitType.Star) },
                                        column_defs));
                result.States.Add(_dock(Names.Top, spark_window_view, grid, content, menu, expander,
                                        _column_prop, _column_span_prop, _row_prop, _row_span_prop, 0, 1, 2,
                                        column_defs,
                                        new[] { GridLength.Auto, SparkWindowView.ExpanderControlLength, new GridLength(1, GridUnitType.Star) }));
                result.States.Add(_dock(Names.Right, spark_window_view, grid, content, menu, expander,
                                        _row_prop, _row_span_prop, _column_prop, _column_span_prop, 2, 1, 0,
                                        new[] { new GridLength(1, GridUnitType.Star), SparkWindowView.ExpanderControlLength, GridLength.Auto },
                                        column_defs));
                result.States.Add(_dock(Names.Bottom, spark_window_view, grid, content, menu, expander,
                                        _column_prop, _column_span_prop, _row_prop, _row_span_prop, 2, 1, 0,
                                        column_defs,
                                        new[] { new GridLength(1, GridUnitType.Star), SparkWindowView.ExpanderControlLength, GridLength.Auto }));
                return result;
            }

            /// <summary>
            /// Here "control" is the axis every element spans fully, and "variable" is the axis
            /// along which the menu, expander and content take separate slots.
            /// </summary>
            private static VisualState _dock(string name, SparkWindowView spark_window_view, Grid grid, UIElement content, SparkMenu menu, Button expander, PropertyPath control, PropertyPath control_span, PropertyPath variable, PropertyPath variable_span, int menu_variable, int expander_variable, int content_variable, GridLength[] columns, GridLength[] rows)
            {
                var result = new VisualState { Name = name };
                var sb = new Storyboard();

                void place(UIElement target, int variable_value)
                {
                    // Each element is set to slot 0 with span 3 on the control axis, and to its
                    // own slot with span 1 on the variable axis. For Left, the menu gets row 0,
                    // row span 3, column 0 and column span 1.
                    _animate<Int32Animation>(target, sb, control).To = 0;
                    _animate<Int32Animation>(target, sb, control_span).To = 3;
                    _animate<Int32Animation>(target, sb, variable).To = variable_value;
                    _animate<Int32Animation>(target, sb, variable_span).To = 1;
                }

                // This writes lengths[i] into targets[i], so the grid needs at least as many
                // definitions as lengths, which is three here.
                void resize<T>(IList<T> targets, GridLength[] lengths, PropertyPath path) where T : DependencyObject
                {
                    for (int i = 0; i < lengths.Length; ++i)
                        _animate<ObjectAnimationUsingKeyFrames>(targets[i], sb, path).KeyFrames.Add(new DiscreteObjectKeyFrame(lengths[i], TimeSpan.Zero));
                }

                place(menu, menu_variable);
                place(expander, expander_variable);
                place(content, content_variable);

                resize(grid.ColumnDefinitions, columns, _column_width_prop);
                resize(grid.RowDefinitions, rows, _row_height_prop);

                // The comparison is by reference, which works because callers pass the shared
                // static paths. A column-variable layout (Left or Right) gets a vertical menu, and
                // Top or Bottom get a horizontal one.
                _animate<ObjectAnimationUsingKeyFrames>(menu, sb, _menu_orientation_prop).KeyFrames.Add(new DiscreteObjectKeyFrame(variable == _column_prop ? Orientation.Vertical : Orientation.Horizontal));
                result.Storyboard = sb;
                return result;
            }

            private static T _animate<T>(DependencyObject target, Storyboard storyboard, PropertyPath path) where T : AnimationTimeline, new()
            {
                // A zero duration makes each animation apply its value at once, so a state change
                // behaves like setting properties directly.
                var result = new T { Duration = TimeSpan.Zero };
                Storyboard.SetTarget(result, target);
                Storyboard.SetTargetProperty(result, path);
                storyboard.Children.Add(result);
                return result;
            }

            private static readonly PropertyPath _column_prop = new PropertyPath(Grid.ColumnProperty);
            private static readonly PropertyPath _column_span_prop = new PropertyPath(Grid.ColumnSpanProperty);
            private static readonly PropertyPath _column_width_prop = new PropertyPath(ColumnDefinition.WidthProperty);
            private static readonly PropertyPath _row_prop = new PropertyPath(Grid.RowProperty);
            private static readonly PropertyPath _row_span_prop = new PropertyPath(Grid.RowSpanProperty);
            private static readonly PropertyPath _row_height_prop = new PropertyPath(RowDefinition.HeightProperty);
            private static readonly PropertyPath _menu_orientation_prop = new PropertyPath(SparkMenu.OrientationProperty);
        }
    }
}
