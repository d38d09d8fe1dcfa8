/*
 * Protobuf-net message of display settings for a grid: font, locale, row and column sizes and
 * three colour values. Every field follows one pattern. A nullable backing field stays null until
 * a value is set or read from the wire, and a getter substitutes the default named in
 * DefaultValue. A ShouldSerialize method, which protobuf-net consults, lets only set fields be
 * written, and a Reset method returns the field to unset. Field numbers are grouped 1–3, 10–11 and
 * 20–22, and they, not the names, identify fields on the wire.
 */
using System.ComponentModel;
using ProtoBuf;

namespace briribex.config
{
    [ProtoContract()]
    public class GridSettings : IExtensible
    {
        /// <summary>
        /// Holds fields this contract does not know; protobuf-net creates it lazily, so unknown
        /// data survives a deserialize then serialize round trip.
        /// </summary>
        private IExtension __pbn__extensionData;
        private string __pbn__font_family;
        private float? __pbn__font_size;
        private string __pbn__locale;
        private uint? __pbn__row_height;
        private uint? __pbn__col_width;
        private uint? __pbn__color_background;
        private uint? __pbn__color_foreground;
        private uint? __pbn__color_grid_line;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);


        [DefaultValue("Calibri")]
        [ProtoMember(1)]
        public string font_family
        {
            get => __pbn__font_family ?? "Calibri";
            set => __pbn__font_family = value;
        }
        /// <summary>
        /// Setting font_family to "Calibri" still counts as set and is written. After
        /// Resetfont_family it is omitted, and a reader sees the default again.
        /// </summary>
        public bool ShouldSerializefont_family() => __pbn__font_family != null;
        public void Resetfont_family() => __pbn__font_family = null;

        [ProtoMember(2)]
        [DefaultValue(typeof(float), "10")]
        public float font_size
        {
            // A null backing field reads as 10, so an unset size can be told from an explicit 10
            // only through ShouldSerializefont_size.
            get => __pbn__font_size ?? 10;
            set => __pbn__font_size = value;
        }
        public bool ShouldSerializefont_size() => __pbn__font_size != null;
        public void Resetfont_size() => __pbn__font_size = null;


        [ProtoMember(3)]
        [DefaultValue("en-us")]
        public string locale
        {
            get => __pbn__locale ?? "en-us";
            set => __pbn__locale = value;
        }
        public bool ShouldSerializelocale() => __pbn__locale != null;
        public void Resetlocale() => __pbn__locale = null;

        [ProtoMember(10)]
        [DefaultValue(typeof(uint), "16")]
        public uint row_height
        {
            // Row height and column width are unsigned, so negative values cannot be stored. When
            // unset they read as 16 and 75.
            get => __pbn__row_height ?? 16u;
            set => __pbn__row_height = value;
        }
        public bool ShouldSerializerow_height() => __pbn__row_height != null;
        public void Resetrow_height() => __pbn__row_height = null;

        [ProtoMember(11)]
        [DefaultValue(typeof(uint), "75")]
        public uint col_width
        {
            get => __pbn__col_width ?? 75u;
            set => __pbn__col_width = value;
        }
        public bool ShouldSerializecol_width() => __pbn__col_width != null;
        public void Resetcol_width() => __pbn__col_width = null;


        [ProtoMember(20)]
        [DefaultValue(typeof(uint), "16777215")]
        public uint color_background
        {
            // The colour fields are plain uint values. Unset, background reads as 16777215,
            // foreground as 0 and grid line as 7833753.
            get => __pbn__color_background ?? 16777215u;
            set => __pbn__color_background = value;
        }
        public bool ShouldSerializecolor_background() => __pbn__color_background != null;
        public void Resetcolor_background() => __pbn__color_background = null;

        [ProtoMember(21)]
        [DefaultValue(typeof(uint), "0")]
        public uint color_foreground
        {
            get => __pbn__color_foreground ?? 0u;
            set => __pbn__color_foreground = value;
        }
        public bool ShouldSerializecolor_foreground() => __pbn__color_foreground != null;
        public void Resetcolor_foreground() => __pbn__color_foreground = null;

        [ProtoMember(22)]
        [DefaultValue(typeof(uint), "7833753")]
        public uint color_grid_line
        {
            get => __pbn__color_grid_line ?? 7833753u;
            set => __pbn__color_grid_line = value;
        }
        public bool ShouldSerializecolor_grid_line() => __pbn__color_grid_line != null;
        public void Resetcolor_grid_line() => __pbn__color_grid_line = null;
    }
}
