/*
 * Turns one value into a sequence of animation frames keyed by a struct column type.
 */
using System.Collections.Generic;

namespace briribex.shell.pnl
{
	internal interface ITriggerAnimation<T, TColumn> where TColumn : struct
	{
		IEnumerable<AnimationFrame<TColumn>> on_data(T value);
	}
}
