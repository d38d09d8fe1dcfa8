/*
 * Presents a main item source together with front and back extra sources as one observable
 * collection that WPF item controls can bind to. The three sources are dependency properties.
 * Their change callbacks reload the matching segment of an ObservableAppendCollection, which wraps
 * _source_wrapper as the middle part. Change notifications from that collection are raised again
 * as this object's CollectionChanged. Dispose, or a RequestDispose from the attached Disposer,
 * drops all subscriptions, after which source changes and notifications are no longer passed on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using pelvario.ui.dpi;
using pelvario.ui.utility;

namespace pelvario.ui
{
    public partial class ItemsSourceAppender : DependencyObject, ICollection<object>, ICollection, INotifyCollectionChanged, IDisposable
    {
        /// <summary>
        /// All three sources default to an empty sequence. Each change callback reloads only its
        /// own segment.
        /// </summary>
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register("Source", typeof(IEnumerable), typeof(ItemsSourceAppender), new FrameworkPropertyMetadata(Enumerable.Empty<object>(),(d,e)=>((ItemsSourceAppender)d)._reset_source()));
        public static readonly DependencyProperty FrontAppendSourceProperty = DependencyProperty.Register("FrontAppendSource", typeof(IEnumerable), typeof(ItemsSourceAppender), new FrameworkPropertyMetadata(Enumerable.Empty<object>(), (d, e) => ((ItemsSourceAppender)d)._reset_front_append_source()));
        public static readonly DependencyProperty BackAppendSourceProperty = DependencyProperty.Register("BackAppendSource", typeof(IEnumerable), typeof(ItemsSourceAppender), new FrameworkPropertyMetadata(Enumerable.Empty<object>(), (d, e) => ((ItemsSourceAppender)d)._reset_back_append_source()));
        /// <summary>
        /// Setting a Disposer hooks its RequestDispose event to this object's Dispose, so the owner
        /// of the disposer can end the subscriptions.
        /// </summary>
        public static readonly DependencyProperty DisposerProperty = DependencyProperty.Register("Disposer", typeof(IObjectDisposer), typeof(ItemsSourceAppender), new PropertyMetadata(null,(d,e) =>
        {
            var od = e.NewValue as IObjectDisposer;
            if(od != null)
            {
                od.RequestDispose += () => ((ItemsSourceAppender)d).Dispose();
            }
        }));

        IDisposable _source_sub;
        IDisposable _front_append_source_sub;
        IDisposable _back_append_source_sub;
        /// <summary>
        /// This is the middle segment, placed between the front and back items. It is owned by this
        /// object and handed to the append collection in the constructor.
        /// </summary>
        ObservableCollection<object> _source_wrapper = new ObservableCollection<object>();
        ObservableAppendCollection<object> _append_collection;

        public ItemsSourceAppender()
        {
            _append_collection = new ObservableAppendCollection<object>(_source_wrapper);
            // The subscription that forwards events is stored in _source_sub, so Dispose also
            // stops this forwarding. Events are raised with this object as the sender.
            _source_sub = _append_collection.Subscribe((s, e) => { if (CollectionChanged != null) CollectionChanged(this, e); });
        }
        

        void _reset_front_append_source()
        {
            // The old subscription is disposed first, so a source that has been replaced can no
            // longer reload the front segment.
            Disposable.dispose(ref _front_append_source_sub);
            if(FrontAppendSource != null)
            {
                _append_collection.reset_front(FrontAppendSource.Cast<object>());
                var front_coll_changed = FrontAppendSource as INotifyCollectionChanged;
                if (front_coll_changed != null)
                    _front_append_source_sub = front_coll_changed.Subscribe((s, e) => _append_collection.reset_front(FrontAppendSource.Cast<object>()));
            }
        }

        void _reset_back_append_source()
        {
            // This mirrors the front handling for the back segment.
            Disposable.dispose(ref _back_append_source_sub);
            if (BackAppendSource != null)
            {
                _append_collection.reset_back(BackAppendSource.Cast<object>());
                var back_coll_changed = BackAppendSource as INotifyCollectionChanged;
                if (back_coll_changed != null)
                    _back_append_source_sub = back_coll_changed.Subscribe((s, e) => _append_collection.reset_back(BackAppendSource.Cast<object>()));
            }
        }

        void _clear_source_wrapper()
        {
            _source_wrapper.Clear();
        }

        public IEnumerable Source
        {
            get { return (IEnumerable)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        public IEnumerable FrontAppendSource
        {
            get { return (IEnumerable)GetValue(FrontAppendSourceProperty); }
            set { SetValue(FrontAppendSourceProperty, value); }
        }

        public IEnumerable BackAppendSource
        {
            get { return (IEnumerable)GetValue(BackAppendSourceProperty); }
            set { SetValue(BackAppendSourceProperty, value); }
        }

        public IEnumerator GetEnumerator()
        {
            return _append_collection.GetEnumerator();
        }

        public void Dispose()
        {
            Disposable.dispose(ref _source_sub);
            Disposable.dispose(ref _front_append_source_sub);
            Disposable.dispose(ref _back_append_source_sub);
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;
        

        public void CopyTo(Array array, int index)
        {
            ((ICollection)_append_collection).CopyTo(array, index);
        }

        /// <summary>
        /// LINQ Count() counts the combined front, middle and back items on every read.
        /// </summary>
        public int Count
        {
            get { return _append_collection.Count(); }
        }

        public bool IsSynchronized
        {
            get { return ((ICollection)_append_collection).IsSynchronized; }
        }

        public object SyncRoot
        {
            get { return ((ICollection)_append_collection).SyncRoot; }
        }
        
        /// <summary>
        /// Add, Clear, Contains, CopyTo and Remove all go straight to the append collection, so
        /// their effect on each segment follows its rules.
        /// </summary>
        public void Add(object item)
        {
            _append_collection.Add(item);
        }

        public void Clear()
        {
            _append_collection.Clear();
        }

        public bool Contains(object item)
        {
            return _append_collection.Contains(item);
        }

        public void CopyTo(object[] array, int arrayIndex)
        {
            _append_collection.CopyTo(array, arrayIndex);
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(object item)
        {
            return _append_collection.Remove(item);
        }

        IEnumerator<object> IEnumerable<object>.GetEnumerator()
        {
            return _append_collection.GetEnumerator();
        }
    }
}
