/*
 * Resolves security ids to security data from two sources and uses them to enrich a keyed update
 * stream. The first source is the latest live snapshot published on the bus. The second is a local
 * cache filled by an asynchronous securities request. join keeps its own immutable map of joined
 * rows and matches each source update only against securities known at that moment. A missing id
 * starts a background request instead of blocking, and the row is emitted without a security.
 * Those rows are patched later, when a new live snapshot arrives or the cache is notified, by
 * emitting change updates. MDLookup only answers lookups from the last market-data snapshot it
 * received.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using briribex.api;
using briribex.api.core;
using briribex.api.md;
using pelvario;
using pelvario.spark;

namespace briribex
{
  class MDLookup : IDisposable
  {
    IReadOnlyDictionary<uint, SecurityMD> _state;
    IDisposable _dispose;

    [ImportingConstructor] public MDLookup(IObservable<IReadOnlyDictionary<uint, SecurityMD>> src)
    {
      _dispose = src.Subscribe(s => _state = s);
    }

    public void Dispose() { Disposable.dispose(ref _dispose); }

    public SecurityMD? get_md(uint key)
    {
      SecurityMD md;
      // Returns null both before any snapshot has arrived and when the key is absent.
      if (_state?.TryGetValue(key, out md) ?? false)
      {
        return md;
      }

      return null;
    }

    /// <summary>
    /// A null key gives null without a lookup.
    /// </summary>
    public SecurityMD? get_md(uint? key)
    {
      if (key.HasValue)
      {
        return get_md(key.Value);
      }

      return null;
    }
  }

  [Export]
  public class SecurityStore : IDisposable
  {
    readonly MarketDataService _md;
    readonly IBus _bus;
    IDisposable _dispose;
    /// <summary>
    /// Replaced as a whole on each bus publication, and null until the first one arrives.
    /// </summary>
    IReadOnlyDictionary<uint, SecurityMD> _live_securities;
    /// <summary>
    /// Entries are added with TryAdd and never replaced, so the first copy stored for an id stays.
    /// </summary>
    readonly ConcurrentDictionary<uint, SecurityImmutable> _cache = new ConcurrentDictionary<uint, SecurityImmutable>();
    readonly Subject<IReadOnlyDictionary<uint, SecurityImmutable>> _cache_subject = new Subject<IReadOnlyDictionary<uint, SecurityImmutable>>();

    IObservable<IReadOnlyDictionary<uint, SecurityMD>> on_securities { get { return _bus.subscribe<IReadOnlyDictionary<uint, SecurityMD>>(SparkTags.SecuritiesTag); } }

    [ImportingConstructor()]
    public SecurityStore(MarketDataService md, IBus bus)
    {
      _md = md;
      _bus = bus;

      _dispose = bus.subscribe<IReadOnlyDictionary<uint, SecurityMD>>(SparkTags.SecuritiesTag).Subscribe(dict =>
      {
        _live_securities = dict;
      });

      _cache_subject.OnNext(_cache);
    }

    /// <summary>
    /// Live data wins over the cache, so an id present in both returns the live snapshot's
    /// security. A caller may pass the snapshot to check instead of the last stored one.
    /// </summary>
    private SecurityImmutable? try_get_local(uint key, IReadOnlyDictionary<uint, SecurityMD> live = null)
    {
      live = live ?? _live_securities;

      SecurityMD live_md;
      if (live != null && live.TryGetValue(key, out live_md))
      {
        return live_md.security;
      }

      SecurityImmutable cached;
      if (_cache.TryGetValue(key, out cached))
      {
        return cached;
      }

      return null;
    }

    /// <summary>
    /// Returns only the ids found locally, and a repeated id appears once. If any id is missing,
    /// one background request is started and this returns without waiting for it, so absent entries
    /// are filled in only later, through cache notifications.
    /// </summary>
    private IReadOnlyDictionary<uint, SecurityImmutable> get_and_ensure_securities(IEnumerable<uint> keys)
    {
      var d        = new Dictionary<uint, SecurityImmutable>();
      bool run_async = false;
      foreach (var key in keys)
      {
        var local = try_get_local(key);

        if (local.HasValue)
        {
          d.TryAdd(key, local.Value);
        }
        else
        {
          run_async = true;
        }
      }

      if (run_async)
      {
        Task.Run(async () =>
        {
          var res = await _md.get_securities_async(new SecuritiesRequest{});

          // An unsuccessful result is not reported and adds nothing to the cache.
          if (res.success)
          {
            var ids = res.value.Security.Select(s => s.Id);
            Log.Md.Trace("Loaded securities from cold storage [" + string.Join(",", ids) + "]");
            foreach (var s in res.value.Security)
            {
              try_cache_security(new SecurityImmutable(s));
            }
          }
        });
      }

      return d;
    }

    /// <summary>
    /// If the live snapshot already has the id, the live security is returned and the cache is
    /// untouched. Otherwise the security is added unless the id is already cached, and cache
    /// observers are notified either way, which drives the patching in join.
    /// </summary>
    private SecurityImmutable try_cache_security(SecurityImmutable s)
    {
      SecurityMD live_md;      
      if (_live_securities == null || !_live_securities.TryGetValue(s.Id, out live_md))
      {
        _cache.TryAdd(s.Id, s);
        _cache_subject.OnNext(_cache);
        return s;
      }

      return live_md.security;
    }

    public void Dispose() { Disposable.dispose(ref _dispose); }

    /// <summary>
    /// Each subscription builds its own row state, lock and row key function, so separate
    /// subscribers never share joined rows.
    /// </summary>
    public IObservable<Update<(SecurityImmutable? security, T t), TKey>> join<T, TKey>(IObservable<Update<T, TKey>> source, Func<T, uint> skeyfn)
      where TKey : IEquatable<TKey>
    {
      return Observable.Create<Update<(SecurityImmutable?, T), TKey>>(observer =>
      {
        ImmutableDictionary<TKey, (SecurityImmutable? security, T t)> state = ImmutableDictionary.Create<TKey, (SecurityImmutable? security, T t)>();
        object                                                        gate  = new object();
        Func<(SecurityImmutable? security, T t), TKey>                rowkeyfn = null;

        return Disposable.Create(
          source.Subscribe(update =>
          {
            lock (gate)
            {
              // Taken from the first source update and reused afterwards. Until then the two
              // security listeners below do nothing, because there are no rows to patch.
              rowkeyfn = rowkeyfn ?? (i => update.key_extractor(i.t));

              // Securities are looked up only for added and changed items, while removed items are
              // matched against the existing state.
              var securities = get_and_ensure_securities(update.added.Concat(update.changed).Select(skeyfn));
              var news       = new List<(SecurityImmutable? security, T t)>();
              var changes    = new List<Change<(SecurityImmutable? security, T t)>>();
              var rm         = new List<(SecurityImmutable? security, T t)>();

              foreach (var added in update.added)
              {
                SecurityImmutable sec;
                if (securities.TryGetValue(skeyfn(added), out sec))
                {
                  news.Add((sec, added));
                }
                else
                {
                  news.Add((null, added));
                }
              }

              foreach (var removed in update.removed)
              {
                (SecurityImmutable? security, T t) item;
                // A removal whose key is not in the state is left out of the emitted removed list.
                if (state.TryGetValue(update.key_extractor(removed), out item))
                {
                  rm.Add(item);
                }
              }

              foreach (var c in update.changes)
              {
                SecurityImmutable sec;
                // Both halves of a change get the security found for the new item's id, or null if
                // it is not found.
                var ssec = securities.TryGetValue(skeyfn(c.New), out sec) ? (SecurityImmutable?)sec : null;
                changes.Add(new Change<(SecurityImmutable? security, T t)>((ssec, c.Old), (ssec, c.New)));
              }
              
              var builder = state.ToBuilder();
              builder.RemoveRange(update.removed.Select(update.key_extractor));
              // Rows are removed under the old key of each change before being re-added under the
              // new key, so a change that alters the row key moves the row instead of leaving a
              // stale entry.
              builder.RemoveRange(changes.Select(ch => rowkeyfn(ch.Old)));

              foreach (var itm in news)
                builder.Add(rowkeyfn(itm), itm);
              foreach (var ch in changes)
                builder.Add(rowkeyfn(ch.New), ch.New);
                
              state = builder.ToImmutable();

              // Emits every current row together with what this update added, changed and removed.
              observer.OnNext(new Update<(SecurityImmutable? security, T t), TKey>(state.Values, news, changes, rm, rowkeyfn));
            }
          }),

          on_securities.Subscribe(ambiguous =>
          {
            if (rowkeyfn == null)
              return;

            lock (gate)
            {
              var changes = new List<Change<(SecurityImmutable? security, T t)>>();
              foreach (var i in state.Values)
              {
                var item = i;
                // Only rows still lacking a security are resolved again; rows that already have
                // one keep it even when the live data changes.
                if (!item.security.HasValue)
                {
                  // Passes the snapshot just published, so the lookup does not depend on whether
                  // the store's own field has been updated yet.
                  var lookup = try_get_local(skeyfn(item.t), ambiguous as IReadOnlyDictionary<uint, SecurityMD>);
                  if (lookup.HasValue)
                  {
                    changes.Add(new Change<(SecurityImmutable? security, T t)>(item, (lookup, item.t)));
                  }
                }
              }

              if (changes.Count > 0)
              {
                var builder = state.ToBuilder();
                foreach (var ch in changes)
                {
                  builder[rowkeyfn(ch.New)] = ch.New;
                }
                state = builder.ToImmutable();
                // Emits changes only, with empty added and removed lists.
                observer.OnNext(new Update<(SecurityImmutable? security, T t), TKey>(state.Values, Enumerable.Empty<(SecurityImmutable? security, T t)>(), changes, Enumerable.Empty<(SecurityImmutable? security, T t)>(), rowkeyfn));
              }
            }
          }),

          _cache_subject.Subscribe(ambiguous =>
          {
            if (rowkeyfn == null)
              return;

            lock (gate)
            {
              var changes = new List<Change<(SecurityImmutable? security, T t)>>();
              foreach (var i in state.Values)
              {
                var item = i;
                if (!item.security.HasValue)
                {
                  // Checks the store's stored live snapshot first, then the cache.
                  var lookup = try_get_local(skeyfn(item.t));

                  if (lookup != null)
                  {
                    changes.Add(new Change<(SecurityImmutable? security, T t)>(item, (lookup, item.t)));
                  }
                }
              }

              if (changes.Count > 0)
              {
                var builder = state.ToBuilder();
                foreach (var ch in changes)
                {
                  builder[rowkeyfn(ch.New)] = ch.New;
                }
                state = builder.ToImmutable();
                observer.OnNext(new Update<(SecurityImmutable? security, T t), TKey>(state.Values, Enumerable.Empty<(SecurityImmutable? security, T t)>(), changes, Enumerable.Empty<(SecurityImmutable? security, T t)>(), rowkeyfn));
              }
            }
          }));
      });
    }
  }

  public static class SecurityStoreExtensions
  {
    /// <summary>
    /// Lets the join be written as source.join(store, key) within a query chain.
    /// </summary>
    public static IObservable<Update<(SecurityImmutable? security, T t), TKey>> join<T, TKey>(this IObservable<Update<T, TKey>> source, SecurityStore store, Func<T, uint> skeyfn)
      where TKey : IEquatable<TKey>
    {
      return store.join(source, skeyfn);
    }
  }
}
