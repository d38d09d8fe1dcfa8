/*
 * Holds one animation for a grid cell as a oneof that is either a background animation or a symbol
 * animation. Each kind is kept in two forms, a serializable proto struct and a runtime data
 * object, and each getter builds the missing form from the other on first read and caches it. A
 * non-null assignment through any setter first clears all four backing fields, so at most one kind
 * is set at a time. Equality and hashing work on the proto forms, and get_duration reports the
 * active kind's duration.
 */
using System;
using System.Windows.Media;

namespace pelvario.ui
{
	[ProtoBuf.ProtoContract]
	class CellAnimation : IEquatable<CellAnimation>
	{
		/// <summary>
		/// Column the animation applies to; only the one-argument constructor sets it, and it takes
		/// no part in Equals or GetHashCode.
		/// </summary>
		[ProtoBuf.ProtoMember( 1 )] public readonly string column_id;

		private BackgroundAnimationProto? _background_animation_proto;
		private BackgroundAnimation       _background_animation;

		private SymbolAnimationProto? _symbol_animation_proto;
		private SymbolAnimation       _symbol_animation;

		/// <summary>
		/// Reads through the proto getters rather than the fields, so an animation set only as a
		/// data object still counts, and its proto form gets built and cached as a side effect;
		/// background is checked first.
		/// </summary>
		public AnimationTypeOneofCase animation_type_case
		{
			get
			{
				if( background_animation_proto != null ) return AnimationTypeOneofCase.BackgroundAnimation;
				if( symbol_animation_proto     != null ) return AnimationTypeOneofCase.SymbolAnimation;

				return AnimationTypeOneofCase.None;
			}
		}

		public CellAnimation() {}
		public CellAnimation( string column_id ) => this.column_id = column_id;

		/// <summary>
		/// Null when no animation is set; otherwise the active kind's data object is built from its
		/// proto if needed and its duration returned.
		/// </summary>
		public TimeSpan? get_duration()
		{
			switch( animation_type_case )
			{
				case AnimationTypeOneofCase.BackgroundAnimation: return background_animation.duration;
				case AnimationTypeOneofCase.SymbolAnimation:     return symbol_animation.duration;
				default:                                         return null;
			}
		}

		#region Animation
		public enum AnimationTypeOneofCase
		{
			None = 0,
			BackgroundAnimation = 1,
			SymbolAnimation = 2,
		}
		#endregion

		#region Types
		[ProtoBuf.ProtoMember( 2 )] 
		public BackgroundAnimationProto? background_animation_proto
		{
			get 
			{
				// Converts only when the proto is missing and caches the result, so later reads
				// and serialization reuse it.
				if( _background_animation_proto == null && _background_animation != null )
				{
					_background_animation_proto = _background_animation.to_proto();
				}

				return _background_animation_proto;
			}
			// The deserializer assigns through this setter; a non-null value clears the symbol
			// animation and any cached data form, so the data getter later rebuilds from this
			// proto.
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
			// Assigning null clears only this field, while a non-null value first drops every form
			// of both kinds.
			set => _set_ref_type( ref _background_animation, value );
		}

		[ProtoBuf.ProtoMember( 3 )] 
		public SymbolAnimationProto? symbol_animation_proto
		{
			get
			{
				if( _symbol_animation_proto == null && _symbol_animation != null )
				{
					_symbol_animation_proto = _symbol_animation.to_proto();
				}

				return _symbol_animation_proto;
			}
			private set => _set( ref _symbol_animation_proto, value );
		}
		public SymbolAnimation symbol_animation
		{
			get
			{
				if( _symbol_animation == null && _symbol_animation_proto != null )
				{
					_symbol_animation = _symbol_animation_proto.Value.to_data();
				}

				return _symbol_animation;
			}
			set => _set_ref_type( ref _symbol_animation, value );
		} 
		#endregion

		public bool Equals( CellAnimation other )
		{
			if( other == null ) return false;

			// Reading animation_type_case on both sides also builds any missing proto forms, which
			// the switch relies on when it reads the proto fields directly with .Value.
			var type = animation_type_case;
			if( type != other.animation_type_case ) return false;

			switch( type )
			{
				case AnimationTypeOneofCase.BackgroundAnimation: return _background_animation_proto.Value.Equals( other._background_animation_proto.Value );
				case AnimationTypeOneofCase.SymbolAnimation:     return _symbol_animation_proto    .Value.Equals( other._symbol_animation_proto    .Value );
				case AnimationTypeOneofCase.None:                return true;
				default:  throw ExceptionHelper.unexpected_oneof_case( type );
			}
		}

