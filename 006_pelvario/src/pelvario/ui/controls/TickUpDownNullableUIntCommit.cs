using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace pelvario.ui.controls
{
    /// <summary>
    /// An unsigned quantity (empty text: none) with a text box, bound both ways to SourceValue and
    /// stepped by one. Return pushes the typed text to SourceValue and runs OnCommit.
    /// </summary>
    internal class TickUpDownNullableUIntCommit : TickUpDown
    {
        public static readonly DependencyProperty SourceValueProperty = WPFHelper.create_dp<uint?, TickUpDownNullableUIntCommit>(nameof(SourceValue), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault);
        public static readonly DependencyProperty OnCommitProperty = WPFHelper.create_dp<ICommand, TickUpDownNullableUIntCommit>(nameof(OnCommit));

        public TickUpDownNullableUIntCommit()
        {
            Template = _template(nameof(SourceValue));
            TickUpCommand = new DelegateCommand(() => SourceValue = (SourceValue ?? 0) + 1);
            TickDownCommand = new DelegateCommand(() => { if (SourceValue > 0) SourceValue -= 1; });
        }

        public uint? SourceValue { get => (uint?)GetValue(SourceValueProperty); set => SetValue(SourceValueProperty, value); }
        public ICommand OnCommit { get => (ICommand)GetValue(OnCommitProperty); set => SetValue(OnCommitProperty, value); }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                (e.OriginalSource as TextBox)?.GetBindingExpression(TextBox.TextProperty)?.UpdateSource();
                if (OnCommit?.CanExecute(null) == true) OnCommit.Execute(null);
                e.Handled = true;
                return;
            }
            base.OnPreviewKeyDown(e);
        }
    }
}
