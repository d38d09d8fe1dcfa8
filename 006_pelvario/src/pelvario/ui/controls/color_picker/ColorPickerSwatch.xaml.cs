/*
 * A ListBox of color swatches whose generated item containers each carry two mouse bindings. Ctrl
 * + left click raises AssignColorCommand, and Alt + left click raises NameColorCommand. Both pass
 * the item's DataContext as the parameter and target the nearest ColorPickerControl ancestor,
 * which handles both commands.
 */
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Controls;

namespace pelvario.ui.controls.color_picker {
    partial class ColorPickerSwatch : ListBox {
        public ColorPickerSwatch() {
            InitializeComponent();
        }

        public static readonly RoutedCommand AssignColorCommand = new RoutedCommand();
        public static readonly RoutedCommand NameColorCommand = new RoutedCommand();

        protected override DependencyObject GetContainerForItemOverride() {
            var item = new ListBoxItem();

            // The parameter is the item's data. ColorPickerControl acts on it only when that data
            // is a NamedColorVM.
            var lmb_binding = new MouseBinding(AssignColorCommand,
                new MouseGesture(MouseAction.LeftClick, ModifierKeys.Control));
            BindingOperations.SetBinding(lmb_binding, InputBinding.CommandParameterProperty,
                new Binding("DataContext") { Source = item });
            // The target is found by walking up to the first ColorPickerControl ancestor, so it
            // resolves only once the item is inside such a control.
            BindingOperations.SetBinding(lmb_binding, InputBinding.CommandTargetProperty,
                new Binding() { RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(ColorPickerControl), 1) });

            // This binding fires on Alt + left click.
            var rmb_binding = new MouseBinding(NameColorCommand,
                new MouseGesture(MouseAction.LeftClick, ModifierKeys.Alt));
            BindingOperations.SetBinding(rmb_binding, InputBinding.CommandParameterProperty,
                new Binding("DataContext") { Source = item });
            BindingOperations.SetBinding(rmb_binding, InputBinding.CommandTargetProperty,
                new Binding() { RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(ColorPickerControl), 1) });

            item.InputBindings.Add(lmb_binding);
            item.InputBindings.Add(rmb_binding);

            return item;
        }
    }
}
