/*
 * Defines attached properties for XAML. FirstGroup only stores a value on the element.
 * SingularGroupStyle turns one Style into an items control's whole list of group styles.
 */
using System.Windows;
using System.Windows.Controls;

namespace briribex.view
{
  internal static class SparkWindowContextMenu
  {
    public static readonly DependencyProperty FirstGroupProperty = DependencyProperty.RegisterAttached(
      "FirstGroup",
      typeof( object ),
      typeof( SparkWindowContextMenu ));

    public static readonly DependencyProperty SingularGroupStyleProperty = DependencyProperty.RegisterAttached(
      "SingularGroupStyle",
      typeof( Style ),
      typeof( SparkWindowContextMenu ),
      new PropertyMetadata( OnSingularGroupStyleChanged ));

    public static object GetFirstGroup( DependencyObject d ) { return d.GetValue( FirstGroupProperty ); }

    public static void SetFirstGroup( DependencyObject d, object value ) { d.SetValue( FirstGroupProperty, value ); }

    /// <summary>
    /// Any earlier group styles are cleared. A null or non-Style value leaves the list empty, and
    /// an element that is not an ItemsControl is ignored.
    /// </summary>
    private static void OnSingularGroupStyleChanged( DependencyObject d, DependencyPropertyChangedEventArgs e )
    {
      ItemsControl ic = d as ItemsControl;
      if( ic != null )
      {
        ic.GroupStyle.Clear();
        Style style = e.NewValue as Style;
        if( style != null )
        {
          ic.GroupStyle.Add( new GroupStyle { ContainerStyle = style } );
        }
      }
    }

    public static Style GetSingularGroupStyle( DependencyObject d ) { return d.GetValue( SingularGroupStyleProperty ) as Style; }

    /// <summary>
    /// Accepts any object, but only a Style has an effect, and the getter returns null for anything
    /// else.
    /// </summary>
    public static void SetSingularGroupStyle( DependencyObject d, object value ) { d.SetValue( SingularGroupStyleProperty, value ); }
  }
}
