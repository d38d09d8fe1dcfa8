/*
 * Keeps a local id-to-SecurityMD map fed by a static market data source that all instances share,
 * and turns it into timer-driven observables of book, last-trade, misc or combined views. Each
 * subscriber gets its own slots, each pairing a SecurityMD with a view object and a watermark. On
 * every tick each view is asked to update, and only the views that changed are emitted. Lookup
 * helpers search the same map by id, description or predicate, with blocking and async polling
 * forms.
 */
using pelvario;
using briribex.api;
using pelvario.co2;
using System.Collections.Concurrent;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Concurrency;
using System.Threading.Tasks;

/// <summary>
/// main service provider for SecurityMD data structure, which contains PriceSize, Depth and MD data
/// </summary>
namespace briribex.md
{
    public class MarketDataClient : IDisposable
  {
    private static uint naggle_ms = 100;
    /// <summary>
    /// Static, so all MarketDataClient instances share this one source and any token set on it.
    /// </summary>
    private static readonly MDSource _subscription = new MDSource(naggle_ms, MDSourceOptions.NoRelay);
    private readonly uint _default_pump_ms;
    /// <summary>
    /// Per-subscription state: the security's feed entry, the view object reused on every tick, and
    /// the watermark passed by reference into its update, starting at 0.
    /// </summary>
    private class Slot<T> where T : IMDData, IMDUpdate, new()
    {
      public Slot(SecurityMD md) { secmd = md; last_update_time = 0; data = new T(); }
      public SecurityMD secmd;
      public ulong last_update_time;
      public T data;
    }

    /// <summary>
    /// Keyed by the feed's uint id. The on_securities handler adds or overwrites entries, and
    /// nothing here removes them.
    /// </summary>
    private readonly ConcurrentDictionary<uint, SecurityMD> _data = new ConcurrentDictionary<uint, SecurityMD>();
    private readonly List<IDisposable> _disp = new List<IDisposable>();

    public MarketDataClient(uint default_pump_ms = 250, AuthTokenImmutable? token = null)
    {
      _default_pump_ms = default_pump_ms;
      if (token != null) set_auth_token(token);

      // Each published dictionary is merged in, replacing the SecurityMD for keys that are already
      // present.
      _disp.Add(_subscription.on_securities.Subscribe(
          (ConcurrentDictionary<uint, SecurityMD> md) =>
          {
            foreach (var entry in md)
            {
              _data.AddOrUpdate(entry.Key, entry.Value, (_, __) => entry.Value);
            }
          }));
    }

    public IEnumerable<SecurityImmutable> securities
    {
      get
      {
        return _data.Values.Select(x => x.security);
      }
    }

    public IObservable<IEnumerable<SecurityImmutable>> on_securities
    {
      get
      {
        return _subscription.on_securities.Select(x => x.Values.Select(xx => xx.security));
      }
    }

    public void set_auth_token(AuthTokenImmutable? token)
    {
      // Applies to the shared static source, so it affects every instance; a null token is
      // ignored.
      if (token != null) _subscription.set_token((AuthTokenImmutable)token);
    }

    public IObservable<IEnumerable<IMDBook>> subscribe_book(Func<SecurityImmutable, bool> filter, TimeSpan? update_interval = null, IScheduler scheduler = null) { return _subscribe<MDBook>(filter, update_interval, scheduler); }
    public IObservable<IEnumerable<IMDLast>> subscribe_last(Func<SecurityImmutable, bool> filter, TimeSpan? update_interval = null, IScheduler scheduler = null) { return _subscribe<MDLast>(filter, update_interval, scheduler); }
    public IObservable<IEnumerable<IMDMisc>> subscribe_misc(Func<SecurityImmutable, bool> filter, TimeSpan? update_interval = null, IScheduler scheduler = null) { return _subscribe<MDMisc>(filter, update_interval, scheduler); }
    public IObservable<IEnumerable<IMDCombined>> subscribe_combined(Func<SecurityImmutable, bool> filter, TimeSpan? update_interval = null, IScheduler scheduler = null) { return _subscribe<MDCombined>(filter, update_interval, scheduler); }

    private IObservable<IEnumerable<T>> _subscribe<T>(Func<SecurityImmutable, bool> filter, TimeSpan? update_interval = null, IScheduler scheduler = null) where T : IMDData, IMDUpdate, new()
    {
      // Defer gives each subscriber its own slots and count, so two subscribers never share view
      // objects or watermarks.
      return Observable.Defer(() =>
      {
      var slots = new List<Slot<T>>();
      var data_size = 0;
      return timer_pump<IEnumerable<T>>(
          (last_timer_tick, observer) =>
          {
            // Slots are rebuilt whenever the map size changes: going from 10 to 11 securities
            // recreates every matching slot with a fresh view and watermark 0. Replacing the
            // SecurityMD for an existing key leaves the count unchanged, so existing slots keep
            // the earlier object.
            if (data_size != _data.Count)
            {
              slots = _data.Values.Where(x => filter(x.security)).Select(xx => new Slot<T>(xx)).ToList();
              data_size = _data.Count;
            }
            var data_list = new List<T>();
            foreach (var slot in slots)
            {
              // The same view instance is emitted on each tick where it changes, so a subscriber
              // holding it sees later updates in place.
              if (slot.data.update(slot.secmd, ref slot.last_update_time))
              {
                data_list.Add(slot.data);
              }
            }
            if (data_list.Count > 0)
            {
              observer.OnNext(data_list);
            }
          },
          update_interval, scheduler);
      });
    }

