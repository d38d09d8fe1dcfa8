using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;

namespace pelvario.ui.controls
{
    /// <summary>
    /// Two repeat buttons, up and down, running TickUpCommand and TickDownCommand. When
    /// EnableArrowKeyTick is set, the Up and Down keys pressed with ArrowKeyTickModifiers or
    /// ArrowKeyTickAltModifiers run them too (key presses in the control's parent included, as
    /// the templates place it beside the text it steps).
    /// </summary>
    internal class TickUpDown : Control
    {
        public static readonly DependencyProperty TickUpCommandProperty = WPFHelper.create_dp<ICommand, TickUpDown>(nameof(TickUpCommand));
        public static readonly DependencyProperty TickDownCommandProperty = WPFHelper.create_dp<ICommand, TickUpDown>(nameof(TickDownCommand));
        public static readonly DependencyProperty EnableArrowKeyTickProperty = WPFHelper.create_dp<bool, TickUpDown>(nameof(EnableArrowKeyTick), true);
        public static readonly DependencyProperty ArrowKeyTickModifiersProperty = WPFHelper.create_dp<ModifierKeys, TickUpDown>(nameof(ArrowKeyTickModifiers), ModifierKeys.None);
        public static readonly DependencyProperty ArrowKeyTickAltModifiersProperty = WPFHelper.create_dp<ModifierKeys, TickUpDown>(nameof(ArrowKeyTickAltModifiers), ModifierKeys.Alt);

        public TickUpDown()
        {
            Template = _template(null);
            Loaded += (s, e) => { if (Parent is UIElement p) p.PreviewKeyDown += _on_key_down; };
            Unloaded += (s, e) => { if (Parent is UIElement p) p.PreviewKeyDown -= _on_key_down; };
        }

        public ICommand TickUpCommand { get => (ICommand)GetValue(TickUpCommandProperty); set => SetValue(TickUpCommandProperty, value); }
        public ICommand TickDownCommand { get => (ICommand)GetValue(TickDownCommandProperty); set => SetValue(TickDownCommandProperty, value); }
        public bool EnableArrowKeyTick { get => (bool)GetValue(EnableArrowKeyTickProperty); set => SetValue(EnableArrowKeyTickProperty, value); }
        public ModifierKeys ArrowKeyTickModifiers { get => (ModifierKeys)GetValue(ArrowKeyTickModifiersProperty); set => SetValue(ArrowKeyTickModifiersProperty, value); }
        public ModifierKeys ArrowKeyTickAltModifiers { get => (ModifierKeys)GetValue(ArrowKeyTickAltModifiersProperty); set => SetValue(ArrowKeyTickAltModifiersProperty, value); }

        /// <summary>
        /// The buttons on the right; with a value path, a text box bound both ways to it fills the
        /// rest.
        /// </summary>
        protected static ControlTemplate _template(string value_path)
        {
            var dock = new FrameworkElementFactory(typeof(DockPanel));
            var buttons = new FrameworkElementFactory(typeof(UniformGrid));
            buttons.SetValue(UniformGrid.ColumnsProperty, 1);
            buttons.SetValue(DockPanel.DockProperty, Dock.Right);
            foreach (var (text, command) in new[] { ("\u25B2", TickUpCommandProperty), ("\u25BC", TickDownCommandProperty) })
            {
                var button = new FrameworkElementFactory(typeof(RepeatButton));
                button.SetValue(ContentControl.ContentProperty, text);
                button.SetValue(Control.FontSizeProperty, 6d);
                button.SetValue(ButtonBase.CommandProperty, new TemplateBindingExtension(command));
                buttons.AppendChild(button);
            }
            dock.AppendChild(buttons);
            if (value_path != null)
            {
                var text_box = new FrameworkElementFactory(typeof(TextBox));
                text_box.SetBinding(TextBox.TextProperty, new Binding(value_path)
                {
                    RelativeSource = RelativeSource.TemplatedParent,
                    Mode = BindingMode.TwoWay
                });
                dock.AppendChild(text_box);
            }
            return new ControlTemplate(typeof(TickUpDown)) { VisualTree = dock };
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            _on_key_down(this, e);
            base.OnPreviewKeyDown(e);
        }

        void _on_key_down(object sender, KeyEventArgs e)
        {
            if (e.Handled || !EnableArrowKeyTick || (e.Key != Key.Up && e.Key != Key.Down)) return;
            if (Keyboard.Modifiers != ArrowKeyTickModifiers && Keyboard.Modifiers != ArrowKeyTickAltModifiers) return;

            var command = e.Key == Key.Up ? TickUpCommand : TickDownCommand;
            if (command?.CanExecute(null) == true)
            {
                command.Execute(null);
                e.Handled = true;
            }
        }
    }

    /// <summary>
    /// A double with a text box, stepped by Increment.
    /// </summary>
    internal class TickUpDownDouble : TickUpDown
    {
        public static readonly DependencyProperty ValueProperty = WPFHelper.create_dp<double, TickUpDownDouble>(nameof(Value), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, 0d);
        public static readonly DependencyProperty IncrementProperty = WPFHelper.create_dp<double, TickUpDownDouble>(nameof(Increment), 1d);

        public TickUpDownDouble()
        {
            Template = _template(nameof(Value));
            TickUpCommand = new DelegateCommand(() => Value += Increment);
            TickDownCommand = new DelegateCommand(() => Value -= Increment);
        }

        public double Value { get => (double)GetValue(ValueProperty); set => SetValue(ValueProperty, value); }
        public double Increment { get => (double)GetValue(IncrementProperty); set => SetValue(IncrementProperty, value); }
    }

    /// <summary>
    /// An unsigned integer with a text box, stepped by one; it does not go below zero.
    /// </summary>
    internal class TickUpDownUInt : TickUpDown
    {
        public static readonly DependencyProperty ValueProperty = WPFHelper.create_dp<uint, TickUpDownUInt>(nameof(Value), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, 0u);

        public TickUpDownUInt()
        {
            Template = _template(nameof(Value));
            TickUpCommand = new DelegateCommand(() => Value += 1);
            TickDownCommand = new DelegateCommand(() => { if (Value > 0) Value -= 1; });
        }

        public uint Value { get => (uint)GetValue(ValueProperty); set => SetValue(ValueProperty, value); }
    }
}
