/*
 * A color picker control whose state lives in a private ColorPickerVM, which is also its
 * DataContext. SelectedColor and the view model's result are kept in step both ways: the property
 * callback writes result, and a PropertyChanged handler attached in OnApplyTemplate writes
 * SelectedColor back. The Palettes collection is mirrored into the view model's palettes list by
 * replaying its change events. OnApplyTemplate fetches the named template parts, binds the
 * named-colors grid and wires up the saturation area, and it bundles every hook into one
 * disposable that is released when the template is applied again. Routed-command handlers commit
 * text edits on Enter and carry out the swatch commands.
 */
using pelvario.ui.utility;
using pelvario.ui.extensions;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Effects;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Collections.Generic;

namespace pelvario.ui.controls.color_picker {
    using static ColorUtils;
    using static WPFHelper;
    using pelvario.utils;

    partial class ColorPickerControl : Control {

        #region Properties
        public Color SelectedColor {
            get { return (Color)GetValue(SelectedColorProperty); }
            set { SetValue(SelectedColorProperty, value); }
        }

        public ObservableCollection<ColorPaletteVM> Palettes {
            get { return GetValue(PalettesProperty) as ObservableCollection<ColorPaletteVM>; }
            set { SetValue(PalettesProperty, value); }
        }
        #endregion

        /// <summary>
        /// Setting result echoes back through vm_property_changed into SelectedColor with the same
        /// value. The echo stops there because a dependency property does not call its callback
        /// when set to an equal value.
        /// </summary>
        public static readonly DependencyProperty SelectedColorProperty = create_dp("SelectedColor",
            (ColorPickerControl cp, Color val) => { cp._color_vm.result = val; }, default(Color));

        /// <summary>
        /// The old collection is unhooked and all of its items are removed from the view model by a
        /// synthetic Remove at index 0. The new collection is then copied in with a Reset event
        /// whose sender is newval, and only after that copy is it subscribed.
        /// </summary>
        public static readonly DependencyProperty PalettesProperty = create_dp("Palettes",
            (ColorPickerControl cp, ObservableCollection<ColorPaletteVM> oldval, ObservableCollection<ColorPaletteVM> newval) => {
                if (oldval != null) {
                    oldval.CollectionChanged -= cp._on_palettes_collection_changed;
                    cp._on_palettes_collection_changed(new Collection<ColorPaletteVM>(),
                        new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, oldval, 0));
                }

                if (newval != null) {
                    cp._on_palettes_collection_changed(newval,
                        new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                    newval.CollectionChanged += cp._on_palettes_collection_changed;
                }
            }, (ObservableCollection<ColorPaletteVM>)null);


        /// <summary>
        /// _set_saturation_img writes result inside this gate's update() scope, and
        /// _update_saturation_img runs through try_update on this same gate.
        /// </summary>
        readonly PropertyUpdateGate _saturation_border_gate = new PropertyUpdateGate("Already updating property.");

        readonly ColorPickerVM _color_vm = new ColorPickerVM();
        /// <summary>
        /// This resource is written by _update_saturation_img and read back as the base color in
        /// _set_saturation_img.
        /// </summary>
        const String _max_saturation_color_key = "MaxSaturationColor";

        /// <summary>
        /// Template parts stay null until OnApplyTemplate assigns them.
        /// </summary>
        DataGrid _named_colors_grid;
        Border _saturation_border;
        Image _sample_image;
        TabItem _named_colors_tab;
        TabItem _hue_sat_tab;

        /// <summary>
        /// Undoes every binding and handler hooked up by the most recent OnApplyTemplate.
        /// </summary>
        IDisposable _template_hooks;

        public ColorPickerControl() {
            InitializeComponent();
            DataContext = _color_vm;

            CommandManager.AddExecutedHandler(this, (sender, e) => {
                if (e.OriginalSource is TextBox tb && e.Command == EditingCommands.EnterParagraphBreak) {
                    // This is read before Keyboard.ClearFocus, because clearing focus changes
                    // IsKeyboardFocusWithin and would always report false afterwards.
                    var caused_edit_commit = _named_colors_grid.IsKeyboardFocusWithin;

                    //pattern from https://stackoverflow.com/questions/16977570/close-editing-of-wpf-datagrid-when-clicking-outside-of-datagrid
                    //update binding when enter is hit.
                    tb.GetBindingExpression(TextBox.TextProperty)?.UpdateSource();
                    tb.ReleaseMouseCapture();
                    Keyboard.ClearFocus();

                    e.Handled = true;
                    if (caused_edit_commit) {
                        _named_colors_grid.CommitEdit();
                    }

                    return;
                } else if (e.Parameter is NamedColorVM ncvm) {
                    if (e.Command == ColorPickerSwatch.AssignColorCommand) {
                        ncvm.assign_color(_color_vm.result);
                        return;
                    } else if (e.Command == ColorPickerSwatch.NameColorCommand) {
                        _named_colors_tab.IsSelected = true;
                        _color_vm.selected_named_color = ncvm;
                        _named_colors_grid.ScrollIntoView(ncvm);
                        _named_colors_grid.CurrentCell = new DataGridCellInfo(ncvm, _named_colors_grid.Columns[0]);
                    }
                }

            });

            // Every routed command that asks this control whether it can execute is told yes.
            void can_execute_handler(System.Object sender, CanExecuteRoutedEventArgs e) {
                e.CanExecute = true;
            }
            CommandManager.AddCanExecuteHandler(this, can_execute_handler);
        }

