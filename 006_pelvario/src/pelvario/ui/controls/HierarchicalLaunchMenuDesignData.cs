/*
 * Fills a HierarchicalViewModel with sample groups mixing selectable and launch items, so the menu
 * shows content in a designer.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace pelvario.ui.controls
{
  internal class HierarchicalLaunchMenuDesignData : HierarchicalViewModel
  {
    public HierarchicalLaunchMenuDesignData()
    {
      Data = new Dictionary<string, ObservableCollection<object>>();
      Data[ "cme" ] = new ObservableCollection<object>()
      {
        new SelectableItem() { name = "es", is_selected = false },
        new SelectableItem() { name = "ge", is_selected = false },
        new SelectableItem() { name = "ed", is_selected = true }
      };

      Data[ "cboe" ] = new ObservableCollection<object>()
      {
        new SelectableItem() { name = "spx", is_selected = false },
        new LaunchItem() { name = "spy" },
        new LaunchItem() { name = "spxq" }
      };

      ButtonText = "Make it So!";
      // The second delegate returns false for every parameter, and its first delegate is null.
      Command = new DelegateCommand( null, _ => false );
    }
  }
}
