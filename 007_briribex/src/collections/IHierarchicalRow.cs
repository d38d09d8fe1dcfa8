/*
 * Defines what a tree-shaped row exposes, meaning parent status, expansion and depth, together
 * with callbacks invoked when each of these, or its typed value, changes.
 */
using briribex.utils;

namespace briribex.collections {
	internal interface IHierarchicalRow {
		bool is_parent { get; }
		bool is_expanded { get; }
		int depth_level { get; }

		void on_is_parent_changed(bool is_parent);

		void on_is_expanded_changed(bool is_expanded);

		void on_depth_level_changed(int depth_level);
	}


	internal interface IHierarchicalRow<T> : IHierarchicalRow {
		T value { get; }

		void on_value_changed(T value);

	}
}
