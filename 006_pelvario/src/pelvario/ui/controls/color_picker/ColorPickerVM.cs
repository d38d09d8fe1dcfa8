/*
 * Keeps one color, `result`, as the state that every other property derives from. The ARGB bytes,
 * hue, saturation, lightness, tooltips and `max_saturation` are delegate properties recomputed
 * from `result`. Their setters build a new color and write it back through `result`. Each change
 * of the color also recolors the hue gradient strip. A change that exactly matches a color in the
 * named-color map selects that entry. Palettes put into `palettes` feed their named colors into
 * one aggregate collection with a shared view, and a non-null selection made in any palette
 * becomes the picker's selection, which is then pushed back to every palette. The action menu
 * lists export entries for user-editable palettes, followed by an import entry, and both commands
 * are disposed with this view model.
 */
using System;
using System.Windows.Media;
using System.Windows.Controls;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Linq;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Data;
using ProtoBuf;
using System.Collections.Specialized;
using briribex.collections;
using pelvario.ui.utility;
using pelvario.ui.shell;
using System.Windows.Input;

namespace pelvario.ui.controls.color_picker {
   internal class ColorPickerVM : DisposableViewModelBase {
      /// <summary>
      /// Seven stops, 60 degrees apart, at offsets i/6. Stop 0 and stop 6 are hues 0 and 360, so
      /// the strip starts and ends on the same red. For example, stop 3 sits at offset 0.5 with hue
      /// 180.
      /// </summary>
      private const int _n_hue_grad_stops = 7;
      private const double _hue_grad_increment = 360 / 6.0;
      private const double _hue_grad_stop_unit = 1.0 / (_n_hue_grad_stops - 1);
      private readonly GradientStopCollection _hue_gradient_collection;
      private readonly Property<Color> _color;
      private readonly Property<Color> _max_saturation;
      private readonly DelegateProperty<string> _saturation_tool_tip;
      private readonly DelegateProperty<string> _hue_tool_tip;
      private readonly SetMap<Color, NamedColorVM> _named_color_map;
      private readonly DelegateProperty<byte> _alpha;
      private readonly DelegateProperty<byte> _red;
      private readonly DelegateProperty<byte> _green;
      private readonly DelegateProperty<byte> _blue;
      private readonly Property<double> _hue;
      private readonly Property<double> _saturation;
      private readonly Property<double> _light;
      private readonly ObservableAggregateCollection<NamedColorVM> _all_colors;
      private NamedColorVM _selected_named_color;

      public string saturation_tool_tip => _saturation_tool_tip.Value;

      public string hue_tool_tip => _hue_tool_tip.Value;

      public byte alpha {
         get => _alpha.Value;
         set => result = Color.FromArgb(value, result.R, result.G, result.B);
      }

      public byte red {
         get => _red.Value;
         set => result = Color.FromArgb(result.A, value, result.G, result.B);
      }

      public byte green {
         get => _green.Value;
         set => result = Color.FromArgb(result.A, result.R, value, result.B);
      }

      public byte blue {
         get => _blue.Value;
         set => result = Color.FromArgb(result.A, result.R, result.G, value);
      }

      public double hue {
         get => _hue.Value;
         set {
            // Lightness is first clamped into [0.1, 0.9] and saturation is raised to at least 0.1,
            // through the backing values that the getters below read. Without this, a hue picked
            // on white (light 1, saturation 0) would leave the color unchanged. With it, the color
            // becomes light 0.9, saturation 0.1 at the chosen hue.
            _ensure_light_allows_saturation();
            _ensure_saturation_allows_hue();
            result = ColorUtils.from_ahsb(alpha, value, saturation, light);
         }
      }

      public double saturation {
         get => _saturation.Value;
         set {
            // Only lightness is clamped here, so a saturation picked on pure black or white still
            // has an effect.
            _ensure_light_allows_saturation();
            result = ColorUtils.from_ahsb(alpha, hue, value, light);
         }
      }

      public double light {
         get => _light.Value;
         set => result = ColorUtils.from_ahsb(alpha, hue, saturation, value);
      }
      
      public Color result {
         get => _color.Value;
         set {
            // The color is stored before the lookup. Only an exact color match changes the
            // selection, to the first entry that shares the color. A non-matching color leaves the
            // previous selection as it was, and this path does not call `try_select` on the
            // palettes.
            _color.Value = value;
            if(_named_color_map.try_lookup(value, out var set)) {
               _selected_named_color = set.First();
               RaisePropertyChanged(nameof(selected_named_color));
            }
         }
      }

