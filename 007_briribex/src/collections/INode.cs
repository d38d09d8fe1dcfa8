/*
 * A tree node with a value and its child nodes, covariant in T.
 */
using System.Collections.Generic;

namespace briribex.collections
{
	public interface INode<out T> {
		T value { get; }
		System.Collections.Generic.IEnumerable<INode<T>> inner { get; }
	}
}
