// Stand-in for WPFTextBoxAutoComplete.AutoCompleteBehavior: a TextBox completes the typed text
// with the first item that starts with it (the completed tail is selected, so typing on replaces it).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace WPFTextBoxAutoComplete
{
    public static class AutoCompleteBehavior
    {
        public static readonly DependencyProperty AutoCompleteItemsSource = DependencyProperty.RegisterAttached(
            "AutoCompleteItemsSource", typeof(IEnumerable<string>), typeof(AutoCompleteBehavior),
            new UIPropertyMetadata(null, _on_items_source_changed));

        public static IEnumerable<string> GetAutoCompleteItemsSource(DependencyObject d) => (IEnumerable<string>)d.GetValue(AutoCompleteItemsSource);
        public static void SetAutoCompleteItemsSource(DependencyObject d, IEnumerable<string> value) => d.SetValue(AutoCompleteItemsSource, value);

        static void _on_items_source_changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is TextBox box)) return;
            box.TextChanged -= _on_text_changed;
            if (e.NewValue != null) box.TextChanged += _on_text_changed;
        }

        static void _on_text_changed(object sender, TextChangedEventArgs e)
        {
            var box = (TextBox)sender;
            // Only typing at the end completes; deletions leave the text alone.
            if (e.Changes.Any(c => c.RemovedLength > 0) || string.IsNullOrEmpty(box.Text) || box.CaretIndex != box.Text.Length) return;
            var typed = box.Text;
            var match = GetAutoCompleteItemsSource(box)?.FirstOrDefault(s => s != null && s.Length > typed.Length && s.StartsWith(typed, StringComparison.CurrentCultureIgnoreCase));
            if (match == null) return;
            box.TextChanged -= _on_text_changed;
            box.Text = typed + match.Substring(typed.Length);
            box.Select(typed.Length, match.Length - typed.Length);
            box.TextChanged += _on_text_changed;
        }
    }
}
