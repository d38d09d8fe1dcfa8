/*
 * Wraps a dictionary server so that its values can be loaded from and saved to an IPersist store
 * under a namespace and key. Construction starts loading in the background. Every write and
 * persist awaits that load first, so the loaded values cannot later overwrite changes made after
 * construction. Saving is explicit: persist writes the current snapshot as an array, and nothing
 * is saved when values change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using briribex.utils.diagnostics;
using pelvario.persist;
using pelvario.utils;

namespace briribex.utils.proto
{

  interface IPersistDictionaryServer<TKey, TValue> : IDictionaryServer<TKey, TValue>
  {
    /// <summary> Saves the current state to the storage persistor. </summary>
    Task persist();
  }


  static class PersistDictionaryServer
  {

    /// <summary>
    /// Fresh ids come from get_new_uint, starting at 1.
    /// </summary>
    public static IPersistDictionaryServer<uint, TValue> create<TValue>(
      IPersist persist,
      string ns,
      string key,
      Func<TValue, uint> get_id,
      Func<TValue, uint, TValue> set_id)
    {
      return create(
        persist: persist,
        ns: ns,
        key: key,
        get_id: get_id,
        set_id: set_id,
        get_new_id: DictionaryServer.get_new_uint<TValue>);
    }


    public static IPersistDictionaryServer<TKey, TValue> create<TKey, TValue>(
      IPersist persist,
      string ns,
      string key,
      Func<TValue, TKey> get_id,
      Func<TValue, TKey, TValue> set_id,
      Func<IReadOnlyDictionary<TKey, TValue>, TKey> get_new_id)
    {
      // The inner server starts empty, with the default key as its new-value id.
      return new Server<TKey, TValue>(
        persist: persist,
        ns: ns,
        key: key,
        server: DictionaryServer.create(get_id, set_id, get_new_id));
    }


    class Server<TKey, TValue> : IPersistDictionaryServer<TKey, TValue>
    {
      readonly IPersist _persist;
      readonly string _ns;
      readonly string _key;
      readonly IDictionaryServer<TKey, TValue> _server;
      /// <summary>
      /// Completes once the stored values are in place or loading has failed; it does not fault,
      /// because load_persisted catches every exception.
      /// </summary>
      readonly Task _loading;


      public Server(
        IPersist persist,
        string ns,
        string key,
        IDictionaryServer<TKey, TValue> server)
      {
        _persist = persist;
        _ns = ns;
        _key = key;
        _server = server;
        // Loading is not awaited. The constructor returns before stored values arrive, and
        // operations wait for the load before changing the values.
        _loading = load_persisted();
      }


      #region -- IDictionaryServer<TKey, TValue> ---------------------------

      public async Task<UpdateResult<TKey>> add_or_update(TValue value)
      {
        await _loading;
        return await _server.add_or_update(value);
      }


      public async Task<UpdateResult<TKey>> add_or_update(TKey key, Func<TKey, TValue> add_value_factory, Func<TKey, TValue, TValue> update_value_factory)
      {
        await _loading;
        return await _server.add_or_update(key, add_value_factory, update_value_factory);
      }


      public async Task<UpdateResult<TKey>> remove(TKey id)
      {
        await _loading;
        return await _server.remove(id);
      }


      public async Task<UpdateResult<TKey>> save_all(IEnumerable<TValue> values)
      {
        await _loading;
        return await _server.save_all(values);
      }


      /// <summary>
      /// Not gated on loading: a subscriber may first see the empty dictionary, then the loaded
      /// values.
      /// </summary>
      public System.IObservable<IReadOnlyDictionary<TKey, TValue>> subscribe() => _server.subscribe();

      #endregion -- IDictionaryServer<TKey, TValue> ------------------------


      public async Task persist()
      {
        await _loading;
        // Because the load is awaited first, an early persist cannot write an empty array over the
        // stored values.
        var map = await _server.subscribe().FirstAsync();
        await _persist.set(_ns, _key, map.Values.ToArray());
      }


      async Task load_persisted()
      {
        try
        {
          // Any exception here, whether from reading or from save_all, is swallowed, so _loading
          // completes and waiting operations can go on.
          var map = await _persist.get<TValue[]>(_ns, _key);
          await _server.save_all(map);
        }
        catch (Exception)
        {
          // Start with an empty collection when the stored values cannot be read.
        }
      }

    }

  }

}
