namespace pelvario.ui
{
   // This classs only exists because WPF won't give us a FontDialog, and the nicely WPF-styled 
   // dialog isn't ready for prime time.  SO I've made an adapter to present a Desktop font dialog
   // as it were a part of the WPF stack. Which it isn't, but whoa darn does it function.
   internal class BRIRIBEXFontDialog
   {
      System.Windows.Forms.FontDialog _dialog;
      
      public SettingsFont font { get; set; }

      
      public BRIRIBEXFontDialog() 
      {
         _dialog = new System.Windows.Forms.FontDialog();
         // With effects hidden, the dialog offers no Underline or Strikeout choice, so those come
         // back as they were seeded.
         _dialog.ShowEffects = false;
         _dialog.ShowApply = false;
      }

      public SettingsFont Show()
      {
         // Seed the dialog with the current font; on cancel the existing font is returned
         // untouched.
         _dialog.Font = (System.Drawing.Font)font;
         if (_dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
         {
            font = (SettingsFont)_dialog.Font;
            // Size and the style flags are copied straight from the chosen Font after the cast, so
            // they always match what the dialog returned.
            font.Size = _dialog.Font.Size;
            font.Bold = _dialog.Font.Bold;
            font.Italic = _dialog.Font.Italic;
            font.Underline = _dialog.Font.Underline;
            font.Strikeout = _dialog.Font.Strikeout;
         }
         return font;
      }
   }
}
