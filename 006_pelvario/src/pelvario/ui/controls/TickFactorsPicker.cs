using System.Windows;
using System.Windows.Controls;
using pelvario.user.settings;

namespace pelvario.ui.controls
{
    /// <summary>
    /// Picks the tick factors (base and unit) of a price; its look comes from its style.
    /// </summary>
    internal class TickFactorsPicker : Control
    {
        public static readonly DependencyProperty TickFactorsProperty = DependencyProperty.Register(nameof(TickFactors), typeof(TickFactors), typeof(TickFactorsPicker), new FrameworkPropertyMetadata(new TickFactors(), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public TickFactors TickFactors { get { return GetValue(TickFactorsProperty) as TickFactors; } set { SetValue(TickFactorsProperty, value); } }

        static TickFactorsPicker()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TickFactorsPicker), new FrameworkPropertyMetadata(typeof(TickFactorsPicker)));
        }
    }
}
