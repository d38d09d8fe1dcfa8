using System.Collections.Generic;
using System.Linq;

namespace briribex.collections {
	/// <summary>The set of elements a SetMap holds under one key, carrying that key.</summary>
	public interface IGroupingSet<TKey, TElement> : IGrouping<TKey, TElement>, ISet<TElement> { }
}