		public override bool Equals( object obj ) => Equals( obj as CellAnimation );

		public override int GetHashCode()
		{
			// Reading the case first fills the proto field hashed below; hashing the same proto
			// that Equals compares, mixed with the kind, keeps equal instances on equal hashes,
			// and no animation contributes 0.
			var type = animation_type_case;

			int hash;
			switch( type )
			{
				case AnimationTypeOneofCase.BackgroundAnimation: hash = _background_animation_proto.GetHashCode(); break;
				case AnimationTypeOneofCase.SymbolAnimation:     hash = _symbol_animation_proto   .GetHashCode(); break;
				case AnimationTypeOneofCase.None:                hash = 0;    break;
				default: throw ExceptionHelper.unexpected_oneof_case( type );
			}
			
			return briribex.utils.EqualityComparer.phase_hash( hash, (int) type, 1087 );
		}

		#region Utility
		/// <summary>
		/// _set_ref_type and _set make the properties behave as a oneof: a non-null value wipes all
		/// forms of both kinds before being stored, while null clears only the one field.
		/// </summary>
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
			_symbol_animation_proto = null;
			_symbol_animation = null;
		} 
		#endregion

		#region Symbol Animation
		/// <summary>
		/// Non-positive seconds mean no duration: 1.5 gives a 1.5-second TimeSpan, while 0 or -1
		/// give null.
		/// </summary>
		private static TimeSpan? _get_duration( float seconds ) => seconds > 0 ? ( TimeSpan? ) TimeSpan.FromSeconds( seconds ) : null;

		public enum SymbolType
		{
			DollarSign,
			UpArrow,
			DownArrow,
		}

		[ProtoBuf.ProtoContract]
		public struct SymbolAnimationProto : IEquatable<SymbolAnimationProto>
		{
			[ProtoBuf.ProtoMember( 1 )] private readonly SymbolType                   _symbol_type;
			[ProtoBuf.ProtoMember( 2 )] private readonly briribex.proto.ColorOpacityProto _color;
			[ProtoBuf.ProtoMember( 3 )] private readonly float                        _seconds;

			public SymbolAnimationProto( SymbolType symbol_type, briribex.proto.ColorOpacityProto color, float seconds )
			{
				_symbol_type = symbol_type;
				_color       = color;
				_seconds     = seconds;
			}

			public SymbolType                    symbol_type => _symbol_type;
			public briribex.proto.ColorOpacityProto  color       => _color;
			
			public TimeSpan?          duration()  => _get_duration( _seconds );
			public SymbolAnimation   to_data()    => new SymbolAnimation( this );

			/// <summary>
			/// Field-wise equality, with the float seconds compared exactly.
			/// </summary>
			public bool Equals( SymbolAnimationProto other ) => _symbol_type == other._symbol_type && _color == other._color && _seconds == other._seconds;

			public override bool Equals( object obj ) { if( obj is SymbolAnimationProto that ) return Equals( that ); return false; }
			public override int  GetHashCode()        => briribex.utils.EqualityComparer.aggregate_hash( ( int ) _symbol_type, _color.GetHashCode(), _seconds.GetHashCode() );
		}

		public class SymbolAnimation
		{
			/// <summary>
			/// Builds the brush from the stored colour and freezes it, making the WPF brush
			/// immutable and usable from other threads.
			/// </summary>
			public                  SymbolAnimation( SymbolAnimationProto proto )
			{
				symbol_type = proto.symbol_type;
				brush       = proto.color.to_brush();
				brush.Freeze();

				duration    = proto.duration();
			}
			public                  SymbolAnimation( SymbolType symbol_type, SolidColorBrush brush, TimeSpan? duration )
			{
				this.symbol_type = symbol_type;
				this.brush       = brush;
				this.duration    = duration;
			}

			public SymbolType symbol_type { get; }
			public SolidColorBrush brush { get; }
			public TimeSpan? duration { get; }

			/// <summary>
			/// A null duration is written as 0 seconds, which _get_duration reads back as null; a
			/// 2.5-second duration round-trips as 2.5f.
			/// </summary>
			public SymbolAnimationProto to_proto() => new SymbolAnimationProto( symbol_type, briribex.proto.ColorOpacityProto.from_brush( brush ), ( float ) ( duration ?.TotalSeconds ?? 0 ) );
		} 
		#endregion
	}
}
