/*
 * Turns a button into a help button: the ManPage string is stored as the button's
 * CommandParameter, so whatever command is bound receives it.
 */
using System.Windows;
using System.Windows.Controls;

namespace pelvario.ui.controls
{
  public class HelpButton : Button
  {
    static HelpButton()
    {
      // Runs once, before first use, and lengthens tooltip display for every DependencyObject, not
      // only help buttons.
      DefaultStyleKeyProperty.OverrideMetadata( typeof( HelpButton ), new FrameworkPropertyMetadata(typeof(HelpButton) ));
      ToolTipService.ShowDurationProperty.OverrideMetadata( 
        typeof(DependencyObject), new FrameworkPropertyMetadata(int.MaxValue) );
    }

    private const string base_uri = @"briribex://m/";

    public HelpButton()
    {
    }

    public string ManPage
    {
      get { return (string)GetValue( CommandParameterProperty ); }
      set { SetValue( CommandParameterProperty, value ); }
    }
  }
}
