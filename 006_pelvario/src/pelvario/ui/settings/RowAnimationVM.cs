/*
 * Edits a row's flash animation by choosing a kind and swapping in the matching editor, as the
 * cell editor does. Rows have an editor only for the background flash. load_from and assign_to
 * pass straight through to whichever editor is selected.
 */
namespace pelvario.ui.settings
{
	using pelvario.ui.utility;
	using spark;
    using System.Collections.Generic;
    using System.Linq;
	using pelvario.ui.shell;
	using pelvario.spark;

	class RowAnimationVM : ViewModelBase, IPropertyWrapperVM<RowAnimation>
	{
		readonly Property<IPropertyWrapperVM<RowAnimation>> _selected_animation;
		readonly Property<RowAnimation.AnimationTypeOneofCase> _selected_animation_type;

		/// <summary>
		/// Excludes None, so the picker lists only real kinds.
		/// </summary>
		static IEnumerable<RowAnimation.AnimationTypeOneofCase> _all_animation_types
		{
			get { return EnumHelper.get_values_except(RowAnimation.AnimationTypeOneofCase.None); }
		}

		public RowAnimationVM() : base()
		{
			_selected_animation = backing("selected_animation", (IPropertyWrapperVM<RowAnimation>)null);
			_selected_animation_type = backing("selected_animation_type", RowAnimation.AnimationTypeOneofCase.None);
			// The _background_animation field initializer has already run, so the first listed
			// kind can select its editor here.
			this.selected_animation_type = animation_types.FirstOrDefault();
		}

		public IPropertyWrapperVM<RowAnimation> selected_animation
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

		public IEnumerable<RowAnimation.AnimationTypeOneofCase> animation_types => _all_animation_types;

		public RowAnimation.AnimationTypeOneofCase selected_animation_type
		{
			get
			{
				return _selected_animation_type.Value;
			}

			set
			{
				_selected_animation_type.set(value);
				// Any other type (None) selects no editor.
				if (value == RowAnimation.AnimationTypeOneofCase.BackgroundAnimation)
				{
					_selected_animation.set(_background_animation);
				}
				else
				{
					_selected_animation.set(null);
				}
			}
		}

		readonly BackgroundAnimationVM<RowAnimation> _background_animation =
			new BackgroundAnimationVM<RowAnimation>(r => r.background_animation, (r, bga) => { r.background_animation = bga; });

		public void load_from(RowAnimation action)
		{
			// The kind is set first because it picks the editor that then reads the details; with
			// no editor, nothing is read.
			this.selected_animation_type = action.animation_type_case;
			this.selected_animation?.load_from(action);
		}

		public void assign_to(RowAnimation action)
		{
			// With no editor selected, the definition is left as it was.
			this.selected_animation?.assign_to(action);
		}
	}
}
