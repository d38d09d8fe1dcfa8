/*
 * Holds a row animation as an optional background animation, kept both as a serializable proto and
 * as a runtime data object, each built from the other on first read and cached. It uses the oneof
 * pattern of CellAnimation with a single kind, so animation_type_case is BackgroundAnimation or
 * None, and get_duration is null for None.
 */
using System;
using static pelvario.ui.controls.DIYGrid;

namespace pelvario.ui
{
	[ProtoBuf.ProtoContract]
	class RowAnimation
	{
		private BackgroundAnimationProto? _background_animation_proto;
		private BackgroundAnimation		  _background_animation;

		public AnimationTypeOneofCase animation_type_case
		{
			get
			{
				// Reads through the proto getter, so a value set only as a data object still
				// counts and gets its proto form cached.
				if( background_animation_proto != null ) return AnimationTypeOneofCase.BackgroundAnimation;

				return AnimationTypeOneofCase.None;
			}
		}

		public RowAnimation() {}
		public RowAnimation( string column_name ) {}

		public TimeSpan? get_duration()
		{
			switch( animation_type_case )
			{
				case AnimationTypeOneofCase.BackgroundAnimation: return background_animation.duration;
				default:                                         return null;
			}
		}

		#region Animation
		public enum AnimationTypeOneofCase
		{
			None = 0,
			BackgroundAnimation = 1,
		}
		#endregion

		#region Types
		[ProtoBuf.ProtoMember( 1 )] 
		public BackgroundAnimationProto? background_animation_proto
		{
			get 
			{
				if( _background_animation_proto == null && _background_animation != null )
				{
					_background_animation_proto = _background_animation.to_proto();
				}

				return _background_animation_proto;
			}
			private set => _set( ref _background_animation_proto, value );
		}
		public BackgroundAnimation background_animation
		{
			get
			{
				if( _background_animation == null && _background_animation_proto != null )
				{
					_background_animation = _background_animation_proto.Value.to_data();
				}

				return _background_animation;
			}
			// A non-null value also clears the proto, so the proto getter regenerates it from this
			// object.
			set => _set_ref_type( ref _background_animation, value );
		} 
		#endregion

		#region Utility
		private void _set_ref_type<T>( ref T field, T value ) where T : class
		{
			if( value != null )
				_clear_values();
			field = value;
		}

		private void _set<T>( ref T? proto_field, T? value ) where T : struct
		{ 
			if( value != null )
				_clear_values();
			proto_field = value;
		}

		private void _clear_values()
		{
			_background_animation_proto = null;
			_background_animation = null;
		} 
		#endregion
	}
}
