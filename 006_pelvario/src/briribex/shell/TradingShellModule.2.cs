// More of TradingShellModule.cs: the plain types its notification service shares with the settings
// and the alerts (time-stamped data, the sound notifications and their attributes), apart so that
// they build without the shell module's window factories; and the previous state of an order.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Media;
using briribex.api;
using briribex.api.orderman;
using pelvario;
using pelvario.utils;
using NLog;

namespace briribex.shell
{
	static class NotificationServiceDataCacheExtensions
	{
		/// <summary>
		/// Gets the previous state of the order before the last update.
		/// May return null if a previous order state doesn't exist.
		/// </summary>
		public static OrderSecurity? get_previous_order_state(
			this INotificationServiceDataCache notification_service_data_cache,
			uint key
		)
		{
			// At least two entries are needed. For a history [a, b, c] this returns b, the entry
			// before the latest.
			if( notification_service_data_cache.order_history.TryGetValue( key, out var buffer ) && buffer.Count > 1 ) {
				return buffer[ buffer.Count - 2 ].data;
			}
			return null;
		}
	}

	struct TimeStampedData<T>
	{
		public TimeStampedData( T data, DateTime time_stamp )
		{
			this.data = data;
			this.time_stamp = time_stamp;
		}

		public readonly T data;
		public readonly DateTime time_stamp;
	}

	class LicenseAttribute : Attribute
	{
		public LicenseAttribute( LicenseType license_type, string name, string author = null, string email = null,
			string link = null )
		{
			this.license_type = license_type;
			this.name = name;
			this.author = author;
			this.email = email;
			this.link = link;
		}

		public readonly LicenseType license_type;
		public readonly string name;
		public readonly string author;
		public readonly string link;
		public readonly string email;
	}

	class SilenceBufferAttribute : Attribute
	{
		public SilenceBufferAttribute( int start_position )
		{
			this.start_position = start_position;
		}

		public readonly int start_position;
	}

	[ProtoBuf.ProtoContract]
	class SoundNotification : IEquatable<SoundNotification>
	{
		/// <summary>
		/// Returns a new instance on each read. All of them compare equal, since equality is by
		/// value.
		/// </summary>
		public static SoundNotification empty => new SoundNotification();

		public enum SystemSound
		{
			[License( LicenseType.AttributionLicense, "Game Sound Correct", "sound_author_a",
				"sound_author_a@mail.example", "https://freesound.org/people/sound_author_a" )]
			GameCorrect,
			[License( LicenseType.AttributionLicense, "Game Sound Wrong", "sound_author_a",
				"sound_author_a@mail.example", "https://freesound.org/people/sound_author_a" )]
			GameIncorrect,
			[License( LicenseType.PublicDomain, "Game Over Arcade", "sound_author_b", null,
				"https://freesound.org/people/sound_author_b/sounds/" )]
			GameOverArcade,
			[SilenceBuffer( 100000 )]
			[License( LicenseType.PublicDomain, "Whistle", "sound_author_c", null,
				"https://freesound.org/people/sound_author_c/sounds" )]
			Whistle,
			[License( LicenseType.PublicDomain, "Powerup", "sound_author_d", null,
				"https://freesound.org/people/sound_author_d/sounds/" )]
			Powerup,
			[SilenceBuffer( 130000 )]
			[License( LicenseType.AttributionLicense, "Bell, Counter, A", "sound_author_e of Freesound.org", null,
				"https://sound-author-e.example" )]
			BellCounter,
			[License( LicenseType.PublicDomain, "Cash Register Purchase", "sound_author_f", null,
				"https://freesound.org/people/sound_author_f/sounds/" )]
			CashRegister,
			[License( LicenseType.PublicDomain, "1911 Reload", "sound_author_g", null,
				"https://freesound.org/people/sound_author_d/sounds/" )]
			Reload
		}

		public enum SoundTypeOneofCase
		{
			None = 0,
			System,
			[global::System.ComponentModel.Description( "From File" )]
			Uri
		}

		public SoundTypeOneofCase sound_type_case
		{
			get {
				// The setters keep at most one field set, so the order of these checks only
				// matters for the empty case, which gives None.
				if( _system_sound.HasValue ) {
					return SoundTypeOneofCase.System;
				}
				if( !string.IsNullOrEmpty( _uri_sound ) ) {
					return SoundTypeOneofCase.Uri;
				}
				return SoundTypeOneofCase.None;
			}
		}

		[ProtoBuf.ProtoMember( 1 )]
		public SystemSound? system_sound
		{
			get => _system_sound;
			// A non-null value clears the uri first, so only one sound source is ever set. Setting
			// null clears only this field.
			set => _set( ref _system_sound, value );
		}

		[ProtoBuf.ProtoMember( 2 )]
		public string uri_sound
		{
			get => _uri_sound;
			// A non-null uri clears the system sound first. An empty uri also clears it, but then
			// sound_type_case reports None.
			set => _set_ref_type( ref _uri_sound, value );
		}

		public bool Equals( SoundNotification other )
		{
			return
				other != null &&
				_system_sound == other._system_sound &&
				_uri_sound == other._uri_sound;
		}

		public override bool Equals( object obj )
		{
			return Equals( obj as SoundNotification );
		}

		public override int GetHashCode()
		{
			// Uses the same two fields as Equals, so equal notifications hash alike as set and
			// dictionary keys.
			return briribex.utils.EqualityComparer.auto_phase(
				_system_sound.GetHashCode(),
				_uri_sound?.GetHashCode() ?? 0
			);
		}

		private void _set<T>(ref T? field, T? value) where T : struct
		{
			if( value.HasValue ) {
				_clear_values();
			}
			field = value;
		}

		private void _set_ref_type<T>( ref T field, T value ) where T : class
		{
			if( value != null ) {
				_clear_values();
			}
			field = value;
		}

		private void _clear_values()
		{
			_system_sound = null;
			_uri_sound = null;
		}

		private SystemSound? _system_sound;
		private string _uri_sound;
	}
}
