/*
 * Builds a keyed tree from flat values whose parent is named by key, and exposes it as observable
 * update streams. Every node is recorded in _index by its key. A value whose parent is not yet
 * present is parked under the root, and its key is recorded in _nursery under the missing parent
 * key. Adding that parent later moves the parked nodes beneath it. Subscriptions come from the
 * root node: the whole tree, the subtrees for a key set, or the subtrees for a changing stream of
 * key sets.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using pelvario;

namespace briribex.collections
{
	public class ObservableTree<T, TKey>
	{
		public ObservableTree(System.Func<T, TKey> key_selector, System.Func<T, TKey> parent_key_selector)
			: this(key_selector, parent_key_selector, default(TKey), EqualityComparer<TKey>.Default) { }

		public ObservableTree(System.Func<T, TKey> key_selector, System.Func<T, TKey> parent_key_selector, TKey no_parent_id, IEqualityComparer<TKey> comparer)
		{
			_parent_key_selector = parent_key_selector;
			_key_selector = key_selector;
			_no_parent_id = no_parent_id;
			_comparer = comparer;
			// The root uses no_parent_id as its key and default(T) as its value, so an unfiltered
			// subscription includes that pair.
			_head = new ObservableNode<TKey, T>(no_parent_id, default(T), comparer);
			_index = new Dictionary<TKey, ObservableNode<TKey, T>>(comparer);
			_nursery = new Dictionary<TKey, HashSet<TKey>>(comparer);
		}

		public void add(T value)
		{
			var parent_key = _parent_key_selector(value);
			var key = _key_selector(value);
			var node = new ObservableNode<TKey, T>(key, value, _comparer);
			// Dictionary.Add throws on a duplicate key before anything else changes.
			_index.Add(key, node);

			// Example: adding B with parent A before A exists parks B under the root and sets
			// _nursery[A] = {B}; adding A then pops that set and moves B under A.
			if (_nursery.TryPopValue(key, out var orphans))
			{
				foreach (var orphan_key in orphans)
				{
					// An orphan that is no longer a child of the root is not found here, so
					// remove_child returns false and the orphan stays where it is.
					if (_head.remove_child(orphan_key, out var orphan))
					{
						node.add_child(orphan);
					}
				}
			}

			if (_comparer.Equals(parent_key, _no_parent_id))
			{
				_head.add_child(node);
			}
			else if (_index.TryGetValue(parent_key, out var parent))
			{
				parent.add_child(node);
			}
			else
			{
				_head.add_child(node);
				if (_nursery.TryGetValue(parent_key, out var siblings))
				{
					siblings.Add(key);
				}
				else
				{
					_nursery.Add(parent_key, new HashSet<TKey> { key });
				}
			}
		}

		public bool remove(TKey key)
		{
			if (_index.TryPopValue(key, out var child))
			{
				// The node's subtree goes with it, and descendant keys leave the index as well.
				void unindex(ObservableNode<TKey, T> node)
				{
					foreach (var descendant in node.children.Values)
					{
						_index.Remove(descendant.key);
						unindex(descendant);
					}
				}
				unindex(child);
				// Every indexed node was attached by add to either the root or a real parent, so
				// parent is set here.
				var removed = child.parent.remove_child(key);
				if (!removed)
				{
					_on_error("Failed to remove node from its parent, after it was successfully from the index.");
					return false;
				}
				return true;
			}

			return false;
		}

		public IObservable<ImmutableUpdate<T, TKey>> subscribe()
		{
			return _head;
		}

		public IObservable<ImmutableUpdate<T, TKey>> subscribe(ISet<TKey> keys)
		{
			return _head.subscribe_keys(keys);
		}

		public IObservable<ImmutableUpdate<T, TKey>> subscribe(IObservable<ISet<TKey>> keys_source)
		{
			return Observable.Create<ImmutableUpdate<T, TKey>>(o =>
			{
				var state = ImmutableUpdate<T, TKey>.empty;
				var keys_sub_container = new DisposableContainer();
				// We subscribe as follows: First we subscribe to the keys we want to subscribe to.
				// Each time there's a new keys set to subscribe to, we subscribe to it, thus the "replace" method.
				// The replacement will replace the current subscription with a subscription to new keys.
				return new CompositeDisposable(
						keys_source.Subscribe(new_keys =>
						{
							// Each new key set swaps the inner subscription through the container,
							// and only updates that have changes are forwarded.
							keys_sub_container.replace(
								subscribe(new_keys).Subscribe(update =>
								{
									state = update;
									if (state.has_changes)
									{
										o.OnNext(state);
									}
								}));
						})
						, keys_sub_container);
			});
		}

		private void _on_error(string msg)
		{
			Log.assert(false, msg);
		}

		private readonly IEqualityComparer<TKey> _comparer;
		private readonly TKey _no_parent_id;
		private readonly System.Func<T, TKey> _key_selector;
		private readonly System.Func<T, TKey> _parent_key_selector;
		private readonly ObservableNode<TKey, T> _head;
		private readonly Dictionary<TKey, ObservableNode<TKey, T>> _index;
		private readonly Dictionary<TKey, HashSet<TKey>> _nursery;
	}
}
