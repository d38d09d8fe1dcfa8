/*
 * Code-behind for the manual fills grid. A converter turns a row's edit state and validity into a
 * visual state name. begin_add_fill opens a row editor in a popup adorner over data_grid, wires
 * its commit and cancel commands, and keeps its Securities resource updated. All of this is stored
 * in _transaction, and disposing it ends the subscription and closes the popup. Starting a new add
 * disposes any earlier session first, so only one editor is open at a time.
 */
namespace pelvario.ui.spark;

using pelvario.ui.converters;
using pelvario.ui.utility;
using pelvario.utils;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Disposable = pelvario.Disposable;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using static pelvario.ui.BRIRIBEXColors;
using static System.Windows.Input.FocusManager;

/// <summary>
/// ManualFillsView.xaml の相互作用ロジック
/// </summary>
internal partial class ManualFillsView : UserControl {

    public enum Columns { RecordID, Security, Account, User, Side, Size, Price }

    /// <summary>
    /// A valid row maps to the name of its edit state. An invalid row maps to "ErrorUncommitted"
    /// when its state is Uncommitted, and to "Error" for every other state.
    /// </summary>
    public static readonly IMultiValueConverter RowHeaderVisualStateConverter =
        ValueConverter.create((briribex.shell.manual_fills.EditableItemState edit_state, bool is_valid) =>
            is_valid ? edit_state.ToString() : edit_state == briribex.shell.manual_fills.EditableItemState.Uncommitted ? "ErrorUncommitted" : "Error"
        );

    public ManualFillsView() {
        InitializeComponent();
    }

    public static readonly DependencyProperty ImageBrushProperty =
        DependencyProperty.RegisterAttached("ImageBrush", typeof(Brush), typeof(ManualFillsView));
    public static Brush? GetImageBrush(DependencyObject d) => d.GetValue(ImageBrushProperty) as Brush;
    public static void SetImageBrush(DependencyObject d, Brush? value) { d.SetValue(ImageBrushProperty, value); }

    #region Adding Manual Fills 

    /// <summary>
    /// The open add-fill session; null when no editor is showing.
    /// </summary>
    IDisposable? _transaction;

    public void begin_add_fill() {
        // With any other DataContext the call does nothing.
        if (DataContext is not briribex.shell.manual_fills.ManualFillsVM vm) {
            return;
        }

        // Closes a previous popup and its subscription before a new editor is built.
        Disposable.dispose(ref _transaction);
        var row = vm.row_factory();

        var row_editor = new ManualFillRowEditor {
            DataContext = row,
        };
        row_editor.CommandBindings.Add(new CommandBinding(
            ManualFillRowEditor.CommitCommand,
            (sender, e) => {
                vm.add_fill_cmd?.TryExecuteIfCan(row);
                // The session closes whether or not the command ran, including when add_fill_cmd
                // is null.
                Disposable.dispose(ref _transaction);
            }));
        row_editor.CommandBindings.Add(new CommandBinding(
            ManualFillRowEditor.CancelCommand,
            (sender, e) => {
                // Reverts the row's edits before the popup closes.
                row.revert();
                Disposable.dispose(ref _transaction);
            }));
        // These collections are placed in the editor's own Resources, so lookups from its content
        // resolve them. Securities instead arrives through the subscription below.
        row_editor.Resources["Accounts"] = vm.accounts;
        row_editor.Resources["Users"] = vm.users;
        row_editor.Resources["Sides"] = vm.sides;
        // Makes the editor its own focus scope, so keyboard focus inside it is tracked apart from
        // the grid.
        SetIsFocusScope(row_editor, true);

        // Updates of security_map are marshalled to the dispatcher before they are written to
        // Resources, because UI objects must be changed on their own thread.
        var security_map_subscription = vm.as_demuxer().subscribe<object>(nameof(vm.security_map))
                                                       .OnDispatcher()
                                                       .Subscribe((v) => row_editor.Resources["Securities"] = v);

        var popup_adorner = new pelvario.ui.controls.adorners.PopupAdorner(
            ad_holder: data_grid,
            ad_target: data_grid,
            child: new Border {
                Child = row_editor,
                Background = common_background_brush,
                BorderBrush = Brushes.Black,
                BorderThickness = new Thickness(1),
                Padding = new Thickness(0, 6, 0, 0),
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top,
            },
            horz_pos: controls.adorners.HorizontalPosition.Middle,
            vert_pos: controls.adorners.VerticalPosition.Middle
        ) {
            // The popup opens at the mouse, can be dragged, and clips to its bounds.
            OpenRelativeToMouse = true,
            EnableDragMove = true,
            ClipToBounds = true,
        };
        popup_adorner.attach();
        popup_adorner.IsOpen = true;
        row_editor.Focus();

        // CompositeDisposable disposes items in the order they were added, so the subscription
        // ends before the popup closes and detaches.
        var transaction = new CompositeDisposable(security_map_subscription);

        transaction.Add(() => {
            popup_adorner.IsOpen = false;
            popup_adorner.detach();
        });

        // It is assigned last. The commit and cancel handlers read the field, not this local, so
        // they dispose whichever session is current when they fire.
        _transaction = transaction;
    }
    #endregion
}
