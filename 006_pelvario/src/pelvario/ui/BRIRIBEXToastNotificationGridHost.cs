using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using briribex.shell;

namespace pelvario.ui
{
    /// <summary>
    /// The toasts of the notification box, one under the other in the collection's order: title
    /// icon and title over content icon and text. Toasts whose pass is false are not shown.
    /// </summary>
    internal class BRIRIBEXToastNotificationGridHost : ItemsControl
    {
        ObservableCollection<IToastNotification> _notifications;
        int _suspended;

        public BRIRIBEXToastNotificationGridHost()
        {
            ItemTemplate = _item_template();
        }

        public ObservableCollection<IToastNotification> Notifications
        {
            get => _notifications;
            set
            {
                WPFHelper.manage_collection_change(_notifications, value, _on_notifications_changed);
                _notifications = value;
                _refresh();
            }
        }

        /// <summary>
        /// Until the result is disposed, changes to Notifications are not shown; the rows are then
        /// rebuilt once.
        /// </summary>
        public IDisposable suspend_layout_updates()
        {
            ++_suspended;
            return Disposable.CreateDisposeOnce(() => { if (--_suspended == 0) _refresh(); });
        }

        void _on_notifications_changed(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (_suspended == 0) _refresh();
        }

        void _refresh() => ItemsSource = _notifications?.Where(n => n.pass).ToArray();

        static FrameworkElementFactory _image(string path, double size, Dock dock)
        {
            var image = new FrameworkElementFactory(typeof(Image));
            image.SetBinding(Image.SourceProperty, new Binding(path));
            image.SetValue(WidthProperty, size);
            image.SetValue(HeightProperty, size);
            image.SetValue(VerticalAlignmentProperty, VerticalAlignment.Top);
            image.SetValue(DockPanel.DockProperty, dock);
            return image;
        }

        static FrameworkElementFactory _text(string path, Dock dock, FontWeight weight)
        {
            var text = new FrameworkElementFactory(typeof(TextBlock));
            text.SetBinding(TextBlock.TextProperty, new Binding(path));
            text.SetValue(TextBlock.TextWrappingProperty, TextWrapping.Wrap);
            text.SetValue(TextBlock.FontWeightProperty, weight);
            text.SetValue(MarginProperty, new Thickness(4, 0, 0, 0));
            text.SetValue(DockPanel.DockProperty, dock);
            return text;
        }

        static DataTemplate _item_template()
        {
            var header = new FrameworkElementFactory(typeof(DockPanel));
            header.SetValue(DockPanel.DockProperty, Dock.Top);
            header.AppendChild(_image(nameof(IToastNotification.title_icon), 16, Dock.Left));
            header.AppendChild(_text(nameof(IToastNotification.title), Dock.Left, FontWeights.Bold));
            var row = new FrameworkElementFactory(typeof(DockPanel));
            row.SetValue(MarginProperty, new Thickness(4));
            row.AppendChild(header);
            row.AppendChild(_image(nameof(IToastNotification.content_icon), 32, Dock.Left));
            row.AppendChild(_text(nameof(IToastNotification.text), Dock.Left, FontWeights.Normal));
            return new DataTemplate { VisualTree = row };
        }
    }
}
