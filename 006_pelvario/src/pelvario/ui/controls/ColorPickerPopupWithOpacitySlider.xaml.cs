/*
 * Lays out a color picker popup beside an opacity slider and an opacity text, and exposes the
 * selected color, opacity, whether opacity can be edited, palettes and a layout split as
 * dependency properties. A change to VisualSplit and OnApplyTemplate both call _apply_split. That
 * method rebuilds the grid's three columns or three rows and moves the slider and text into cells
 * 1 and 2 along the split axis. A null VisualSplit is replaced by a horizontal 2:1 split. Layout
 * is left untouched while the grid, popup, slider or split is missing.
 */
using System.Collections.ObjectModel;
using pelvario.ui.controls.color_picker;

using System.Windows;
using System.Windows.Media;
using System.Runtime.CompilerServices;
using briribex.collections;
using System.Windows.Controls;

namespace pelvario.ui.controls {
internal partial class ColorPickerPopupWithOpacitySlider
{
	/// <summary>
	/// Color and opacity bind two-way by default, so a plain binding writes picker changes back to
	/// the source.
	/// </summary>
	public static readonly DependencyProperty 
		SelectedColorProperty 			= WPFHelper.create_dp<Color, ColorPickerPopupWithOpacitySlider>("SelectedColor", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, Colors.Black),
		SelectedOpacityProperty 		= WPFHelper.create_dp<double, ColorPickerPopupWithOpacitySlider>("SelectedOpacity", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, 1),
		CanUserEditOpacityProperty 		= WPFHelper.create_dp<bool, ColorPickerPopupWithOpacitySlider>("CanUserEditOpacity", true),
		PalettesProperty 				= WPFHelper.create_dp<ObservableCollection<ColorPaletteVM>, ColorPickerPopupWithOpacitySlider>("Palettes", null),
		VisualSplitProperty 			= WPFHelper.create_dp<VisualSplit, ColorPickerPopupWithOpacitySlider>("VisualSplit", (o, v) => _apply_split(o._grid, o._color_picker_popup, o._opacity_slider, o._opacity_text, v), (o, v) => v ?? new VisualSplit() {
			HorizontalSplit = new HorizontalSplitRatio {
				Left = 2,
				Right = 1
			}
		}, null);

	
	public ColorPickerPopupWithOpacitySlider() {
		InitializeComponent();
	}

	public Color SelectedColor {
		get { return (Color)this.GetValue(SelectedColorProperty); }
		set { this.SetValue(SelectedColorProperty, value); }
	}

	public double SelectedOpacity {
		get { return (double)this.GetValue(SelectedOpacityProperty); }
		set { this.SetValue(SelectedOpacityProperty, value); }
	}

	public bool CanUserEditOpacity {
		get { return (bool)this.GetValue(CanUserEditOpacityProperty); }
		set { this.SetValue(CanUserEditOpacityProperty, value); }
	}

	public ObservableCollection<ColorPaletteVM> Palettes {
		get { return this.GetValue(PalettesProperty) as ObservableCollection<ColorPaletteVM>; }
		set { this.SetValue(PalettesProperty, value); }
	}

	public VisualSplit VisualSplit {
		get { return this.GetValue(VisualSplitProperty) as VisualSplit; }
		set { this.SetValue(VisualSplitProperty, value); }
	}

	public override void OnApplyTemplate() {
		// Re-applies the split after the template is applied, because a VisualSplit set earlier
		// could not be laid out yet.
		_apply_split(_grid, _color_picker_popup, _opacity_slider, _opacity_text, VisualSplit);
	}

	private static void _apply_split(Grid grid, ColorPickerPopup color_picker_popup, Slider opacity_slider, TextBlock opacity_text, VisualSplit visual_split) {
		if (grid == null || color_picker_popup == null || opacity_slider == null || visual_split == null)
			return;

		// Orientation is null when the split holds neither ratio; the grid then keeps its current
		// definitions.
		if (visual_split.Orientation != null) {
			DependencyProperty position_property, other_axis_position_property;
			Thickness margin;

			if (visual_split.Orientation.Value == Orientation.Horizontal) {
				position_property = Grid.ColumnProperty;
				other_axis_position_property = Grid.RowProperty;

				// The 4-unit leading margin separates each moved element from the cell before it,
				// on the active axis only.
				margin = new Thickness(4, 0,0,0);
				// The ratios are star weights. With Left 2 and Right 1, column 0 gets two thirds
				// and column 1 one third of the width the Auto column 2 (at least 34 wide) leaves
				// over.
				grid.ColumnDefinitions.SetItems(new ColumnDefinition {
					Width = new GridLength(visual_split.HorizontalSplit.Left, GridUnitType.Star)
				}, new ColumnDefinition {
					Width = new GridLength(visual_split.HorizontalSplit.Right, GridUnitType.Star)
				}, new ColumnDefinition {
					MinWidth = 34,
					Width = GridLength.Auto
				});
			} else {
				position_property = Grid.RowProperty;
				other_axis_position_property = Grid.ColumnProperty;

				margin = new Thickness(0, 4, 0, 0);							
				// Same three-cell layout stacked top to bottom, with Top and Bottom as star
				// weights and no minimum on the Auto row.
				grid.RowDefinitions.SetItems(new RowDefinition {
					Height = new GridLength(visual_split.VerticalSplit.Top, GridUnitType.Star)
				}, new RowDefinition {
					Height = new GridLength(visual_split.VerticalSplit.Bottom, GridUnitType.Star)
				}, new RowDefinition {
					Height = GridLength.Auto
				});
			}
			
			// The cross-axis index is reset to 0 so that a value left over from the other
			// orientation does not leave the slider in a stray row or column.
			opacity_slider.SetValue(other_axis_position_property, 0);
			opacity_slider.SetValue(position_property, 1);
			opacity_slider.Margin = margin;
			
			opacity_text.SetValue(other_axis_position_property, 0);
			// The text goes into the Auto cell, so its own size decides that cell's extent.
			opacity_text.SetValue(position_property, 2);
			opacity_text.Margin = margin;
		}
	}
}
}