        /// <summary>
        /// Applies each change to the view model's palettes list at the same indexes. For example,
        /// adding 2 palettes at index 3 inserts them at 3. A Replace is handled as a remove
        /// followed by an insert. A Move moves a single index. A Reset rebuilds the list from the
        /// sender, which is only possible when the sender enumerates ColorPaletteVM.
        /// </summary>
        void _on_palettes_collection_changed(object sender, NotifyCollectionChangedEventArgs e) {
            switch (e.Action) {
                case NotifyCollectionChangedAction.Add:
                    _color_vm.palettes.InsertRange(e.NewStartingIndex, e.NewItems);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    _color_vm.palettes.RemoveRange(e.OldStartingIndex, e.OldItems.Count);
                    break;
                case NotifyCollectionChangedAction.Move:
                    _color_vm.palettes.Move(e.OldStartingIndex, e.NewStartingIndex);
                    break;
                case NotifyCollectionChangedAction.Replace:
                    _color_vm.palettes.RemoveRange(e.OldStartingIndex, e.OldItems.Count);
                    _color_vm.palettes.InsertRange(e.NewStartingIndex, e.NewItems);
                    break;
                case NotifyCollectionChangedAction.Reset:
                    _color_vm.palettes.Clear();

                    if (sender is IEnumerable<ColorPaletteVM> enumerable) {
                        _color_vm.palettes.AddRange(enumerable);
                    }
                    break;
            }
        }

        /// <summary>
        /// The previous template's hooks are disposed first so that handlers and bindings are never
        /// left on old parts.
        /// </summary>
        public override void OnApplyTemplate() {
            Disposable.dispose(ref _template_hooks);

            _named_colors_grid = this.assert_template_child<DataGrid>("_named_colors_grid");
            _named_colors_tab = this.assert_template_child<TabItem>("_named_colors_tab");
            _hue_sat_tab = this.assert_template_child<TabItem>("_hue_sat_tab");
            _saturation_border = this.assert_template_child<Border>("_saturation_border");
            _sample_image = this.assert_template_child<Image>("_sample_image");

            // The binding source is set explicitly to the view model rather than taken from the
            // inherited DataContext.
            _named_colors_grid.SetBinding(ItemsControl.ItemsSourceProperty,
                new Binding("all_colors_view") { Source = _color_vm });
            _named_colors_grid.SetBinding(Selector.SelectedItemProperty,
                new Binding("selected_named_color") { Source = _color_vm });

            // A change to max_saturation refreshes the saturation base color, and a change to
            // result is copied out to SelectedColor.
            void vm_property_changed(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
                switch (e.PropertyName) {
                    case nameof(ColorPickerVM.max_saturation):
                        _update_saturation_img();
                        break;
                    case nameof(ColorPickerVM.result):
                        SelectedColor = _color_vm.result;
                        break;
                }
            }
            _color_vm.PropertyChanged += vm_property_changed;
            // Runs after the handler is attached, so result and SelectedColor agree once the
            // template is in place.
            _color_vm.result = SelectedColor;

            // Shared by the local functions below. It holds a mouse-move subscription only between
            // a mouse down and the next mouse up on the saturation border.
            System.IDisposable mouse_move_hook = null;
            // The point is turned into fractions of the border's size, clamped to 0.01–0.99, with
            // x inverted. adjust_color is then applied toward white with x and toward black with
            // y. For example, the point (150, 25) in a 200×100 border gives x = 1 − 0.75 = 0.25
            // and y = 0.25.
            void _set_saturation_img(Point pt) {
                var how_white = (Color)Resources[_max_saturation_color_key];
                var x = 1.0 - briribex.utils.MathUtils.within_range(0.01, 0.99, pt.X / _saturation_border.ActualWidth);
                var y = briribex.utils.MathUtils.within_range(0.01, 0.99, pt.Y / _saturation_border.ActualHeight);
                var result = adjust_color(adjust_color(how_white, Colors.White, x), Colors.Black, y);
                using (_saturation_border_gate.update()) {
                    _color_vm.result = result;
                }
            }
            // Picks a color at once, then disposes any earlier move hook before subscribing, so at
            // most one move subscription is ever live.
            void _saturation_mouse_down(object sender, MouseButtonEventArgs e) {
                _set_saturation_img(e.GetPosition(_saturation_border));
                Disposable.dispose(ref mouse_move_hook);
                mouse_move_hook = _saturation_border.SubscribeMouseMove(
                    (object sender2, MouseEventArgs e2) => {
                        _set_saturation_img(e2.GetPosition(_saturation_border));
                    });
            }
            _saturation_border.MouseDown += _saturation_mouse_down;
            void _saturation_mouse_up(object sender, MouseButtonEventArgs e) {
                Disposable.dispose(ref mouse_move_hook);
            }
            _saturation_border.MouseUp += _saturation_mouse_up;
            // Removes everything wired above, so the next OnApplyTemplate starts from nothing.
            _template_hooks = Disposable.Create(() => { //clean up when template is re-applied
                _named_colors_grid.clear_bindings(ItemsControl.ItemsSourceProperty, Selector.SelectedItemProperty);
                _color_vm.PropertyChanged -= vm_property_changed;
                _saturation_border.MouseDown -= _saturation_mouse_down;
                _saturation_border.MouseUp -= _saturation_mouse_up;
                Disposable.dispose(ref mouse_move_hook);
            });
        }

