/*
 * Edits the sound played as a notification. A kind picker switches selected_sound between an
 * editor that picks a system sound from an enum and one that picks a custom sound URI. Both
 * editors are built once in the constructor by create_selector_vm, each with a list of choices and
 * a getter and setter for one field of SoundNotification. load_from and assign_to pass through to
 * the selected editor.
 */
namespace pelvario.ui.settings
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using pelvario.ui.shell;
	using pelvario.ui.utility;
	using pelvario.spark;
	using briribex.shell;

	class SoundAnimationVM : ViewModelBase, IPropertyWrapperVM<SoundNotification>
	{
		readonly IPropertyWrapperVM<SoundNotification> _system_sound;
		readonly IPropertyWrapperVM<SoundNotification> _custom_sound;

		readonly Property<IPropertyWrapperVM<SoundNotification>> _selected_sound;
		readonly Property<SoundNotification.SoundTypeOneofCase> _selected_sound_type;

		public SoundAnimationVM() : base()
		{
			_system_sound = create_system_sound_vm();
			// The custom sound choice list starts empty.
			_custom_sound = PropertyWrapperVMUtils.create_selector_vm<SoundNotification, string>
				("CustomSound",
				RXCollection.from_enumerable(Enumerable.Empty<string>()),
				a => a.uri_sound,
				(a, s) => { a.uri_sound = s; }
				);

			_selected_sound = backing("selected_sound", (IPropertyWrapperVM<SoundNotification>)null);
			_selected_sound_type = backing("selected_sound_type", SoundNotification.SoundTypeOneofCase.None);
			// sound_types lists only System, so the system sound editor is chosen at start.
			this.selected_sound_type = sound_types.FirstOrDefault();
		}

		public IPropertyWrapperVM<SoundNotification> selected_sound
		{
			get
			{
				return _selected_sound.Value;
			}

			set
			{
				_selected_sound.set(value);
			}
		}

		public IEnumerable<SoundNotification.SoundTypeOneofCase> sound_types => new[] { SoundNotification.SoundTypeOneofCase.System };

		public SoundNotification.SoundTypeOneofCase selected_sound_type
		{
			get
			{
				return _selected_sound_type.Value;
			}

			set
			{
				_selected_sound_type.set(value);
				// Kinds other than System and Uri leave the current editor in place rather than
				// clearing it.
				switch (value)
				{
					case SoundNotification.SoundTypeOneofCase.System:
						_selected_sound.set(_system_sound);
						break;
					case SoundNotification.SoundTypeOneofCase.Uri:
						_selected_sound.set(_custom_sound);
						break;
				}
			}
		}

		public static IPropertyWrapperVM<SoundNotification> create_system_sound_vm()
		{
			// Offers every SystemSound value; a definition with no system sound loads as the
			// enum's default value.
			return PropertyWrapperVMUtils.create_selector_vm<SoundNotification, SoundNotification.SystemSound>
				("SystemSound",
				RXCollection.from_enumerable(EnumHelper.get_values<SoundNotification.SystemSound>()),
				a => a.system_sound.GetValueOrDefault(),
				(a, s) => { a.system_sound = s; }
				);
		}

		public void load_from(SoundNotification action)
		{
			// The kind is set first, so the matching editor is the one that reads the details.
			this.selected_sound_type = action.sound_type_case;
			this.selected_sound?.load_from(action);
		}

		public void assign_to(SoundNotification action)
		{
			this.selected_sound?.assign_to(action);
		}
	}
}
