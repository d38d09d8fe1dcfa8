/*
 * Settings editor window. It holds the object being edited in the EditableContent dependency
 * property and adds no other behaviour.
 */
namespace pelvario.ui.shell {
    using System.Windows;
    using utils;

    public partial class UserSettingsEditor : Window {
        public UserSettingsEditor() {
            this.InitializeComponent();
        }

        /// <summary>
        /// Registered without metadata, so the default value is null.
        /// </summary>
        public static readonly DependencyProperty EditableContentProperty = DependencyProperty.Register("EditableContent", typeof(object), typeof(UserSettingsEditor));

        public object EditableContent {
            get { return GetValue( EditableContentProperty ); }
            set { SetValue( EditableContentProperty, value ); }
        }
    }
}
