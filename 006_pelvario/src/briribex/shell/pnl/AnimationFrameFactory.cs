/*
 * Builds a two-frame flash: at zero every given animation is set on the column, keyed by its type,
 * and at the duration an empty frame takes them off again.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using pelvario.ui.spark;

namespace briribex.shell.pnl
{
	internal static class AnimationFrameFactory
	{
		public static IEnumerable<AnimationFrame<TColumn>> flash<TColumn>(TColumn column, params Animation[] animation) where TColumn : struct
		{
			// Defaults to a two-second flash.
			return flash<TColumn>(column, TimeSpan.FromSeconds(2), animation);
		}

		public static IEnumerable<AnimationFrame<TColumn>> flash<TColumn>(TColumn column, TimeSpan duration, params Animation[] animation) where TColumn : struct
		{
			// Being an iterator, this map is built only when the sequence is enumerated, and again
			// on every enumeration.
			var builder = ImmutableDictionary<SymbolKey<TColumn>, Animation>.Empty;
			for (int i = 0; i < animation.Length; ++i)
				builder = builder.Add(new SymbolKey<TColumn>(column, animation[i].type), animation[i]);
			yield return new AnimationFrame<TColumn>(TimeSpan.Zero, builder);
			yield return new AnimationFrame<TColumn>(duration);
		}
	}
}
