/*
 * Cell animation data for a grid comes in three shapes. CellAnimation pairs an untyped column with
 * an effect kind and a brush. Animation is a kind-and-color pair that compares by value.
 * CellAnimation<T> keeps a typed column key with an immutable list of Animations, and to_generic
 * expands that list into one CellAnimation per entry.
 */
using System;
using System.Collections.Immutable;
using System.Collections.Generic;
using System.Windows.Media;
using briribex.utils;

namespace pelvario.ui.spark {
    internal readonly struct CellAnimation {
		public enum Type {
            None,
			Border,
			Background,
			UpArrow,
			DownArrow
		}

		public readonly object column;
		public readonly Type type;
		public readonly Brush brush;

		public CellAnimation(object column, Type type, Brush brush) {
			this.column = column;
			this.type = type;
			this.brush = brush;
		}
	}


    internal readonly struct Animation: IEquatable<Animation> {
		public readonly CellAnimation.Type type;
		public readonly Color color;
		public Animation(CellAnimation.Type type, Color color) {
			this.type = type;
			this.color = color;
		}

		public bool Equals(Animation other)
		=> this.type == other.type
			&& this.color == other.color;

		public override bool Equals(object obj)
		=> obj is Animation a && Equals(a);

		/// <summary>
		/// Each part is reduced modulo 65449, which is below 65536, so the type fills the low half
		/// and the color sits above bit 16; for example, Border (1) contributes 1 to the low half.
		/// </summary>
		public override int GetHashCode()
		=> type.GetHashCode() % 65449 | color.GetHashCode() % 65449 << 16;

		public static bool operator ==(Animation a, Animation b)
		=> a.Equals(b);

		public static bool operator !=(Animation a, Animation b)
		=> !a.Equals(b);

	}

    internal readonly struct CellAnimation<T>: IEquatable<CellAnimation<T>> where T: struct {
		public readonly ImmutableList<Animation> animations;
		public readonly T column;

		/// <summary>
		/// Starts the list with this single animation; the other constructor takes a whole list.
		/// </summary>
		public CellAnimation(T column, CellAnimation.Type type, Color color) {
			this.column = column;

			animations = ImmutableList<Animation>.Empty.Add(new Animation(type, color));
		}

		public CellAnimation(T column, ImmutableList<Animation> animations) {
			this.column = column;
			this.animations = animations;
		}

		/// <summary>
		/// Builds a new SolidColorBrush on every call and boxes the typed column into the untyped
		/// field.
		/// </summary>
		public IEnumerable<CellAnimation> to_generic() {
			foreach (var a in animations) {
				yield return new CellAnimation(column, a.type, new SolidColorBrush(a.color));
			}
		}

		/// <summary>
		/// Two values are equal only when the columns match and the animation lists match as
		/// compared by safe_sequence_equals.
		/// </summary>
		public bool Equals(CellAnimation<T> other)
		=> column.Equals(other.column) && animations.safe_sequence_equals(other.animations);
	}
}