      public LinearGradientBrush hue_gradient_brush { get; }

      public Color max_saturation => _max_saturation.Value;

      public ObservableCollection<ColorPaletteVM> palettes { get; }

      public ReadOnlyObservableCollection<IMenuItemVM> action_menu_items { get; }

      public ICollectionView all_colors_view { get; }

      public NamedColorVM selected_named_color {
         get => _selected_named_color;
         set {
            _selected_named_color = value;
            // Each palette is told about the new selection. The color is then written to `_color`
            // directly rather than through `result`, so the map lookup in that setter is skipped.
            // A null selection keeps the current color.
            foreach(var p in palettes) p.try_select(value);
            if(value != null) _color.Value = value.color;
            RaisePropertyChanged(nameof(selected_named_color));
         }
      }

      public ColorPickerVM() {
         _named_color_map = new SetMap<Color, NamedColorVM>();
         _all_colors = new ObservableAggregateCollection<NamedColorVM>();
         palettes = new ObservableCollection<ColorPaletteVM>();
         // Set up the color selector logic
         _hue_gradient_collection = new GradientStopCollection(Enumerable.Range(0, _n_hue_grad_stops).Select(
            i => new GradientStop(ColorUtils.from_ahsb(255, i * _hue_grad_increment, 1.0, 0.5), i * _hue_grad_stop_unit)));
         hue_gradient_brush = new LinearGradientBrush(_hue_gradient_collection);
         // Starts as opaque white. Every delegate property below names `result` as its dependency,
         // so each one recomputes when `result` changes.
         _color = this.backing(nameof(result), Colors.White);
         _color.Changed += (Color o, Color n) => _set_hue_gradient_brush();
         _alpha = this.backing(nameof(alpha), () => result.A, nameof(result));
         _red = this.backing(nameof(red), () => result.R, nameof(result));
         _green = this.backing(nameof(green), () => result.G, nameof(result));
         _blue = this.backing(nameof(blue), () => result.B, nameof(result));
         _hue = this.backing(nameof(hue), () => ColorUtils.hue(result), nameof(result));
         _saturation = this.backing(nameof(saturation), () => ColorUtils.saturation(result), nameof(result));
         _light = this.backing(nameof(light), () => ColorUtils.brightness(result), nameof(result));
         // Null, meaning no tooltip, unless R, G and B are all equal.
         _hue_tool_tip = this.backing(nameof(hue_tool_tip), () => (result.R != result.G || result.G != result.B) ?
            null : "(H)ue not applicable when R, G, and B are all the same (shades of gray).", nameof(result));
         _saturation_tool_tip = this.backing(nameof(saturation_tool_tip), () => 
                  (light != 0 && light != 1) ? null : "(S)aturation not Applicable when (L)ightness is 0 or 1 (black or white).",
               nameof(result));
         // The current color with saturation forced to 1.
         _max_saturation = this.backing(nameof(max_saturation),
            () => ColorUtils.from_ahsb(alpha, hue, 1, light), nameof(result));
         // Set up the color swatch logic
         all_colors_view = CollectionViewSource.GetDefaultView(_all_colors);
         // Add and Remove attach or detach palettes. Reset drops every aggregated collection and
         // re-adds all palettes now in the list. Move and Replace are ignored.
         palettes.CollectionChanged += (sender, e) => {
            switch(e.Action) {
               case NotifyCollectionChangedAction.Add: _handle_new_collections(e.NewItems); break;
               case NotifyCollectionChangedAction.Remove: _handle_removed_collections(e.OldItems); break;
               case NotifyCollectionChangedAction.Reset:
                  _all_colors.clear_collections();
                  _handle_new_collections(palettes); 
                  break;
               case NotifyCollectionChangedAction.Move:
               case NotifyCollectionChangedAction.Replace:
               default:
                  break;
            }
         };
         // Set up export palette functionality
         const string pfile = "palette files";
         const string pext = "palette";
         var palette_filter = (pfile, new[] { pext });
         // Export is enabled for any non-null palette. After a successful export, the palette's
         // `group` is set to the file, which also renames its export menu entry.
         var export_palette_cmd = FileDialogCommand.export_proto<ColorPaletteVM, ColorPalette>(
            vm => vm.to_palette(),
            vm => vm != null,
            vm => vm.group,
            error_msg_title: "Color Picker",
            on_exported: (vm, file) => vm.group = file,
            filter_items: new[] { palette_filter });

         // Set up import palette functionality
         var import_palette_cmd = FileDialogCommand.import_proto<ColorPalette>(
            p => palettes.Add(new ColorPaletteVM(p)),
            null,
            "Palette",
            "Color Picker",
            null,
            new[] { palette_filter });

         // The menu holds one export item for each palette whose `can_user_edit` is true, followed
         // by a single "Import Palette..." item.
         action_menu_items = new ReadOnlyObservableCollection<IMenuItemVM>(
            new ObservableAppendCollection<IMenuItemVM>(
               new ObservableAutoWrapper<IMenuItemVM, ColorPaletteVM>(
                  // ReSharper disable once AccessToDisposedClosure
                  new ObservableFilterCollection<ColorPaletteVM>(palettes, vm => vm.can_user_edit),
                  vm => new ExportMenuItemVM(vm, export_palette_cmd)),
               new MenuItemVM("Import Palette...", import_palette_cmd, Icons.Import)));

         // Both file commands are released when this view model is disposed.
         _dispose = Disposable.Create(export_palette_cmd,import_palette_cmd);
      }

