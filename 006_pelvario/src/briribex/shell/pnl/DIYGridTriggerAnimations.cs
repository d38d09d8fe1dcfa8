/*
 * Builds triggers, objects that turn a value into a timestamp-ordered sequence of animation
 * frames, and combinators over them. A delta trigger compares each value with the previous one and
 * flashes an up or down arrow on its column. wrap projects rows to values, where filters them,
 * append merges two triggers' frames by timestamp, and zip_indefinite_frame overlays animations
 * that persist while a function of the value returns any. The results are registered with the grid
 * animation model, which replays their frames.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Media;
using pelvario.ui.spark;

namespace briribex.shell.pnl
{
	internal static class DIYGridTriggerAnimations
	{
		private static readonly TimeSpan _default_flash_duration = TimeSpan.FromSeconds(2);

		/// <summary>
		/// Wraps a delegate as a trigger; any state the delegate keeps between calls is its own.
		/// </summary>
		public static ITriggerAnimation<T, TColumn> create<T, TColumn>(Func<T, IEnumerable<AnimationFrame<TColumn>>> animate) where TColumn : struct => new AnonymousAnimator<T, TColumn>(animate);

		public static ITriggerAnimation<T, TColumn> delta_trigger<T, TColumn>(TColumn column, Color increase, Color decrease) where T : struct, IComparable<T> where TColumn : struct => new DeltaTimeline<T, TColumn>(column, increase, decrease, _default_flash_duration);

		/// <summary>
		/// This overload needs no IComparable constraint on T since the comparer decides the order.
		/// </summary>
		public static ITriggerAnimation<T, TColumn> delta_trigger<T, TColumn>(TColumn column, Color increase, Color decrease, IComparer<T> comparer) where T : struct where TColumn : struct => new DeltaTimeline<T, TColumn>(column, increase, decrease, _default_flash_duration, comparer);

		public static ITriggerAnimation<T, TColumn> delta_trigger<T, TColumn>(TColumn column, Color increase, Color decrease, TimeSpan flash_duration) where T : struct, IComparable<T> where TColumn : struct => new DeltaTimeline<T, TColumn>(column, increase, decrease, flash_duration);

		/// <summary>
		/// The trigger for rows whose select value it animates.
		/// </summary>
		public static ITriggerAnimation<TRow, TColumn> wrap<T, TRow, TColumn>(this ITriggerAnimation<T, TColumn> trigger, Func<TRow, T> select) where TColumn : struct => create<TRow, TColumn>(r => trigger.on_data(select(r)));

		/// <summary>
		/// At equal offsets the first trigger's entries win over the second's on the same key.
		/// </summary>
		public static ITriggerAnimation<T, TColumn> append<T, TColumn>(this ITriggerAnimation<T, TColumn> first, ITriggerAnimation<T, TColumn> second) where TColumn : struct => new AppendTrigger<T, TColumn>(first, second);

		public static ITriggerAnimation<T, TColumn> zip_indefinite_frame<T, TColumn>(this ITriggerAnimation<T, TColumn> trigger, Func<T, ImmutableDictionary<SymbolKey<TColumn>, Animation>> get_indefinite) where TColumn : struct => new IndefiniteFrameZipper<T, TColumn>(trigger, get_indefinite);

		/// <summary>
		/// When the predicate fails, no frames come back, so the model neither resets nor versions
		/// the trigger, and a wrapped delta trigger never sees that value.
		/// </summary>
		public static ITriggerAnimation<T, TColumn> where<T, TColumn>(this ITriggerAnimation<T, TColumn> trigger, Func<T, bool> predicate) where T : struct, IComparable<T> where TColumn : struct => new WhereTrigger<T, TColumn>(trigger, predicate);

		private class DeltaTimeline<T, TColumn> : ITriggerAnimation<T, TColumn> where T : struct where TColumn : struct
		{
			private readonly TColumn _column;
			private readonly Color _increase_color, _decrease_color;
			private readonly TimeSpan _flash_duration;
			private readonly IComparer<T> _comparer;
			/// <summary>
			/// Starts as default(T), so the first value is compared against it: for int, a first
			/// value of 5 flashes the up arrow and 0 shows nothing.
			/// </summary>
			private T _last_value;

			public DeltaTimeline(TColumn column, Color increase, Color decrease, TimeSpan flash_duration) : this(column, increase, decrease, flash_duration, Comparer<T>.Default) { }

			public DeltaTimeline(TColumn column, Color increase, Color decrease, TimeSpan flash_duration, IComparer<T> comparer)
			{
				_column = column;
				_increase_color = increase;
				_decrease_color = decrease;
				_flash_duration = flash_duration;
				_comparer = comparer;
			}

			public IEnumerable<AnimationFrame<TColumn>> on_data(T value)
			{
				var c = _comparer.Compare(value, _last_value);
				// Stored before the result is chosen, so equal values also become the new
				// baseline.
				_last_value = value;
				if (c > 0)
					return AnimationFrameFactory.flash(_column, new Animation(CellAnimation.Type.UpArrow, _increase_color));
				if (c < 0)
					return AnimationFrameFactory.flash(_column, new Animation(CellAnimation.Type.DownArrow, _decrease_color));
				// No frames on an unchanged value, so whatever animation is showing is left alone.
				return Enumerable.Empty<AnimationFrame<TColumn>>();
			}
		}

		private class WhereTrigger<T, TColumn> : ITriggerAnimation<T, TColumn>	where T : struct, IComparable<T> where TColumn : struct
		{
			private readonly ITriggerAnimation<T, TColumn> _trigger;
			private readonly Func<T, bool> _predicate;
			public WhereTrigger(ITriggerAnimation<T, TColumn> trigger, Func<T, bool> predicate)
			{
				_trigger = trigger;
				_predicate = predicate;
			}
			public IEnumerable<AnimationFrame<TColumn>> on_data(T value) => _predicate(value) ? _trigger.on_data(value) : Enumerable.Empty<AnimationFrame<TColumn>>();
		}

		/// <summary>
		/// Merges the sequences assuming each is sorted by ascending offset. Both inner triggers
		/// run when this sequence is first enumerated, not when on_data is called.
		/// </summary>
		private class AppendTrigger<T, TColumn> : ITriggerAnimation<T, TColumn> where TColumn : struct
		{
			private readonly ITriggerAnimation<T, TColumn> _first, _second;

			public AppendTrigger(ITriggerAnimation<T, TColumn> first, ITriggerAnimation<T, TColumn> second)
			{
				_first = first;
				_second = second;
			}

			public IEnumerable<AnimationFrame<TColumn>> on_data(T value)
			{
				var first_frames = _first.on_data(value);
				var second_frames = _second.on_data(value);
				var first_en = first_frames.GetEnumerator();
				var second_en = second_frames.GetEnumerator();
				// Example: first yields 0 and 2s, second 0 and 1s. The frames at 0 are merged, 1s
				// comes from second, second runs out, and remaining_first yields 2s.
				while (first_en.MoveNext())
				{
					if (!second_en.MoveNext())
						goto remaining_first;
					merge:
					while (first_en.Current.timestamp < second_en.Current.timestamp)
					{
						yield return first_en.Current;
						if (!first_en.MoveNext())
							goto remaining_second;
					}
					while (second_en.Current.timestamp < first_en.Current.timestamp)
					{
						yield return second_en.Current;
						if (!second_en.MoveNext())
							goto remaining_first;
					}
					// After both loops the offsets are equal unless the second loop stepped past
					// first, which the goto merge below handles.
					if (first_en.Current.timestamp == second_en.Current.timestamp)
					{
						// First's map is kept whole; second's entries are added only for keys
						// first lacks.
						var a = first_en.Current.animation;
						foreach (var animation in second_en.Current.animation)
						{
							if (!a.ContainsKey(animation.Key))
								a = a.Add(animation.Key, animation.Value);
						}
						yield return new AnimationFrame<TColumn>(first_en.Current.timestamp, a);
					}
					else
						goto merge;
				}
				// Reached after an equal pair or with first empty, so second must move past the
				// frame it is on before its leftovers are sent.
				if (second_en.MoveNext())
					goto remaining_second;
				yield break;

				remaining_first:
				do
				{
					yield return first_en.Current;
				} while (first_en.MoveNext());
				yield break;

				remaining_second:
				do
				{
					yield return second_en.Current;
				} while (second_en.MoveNext());
			}
		}

		private class AnonymousAnimator<T, TColumn> : ITriggerAnimation<T, TColumn> where TColumn : struct
		{
			private readonly Func<T, IEnumerable<AnimationFrame<TColumn>>> _on_data;
			public AnonymousAnimator(Func<T, IEnumerable<AnimationFrame<TColumn>>> on_data) => _on_data = on_data;
			public IEnumerable<AnimationFrame<TColumn>> on_data(T value) => _on_data(value);
		}

		/// <summary>
		/// Overlays animations returned by the function onto the trigger's frames, and sends one
		/// clearing frame when they stop.
		/// </summary>
		private class IndefiniteFrameZipper<T, TColumn> : ITriggerAnimation<T, TColumn> where TColumn : struct
		{
			private readonly ITriggerAnimation<T, TColumn> _trigger;
			private readonly Func<T, ImmutableDictionary<SymbolKey<TColumn>, Animation>> _get_indefinite;
			/// <summary>
			/// Whether the previous value produced indefinite animations.
			/// </summary>
			private bool _active;

			public IndefiniteFrameZipper(ITriggerAnimation<T, TColumn> trigger, Func<T, ImmutableDictionary<SymbolKey<TColumn>, Animation>> get_indefinite)
			{
				_get_indefinite = get_indefinite;
				_trigger = trigger;
			}

			public IEnumerable<AnimationFrame<TColumn>> on_data(T value)
			{
				// Materialized so the frames can be tested and then enumerated without running the
				// inner trigger twice; a null result stays null.
				IEnumerable<AnimationFrame<TColumn>> frames = _trigger.on_data(value)?.ToList();
				var indef = _get_indefinite(value);
				if (indef != null && indef.Count > 0)
				{
					_active = true;
					// SetItems lets the indefinite entries replace the trigger's on equal keys,
					// including on a flash's closing empty frame, so they outlast the flash. With
					// no frames, one zero frame carries them and nothing later removes them.
					return frames != null && frames.Any() ? frames.Select(f => new AnimationFrame<TColumn>(f.timestamp, f.animation.SetItems(indef))).ToList() : new AnimationFrame<TColumn>[] { new AnimationFrame<TColumn>(TimeSpan.Zero, indef) };
				}
				else if (_active)
				{
					_active = false;
					// With no frames, an empty zero frame still makes the model reset this
					// trigger's symbols, which clears the indefinite animations.
					return frames != null && frames.Any() ? frames : new AnimationFrame<TColumn>[] { new AnimationFrame<TColumn>(TimeSpan.Zero, ImmutableDictionary<SymbolKey<TColumn>, Animation>.Empty) };
				}
				// Neither state applies, so the trigger's own frames pass through unchanged.
				return frames;
			}
		}
	}
}
