/*
 * A plain data holder pairing a color with its hex text.
 */
using System;
using System.Windows.Media;

namespace pelvario.ui.controls.color_picker {
   public class ColorSwatchItem {

      public Color Color { get; set; }
      public String HexString { get; set; }
   }
}
