/*
 * Keeps a set of WPF ToggleButtons or MenuItems acting as one radio group. The group's single
 * SelectedItem follows whichever element is checked, and setting SelectedItem checks the matching
 * element. Elements join a RadioButtonGroupManager in one of two ways: directly through the
 * attached Manager property, or through RadioButtonGroupManagerMap, which keeps one manager per
 * GroupKey and drops a manager once its last member leaves. A member's value is its attached Value
 * if usable, otherwise its DataContext. A ValueChanged or DataContext change on a checked member
 * pushes its new value into SelectedItem.
 */
#nullable enable

using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using pelvario.ui.utility;
using briribex;
using pelvario.utils;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace pelvario.ui.controls
{
    /// <summary>
    /// Registry attached to an element through GroupManagerMap; the element's GroupKey chooses
    /// which manager it joins, so elements sharing one map and one key form one group.
    /// </summary>
    internal class RadioButtonGroupManagerMap : DependencyObject
    {
        public static RadioButtonGroupManagerMap? GetGroupManagerMap(DependencyObject d) => 
            d.GetValue(GroupManagerMapProperty) as RadioButtonGroupManagerMap;
        
        public static void SetGroupManagerMap(DependencyObject d, RadioButtonGroupManagerMap? value) =>
            d.SetValue(GroupManagerMapProperty, value);
        
        public static object? GetGroupKey(DependencyObject d) => d.GetValue(GroupKeyProperty);
        public static void SetGroupKey(DependencyObject d, object? value) => d.SetValue(GroupKeyProperty, value);
        
        public static readonly DependencyProperty GroupManagerMapProperty = DependencyProperty.RegisterAttached(
            "GroupManagerMap", typeof(RadioButtonGroupManagerMap), typeof(RadioButtonGroupManagerMap),
            new PropertyMetadata((DependencyObject d, DependencyPropertyChangedEventArgs e) =>
            {
                // The key is read once, so the element leaves the old map and joins the new one
                // under the same key; a null key turns both steps into no-ops.
                var grp_key = GetGroupKey(d);
            
                if (e.OldValue is RadioButtonGroupManagerMap old_map)
                {
                    old_map._leave(d, grp_key);
                }
                if (e.NewValue is RadioButtonGroupManagerMap new_map)
                {
                    new_map._join(RadioButtonGroupManager.mk_member(d), grp_key);
                }
            }));
        
        public static readonly DependencyProperty GroupKeyProperty = DependencyProperty.RegisterAttached(
            "GroupKey", typeof(object), typeof(RadioButtonGroupManagerMap),
            new PropertyMetadata((DependencyObject d, DependencyPropertyChangedEventArgs e) =>
            {
                // Until a map is attached, changing the key does nothing; with a map, the element
                // leaves the old key's manager (which may then be removed) and joins the new
                // key's.
                var group_manager_map = GetGroupManagerMap(d);
                if (group_manager_map != null)
                {
                    var member = RadioButtonGroupManager.mk_member(d);
                    group_manager_map._leave(d, e.OldValue);
                    group_manager_map._join(member, e.NewValue);
                }
            }));

        /// <summary>
        /// Keys use Dictionary equality, so equal keys share one manager; a manager's entry is
        /// removed when its last member leaves.
        /// </summary>
        private readonly Dictionary<object, RadioButtonGroupManager> _managers = new Dictionary<object, RadioButtonGroupManager>();

        public bool TryGetManager(object group_key, out RadioButtonGroupManager? result) =>
            _managers.TryGetValue(group_key, out result);

        public void join(RadioButtonGroupManager.Member member, object group_key) => _join(member, group_key);
        
        private void _join(RadioButtonGroupManager.Member member, object group_key)
        {
            if (group_key == null) return;
            
            // A null key means no group; GetOrAdd creates the manager lazily on the first join
            // under a key.
            _managers.GetOrAdd(group_key, _ => new RadioButtonGroupManager()).join(member);
        }
        
        /// <summary>
        /// Leaves by element reference, because mk_member builds a fresh Member on each call and
        /// Member has no Equals override, so a new instance would never match a stored one.
        /// </summary>
        private void _leave(DependencyObject d, object group_key) => _leave(group_key, man => man.leave(d));
        
        private void _leave(RadioButtonGroupManager.Member member, object group_key) => 
            _leave(group_key, man => man.leave(member));
        
        private void _leave(object group_key, Action<RadioButtonGroupManager> leave)
        {
            if (group_key == null) return;
            
            if (_managers.TryGetValue(group_key, out var man))
            {
                leave(man);
        
                // Once the entry is removed, a later join under the same key gets a fresh manager
                // whose SelectedItem starts null.
                if (man.is_empty)
                {
                    _managers.Remove(group_key);
                }
            }
        }
    }

    internal class RadioButtonGroupManager : DependencyObject
    {
        /// <summary>
        /// Ties one element to the dependency property holding its checked state and to a factory
        /// for a stream of checked notifications; members compare by reference.
        /// </summary>
        public class Member
        {
            public readonly FrameworkElement el;
            public readonly DependencyProperty dp;
            public readonly Func<IObservable<bool>> subscribe;

            public Member(FrameworkElement el, DependencyProperty dp, Func<IObservable<bool>> subscribe)
            {
                this.el = el;
                this.dp = dp;
                this.subscribe = subscribe;
            }

            public bool IsChecked
            {
                // A null or non-bool value, such as an indeterminate ToggleButton, reads as
                // unchecked.
                get => (el.GetValue(dp) is bool b && b);
                // SetCurrentValue changes the value without replacing a binding set on the
                // IsChecked property.
                set => el.SetCurrentValue(dp, value);
            }
        }
        
        private readonly ObservableCollection<Member> _members = new ObservableCollection<Member>();

        public RadioButtonGroupManager()
        {
            // For each member this hook subscribes to DataContext changes and to the checked
            // stream, and returns one CompositeDisposable that undoes both.
            _members.connect_item_hooks(m =>
            {
                // Member's DataContext changed
                m.el.DataContextChanged += _member_DataContextChanged;
                
                // Member's IsChecked changed
                var subscription = new CompositeDisposable
                {
                    m.subscribe().Subscribe(is_checked =>
                    {
                        // Only true values are handled; the Member itself is passed as sender, and
                        // _member_Checked casts it back.
                        if (is_checked) _member_Checked(m, new RoutedEventArgs());
                    })
                };

                subscription.Add(() =>
                {
                    m.el.DataContextChanged -= _member_DataContextChanged;
                });

                return subscription;
            }, false);
        }

        /// <summary>
        /// Direct membership without a map: switching the property leaves the old manager and joins
        /// the new one.
        /// </summary>
        public static readonly DependencyProperty ManagerProperty = DependencyProperty.RegisterAttached(
            "Manager", typeof(RadioButtonGroupManager), typeof(RadioButtonGroupManager),
            new PropertyMetadata((DependencyObject d, DependencyPropertyChangedEventArgs e) =>
            {
                if (e.OldValue is RadioButtonGroupManager old_mgr)
                {
                    old_mgr.leave(d);
                }
                if (e.NewValue is RadioButtonGroupManager new_mgr)
                {
                    new_mgr.join(mk_member(d));
                }
            }));
        
        public static RadioButtonGroupManager? GetManager(DependencyObject d) =>
            d.GetValue(ManagerProperty) as RadioButtonGroupManager;

        public static void SetManager(DependencyObject d, RadioButtonGroupManager? value) =>
            d.SetValue(ManagerProperty, value);
        
        /// <summary>
        /// Optional explicit value that takes precedence over DataContext. A change raises
        /// ValueChanged on the element (only for a UIElement), which reaches the handler that join
        /// attached.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.RegisterAttached(
            "Value", typeof(object), typeof(RadioButtonGroupManager),
            new PropertyMetadata((DependencyObject d, DependencyPropertyChangedEventArgs e) =>
                (d as UIElement)?.RaiseEvent(new RoutedEventArgs(ValueChangedEvent, d))));

        public static object? GetValue(DependencyObject d) => d.GetValue(ValueProperty);
        public static void SetValue(DependencyObject d, object? value) => d.SetValue(ValueProperty, value);

        /// <summary>
        /// Direct routing means only handlers on the element itself receive it.
        /// </summary>
        public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent(
            "ValueChanged", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(RadioButtonGroupManager));

        public static void AddValueChangedHandler(DependencyObject d, RoutedEventHandler handler) => 
            (d as UIElement)?.AddHandler(ValueChangedEvent, handler);
        
        public static void RemoveValueChangedHandler(DependencyObject d, RoutedEventHandler handler) =>
            (d as UIElement)?.RemoveHandler(ValueChangedEvent, handler);

        /// <summary>
        /// Instance property of the manager. On each change, every member is checked exactly when
        /// its resolved value Equals the new item: with members valued A, B and C and SelectedItem
        /// = B, only B stays checked. Because Equals(null, null) is true, members without a usable
        /// value are checked while SelectedItem is null.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(
            "SelectedItem", typeof(object), typeof(RadioButtonGroupManager),
            new PropertyMetadata((DependencyObject d, DependencyPropertyChangedEventArgs e) =>
            {
                var group_manager = (RadioButtonGroupManager)d;
                foreach (var m in group_manager._members)
                {
                    var m_value = group_manager._get_member_value(m);
                    m.IsChecked = Equals(e.NewValue, m_value);
                }
            }));
        
        public object? SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        /// <summary>
        /// The map uses this after a leave to decide whether to drop the manager.
        /// </summary>
        public bool is_empty => _members.Count == 0;

        /// <summary>
        /// Builds a Member for a ToggleButton (RadioButton and CheckBox included) or a MenuItem,
        /// using its IsChecked property and a stream built from its Checked event.
        /// </summary>
        public static Member? mk_member(DependencyObject element) =>
            element.infer((ToggleButton tb) => new Member(
                      tb,
                      ToggleButton.IsCheckedProperty,
                      () => tb.Events().Checked.Select(_ => tb.IsChecked == true).subscribe_on_ui()),

                  (MenuItem item) => new Member(
                      item,
                      MenuItem.IsCheckedProperty,
                      () => item.Events().Checked.Select(_ => item.IsChecked == true).subscribe_on_ui()));

        public void join(Member? m)
        {
            // A null member, as mk_member may give for another element type, is ignored, and so is
            // a member already present; a new member's checked state is synced to SelectedItem
            // before its ValueChanged handler is attached.
            if (m == null) return;
            if (!_members.Contains(m))
            {
                _members.Add(m);
                m.IsChecked = Equals(SelectedItem, _get_member_value(m));
                AddValueChangedHandler(m.el, _on_value_changed);
            }
        }
        
        private void _on_value_changed(object sender, RoutedEventArgs e)
        {
            // The sender is the element raising ValueChanged, so the Member is found by element
            // reference.
            var m = _find_member(sender);
            if (m != null) _update_member_value(m);
        }

        private Member? _find_member(object el) => _members.FirstOrDefault(m => ReferenceEquals(m.el, el));

        /// <summary>
        /// If d is not in the group, this calls leave(null), which does nothing.
        /// </summary>
        public void leave(DependencyObject d) => leave(_members.FirstOrDefault(m => ReferenceEquals(m.el, d)));
        
        public void leave(Member? m)
        {
            if (m == null) return;
            if (_members.Remove(m))
            {
                RemoveValueChangedHandler(m.el, _on_value_changed);
                // The selection is cleared only when it equals the element's DataContext; a
                // selection that came from an attached Value is kept.
                if (Equals(SelectedItem, m.el.DataContext))
                    SetCurrentValue(SelectedItemProperty, null);
            }
        }
        
        private static bool _is_checked((FrameworkElement el, DependencyProperty dp) member) => 
            member.el.GetValue(member.dp) is bool b && b;
        
        private void _member_Checked(object sender, RoutedEventArgs e)
        {
            var member = (Member)sender;
            // We only need to handle the newly checked value. If an old radiobutton is getting unchecked, a new
            // one is about to get checked and we can update at that time instead.
            if (member.IsChecked)
                SetCurrentValue(SelectedItemProperty, _get_member_value(member));
        }
        
        /// <summary>
        /// DataContext is the fallback value, so a change may alter the member's value.
        /// </summary>
        private void _member_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var m = _find_member(sender);
            if (m != null) _update_member_value(m);
        }

        
        private void _update_member_value(Member m)
        {
            // This calls the static attached Value getter, not DependencyObject.GetValue, because
            // the argument is an element.
            var value = GetValue(m.el);
            if (!_is_value_valid(value))
            {
                value = m.el.DataContext;
                // If neither source gives a usable value, SelectedItem is left untouched.
                if (!_is_value_valid(value)) return;
            }
            
            // Only a checked member's value becomes SelectedItem; an unchecked member's change
            // matters only when it is checked later.
            if (m.IsChecked)
            {
                SetCurrentValue(SelectedItemProperty, value);
            }
        }
        
        /// <summary>
        /// Resolves the value in the same order as _update_member_value but returns null when
        /// neither source is usable.
        /// </summary>
        private object? _get_member_value(Member m)
        {
            var value = GetValue(m.el);
            if (!_is_value_valid(value))
            {
                value = m.el.DataContext;
            }
            
            if (!_is_value_valid(value)) return null;
            return value;
        }

        /// <summary>
        /// Both null and DependencyProperty.UnsetValue count as no value.
        /// </summary>
        private bool _is_value_valid(object? value) => 
            value != null && !value.Equals(DependencyProperty.UnsetValue);
    }
}
