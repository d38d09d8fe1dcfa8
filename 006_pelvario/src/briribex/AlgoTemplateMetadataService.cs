/*
 * Keeps metadata for each algo definition in memory, loads it once from user persistence, and
 * sends every change both to storage and to observers. The initializer fills the map from the
 * stored array. Each update waits for that load, runs the caller's transform under a lock on the
 * map, stores the result, broadcasts a copied snapshot and saves the whole map. Subscribers read
 * either the full snapshot stream or, through the demuxer fed from it, the values for one key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Composition;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using briribex.persist;
using briribex.persist.algo;
using briribex.utils;
using pelvario;
using pelvario.persist;
using pelvario.spark;
using pelvario.ui;
using pelvario.utils;

namespace briribex {
  [Export(typeof(IInitializable))]
  [Export(typeof(IAlgoDefinitionMetadataService))]
  class AlgoTemplateMetadataService : IAlgoDefinitionMetadataService, IInitializable {
    private readonly IUserPersist                                                       _persist;
    private readonly Dictionary<AlgoKey, AlgoDefinitionMetadata>                        _data               = new Dictionary<AlgoKey, AlgoDefinitionMetadata>();
    /// <summary>
    /// Starts with an empty map, so a subscriber that arrives before the load still gets an empty
    /// snapshot at once, because a BehaviorSubject replays its latest value.
    /// </summary>
    private readonly BehaviorSubject<IReadOnlyDictionary<AlgoKey, AlgoDefinitionMetadata>> _subject            = new BehaviorSubject<IReadOnlyDictionary<AlgoKey, AlgoDefinitionMetadata>>(new Dictionary<AlgoKey, AlgoDefinitionMetadata>());
    private readonly ObservableDemuxer<AlgoKey, AlgoDefinitionMetadata>                 _metadata_demuxer   = new ObservableDemuxer<AlgoKey, AlgoDefinitionMetadata>();
    /// <summary>
    /// Completed in initialize's finally block, so waiting updates are released even when the load
    /// throws.
    /// </summary>
    private readonly TaskCompletionSource<bool>                                         _loaded             = new TaskCompletionSource<bool>();

    const string _namespace = "algo_templates";
    const string _name      = "metadata";

    int IInitializable.priority { get { return Int32.MaxValue; } }

    [ImportingConstructor] AlgoTemplateMetadataService(IUserPersist persist) {
      _persist = persist;

      _subject.Subscribe(_metadata_demuxer);
    }

    public IObservable<IReadOnlyDictionary<AlgoKey, AlgoDefinitionMetadata>> subscribe_metadata() { return _subject; }

    public IObservable<AlgoDefinitionMetadata> subscribe_metadata(AlgoKey definition) { return _metadata_demuxer.subscribe(definition); }

    /// <summary>
    /// The transform then runs on the thread pool, not on the caller's thread.
    /// </summary>
    public async Task update_metadata(AlgoKey definition, Func<AlgoDefinitionMetadata, AlgoDefinitionMetadata> update_meta_factory) {
      await _loaded.Task;
      await Task.Run(() => _update_metadata(definition, update_meta_factory));
    }

    private void _broadcast() {
      // Sends a copy, so later writes to the map do not change a snapshot that subscribers already
      // hold.
      _subject.OnNext(new Dictionary<AlgoKey, AlgoDefinitionMetadata>(_data));
    }

    private void _update_metadata(AlgoKey definition, Func<AlgoDefinitionMetadata, AlgoDefinitionMetadata> update_meta_factory) {
      lock (_data) {
        AlgoDefinitionMetadata current;
        // For a key with no entry, the transform gets a fresh object built from the key, and
        // returning that object unchanged stores nothing.
        if (!_data.TryGetValue(definition, out current)) {
          current = new AlgoDefinitionMetadata(definition);
        }

        var new_val = update_meta_factory(current);

        // Uses the type's != operator, so a transform that returns its input skips both the
        // broadcast and the save. Broadcasting inside the lock keeps the snapshots in update
        // order.
        if (new_val != current) {
          _data[definition] = new_val;
          _broadcast();
          // Each change writes all entries, not just the one that changed.
          _persist.try_set(_namespace, _name, _data.Values.Select(d => d.to_persisted()).ToArray()).ignore();
        }
      }
    }

    async void IInitializable.initialize() {
      try {
        var (success, persisted, _) = await _persist.try_get<AlgoDefinitionPersistedMetadata[]>(_namespace, _name);

        // If the load fails or returns null, the map stays empty and nothing is broadcast. Updates
        // wait for this load, so none is set earlier and cleared by it.
        if (success && persisted != null) {
          lock (_data) {
            _data.Clear();
            foreach (var p in persisted) _data[p.id.to_algo_key()] = p.to_definition_data();
            _broadcast();
          }
        }
      } finally {
        _loaded.TrySetResult(true);
      }
    }
  }
}