      private void _set_hue_gradient_brush()
      {
         // The stops are updated in place, so the existing brush shows the new colors without
         // being replaced.
         for(var i = 0; i < _n_hue_grad_stops; ++i) {
            _hue_gradient_collection[i].Color = ColorUtils.from_ahsb(
               alpha,
               i * _hue_grad_increment,
               saturation,
               light);
         }
      }

      private void _ensure_light_allows_saturation()
      {
         // For example, lightness 0.95 becomes 0.9 and 0.02 becomes 0.1.
         if(light < 0.1) _light.Value = 0.1; else if(light > 0.9) _light.Value = 0.9;
      }

      private void _ensure_saturation_allows_hue()
      {
         if(saturation < 0.1) _saturation.Value = 0.1;
      }

      /// <summary>
      /// Each new palette is subscribed for selection changes, and its colors join the aggregate.
      /// The palette is also offered the picker's current selection, so it can highlight the entry
      /// if it holds it.
      /// </summary>
      private void _handle_new_collections(System.Collections.IList items) {
         foreach(ColorPaletteVM p in items) {
            p.PropertyChanged += _on_palette_property_changed;
            _all_colors.add_collection(p.named_colors);
            p.try_select(selected_named_color);
         }
      }

      /// <summary>
      /// This mirrors `_handle_new_collections`, so a removed palette no longer drives the
      /// selection and its colors leave the aggregate.
      /// </summary>
      private void _handle_removed_collections(System.Collections.IList items) {
         foreach(ColorPaletteVM p in items) {
            p.PropertyChanged -= _on_palette_property_changed;
            _all_colors.remove_collection(p.named_colors);
         }
      }

      /// <summary>
      /// Only non-null palette selections propagate. Assigning them through `selected_named_color`
      /// calls `try_select` on all palettes and sets the color.
      /// </summary>
      private void _on_palette_property_changed(object sender, PropertyChangedEventArgs e) {
         if(e.PropertyName == nameof(selected_named_color)) {
            var sp = (ColorPaletteVM)sender;
            if(sp.selected_named_color != null) selected_named_color = sp.selected_named_color;
         }
      }

      /// <summary>
      /// A menu entry whose label follows the palette's current `group`. The label is refreshed
      /// whenever that property changes, for example after an export renames it.
      /// </summary>
      private class ExportMenuItemVM : ViewModelBase, IMenuItemVM {
         private readonly DelegateProperty<string> _name;

         public ImageSource icon { get; } = Icons.Export;
         
         public ExportMenuItemVM(ColorPaletteVM palette, ICommand export_cmd) {
            _name = this.backing(nameof(name), () => $"Export '{palette.group}' Palette...");
            command = export_cmd;
            parameter = palette;
            palette.PropertyChanged += (s, e) => {
               if(e.PropertyName == nameof(palette.group)) _name.refresh();
            };
         }
         public string name => _name.Value;

         public ICommand command { get; }

         public object parameter { get; }

         public string group => "Export";
      }
   }
}
