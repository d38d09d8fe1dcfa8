using System.Windows.Forms;

namespace pelvario.ui
{
    // This classs only exists because WPF won't give us a ColorDialog, and the nicely WPF-styled 
    // dialog isn't ready for prime time.  SO I've made an adapter to present a Desktop color dialog
    // as it were a part of the WPF stack. Which it isn't, but whoa darn does it function.
    public class BRIRIBEXColorDialog
    {
        private ColorDialog _dialog;

        /// <summary>
        /// The parameterless form starts the dialog from BRIRIBEXColor((byte)128).
        /// </summary>
        public BRIRIBEXColorDialog() : this(new BRIRIBEXColor((byte)128))
        {
            
        }

        public BRIRIBEXColorDialog(BRIRIBEXColor c)
        {
            this.Color = c;
            _dialog = new ColorDialog();
            // FullOpen shows the custom-color panel already expanded.
            _dialog.FullOpen = true;
        }

        public BRIRIBEXColor Color
        {
            get;
            set;
        }

        public BRIRIBEXColor Show()
        {
            // Seed the dialog with the current Color each time; if the user cancels, Color is left
            // as it was and returned unchanged.
            _dialog.Color = (System.Drawing.Color)Color;
            if (_dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                Color = (BRIRIBEXColor)_dialog.Color;
            }
            return Color;
        }
    }
}
