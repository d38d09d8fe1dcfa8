using System.Windows;

namespace briribex.Modules.Trading.AlgoStudio.View
{
/// <summary>
/// The templates of algo parameter titles, loaded from its XAML.
/// </summary>
public partial class AlgoParamTitleTemplateSelector : ResourceDictionary
{
        public AlgoParamTitleTemplateSelector() {
            InitializeComponent();
    }
  }
}
