/*
 * Edits one column's flash animation. The user picks a kind from animation_types, and the setter
 * of selected_animation_type swaps selected_animation to the matching editor: a
 * BackgroundAnimationVM for background flashes or the nested SymbolAnimationVM for symbol flashes.
 * load_from copies a CellAnimation's column id and kind, then lets the chosen editor read the
 * details. create builds a new CellAnimation for the stored column id and lets the chosen editor
 * write into it. Both editors are created once and kept, so switching kinds back and forth keeps
 * what was entered in each.
 */
namespace pelvario.ui.settings
{
	using pelvario.ui.utility;
	using spark;
	using CellAnimation = pelvario.ui.CellAnimation;
    using pelvario.ui.controls;
    using System.Collections.Generic;
    using System.Linq;
	using pelvario.ui.shell;
	using pelvario.spark;
	using System;

	class CellAnimationVM : ViewModelBase, IValueFactory<CellAnimation>
    {
        private string _col_id;
		readonly Property<IPropertyWrapperVM<CellAnimation>> _selected_animation;

        readonly Property<CellAnimation.AnimationTypeOneofCase> _selected_animation_type;

        /// <summary>
        /// Lists every kind except None, so the picker never offers "no animation".
        /// </summary>
        static IEnumerable<CellAnimation.AnimationTypeOneofCase> _all_animation_types
        {
            get { return EnumHelper.get_values_except(CellAnimation.AnimationTypeOneofCase.None); }
		}

        public CellAnimationVM(string col_id)
        {
            this._col_id = col_id;
            _selected_animation = backing("selected_animation", (IPropertyWrapperVM<CellAnimation>)null);
            _selected_animation_type = backing("selected_animation_type", CellAnimation.AnimationTypeOneofCase.None);
            // The field initializers for the two editors run before this body, so the setter
            // already finds them built. Picking the first listed kind means an editor is shown
            // from the start.
            this.selected_animation_type = animation_types.FirstOrDefault();
        }

        public IPropertyWrapperVM<CellAnimation> selected_animation
        {
            get
            {
                return _selected_animation.Value;
            }

            set
            {
                _selected_animation.set(value);
            }
        }

        public IEnumerable<CellAnimation.AnimationTypeOneofCase> animation_types => _all_animation_types;

        public CellAnimation.AnimationTypeOneofCase selected_animation_type
        {
            get
            {
                return _selected_animation_type.Value;
            }

            set
            {
                _selected_animation_type.set(value);
                // The kind and the editor are set in the same step, so the two properties stay in
                // agreement; any kind without an editor clears selected_animation.
                switch(value)
                {
                    case CellAnimation.AnimationTypeOneofCase.BackgroundAnimation:
                        _selected_animation.set(_background_animation);
                        break;
                    case CellAnimation.AnimationTypeOneofCase.SymbolAnimation:
                        _selected_animation.set(_symbol_animation);
                        break;
                    default:
                        _selected_animation.set(null);
                        break;
                }
            }
        }

        readonly BackgroundAnimationVM<CellAnimation> _background_animation =
            new BackgroundAnimationVM<CellAnimation>(c => c.background_animation, (c, bga) => { c.background_animation = bga; });
        readonly SymbolAnimationVM _symbol_animation = new SymbolAnimationVM();

        public void load_from(CellAnimation action)
        {
            // The column id comes from the loaded definition and replaces the one given to the
            // constructor.
            this._col_id = action.column_id;
            this.selected_animation_type = action.animation_type_case;
            // The kind is set first because it decides which editor, if any, receives the details;
            // with no editor the details are not read.
            this.selected_animation?.load_from(action);
        }

        /// <summary>
        /// Edits a symbol flash: which symbol to show, its colour and an optional duration.
        /// </summary>
        public class SymbolAnimationVM : ViewModelBase, IPropertyWrapperVM<CellAnimation>, ITemplateSelectorKey
            {
            public EnabledValueVM<TimeSpan?> duration { get; } = new EnabledValueVM<TimeSpan?>();
            public ColorPickerPopupVM color { get; } = new ColorPickerPopupVM();

            readonly Property<CellAnimation.SymbolType> _selected_symbol_type;
            readonly Property<double> _border_thickness;

            public SymbolAnimationVM() : base()
                {
                _selected_symbol_type = backing("selected_symbol_type", CellAnimation.SymbolType.DollarSign);
                _border_thickness = backing("border_thickness", 0.0);
                }

            public IEnumerable<CellAnimation.SymbolType> symbol_types => EnumHelper.get_values<CellAnimation.SymbolType>();

            public CellAnimation.SymbolType selected_symbol_type
                {
                get { return _selected_symbol_type.Value; }
                set { _selected_symbol_type.set(value); }
                }

            public double border_thickness
                {
                get { return _border_thickness.Value; }
                set { _border_thickness.set(value); }
                }

            public string key => "FlashSymbol";

            public void load_from(CellAnimation action)
                {
                _selected_symbol_type.set(action.symbol_animation.symbol_type);
                this.duration.value = action.symbol_animation.duration;
                // As in the background editor, the duration is switched on only when the
                // definition holds one.
                this.duration.enabled = duration.value.HasValue;
                color.load_from(action.symbol_animation.brush);
                }

            public void assign_to(CellAnimation action)
                {
                // Replaces the whole symbol_animation part of the definition; a disabled duration
                // is stored as null.
                action.symbol_animation = new CellAnimation.SymbolAnimation(
                    symbol_type: this.selected_symbol_type,
                    brush: color.create(),
                    duration: this.duration.enabled ? this.duration.value : null
                    );
                }

            }
        public CellAnimation create()
        {
            // With no editor selected, the result holds only the column id.
            var a = new CellAnimation(_col_id);
            this.selected_animation?.assign_to(a);
            return a;
        }
    }
}
