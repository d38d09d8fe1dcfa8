using System.Windows;

namespace briribex.Modules.Trading.AlgoStudio.View
{
/// <summary>
/// A plain ResourceDictionary subclass whose constructor does nothing.
/// </summary>
public class AlgoParamTitleTemplateSelector : ResourceDictionary
{
        public AlgoParamTitleTemplateSelector() {
    }
  }
}
