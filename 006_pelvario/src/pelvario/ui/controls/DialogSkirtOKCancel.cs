using System.Windows;

namespace pelvario.ui.controls
{
    /// <summary>
    /// A dialog skirt of OK and Cancel; CloseOnOK and CloseOnCancel say whether those close the
    /// dialog (views that host a picker take the properties over with AddOwner).
    /// </summary>
    public class DialogSkirtOKCancel : DialogSkirt
    {
        public static readonly DependencyProperty CloseOnOKProperty = DependencyProperty.Register(
            nameof(CloseOnOK), typeof(bool), typeof(DialogSkirtOKCancel), new PropertyMetadata(true));

        public static readonly DependencyProperty CloseOnCancelProperty = DependencyProperty.Register(
            nameof(CloseOnCancel), typeof(bool), typeof(DialogSkirtOKCancel), new PropertyMetadata(true));

        public bool CloseOnOK
        {
            get => (bool)GetValue(CloseOnOKProperty);
            set => SetValue(CloseOnOKProperty, value);
        }

        public bool CloseOnCancel
        {
            get => (bool)GetValue(CloseOnCancelProperty);
            set => SetValue(CloseOnCancelProperty, value);
        }
    }
}