    public IObservable<IEnumerable<IMDBook>> subscribe_book(IEnumerable<uint> ids, TimeSpan? update_interval = null, IScheduler scheduler = null) { return _subscribe<MDBook>(ids, update_interval, scheduler); }
    public IObservable<IEnumerable<IMDLast>> subscribe_last(IEnumerable<uint> ids, TimeSpan? update_interval = null, IScheduler scheduler = null) { return _subscribe<MDLast>(ids, update_interval, scheduler); }
    public IObservable<IEnumerable<IMDMisc>> subscribe_misc(IEnumerable<uint> ids, TimeSpan? update_interval = null, IScheduler scheduler = null) { return _subscribe<MDMisc>(ids, update_interval, scheduler); }
    public IObservable<IEnumerable<IMDCombined>> subscribe_combined(IEnumerable<uint> ids, TimeSpan? update_interval = null, IScheduler scheduler = null) { return _subscribe<MDCombined>(ids, update_interval, scheduler); }
    private IObservable<IEnumerable<T>> _subscribe<T>(IEnumerable<uint> ids, TimeSpan? update_interval = null, IScheduler scheduler = null) where T : IMDData, IMDUpdate, new()

    {
      return Observable.Defer(() =>
      {
      // Ids are resolved once, at subscription. Ids absent from the map at that moment are dropped
      // and never added later, and a repeated id yields two slots.
      var slots = ids.Where(ii => _data.TryGetValue(ii, out SecurityMD md)).Select(x => { _data.TryGetValue(x, out SecurityMD md); return new Slot<T>(md); }).ToList();
      return timer_pump<IEnumerable<T>>(
          (last_timer_tick, observer) =>
          {
            var data_list = new List<T>();
            foreach (var slot in slots)
              if (slot.data.update(slot.secmd, ref slot.last_update_time))
                data_list.Add(slot.data);
            if (data_list.Count > 0) observer.OnNext(data_list);
          },
          update_interval, scheduler);
      });
    }

    private IObservable<T> timer_pump<T>(Action<UInt64, IObserver<T>> tick, TimeSpan? interval, IScheduler scheduler = null)
    {
      // Without an interval the pump uses the constructor's default, which is 250 ms unless
      // overridden. The first tick fires after one interval.
      if (interval == null) interval = TimeSpan.FromMilliseconds(_default_pump_ms);
      ulong last_update_time = 0;
      return Observable.Create<T>(
          (IObserver<T> observer) =>
          {
            return Observable.Timer((TimeSpan)interval, (TimeSpan)interval, scheduler ?? Scheduler.Default).Subscribe(
                _ =>
                {
                  // The pump's own watermark is handed to tick and then set to the current UTC
                  // ticks; both tick handlers above ignore it.
                  tick(last_update_time, observer);
                  last_update_time = (ulong)DateTime.UtcNow.Ticks;
                });
          });
    }

    public void Dispose()
    {
      // Ends only this instance's feed of the shared source into its map; the static source itself
      // stays active.
      _disp.ForEach(x => x.Dispose());
    }

    public Nullable<SecurityImmutable> lookup(uint key)
    {
      if (_data.TryGetValue(key, out SecurityMD secmd))
      {
        return secmd.security;
      }
      else
      {
        return null;
      }
    }

    public bool lookup_security_desc(uint key, out string security_desc)
    {
      security_desc = null;
      var sec = lookup(key);
      if (sec != null)
      {
        security_desc = ((SecurityImmutable)sec).security_desc();
        return true;
      }
      return false;
    }

    public bool lookup_security_key_from_desc(string security_desc, out uint key)
    {
      key = 0;
      // Linear scan of the map. When several securities share a description, which one is returned
      // depends on dictionary enumeration order.
      var ret = find(x => x.security_desc() == security_desc).TryFirst();
      if (ret.HasValue)
      {
        key = ret.Value.security.Id;
        return true;
      }
      return false;
    }

    private IEnumerable<SecurityMD> find(Func<SecurityImmutable, bool> filter)
    {
      Func<SecurityMD, bool> _filter = (SecurityMD secmd) => filter(secmd.security);
      return _data.Values.Where(_filter);
    }

    public Nullable<SecurityImmutable> find_security(Func<SecurityImmutable, bool> filter, TimeSpan? timeout = null)
    {
      // With no timeout the deadline is now, so the loop checks once and returns null after one
      // 100 ms sleep. A 1 s timeout gives roughly ten checks. The calling thread is blocked
      // throughout.
      var now = DateTime.UtcNow;
      if (timeout != null) now += (TimeSpan)timeout;

      do
      {
        var match1 = find(filter).TryFirst();
        if (match1 != null)
        {
          return match1?.security;
        }
        System.Threading.Thread.Sleep(100);

      } while (DateTime.UtcNow < now);
      return null;
    }

    public async Task<Nullable<SecurityImmutable>> find_security_async(Func<SecurityImmutable, bool> filter, TimeSpan? timeout = null)
    {
      if (timeout == null)
      {
        timeout = TimeSpan.FromMilliseconds(10000);
      }
      var cts = new System.Threading.CancellationTokenSource((TimeSpan)timeout);
      // Each round is one find_security call (a check, plus a 100 ms sleep when nothing matches)
      // followed by a 500 ms delay. Rounds repeat until a match is found or the timeout (10 s by
      // default) elapses, after which a KeyNotFoundException is thrown.
      var found = await Task.Run(async () =>
          {
            Nullable<SecurityImmutable> sec;
            do
            {
              sec = find_security(filter);
              if (sec == null)
                await Task.Delay(500);
            } while (sec == null && !cts.IsCancellationRequested);
            return sec;
          }, cts.Token);
      if (found == null)
        throw new System.Collections.Generic.KeyNotFoundException("Can't find security for filter");
      return found;
    }
  }
}
