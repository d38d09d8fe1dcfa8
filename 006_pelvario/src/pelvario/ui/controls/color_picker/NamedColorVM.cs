/*
 * Wraps a `NamedColor` for display. The RGB and HSB values are computed on each read, and the name
 * can be edited only when `can_user_edit` is true.
 */
using System;
using pelvario.ui.shell;
using System.Windows.Media;

namespace pelvario.ui.controls.color_picker {
   internal class NamedColorVM : ViewModelBase {
      private readonly NamedColor _named_color;

      public NamedColorVM(NamedColor named_color, bool can_user_edit) {
         _named_color = named_color;
         this.can_user_edit = can_user_edit;
      }

      public Color color => _named_color.color;

      public string name {
         get => _named_color.name;
         set {
            // Read-only entries reject renames with an exception instead of ignoring them.
            if(!can_user_edit) throw new InvalidOperationException($"Cannot change name of color '{name}.'");
            _named_color.name = value;
            RaisePropertyChanged(nameof(name));
         }
      }

      public string group { get; set; }

      public bool can_user_edit { get; }

      public byte red => color.R;

      public byte green => color.G;

      public byte blue => color.B;

      public double hue => ColorUtils.hue(color);

      public double saturation => ColorUtils.saturation(color);

      public double light => ColorUtils.brightness(color);

      /// <summary>
      /// This changes the wrapped `NamedColor` in place. Only a `color` change is raised; the red,
      /// green, blue, hue, saturation and light getters are not announced.
      /// </summary>
      public void assign_color(Color color) {
         _named_color.color = color;
         RaisePropertyChanged(nameof(color));
      }

      /// <summary>
      /// Returns a new `NamedColor` copy, so later edits to this view model do not alter it.
      /// </summary>
      public NamedColor to_named_color() => new NamedColor(color, name);

   }
}
