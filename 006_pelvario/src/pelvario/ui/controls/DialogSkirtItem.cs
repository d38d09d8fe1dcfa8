using System.Windows.Input;

namespace pelvario.ui.controls
{
    /// <summary>
    /// One button of a dialog's bottom strip (OK, Cancel, Apply...).
    /// </summary>
    public class DialogSkirtItem
    {
        public DialogSkirtItem(string header, ICommand command, string input_gesture_text = null)
        {
            this.header = header;
            this.command = command;
            this.input_gesture_text = input_gesture_text;
        }

        public string header { get; }
        public ICommand command { get; }
        public string input_gesture_text { get; }
        public bool is_default { get; set; }
        public bool is_cancel { get; set; }

        public override string ToString() => input_gesture_text ?? header;
    }
}
