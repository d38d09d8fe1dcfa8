/*
 * An immutable frame that pairs an offset from the start of a replay with the animations to show
 * at that offset, keyed by SymbolKey.
 */
using System;
using System.Collections.Immutable;
using pelvario.ui.spark;

namespace briribex.shell.pnl
{
	internal readonly struct AnimationFrame<TColumn> where TColumn : struct
	{
		public readonly TimeSpan timestamp;
		public readonly ImmutableDictionary<SymbolKey<TColumn>, Animation> animation;

		/// <summary>
		/// A frame built this way carries an empty map, so at its offset the replay removes
		/// whatever its trigger showed before.
		/// </summary>
		public AnimationFrame(TimeSpan timestamp)
		{
			this.timestamp = timestamp;
			this.animation = ImmutableDictionary<SymbolKey<TColumn>, Animation>.Empty;
		}

		public AnimationFrame(TimeSpan timestamp, ImmutableDictionary<SymbolKey<TColumn>, Animation> animation)
		{
			this.timestamp = timestamp;
			this.animation = animation;
		}
	}
}
