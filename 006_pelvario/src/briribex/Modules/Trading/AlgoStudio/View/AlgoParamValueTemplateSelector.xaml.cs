using System.Windows;
using System.Windows.Controls;

namespace briribex.Modules.Trading.AlgoStudio.View
{
  /// <summary>
  /// The templates of algo parameter values, loaded from its XAML.
  /// </summary>
  public partial class AlgoParamValueTemplateSelector : ResourceDictionary
  {
    public AlgoParamValueTemplateSelector()
    {
      InitializeComponent();
    }
  }
}
