/*
 * Declares a WPF control, styled by a default style keyed to its type, for choosing a row
 * animation. It exposes the offered row animation kinds, the chosen kind and the chosen animation
 * object as dependency properties. Bindings to the chosen kind are two-way unless a binding says
 * otherwise. It also offers the same static border thickness presets as a static list for its
 * template.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace pelvario.ui.controls
{
    class RowAnimationActionView : System.Windows.Controls.Control
    {
        public static readonly DependencyProperty AnimationTypesProperty        = WPFHelper.create_dp<IEnumerable<RowAnimation.AnimationTypeOneofCase>, RowAnimationActionView>(nameof(AnimationTypes), Enumerable.Empty<RowAnimation.AnimationTypeOneofCase>());
        /// <summary>
        /// Because of BindsTwoWayByDefault, a selector bound to this property writes the user's
        /// choice back to the source without an explicit Mode. The initial kind is None.
        /// </summary>
        public static readonly DependencyProperty SelectedAnimationTypeProperty = WPFHelper.create_dp<RowAnimation.AnimationTypeOneofCase, RowAnimationActionView>(nameof(SelectedAnimationType), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, RowAnimation.AnimationTypeOneofCase.None);
        public static readonly DependencyProperty SelectedAnimationProperty     = WPFHelper.create_dp<object, RowAnimationActionView>(nameof(SelectedAnimation), null);

        /// <summary>
        /// The iterator runs again on each enumeration and yields six fresh presets, rising from 0
        /// to 2. Code comparing presets by reference across enumerations will not find matches.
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
        /// WPF applies only a style keyed by this type to the control; without one the control
        /// renders nothing.
        /// </summary>
        static RowAnimationActionView()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RowAnimationActionView), new FrameworkPropertyMetadata(typeof(RowAnimationActionView)));
        }

        public IEnumerable<RowAnimation.AnimationTypeOneofCase> AnimationTypes
        {
            // If the stored value is not a sequence of RowAnimation kinds, the getter yields null
            // instead of throwing.
            get { return GetValue(AnimationTypesProperty) as IEnumerable<RowAnimation.AnimationTypeOneofCase>; }
            set { SetValue(AnimationTypesProperty, value); }
        }

        public RowAnimation.AnimationTypeOneofCase SelectedAnimationType
        {
            get { return (RowAnimation.AnimationTypeOneofCase)GetValue(SelectedAnimationTypeProperty); }
            set { SetValue(SelectedAnimationTypeProperty, value); }
        }

        public object SelectedAnimation
        {
            get { return GetValue(SelectedAnimationProperty); }
            set { SetValue(SelectedAnimationProperty, value); }
        }

        /// <summary>
        /// Holds an immutable display name and thickness value, set only through the constructor.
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
