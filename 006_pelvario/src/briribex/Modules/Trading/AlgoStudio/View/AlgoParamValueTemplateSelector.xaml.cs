using System.Windows;
using System.Windows.Controls;

namespace briribex.Modules.Trading.AlgoStudio.View
{
  /// <summary>
  /// A plain ResourceDictionary subclass whose constructor does nothing.
  /// </summary>
  public class AlgoParamValueTemplateSelector : ResourceDictionary
  {
    public AlgoParamValueTemplateSelector()
    {
    }
  }
}
