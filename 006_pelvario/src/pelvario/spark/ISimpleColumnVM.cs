/*
 * Editable view model for one grid column's settings: id, header text, width, visibility and
 * optional font color and weight overrides, each gated by its own flag. Through IValueFactory it
 * creates GridColumnSettings and loads from them.
 */
using System.Windows;

using pelvario.ui.controls;

namespace pelvario.spark
{
    internal interface ISimpleColumnVM : IValueFactory<ui.settings.GridColumnSettings>
    {
        string id                 { get; }
        string display_name       { get; set; }
        double width              { get; set; }
        bool   is_visible         { get; set; }
        bool   is_font_color_overridden { get; set; }
        ColorPickerPopupVM font_color_override { get; }
        bool   is_font_weight_overridden { get; set; }
        FontWeight font_weight_override { get; set; }

        void apply_flags(GridColumnSettingsFeatureFlags flags);
    }
}
