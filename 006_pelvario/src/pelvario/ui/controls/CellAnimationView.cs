/*
 * Declares a WPF control whose look comes from a default style keyed by its own type, and which
 * exposes three dependency properties: the list of cell animation kinds to offer, the chosen kind
 * and the chosen animation object. Bindings to the chosen kind are two-way unless a binding says
 * otherwise, so a picker in the template can push the user's choice back to the bound source. A
 * static list of named border thickness presets is also supplied for the template to bind to.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace pelvario.ui.controls
{
    class CellAnimationView : System.Windows.Controls.Control
    {
        public static readonly DependencyProperty AnimationTypesProperty        = WPFHelper.create_dp<IEnumerable<CellAnimation.AnimationTypeOneofCase>, CellAnimationView>(nameof(AnimationTypes), Enumerable.Empty<CellAnimation.AnimationTypeOneofCase>());
        /// <summary>
        /// The BindsTwoWayByDefault flag makes plain bindings to SelectedAnimationType two-way, and
        /// the kind starts as None until a selection is made.
        /// </summary>
        public static readonly DependencyProperty SelectedAnimationTypeProperty = WPFHelper.create_dp<CellAnimation.AnimationTypeOneofCase, CellAnimationView>(nameof(SelectedAnimationType), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, CellAnimation.AnimationTypeOneofCase.None);
        public static readonly DependencyProperty SelectedAnimationProperty     = WPFHelper.create_dp<object, CellAnimationView>(nameof(SelectedAnimation), null);

        /// <summary>
        /// Each enumeration runs the iterator again and builds six new preset objects, ordered by
        /// thickness from 0 to 2. Presets from two separate enumerations are therefore never the
        /// same references.
        /// </summary>
        public static IEnumerable<BorderThicknessPreset> thickness_presets
        {
            get
            {
                yield return new BorderThicknessPreset("None", 0);
                yield return new BorderThicknessPreset("Very Thin", 0.5);
                yield return new BorderThicknessPreset("Thin", 0.66);
                yield return new BorderThicknessPreset("Normal", 1);
                yield return new BorderThicknessPreset("Thick", 1.5);
                yield return new BorderThicknessPreset("Very Thick", 2);
            }
        }

        /// <summary>
        /// Overriding DefaultStyleKey makes WPF look for a theme style keyed by this exact type, so
        /// the control has no visuals unless such a style exists.
        /// </summary>
        static CellAnimationView()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CellAnimationView), new FrameworkPropertyMetadata(typeof(CellAnimationView)));
        }

        public IEnumerable<CellAnimation.AnimationTypeOneofCase> AnimationTypes
        {
            // The 'as' cast gives null rather than throwing if the stored value is not a sequence
            // of this enum type.
            get { return GetValue(AnimationTypesProperty) as IEnumerable<CellAnimation.AnimationTypeOneofCase>; }
            set { SetValue(AnimationTypesProperty, value); }
        }

        public CellAnimation.AnimationTypeOneofCase SelectedAnimationType
        {
            get { return (CellAnimation.AnimationTypeOneofCase)GetValue(SelectedAnimationTypeProperty); }
            set { SetValue(SelectedAnimationTypeProperty, value); }
        }

        public object SelectedAnimation
        {
            get { return GetValue(SelectedAnimationProperty); }
            set { SetValue(SelectedAnimationProperty, value); }
        }

        /// <summary>
        /// An immutable pair of display name and thickness, set once in the constructor.
        /// </summary>
        public class BorderThicknessPreset
        {
            public BorderThicknessPreset(string name, double thickness)
            {
                this.name = name;
                this.thickness = thickness;
            }

            public string name { get; }
            public double thickness { get; }
        }
    }
}
