using System.Windows;
using System.Windows.Input;
using pelvario.ui.utility;

namespace pelvario.ui.spark
{
    /// <summary>
    /// A price entry whose typed value goes to SourceValue (snapped to SourceContractSpec's
    /// ticks, as PriceEntryControl does); Return runs OnCommit. RealPrice holds the order's
    /// current price for the templates.
    /// </summary>
    class PriceEntryCommitControl : PriceEntryControl
    {
        public static readonly DependencyProperty SourceValueProperty = ValueProperty;
        public static readonly DependencyProperty SourceContractSpecProperty = ContractSpecProperty;
        public static readonly DependencyProperty RealPriceProperty = WPFHelper.create_dp<double, PriceEntryCommitControl>(nameof(RealPrice), double.NaN);
        public static readonly DependencyProperty OnCommitProperty = WPFHelper.create_dp<ICommand, PriceEntryCommitControl>(nameof(OnCommit));

        public PriceEntryCommitControl() => DefaultStyleKey = typeof(PriceEntryControl);

        public double RealPrice { get => (double)GetValue(RealPriceProperty); set => SetValue(RealPriceProperty, value); }
        public ICommand OnCommit { get => (ICommand)GetValue(OnCommitProperty); set => SetValue(OnCommitProperty, value); }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (OnCommit?.CanExecute(null) == true) OnCommit.Execute(null);
                e.Handled = true;
                return;
            }
            base.OnPreviewKeyDown(e);
        }
    }
}
