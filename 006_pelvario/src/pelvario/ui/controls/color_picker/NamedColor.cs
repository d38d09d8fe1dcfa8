/*
 * A serializable pairing of a name with a color. The color is persisted only as a packed unsigned
 * integer (member 2) and is decoded lazily into a cached `Color` on first read.
 */
using System;
using ProtoBuf;
using System.Windows.Media;

namespace pelvario.ui.controls.color_picker {

   [ProtoContract]
   internal class NamedColor : System.IEquatable<NamedColor> {
      [ProtoMember(1)]
      public string name { get; set; }
      [ProtoMember(2)]
      private uint _color_id;
      private Color? _color;

      public NamedColor() {
      }

      public NamedColor(Color color, string name) {
         this.color = color;
         this.name = name;
      }

      public Color color {
         // After deserialization only `_color_id` is set, so the first read decodes it and caches
         // the result. The setter keeps the cache and the packed id in step.
         get => _color ?? (_color = WPFExtensions.rgb_color(_color_id)).Value;
         set {
            _color = value;
            _color_id = new BRIRIBEXColor(value).ToUint();
         }
      }

      public bool Equals(NamedColor other) => other != null && other.color == color && other.name == name;

      public override bool Equals(object obj) => Equals(obj as NamedColor);

      /// <summary>
      /// The hash uses only the packed color. Entries with the same color but different names share
      /// a hash, and `Equals` then tells them apart by name.
      /// </summary>
      public override int GetHashCode() => (int)_color_id;
   }
}
