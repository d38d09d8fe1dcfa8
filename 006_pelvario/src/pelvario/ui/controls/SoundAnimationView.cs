/*
 * A WPF control that exposes the bus, the available notification sound types, the selected type
 * and the selected sound as dependency properties for its default style. Static converters turn a
 * SystemSound into its license text, clipboard text or link, and a static command plays a sound
 * for preview. The static constructor points the default style key at this class, so the control's
 * look comes from a style keyed to its type.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Data;
using System.Text;
using briribex.api;
using briribex.shell;

namespace pelvario.ui.controls {
	internal class SoundAnimationView : Control {
		/// <summary>
		/// Both converters share _get_license_info. The display version adds the click hint and the
		/// clipboard version leaves it out.
		/// </summary>
		public static IValueConverter LicenseInfoTextConverter = converters.ValueConverter.create<SoundNotification.SystemSound, string>(s => _get_license_info(s, true));
		public static IValueConverter LicenseInfoClipboardTextConverter = converters.ValueConverter.create<SoundNotification.SystemSound, string>(s => _get_license_info(s, false));
		/// <summary>
		/// Yields null for any value that is not a SystemSound, or for a sound without a
		/// LicenseAttribute.
		/// </summary>
		public static IValueConverter SoundTypeToUriConverter = new converters.AnonymousValueConverter(obj => {
			if(!(obj is SoundNotification.SystemSound sys_sound))
				return null;
			var license_info = ui.utility.EnumHelper.get_attribute<SoundNotification.SystemSound, LicenseAttribute>(sys_sound);
			return license_info?.link;
		});

		public static readonly DependencyProperty BusProperty = WPFHelper.create_dp<IBus, SoundAnimationView>(nameof(Bus), null);
		public static readonly DependencyProperty SoundTypesProperty		 = WPFHelper.create_dp<IEnumerable<SoundNotification.SoundTypeOneofCase>, SoundAnimationView>(nameof(SoundTypes), Enumerable.Empty<SoundNotification.SoundTypeOneofCase>());
		/// <summary>
		/// Defaults to None and binds two-way by default, so a selection made in the control flows
		/// back to the bound source.
		/// </summary>
		public static readonly DependencyProperty SelectedSoundTypeProperty	 = WPFHelper.create_dp<SoundNotification.SoundTypeOneofCase, SoundAnimationView>(nameof(SelectedSoundType), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, SoundNotification.SoundTypeOneofCase.None);
		public static readonly DependencyProperty SelectedSoundProperty	 = WPFHelper.create_dp<object, SoundAnimationView>(nameof(SelectedSound), (object)null);

		static SoundAnimationView() {
			DefaultStyleKeyProperty.OverrideMetadata(typeof(SoundAnimationView), new FrameworkPropertyMetadata(typeof(SoundAnimationView)));
		}

		public IBus Bus {
			get { return GetValue(BusProperty) as IBus; }
			set { SetValue(BusProperty, value); }
		}
		/// <summary>
		/// A new command is built on every read. Executing it passes the SystemSound parameter to
		/// NAudioPlayer.play.
		/// </summary>
		public static ICommand PreviewSoundCommand => new DelegateCommand<SoundNotification.SystemSound>(NAudioPlayer.play);

		public IEnumerable<SoundNotification.SoundTypeOneofCase> SoundTypes {
			get { return GetValue(SoundTypesProperty) as IEnumerable<SoundNotification.SoundTypeOneofCase>; }
			set { SetValue(SoundTypesProperty, value); }
		}
		public SoundNotification.SoundTypeOneofCase SelectedSoundType {
			get { return (SoundNotification.SoundTypeOneofCase)GetValue(SelectedSoundTypeProperty); }
			set { SetValue(SelectedSoundTypeProperty, value); }
		}
		public object SelectedSound {
			get { return GetValue(SelectedSoundProperty); }
			set { SetValue(SelectedSoundProperty, value); }
		}
		/// <summary>
		/// Joins the present license fields in the order name, author, email, link. For example, a
		/// name N, author A and link L with the hint give "\"N\" by A", then L, then "(Click to
		/// play, Ctrl+Click to copy to clipboard)" on three lines. Without the hint, the result is
		/// the first two of those lines.
		/// </summary>
		private static string _get_license_info(SoundNotification.SystemSound s, bool append_click_hint = false) {
			var license_info = ui.utility.EnumHelper.get_attribute<SoundNotification.SystemSound, LicenseAttribute>(s);
			// With no LicenseAttribute the result is null, and the converters pass that null on as
			// the bound value.
			if(license_info == null)
				return null;
			var sb = new StringBuilder("\"" + license_info.name + "\"");
			if(!string.IsNullOrEmpty(license_info.author)) {
				sb.AppendLine(" by " + license_info.author);
			}
			if(!string.IsNullOrEmpty(license_info.email)) {
				sb.AppendLine("Email: " + license_info.email);
			}
			if(!string.IsNullOrEmpty(license_info.link)) {
				// For display, the link ends with a line break so the hint starts its own line.
				// The clipboard text ends at the bare link with no trailing newline.
				if(append_click_hint) {
					sb.AppendLine(license_info.link);
				} else {
					sb.Append(license_info.link);
				}
			}
			if(append_click_hint) {
				var hint = "Click to play, Ctrl+Click to copy to clipboard";
				sb.Append("("+hint+")");
			}
			return sb.ToString();
		}
	}
}
