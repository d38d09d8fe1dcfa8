/*
 * WPF user control for the security subscriber dialog; it binds an optional
 * SecuritySubscriberModel as its DataContext and limits the _found_securities list to one
 * selection, matching the model's single selected_security.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace pelvario.spark
{
    /// <summary>
    /// Interaction logic for SecuritySubscriberView.xaml
    /// </summary>
    internal partial class SecuritySubscriberView : System.Windows.Controls.UserControl
    {
        public SecuritySubscriberView() : this(null)
        {
        }

        public SecuritySubscriberView(SecuritySubscriberModel context)
        {
            this.InitializeComponent();
            // The parameterless constructor passes null, which leaves DataContext unset so it can
            // be inherited or assigned later.
            if (null != context)
            {
                this.DataContext = context;
            }
            this._found_securities.SelectionMode = SelectionMode.Single;
        }
    }
}