        /// <summary>
        /// Refreshes the saturation base color whenever the hue/saturation tab is the selected one.
        /// </summary>
        void _tab_control_selection_changed(object sender, SelectionChangedEventArgs e) {
            if (_hue_sat_tab.IsSelected) {
                _update_saturation_img();
            }
        }

        /// <summary>
        /// The view model's max_saturation is copied into the resource that _set_saturation_img
        /// reads.
        /// </summary>
        void _update_saturation_img() {
            _saturation_border_gate.try_update(
                () => {
                    Resources[_max_saturation_color_key] = _color_vm.max_saturation;
                });
        }

        /// <summary>
        /// Copies every pixel, assuming 4 bytes per pixel stored in B, G, R, A order. The position
        /// is truncated to whole pixels. For example, a 100-pixel-wide image and the point (10.7,
        /// 3.2) give stride 400 and offset 3·400 + 4·10 = 1240.
        /// </summary>
        void _sample_image_click(BitmapSource img, Point pos) {
            var stride = img.PixelWidth * 4;
            var pix = new byte[img.PixelHeight * stride];
            img.CopyPixels(pix, stride, 0);

            var x = (int)pos.X;
            var y = (int)pos.Y * stride + 4 * x;

            var b = pix[y];
            var g = pix[y + 1];
            var r = pix[y + 2];
            var a = pix[y + 3];

            var clicked_color = Color.FromArgb(a, r, g, b);
            _color_vm.result = clicked_color;

            return;
        }

        /// <summary>
        /// Capturing the mouse to the control keeps move and up events arriving even when the
        /// pointer leaves the image. The handlers are removed again on mouse up.
        /// </summary>
        void _sample_image_mouse_down(object sender, MouseButtonEventArgs e) {
            Mouse.Capture(this);
            MouseMove += _color_picker_control_mouse_move;
            MouseUp += _color_picker_control_MouseUp;
        }

        void _color_picker_control_mouse_move(object sender, MouseEventArgs e) {
            var imagePos = e.GetPosition(_sample_image);
            var imgSource = _sample_image.Source as BitmapSource;
            // Only points strictly inside the pixel bounds are sampled, which keeps the byte
            // offset within the copied buffer. A point on 0 is skipped.
            if (imagePos.X > 0 && imagePos.Y > 0 &&
                imagePos.X < imgSource.PixelWidth && imagePos.Y < imgSource.PixelHeight) {
                _sample_image_click(imgSource, imagePos);
            }
            return;
        }

        /// <summary>
        /// Ends sampling by releasing capture and detaching both handlers added on mouse down.
        /// </summary>
        void _color_picker_control_MouseUp(object sender, MouseButtonEventArgs e) {
            Mouse.Capture(null);
            MouseMove -= _color_picker_control_mouse_move;
            MouseUp -= _color_picker_control_MouseUp;
        }
    }

    /// <summary>
    /// Expects a palette and a bool that says whether its tab is selected.
    /// </summary>
    class PaletteTabHeaderTemplateConverter : IMultiValueConverter {
        public DataTemplate NormalTemplate { get; set; }

        public DataTemplate EditableTemplate { get; set; }

        /// <summary>
        /// The editable template is chosen only for a user-editable palette that is also selected.
        /// Any other case gives the normal template, including when the values don't convert.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            if (values.try_convert_args(out ColorPaletteVM pvm, out bool is_selected) &&
                    pvm.can_user_edit && is_selected) {
                return EditableTemplate;
            } else {
                return NormalTemplate;
            }
        }

        /// <summary>
        /// Works one way only, from the values to a template.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotSupportedException();
        }
    }

    class NamedColorCellEditingTemplateSelector : DataTemplateSelector {
        public DataTemplate EditableTemplate { get; set; }

        public DataTemplate ReadOnlyTemplate { get; set; }

        /// <summary>
        /// Only a NamedColorVM that the user can edit gets the editable template. Everything else,
        /// including non-NamedColorVM items, is read-only.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, System.Windows.DependencyObject container) {
            if (item is NamedColorVM ncvm) {
                return ncvm.can_user_edit ? EditableTemplate : ReadOnlyTemplate;
            }
            return ReadOnlyTemplate;
        }
    }
}
