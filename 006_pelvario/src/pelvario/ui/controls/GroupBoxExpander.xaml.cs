/*
 * Makes a group box fold down to a short header strip and open back up, driven by two dependency
 * properties. When IsExpanded becomes false, its change handler pins Height to CollapsedHeight and
 * zeroes the border. When it becomes true, it clears both so they fall back to style or layout. A
 * change to CollapsedHeight re-pins the height only while the box is collapsed. The three header
 * properties are plain dependency properties with null as their last argument, for the XAML to
 * bind to.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using WPFHelper = pelvario.ui.WPFHelper;

namespace pelvario.ui.controls
{
  internal partial class GroupBoxExpander : GroupBox
  {
    public GroupBoxExpander()
    {
      InitializeComponent();
    }

    public bool IsExpanded
    {
      get { return (bool)GetValue(IsExpandedProperty); }
      set { SetValue(IsExpandedProperty, value); }
    }

    public double CollapsedHeight
    {
      get { return (double)GetValue(CollapsedHeightProperty); }
      set { SetValue(CollapsedHeightProperty, value); }
    }

    public object HeaderContent
    {
      get { return GetValue(HeaderContentProperty); }
      set { SetValue(HeaderContentProperty, value); }
    }

    public DataTemplate HeaderContentTemplate
    {
      get { return GetValue(HeaderContentTemplateProperty) as DataTemplate; }
      set { SetValue(HeaderContentTemplateProperty, value); }
    }

    public DataTemplateSelector HeaderContentTemplateSelector
    {
      get { return GetValue(HeaderContentTemplateSelectorProperty) as DataTemplateSelector; }
      set { SetValue(HeaderContentTemplateSelectorProperty, value); }
    }

    public static readonly DependencyProperty IsExpandedProperty = WPFHelper.create_dp<bool, GroupBoxExpander>(
      "IsExpanded", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
      (GroupBoxExpander o, bool v) =>
      {
        // SetCurrentValue keeps any binding or local value on Height in place, so expanding can
        // restore it just by clearing the current value.
        if (!v)
        {
          o.SetCurrentValue(FrameworkElement.HeightProperty, o.CollapsedHeight);
          o.SetCurrentValue(Control.BorderThicknessProperty, new Thickness(0));
        }
        else
        {
          // ClearValue also drops a Height set locally by a caller, so after expanding the height
          // comes from style or layout rather than any earlier local setting.
          o.ClearValue(FrameworkElement.HeightProperty);
          o.ClearValue(Control.BorderThicknessProperty);
        }
      }, true );

    public static readonly DependencyProperty CollapsedHeightProperty = WPFHelper.create_dp<double, GroupBoxExpander>(
      "CollapsedHeight",
      (GroupBoxExpander o, double v) =>
      {
        // Without this check, editing CollapsedHeight while expanded would shrink the open box.
        if (!o.IsExpanded)
        {
          o.SetCurrentValue(FrameworkElement.HeightProperty, v);
        }
      }, 24.0);
    
    public static readonly DependencyProperty HeaderContentProperty = WPFHelper.create_dp<object, GroupBoxExpander>("HeaderContent", (object)null);
    public static readonly DependencyProperty HeaderContentTemplateProperty = WPFHelper.create_dp<DataTemplate, GroupBoxExpander>("HeaderContentTemplate", (DataTemplate)null);
    public static readonly DependencyProperty HeaderContentTemplateSelectorProperty = WPFHelper.create_dp<DataTemplateSelector, GroupBoxExpander>("HeaderContentTemplateSelector", (DataTemplateSelector)null);
  }
}
