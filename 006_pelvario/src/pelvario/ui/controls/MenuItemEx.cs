using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace pelvario.ui.controls;

/// <summary>
/// Provides additional functionality to items that derive from <see cref="MenuItem"/>.
/// </summary>
static class MenuItemEx {
  /// <summary>
  /// Identifies the <see cref="MenuItemEx.IsThreeState"/> attached property.
  /// </summary>
  /// <value>
  /// The identifier for the <see cref="MenuItemEx.IsThreeState"/> attached property.
  /// </value>
  public static readonly DependencyProperty IsThreeStateProperty = DependencyProperty.RegisterAttached("IsThreeState", typeof(bool), typeof(MenuItemEx), new PropertyMetadata(false, OnIsThreeStateChanged));

  /// <summary>
  /// Called when <see cref="MenuItemEx.IsThreeState"/> is changed.
  /// </summary>
  /// <param name="d">The object on which the property is changed.</param>
  /// <param name="e">Information about the event.</param>
  static void OnIsThreeStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
    var value = (bool)e.NewValue;

    // A handler is attached only when the value changes to true, so it is never added twice. The
    // cast throws if this is set on anything but a MenuItem.
    if (value) {
      ((MenuItem)d).Click += _click_handler;
    }
    else {
      ((MenuItem)d).Click -= _click_handler;
    }
  }

  static void _click_handler(object sender, RoutedEventArgs e) {
    var menu_item = (MenuItem)sender;
    var is_checked = GetIsChecked(menu_item);

    // Null and false both become true, and true becomes false. A click never yields the
    // indeterminate state; only a setter or binding can produce it.
    SetIsChecked(menu_item, !is_checked.HasValue || !is_checked.Value);
  }

  /// <summary>
  /// Gets the <see cref="MenuItemEx.IsThreeState"/> attached property, indicating whether the specified <see cref="MenuItem"/> supports a three-state value.
  /// </summary>
  /// <param name="target">The object from which the property value is read.</param>
  /// <returns>
  /// <b>true</b> if the <see cref="MenuItem"/> supports a three-state value; otherwise, <b>false</b>.
  /// </returns>
  public static bool GetIsThreeState(MenuItem target) {
    return (bool)target.GetValue(IsThreeStateProperty);
  }

  /// <summary>
  /// Sets the <see cref="MenuItemEx.IsThreeState"/> attached property, indicating whether the specified <see cref="MenuItem"/> supports a three-state value.
  /// </summary>
  /// <param name="target">The object to which the property value is written.</param>
  /// <param name="value"><b>true</b> if the <see cref="MenuItem"/> supports a three-state value; otherwise, <b>false</b>.</param>
  public static void SetIsThreeState(MenuItem target, bool value) {
    target.SetValue(IsThreeStateProperty, value);
  }

  /// <summary>
  /// Identifies the <see cref="MenuItemEx.IsChecked"/> attached property.
  /// </summary>
  /// <value>
  /// The identifier for the <see cref="MenuItemEx.IsChecked"/> attached property.
  /// </value>
  public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.RegisterAttached("IsChecked", typeof(bool?), typeof(MenuItemEx), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

  /// <summary>
  /// Gets the <see cref="MenuItemEx.IsChecked"/> attached property, indicating whether the checkable <see cref="MenuItem"/> is checked. This property supports three states.
  /// </summary>
  /// <param name="target">The object from which the property value is read.</param>
  /// <returns>
  /// <b>true</b> if the <see cref="MenuItem"/> is checked; <b>false</b> if the <see cref="MenuItem"/> is unchecked; <b>null</b> if <see cref="MenuItem"/> is indeterminate.
  /// </returns>
  public static bool? GetIsChecked(MenuItem target) {
    var value = target.GetValue(IsCheckedProperty);

    // The property is typed bool?, so the stored value may be null for the indeterminate state.
    return value is null ? null : (bool)value;
  }

  /// <summary>
  /// Sets the <see cref="MenuItemEx.IsChecked"/> attached property, indicating whether the checkable <see cref="MenuItem"/> is checked. This property supports three states.
  /// </summary>
  /// <param name="target">The object to which the property value is written.</param>
  /// <param name="value"><b>true</b> if the <see cref="MenuItem"/> is checked; <b>false</b> if the <see cref="MenuItem"/> is unchecked; <b>null</b> if <see cref="MenuItem"/> is indeterminate.</param>
  public static void SetIsChecked(MenuItem target, bool? value) {
    target.SetValue(IsCheckedProperty, value is null ? null : value.Value);
  }

  /// <summary>
  /// Identifies the <see cref="MenuItemEx.ClickMode"/> attached property.
  /// </summary>
  public static readonly DependencyProperty ClickModeProperty = DependencyProperty.RegisterAttached("ClickMode", typeof(ClickMode), typeof(MenuItemEx), new PropertyMetadata(ClickMode.Release, do_change));

  /// <summary>
  /// Handlers for Press mode: the item acts on button down, and the matching release is swallowed.
  /// </summary>
  static class _ClickMode {

    public static void ToggleIsChecked(object sender, MouseButtonEventArgs e) {
      if (sender is MenuItem menu_item) {

        // Marking the press handled keeps the MenuItem's own mouse handling from also acting on
        // it.
        e.Handled = true;

        if (menu_item.IsCheckable) {
          // SetCurrentValue changes the checked state without replacing a binding or local value
          // on IsChecked.
          menu_item.SetCurrentValue(MenuItem.IsCheckedProperty, !menu_item.IsChecked);
        }

        // The command is queued at Render priority, so it runs after this input event finishes and
        // sees the already toggled IsChecked.
        menu_item.Dispatcher.InvokeAsync(() => menu_item.Command.TryExecuteIfCan(menu_item.CommandParameter), System.Windows.Threading.DispatcherPriority.Render);
      }
    }

    public static void Cancel(object sender, MouseButtonEventArgs e) {
      // Swallowing the release stops the item's normal click on release, so one click does not act
      // twice.
      e.Handled = true;
    }
  }

  /// <summary>
  /// Gets the <see cref="MenuItemEx.ClickMode"/> attached property for the specified object, which indicates when a <see cref="MenuItem"/> click event occurs.
  /// </summary>
  /// <param name="d">The object from which the property value is read.</param>
  /// <returns>
  /// The current value of the attached property on the specified object.
  /// </returns>
  public static ClickMode GetClickMode(DependencyObject d) {
    return (ClickMode)d.GetValue(ClickModeProperty);
  }

  /// <summary>
  /// Sets the <see cref="MenuItemEx.ClickMode"/> attached property for the specified object, which indicates when a <see cref="MenuItem"/> click event occurs.
  /// </summary>
  /// <param name="d">The object to which the property value is written.</param>
  /// <param name="value">The value to write to the attached property.</param>
  public static void SetClickMode(DependencyObject d, ClickMode value) {
    d.SetValue(ClickModeProperty, value);
  }

  static void do_change(DependencyObject d, DependencyPropertyChangedEventArgs e) {
    // Objects other than MenuItem are ignored; the value is stored but changes nothing.
    if ((d as MenuItem) is MenuItem target) {
      // Handlers of the old mode are removed before the new mode's are added. Only Press attaches
      // any; Release and Hover attach nothing.
      switch ((ClickMode)e.OldValue) {
        case ClickMode.Release:
          break;
        case ClickMode.Press:
          target.PreviewMouseLeftButtonDown -= _ClickMode.ToggleIsChecked;
          target.PreviewMouseLeftButtonUp -= _ClickMode.Cancel;
          break;
        case ClickMode.Hover:
          break;
      }

      switch ((ClickMode)e.NewValue) {
        case ClickMode.Release:
          break;
        case ClickMode.Press:
          target.PreviewMouseLeftButtonDown += _ClickMode.ToggleIsChecked;
          target.PreviewMouseLeftButtonUp += _ClickMode.Cancel;
          break;
        case ClickMode.Hover:
          break;
      }
    }
  }
}
