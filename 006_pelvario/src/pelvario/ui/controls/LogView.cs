/*
 * Shows timestamped log messages in a filterable list whose categories can be hidden one by one.
 * LogViewer installs a filter on the default collection view of its templated items control's
 * source. That filter reads FilterString and a set of hidden category names, and each category's
 * show_changed event keeps the set in step. A change to either refreshes the view so the filter
 * runs again. LogViewerMessageCollection holds messages newest first and raises change
 * notifications so a bound list updates in place.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using briribex.collections;
using briribex.utils;

namespace pelvario.ui.controls {
    public class LogViewerCategory : ILogViewerCategory {
        bool _show = true;
        public LogViewerCategory(string name, Brush fill) {
            this.name = name;
            this.fill = fill;
        }
        public event Action<string, bool> show_changed;
        public string name {get; private set;}
        public Brush fill {get; private set;}
        /// <summary>
        /// Setting show raises show_changed with the new value even when it equals the old one, so
        /// listeners must tolerate repeats.
        /// </summary>
        public bool show {
            get {return _show;}
            set {this.show_changed?.Invoke(name, _show = value);}
        }
    }
    public class LogViewerMessage : ILogViewerMessage, IEquatable<LogViewerMessage> {
        public LogViewerMessage(ILogViewerCategory category, string message) : this(DateTime.Now, category, message) {}
        public LogViewerMessage(DateTime time, ILogViewerCategory category, string message, string time_format = "HH:mm:ss") {
            this.category = category;
            // The time is baked into the text: with the default format, 14:05:09 and "started"
            // give "14:05:09 started", so filtering and copying both see the timestamp.
            this.message = time.ToString(time_format) + " " + message;
        }
        public ILogViewerCategory category {get; private set;}
        public string message {get; private set;}
        public bool Equals(LogViewerMessage other) {
            return EqualityComparer.NullCheckEquals(this, other, _non_null_equals);
        }
        public override bool Equals(object obj) {
            return this.Equals(obj as LogViewerMessage);
        }
        public override int GetHashCode() {
            return this.category.GetHashCode() ^ this.message.GetHashCode();
        }
        static bool _non_null_equals(LogViewerMessage x, LogViewerMessage y) {
            // Categories compare by reference through ==, and the text includes the timestamp, so
            // equal messages taken in different seconds are not equal.
            return x.message == y.message && x.category == y.category;
        }
    }
    public class LogViewer : ItemsControl {
        static LogViewer() {
            CategoriesProperty = DependencyProperty.Register("Categories", typeof(IEnumerable), typeof(LogViewer),
                new PropertyMetadata(new PropertyChangedCallback(OnCategoriesChanged)));
            AlwaysWrapProperty = DependencyProperty.Register("AlwaysWrap", typeof(bool), typeof(LogViewer), new PropertyMetadata(false));
            ShowHeadersProperty = DependencyProperty.Register("ShowHeaders", typeof(bool), typeof(LogViewer), new PropertyMetadata(true));
            FilterStringProperty = DependencyProperty.Register("FilterString", typeof(string), typeof(LogViewer), new PropertyMetadata(string.Empty, new PropertyChangedCallback(FilterChanged)));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LogViewer), new FrameworkPropertyMetadata(typeof(LogViewer)));
        }
        public static readonly DependencyProperty CategoriesProperty;
        /// <summary>
        /// Rebuilds the hidden names from scratch. It unsubscribes from the old categories, then
        /// adds each new category whose show is false and subscribes to every new one. Each element
        /// must be an ILogViewerCategory, since foreach casts it.
        /// </summary>
        static void OnCategoriesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            LogViewer lv = (LogViewer) d;
            lv._hide_categories.Clear();
            if(e.OldValue is IEnumerable o) {
                foreach(ILogViewerCategory category in o) {category.show_changed -= lv._on_show_changed;}
            }
            if(e.NewValue is IEnumerable n) {
                foreach(ILogViewerCategory category in n) {
                    if(!category.show) {lv._hide_categories.Add(category.name);}
                    category.show_changed += lv._on_show_changed;
                }
            }
        }
        void _on_show_changed(string name, bool show) {
            if(show) {_hide_categories.Remove(name);}
            else {_hide_categories.Add(name);}
            _cv?.Refresh();
        }
        public IEnumerable Categories {
            get {return this.GetValue(CategoriesProperty) as IEnumerable;}
            set {this.SetValue(CategoriesProperty, value);}
        }
        /// <summary>
        /// Hidden state is keyed by name, so categories sharing a name hide and show together; the
        /// set makes repeated adds and removes harmless.
        /// </summary>
        HashSet<string> _hide_categories = new HashSet<string>();
        public static readonly DependencyProperty AlwaysWrapProperty;
        public bool AlwaysWrap {
            get {return (bool) this.GetValue(AlwaysWrapProperty);}
            set {this.SetValue(AlwaysWrapProperty, value);}
        }
        ICollectionView _cv = null;
        public override void OnApplyTemplate() {
            ItemsControl items_view = this.GetTemplateChild("PART_items_view") as ItemsControl;
            // GetDefaultView gives null while ItemsSource is unset, so the filter is then
            // installed through an observer that disposes itself after the first ItemsSource
            // change.
            if(!enable_itemssource_filter(items_view)) {
                IDisposable disp = null;
                disp = items_view.ObserveProperty(ItemsControl.ItemsSourceProperty, (o, e)=> {
                    enable_itemssource_filter(items_view);
                    Disposable.dispose(ref disp);
                });
            }
            if(items_view is ListView lv) {
                this.CommandBindings.Add(new CommandBinding(ApplicationCommands.Copy, (o, e) => {
                    try {
                        // Copies the selected messages one per line; clipboard failures are
                        // swallowed so Copy never throws.
                        Clipboard.SetText(string.Join("\n", lv.SelectedItems.OfType<ILogViewerMessage>().Select(log => log.message)));
                    } catch (Exception) {
                    }
                }));
            }
        }
        bool enable_itemssource_filter(ItemsControl items_view) {
            _cv = CollectionViewSource.GetDefaultView(items_view.ItemsSource);
            if(_cv != null) {
                _cv.Filter = o => {
                    ILogViewerMessage log = (ILogViewerMessage) o;
                    // Case-insensitive substring match against the whole line: filter "ERR" keeps
                    // "09:00:00 Error x". A blank or whitespace filter passes everything, leaving
                    // only the category check.
                    string fstring = (FilterString ?? "").ToLower();
                    if(!string.IsNullOrWhiteSpace(fstring) && !log.message.ToLower().Contains(fstring)) {
                        return false;
                    }
                    return !_hide_categories.Contains(log.category.name);
                };
            }
            return _cv != null;
        }
        public static readonly DependencyProperty ShowHeadersProperty;
        public bool ShowHeaders {
            get {return (bool) this.GetValue(ShowHeadersProperty);}
            set {this.SetValue(ShowHeadersProperty, value);}
        }
        public static readonly DependencyProperty FilterStringProperty;
        /// <summary>
        /// The filter reads FilterString on every call, so a refresh is enough for a new value to
        /// take effect.
        /// </summary>
        static void FilterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {((LogViewer)d)._cv?.Refresh();}
        public string FilterString {
            get {return (string) this.GetValue(FilterStringProperty);}
            set {this.SetValue(FilterStringProperty, value);}
        }
    }
    public class LogViewerMessageCollection : LogViewerMessageCollection<LogViewerMessage> {
    }
    /// <summary>
    /// Newest entries sit at index 0, and each notification carries its exact index so a bound view
    /// can update item by item.
    /// </summary>
    public class LogViewerMessageCollection<T> : ILogViewerCollection<T> where T : LogViewerMessage {
        const int _size_cap = 15000;
        public void AddLog(T log) {
            // At the cap the oldest entry, at the end, leaves first. With 15000 entries it goes
            // from index 14999, which equals Count after removal, so the count never passes 15000.
            if(_logs.Count >= _size_cap) {
                T removed = _logs.Pop(_logs.Count-1);
                this.CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, removed, _logs.Count));
            }
            this._logs.Insert(0, log);
            this.CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, log, 0));
        }
        IList<T> _logs = new List<T>();
        public IEnumerator<T> GetEnumerator() {return _logs.GetEnumerator();}
        IEnumerator IEnumerable.GetEnumerator() {return GetEnumerator();}
        public event NotifyCollectionChangedEventHandler CollectionChanged;
    }
}
