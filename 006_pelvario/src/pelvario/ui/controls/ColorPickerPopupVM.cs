/*
 * A colour picker view model that holds a colour and a separate opacity, and can keep the opacity
 * and the colour's alpha channel in step. It turns the pair into a frozen brush or a proto
 * message. A named variant adds a label to its text form.
 */
using briribex.proto;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using pelvario.ui.shell;
using briribex.utils;
using pelvario.ui.controls.color_picker;

namespace pelvario.ui.controls {

class ColorPickerPopupVM : ViewModelBase, pelvario.spark.IValueFactory<SolidColorBrush> {

    readonly Property<Color> _color;

    readonly Property<Double> _opacity;

    ObservableCollection<ColorPaletteVM> _palettes;

    bool _bind_opacity_to_alpha;

    IDisposable _opacity_alpha_binding;

    public ColorPickerPopupVM() {
        _color   = backing( "color", Colors.Black );
        _opacity = backing( "opacity", 1.0 );
    }

    public Color color {
        set => _color.set( value );
        get => _color.Value;
    }

    public double opacity {
        set => _opacity.set( value );
        get => _opacity.Value;
    }

    public ObservableCollection<ColorPaletteVM> palettes {
        // Built on first access from all preset palettes, then reused.
        get => _palettes ?? (_palettes = new ObservableCollection<ColorPaletteVM>( ColorPalette.all_presets().Select( p => new ColorPaletteVM( p ) ) ));
    }

    /// <summary>
    /// While this is on, a change to either value rewrites the other. Each handler unsubscribes the
    /// opposite handler during its write, so the update does not bounce back. Switching on copies
    /// the current alpha into opacity.
    /// </summary>
    public bool bind_opacity_to_alpha {
        get => _bind_opacity_to_alpha;
        set {
            if(_bind_opacity_to_alpha != value) {
                Disposable.dispose( ref _opacity_alpha_binding );
                if((_bind_opacity_to_alpha = value)) {
                    _opacity.Changed += opacity_changed;
                    _color.Changed += color_changed;
                    color_changed( default, color );
                }
                else {
                    _opacity.Changed -= opacity_changed;
                    _color.Changed -= color_changed;
                }
            }

            // The new opacity first goes through within_range(0, 1, ...). An opacity of 0.5 then
            // gives alpha (byte)(0.5*255) = 127.
            void opacity_changed( double oldval, double newval ) {
                _color.Changed -= color_changed;
                _color.set( color.with( (byte)(MathUtils.within_range( 0, 1, newval ) * 255) ) );
                _color.Changed += color_changed;
            }

            void color_changed( Color oldval, Color newval ) {
                _opacity.Changed -= opacity_changed;
                _opacity.set( newval.A / 255.0 );
                _opacity.Changed += opacity_changed;
            }
        }
    }

    /// <summary>
    /// The brush's Opacity applies on top of the colour's own alpha.
    /// </summary>
    public SolidColorBrush create() => new SolidColorBrush( color ) { Opacity = opacity }.frozen();

    /// <summary>
    /// Opacity is assigned last, so when alpha binding is on, the brush's opacity wins over its
    /// colour's alpha.
    /// </summary>
    public void load_from( SolidColorBrush brush ) {
        color   = brush.Color;
        opacity = brush.Opacity;
    }

    public ColorOpacityProto to_proto() => new ColorOpacityProto( color.rgb_color(), opacity );
}

class NamedColorPickerPopupVM : ColorPickerPopupVM {

    object _name;

    public object name {
        set => Set( ref _name, value );
        get => _name;
    }

    /// <summary>
    /// Gives the hex colour alone, or name:hex when a name is set.
    /// </summary>
    public override string ToString() =>
        _name == null ?
          ColorUtils.ToHexString( color ) :
          $"{_name}:{ColorUtils.ToHexString( color )}";
}

} // eof namespace pelvario.ui.controls
