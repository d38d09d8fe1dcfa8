/*
 * Keeps an in-memory dictionary of values keyed by an id read from each value, and publishes a
 * fresh copy to subscribers after each change. The create overloads build a Server, whose writes
 * run on the thread pool under a lock on the map and republish inside that lock. A value whose id
 * equals new_value_id gets a fresh id from get_new_id, which set_id then writes into the value.
 * ConverterWrapper, returned by as_type, presents the same store as another value type, and the
 * extension methods load and save uint-keyed protobuf stores through files.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using briribex.utils.diagnostics;
using Google.Protobuf;
using NLog;
using briribex.utils;
using pelvario.utils;

namespace briribex.utils.proto
{

  static class DictionaryServer
  {

    public static IDictionaryServer<TKey, T> create<TKey, T>(
      Func<T, TKey> get_id,
      Func<T, TKey, T> set_id)
    {
      // Without get_new_id, a value carrying the default id cannot be added, because the Server's
      // fallback throws NotSupportedException when a new id is needed.
      return new Server<TKey, T>(
        get_id: get_id,
        set_id: set_id,
        get_new_id: null,
        init: new Dictionary<TKey, T>(),
        new_value_id: default(TKey));
    }


    public static IDictionaryServer<TKey, T> create<TKey, T>(
      Func<T, TKey> get_id,
      Func<T, TKey, T> set_id,
      Func<IReadOnlyDictionary<TKey, T>, TKey> get_new_id,
      TKey new_value_id = default(TKey))
    {
      return create(
        get_id: get_id,
        set_id: set_id,
        get_new_id: get_new_id,
        init: new Dictionary<TKey, T>(),
        new_value_id: new_value_id);
    }


    /// <summary>
    /// The init dictionary becomes the live map itself, not a copy, so the caller should not change
    /// it afterwards.
    /// </summary>
    public static IDictionaryServer<TKey, T> create<TKey, T>(
      Func<T, TKey> get_id,
      Func<T, TKey, T> set_id,
      Func<IReadOnlyDictionary<TKey, T>, TKey> get_new_id,
      Dictionary<TKey, T> init,
      TKey new_value_id = default(TKey))
    {
      return new Server<TKey, T>(
        get_id: get_id,
        set_id: set_id,
        get_new_id: get_new_id,
        init: init,
        new_value_id: new_value_id);
    }


    class Server<TKey, T> : IDictionaryServer<TKey, T>
    {
      readonly TKey _new_value_id;
      readonly Func<T, TKey> _get_id;
      readonly Func<T, TKey, T> _set_id;
      readonly Func<IReadOnlyDictionary<TKey, T>, TKey> _get_new_id;

      /// <summary>
      /// Starts with an empty dictionary, but the constructor publishes the initial map at once, so
      /// a new subscriber receives the latest snapshot first.
      /// </summary>
      readonly BehaviorSubject<IReadOnlyDictionary<TKey, T>> _subject = new BehaviorSubject<IReadOnlyDictionary<TKey, T>>(new Dictionary<TKey, T>());

      /// <summary>
      /// The constructor replaces this with init; it is also the object every write locks on.
      /// </summary>
      readonly Dictionary<TKey, T> _map = new Dictionary<TKey, T>();


      public Server(
        Func<T, TKey> get_id,
        Func<T, TKey, T> set_id,
        Func<IReadOnlyDictionary<TKey, T>, TKey> get_new_id,
        Dictionary<TKey, T> init,
        TKey new_value_id = default(TKey))
      {
        _get_id = get_id;
        _set_id = set_id;
        // The throw is deferred: creating a server without get_new_id succeeds, and only an add
        // that needs a fresh id fails, faulting that add's task.
        _get_new_id = get_new_id ?? (_ => throw new NotSupportedException("Automatic id assignment is not supported."));
        _new_value_id = new_value_id;
        _map = init;
        _publish();
      }


      #region -- IDictionaryServer<TKey, T> ---------------------------------

      /// <summary>
      /// Copies the map on the thread pool, so the caller gets its own dictionary to change.
      /// </summary>
      public async Task<Dictionary<TKey, T>> clone_current()
      {
        return await Task.Run(() => _map.ToDictionary(kv => kv.Key, kv => kv.Value));
      }


      public async Task<UpdateResult<TKey>> add_or_update(T value)
      {
        TKey key = _get_id(value);
        // The id decides the path: with uint keys and new_value_id 0, a value with id 0 is added
        // under a fresh id, while id 5 replaces entry 5 or reports ERROR_ID_NOT_FOUND.
        return key.Equals(_new_value_id) ? await _add_new(value) : await _update_existing(value);
      }


      public async Task<UpdateResult<TKey>> add_or_update(TKey key, Func<TKey, T> add_value_factory, Func<TKey, T, T> update_value_factory)
      {
        // Unlike the single-value overload, an unknown key that is not the new-value id is
        // inserted with add_value_factory instead of being reported as missing.
        if (key.Equals(_new_value_id)) {
          return await _add_new(add_value_factory(key));
        }
        else {
          return await Task.Run(() =>
          {
            lock (_map) {
              if (_map.TryGetValue(key, out var v)) {
                // The updated value is computed here only to reject a change of id; it is not
                // stored, and the factories are handed to AddOrUpdate for the write.
                v = update_value_factory(key, v);
                if (!_get_id(v).Equals(key)) throw new InvalidOperationException("Cannot change the id of an existing value.");
              }
              _map.AddOrUpdate(key, add_value_factory, update_value_factory);
              // make sure to republish the state while inside the lock.
              _publish();
            }
            return new UpdateResult<TKey>(UpdateError.ERROR_OK, key);
          });
        }
      }


      public async Task<UpdateResult<TKey>> remove(TKey id)
      {
        return await Task.Run(() =>
        {
          var error = UpdateError.ERROR_OK;
          lock (_map) {
            // make sure to republish the state while inside the lock.
            if (_map.Remove(id)) {
              _publish();
            }
            else {
              error = UpdateError.ERROR_ID_NOT_FOUND;
            }
          }
          return new UpdateResult<TKey>(error, id);
        });
      }


      /// <summary>
      /// Replaces the whole content, and values is enumerated twice, so a lazy sequence, such as
      /// the one from ConverterWrapper.save_all, runs its conversion twice.
      /// </summary>
      public async Task<UpdateResult<TKey>> save_all(IEnumerable<T> values)
      {
        return await Task.Run(() =>
        {
          lock (_map) {
            _map.Clear();
            // New ids are chosen against the ids that the values carry as well as those given so far.
            var ids = new Dictionary<TKey, T>();
            // Seeding ids with every carried id keeps a fresh id from clashing with a value later
            // in the list; with get_new_uint, values with ids 0, 1, 0 get new ids 2 and 3.
            foreach (var v in values) ids[_get_id(v)] = v;
            foreach (var v in values) {
              var key = _get_id(v);
              if (key.Equals(_new_value_id)) {
                key = _get_new_id(ids);
                ids.Add(key, v);
                _map.Add(key, _set_id(v, key));
              }
              else {
                // A repeated id that is not the new-value id makes Add throw, which faults the
                // returned task.
                _map.Add(key, v);
              }
            }
            _publish();
          }
          // The result carries no id, since many values may have been stored.
          return new UpdateResult<TKey>(UpdateError.ERROR_OK, default(TKey));
        });
      }

      /// <summary>
      /// Subscribers get the current snapshot at once, then one per change.
      /// </summary>
      public IObservable<IReadOnlyDictionary<TKey, T>> subscribe() => _subject;

      #endregion -- IDictionaryServer<TKey, T> ------------------------------


      private async Task<UpdateResult<TKey>> _add_new(T value)
      {
        return await Task.Run(() =>
        {
          TKey key;
          lock (_map) {
            // The fresh id is chosen against the live map under the lock, so two concurrent adds
            // cannot receive the same id.
            key = _get_new_id(_map);
            value = _set_id(value, key);
            _map.Add(key, value);
            _publish();
          }
          return new UpdateResult<TKey>(UpdateError.ERROR_OK, key);
        });
      }


      private async Task<UpdateResult<TKey>> _update_existing(T value)
      {
        return await Task.Run(() =>
        {
          var error = UpdateError.ERROR_OK;
          TKey key = _get_id(value);
          lock (_map) {
            // Only an existing id is replaced; an unknown one is left out and reported as not
            // found.
            if (_map.TryGetValue(key, out T _)) {
              _map[key] = value;
              _publish();
            }
            else {
              error = UpdateError.ERROR_ID_NOT_FOUND;
            }
          }
          return new UpdateResult<TKey>(error, key);
        });
      }


      private void _publish()
      {
        // Each publish hands out a copy, so later writes to _map leave snapshots already delivered
        // unchanged.
        _subject.OnNext(new Dictionary<TKey, T>(_map));
      }

    }


    /// <summary>
    /// Views a server's values as TResult: reads go through convert, writes through convert_back,
    /// and ids and results pass through unchanged.
    /// </summary>
    class ConverterWrapper<TKey, T, TResult> : IDictionaryServer<TKey, TResult>
    {
      readonly IDictionaryServer<TKey, T> _server;
      readonly Func<T, TResult> _convert;
      readonly Func<TResult, T> _convert_back;
      readonly IObservable<IReadOnlyDictionary<TKey, TResult>> _data_source;


      public ConverterWrapper(
        IDictionaryServer<TKey, T> server,
        Func<T, TResult> convert,
        Func<TResult, T> convert_back)
      {
        _server = server;
        _convert = convert;
        _convert_back = convert_back;
        _data_source = server.subscribe()
          .Select((IReadOnlyDictionary<TKey, T> d) => d.ToDictionary(kv => kv.Key, kv => _convert(kv.Value)))
          .RefCountReplay(1); // only connect to the underlying observable once
      }


      #region -- IDictionaryServer<TKey, TResult> ---------------------------

      public Task<UpdateResult<TKey>> add_or_update(TResult value)
      {
        return _server.add_or_update(_convert_back(value));
      }


      public Task<UpdateResult<TKey>> add_or_update(TKey key, Func<TKey, TResult> add_value_factory, Func<TKey, TResult, TResult> update_value_factory)
      {
        return _server.add_or_update(
          key,
          add_value_factory: k => _convert_back(add_value_factory(k)),
          update_value_factory: (k, v) => _convert_back(update_value_factory(k, _convert(v))));
      }


      public Task<UpdateResult<TKey>> remove(TKey id)
      {
        return _server.remove(id);
      }


      public Task<UpdateResult<TKey>> save_all(IEnumerable<TResult> values)
      {
        return _server.save_all(values.Select(_convert_back));
      }


      public IObservable<IReadOnlyDictionary<TKey, TResult>> subscribe() => _data_source;

      #endregion -- IDictionaryServer<TKey, TResult> ------------------------
    }


    /// <summary>
    /// Uses the default path that FileStreamHelper.ProtoHelper gives for T.
    /// </summary>
    public static async Task read_from_file<T>(this IDictionaryServer<uint, T> server)
      where T : IMessage<T>, new()
    {
      await server.read_from_file(FileStreamHelper.ProtoHelper<T>.default_file_path);
    }


    public static async Task read_from_file<T>(this IDictionaryServer<uint, T> server, string full_path)
      where T : IMessage<T>, new()
    {
      // Reading runs on the thread pool; the messages then replace the whole content through
      // save_all, including fresh ids for any that carry the new-value id.
      var msgs = await Task.Run(() => FileStreamHelper.ReadProtos<T>(full_path, true));
      await server.save_all(msgs);
    }


    public static async Task write_to_file<T>(this IDictionaryServer<uint, T> server)
      where T : IMessage<T>, new()
    {
      await server.write_to_file(FileStreamHelper.ProtoHelper<T>.default_file_path);
    }


    public static async Task write_to_file<T>(this IDictionaryServer<uint, T> server, string full_path)
      where T : IMessage<T>, new()
    {
      // FirstAsync takes the snapshot the subject replays on subscription, so this writes the
      // state current at that moment.
      var map = await server.subscribe().FirstAsync();
      await Task.Run(() => FileStreamHelper.WriteProtos(full_path, map.Values));
    }


    public static IDictionaryServer<TKey, TResult> as_type<TKey, T, TResult>(
      this IDictionaryServer<TKey, T> server,
      Func<T, TResult> convert,
      Func<TResult, T> convert_back)
    {
      return new ConverterWrapper<TKey, T, TResult>(
        server: server,
        convert: convert,
        convert_back: convert_back);
    }


    /// <summary>
    /// Returns the smallest id from 1 upward that is not in the map, so 0 is never handed out; keys
    /// {1, 2, 4} give 3, and an empty map gives 1.
    /// </summary>
    public static uint get_new_uint<T>(IReadOnlyDictionary<uint, T> map)
    {
      uint i = 1;
      for ( ; map.ContainsKey(i); ++i) ;
      return i;
    }

  }

}
