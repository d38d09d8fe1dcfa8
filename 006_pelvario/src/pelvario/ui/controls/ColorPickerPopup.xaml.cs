/*
 * Code-behind for a popup that shows colour palettes and exposes the picked colour. SelectedColor
 * binds two-way by default, so a plain binding writes the chosen colour back to its source.
 * Palettes stays null until a collection is supplied.
 */
using System.Windows;
using System.Collections.ObjectModel;
using pelvario.ui.shell;
using pelvario.ui.controls.color_picker;
using System.Windows.Media;

namespace pelvario.ui.controls {

partial class ColorPickerPopup : PopupControl {

    public static readonly DependencyProperty SelectedColorProperty = WPFHelper.create_dp<Color, ColorPickerPopup>( "SelectedColor", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, Colors.Black );

    public static readonly DependencyProperty PalettesProperty = WPFHelper.create_dp<ObservableCollection<ColorPaletteVM>, ColorPickerPopup>( "Palettes", null );

    public ColorPickerPopup() {
        InitializeComponent();
    }

    public Color SelectedColor {
        set { SetValue( SelectedColorProperty, value ); }
        get { return (Color)GetValue( SelectedColorProperty ); }
    }

    public ObservableCollection<ColorPaletteVM> Palettes {
        set { SetValue( PalettesProperty, value ); }
        get { return GetValue( PalettesProperty ) as ObservableCollection<ColorPaletteVM>; }
    }
}

} // namespace pelvario.ui.controls
