/*
 * Keeps a keyed tree of nodes and publishes each subtree as a stream of immutable key/value
 * updates. Each node owns a children dictionary that is locked for every mutation and snapshot,
 * and it raises private child-added and child-removed events after that lock is released.
 * Subscribe first emits the node's whole subtree, then subscribes to every child so that
 * descendant updates fold into one running state. subscribe_keys walks down the tree the same way
 * but streams only the subtrees whose root key is in the requested set.
 */
using System.Collections.Generic;
using System.Linq;
using pelvario;
using JetBrains.Annotations;
using System;
using System.Reactive.Linq;

namespace briribex.collections
{
	public class ObservableNode<TKey, TValue>
		: IObservable<ImmutableUpdate<TValue, TKey>>
	{
		public readonly TKey key;
		public readonly TValue value;

		public ObservableNode(TKey key, TValue value)
			: this(key, value, EqualityComparer<TKey>.Default) { }

		public ObservableNode(TKey key, TValue value, IEqualityComparer<TKey> comparer)
			: this(key, value, null, new Dictionary<TKey, ObservableNode<TKey, TValue>>(comparer)) { }

		/// <summary>
		/// The given children dictionary is stored by reference, not copied; the other constructors
		/// give each node a fresh dictionary with the chosen key comparer and no parent.
		/// </summary>
		public ObservableNode(TKey key, TValue value, ObservableNode<TKey, TValue> parent, Dictionary<TKey, ObservableNode<TKey, TValue>> children)
		{
			this.key = key;
			this.value = value;
			this.parent = parent;
			this.children = children;
		}

		public ObservableNode<TKey, TValue> parent { get; private set; }
		public readonly Dictionary<TKey, ObservableNode<TKey, TValue>> children;

		/// <summary>
		/// Handlers are the closures attached by Subscribe and subscribe_keys, which keep their
		/// per-subscriber subscription maps in step with the children dictionary.
		/// </summary>
		private event Action<ObservableNode<TKey, TValue>> _child_added;
		private event Action<ObservableNode<TKey, TValue>> _child_removed;

		public void add_child(ObservableNode<TKey, TValue> node)
		{
			// Detaching from the old parent first keeps a node in one children dictionary at a
			// time and lets that parent's subscribers retract it.
			if (node.parent != null)
			{
				node.parent.remove_child(node.key);
			}
			
			lock (children)
			{
				// Dictionary.Add throws on a duplicate key, so in that case this node's parent
				// pointer and the added event are left untouched.
				children.Add(node.key, node);
				node.parent = this;
			}
			
			_child_added?.Invoke(node);
		}

		public bool remove_child(TKey key)
		{
			ObservableNode<TKey, TValue> child;
			lock (children)
			{
				if (!children.TryPopValue(key, out child))
				{
					return false;
				}
				else
				{
					child.parent = null;
				}
			}

			_child_removed?.Invoke(child);
			return true;
		}

		/// <summary>
		/// Same as the other overload, but hands back the detached node, which ObservableTree uses
		/// to move parked orphans under a newly added parent.
		/// </summary>
		public bool remove_child(TKey key, out ObservableNode<TKey, TValue> child)
		{
			lock (children)
			{
				if (!children.TryPopValue(key, out child))
				{
					return false;
				}
				else
				{
					child.parent = null;
				}
			}

			_child_removed?.Invoke(child);
			return true;
		}

		[NotNull]
		public IObservable<ImmutableUpdate<TValue, TKey>> subscribe_keys([NotNull] ISet<TKey> keys)
		{
			return Observable.Create<ImmutableUpdate<TValue, TKey>>(observer =>
			{
				// A matching node streams its whole subtree, so keys below it are no longer
				// checked.
				if (keys.Contains(key))
				{
					return Subscribe(observer);
				}
				var state = ImmutableUpdate<TValue, TKey>.empty;
				Dictionary<TKey, IDisposable> subscriptions;
				// Last snapshot reported by each child branch, so a removed branch can be retracted.
				var node_states = new Dictionary<TKey, ImmutableUpdate<TValue, TKey>>(children.Comparer);
				
				// We must "freeze" the dictionary when doing this, cause we it needs to extract all kv pairs.
				lock (children)
				{
					// Taking the snapshot and attaching handlers in one locked block means a
					// concurrently added child is either in the snapshot or raises on_child_added
					// afterwards, and the ContainsKey guard handles a child that is both.
					subscriptions = children.ToDictionary(kv => kv.Key, kv => subscribe_to_node(kv.Value));
					_child_added += on_child_added;
					_child_removed += on_child_removed;
				}

				return Disposable.Create(() =>
				{
					_child_added -= on_child_added;
					_child_removed -= on_child_removed;
					foreach (var subscription in subscriptions.Values)
					{
						subscription.Dispose();
					}
					subscriptions = null;
				});

				// A child already taken from the initial snapshot is tracked; skip it.
				void on_child_added(ObservableNode<TKey, TValue> node)
				{
					if (subscriptions.ContainsKey(node.key))
					{
						return;
					}
					subscriptions.Add(node.key, subscribe_to_node(node));
				}

				void on_child_removed(ObservableNode<TKey, TValue> node)
				{
					// The branch subscription is disposed first so it stops reporting, and then
					// its last snapshot from node_states is subtracted from the running state.
					if (subscriptions.TryPopValue(node.key, out var subscription))
					{
						subscription.Dispose();
						if (node_states.TryPopValue(node.key, out var removed_state) && removed_state.state.Any())
						{
							state = state.with_removed(removed_state.state);
							observer.OnNext(state);
						}
					}
					else
					{
						_on_error("Failed to dispose subscription to child node when child was removed.");
					}
				}

				IDisposable subscribe_to_node(ObservableNode<TKey, TValue> node)
				{
					var node_state = ImmutableUpdate<TValue, TKey>.empty;
					// Each child is queried with the same key set, so matching continues down
					// every branch.
					return node.subscribe_keys(keys).Subscribe(u =>
					{
						node_state = u;
						node_states[node.key] = u;
						if (u.has_changes)
						{
							state = state.with_update(u);
							observer.OnNext(state);
						}
					}, () =>
					{
						// When a child stream completes, its last reported snapshot is forgotten
						// and retracted from the state.
						node_states.Remove(node.key);
						if (node_state.state.Any())
						{
							state = state.with_removed(node_state.state);
							observer.OnNext(state);
						}
					});
				}
			});
		}

		// When a node is subscribed to - we want to have two components:
		// One is the target node's own value: Should be returned on each update.
		// The second one is if any of it's children changes.
		public IDisposable Subscribe([NotNull] IObserver<ImmutableUpdate<TValue, TKey>> observer)
		{
			// The first emission is this node plus every descendant from _enumerate_hierarchy;
			// later emissions are this running state with child updates applied.
			var state = ImmutableUpdate<TValue, TKey>.empty.with_added(_enumerate_hierarchy(this));
			observer.OnNext(state);
			Dictionary<TKey, IDisposable> subscriptions;
			lock (children)
			{
				// We hold a subscription for each path our subscriber requested 
				subscriptions = children.ToDictionary(kv => kv.Key, kv => subscribe_to_node(kv.Value));
				_child_added += on_child_added;
				_child_removed += on_child_removed;
			}

			return Disposable.Create(() =>
			{
				_child_added -= on_child_added;
				_child_removed -= on_child_removed;
				foreach (var subscription in subscriptions.Values)
				{
					subscription.Dispose();
				}
				subscriptions = null;
			});

			void on_child_added(ObservableNode<TKey, TValue> child)
			{
				// A child already taken from the initial snapshot is tracked; skip it.
				if (subscriptions.ContainsKey(child.key))
				{
					return;
				}
				state = state.with_added(_enumerate_hierarchy(child));
				observer.OnNext(state);
				subscriptions.Add(child.key, subscribe_to_node(child));
			}

			void on_child_removed(ObservableNode<TKey, TValue> child)
			{
				if (subscriptions.TryPopValue(child.key, out var node_subscription))
				{
					// The subtree is enumerated as it stands at removal time and subtracted from
					// the running state.
					state = state.with_removed(_enumerate_hierarchy(child));
					observer.OnNext(state);
					node_subscription.Dispose();
				}
				else
				{
					Log.assert(false, "Failed to unsubscribe from child node.");
				}
			}

			IDisposable subscribe_to_node(ObservableNode<TKey, TValue> node)
			{
				return node.Subscribe(u =>
				{
					state = state.with_update(u);
					observer.OnNext(state);
				});
			}
		}

		private static IEnumerable<KeyValuePair<TKey, TValue>> _enumerate_hierarchy(ObservableNode<TKey, TValue> node)
		{
			// Pre-order: a node's own pair comes before its children's pairs, which follow in the
			// children dictionary's enumeration order.
			yield return new KeyValuePair<TKey, TValue>(node.key, node.value);
			foreach (var child in node.children.Values)
			{
				foreach (var kv in _enumerate_hierarchy(child))
				{
					yield return kv;
				}
			}
		}

		private void _on_error(string msg)
		{
			Log.assert(false, msg);
		}
	}
}
