using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reactive.Linq;
using briribex;
using briribex.api;
using briribex.api.core;
using briribex.api.orderman;
using pelvario.spark.utilities;

namespace pelvario.spark
{
    // More of OrdersModel (OrdersModel.cs): the algo order types and saved algo definitions
    // (AlgoDefinitionService through IAlgoStudioModel); the synthetics in OrdersModel.Synthetics.cs, the
    // P&L rows in OrdersModel.PnL.cs.
    partial class OrdersModel
    {
        /// <summary>
        /// The algo order types and the user's saved algo definitions.
        /// </summary>
        [Import] public IAlgoStudioModel algo_model { get; private set; }

        /// <summary>
        /// Every saved algo definition the user sees, with its metadata (null while it has none).
        /// </summary>
        public IObservable<TableUpdate<(AlgoData, AlgoDefinitionMetadata?), AlgoKey>> studio_algos_with_meta =>
            _studio_algos_with_meta ?? (_studio_algos_with_meta =
                algo_model.definitions
                    .CombineLatest(algo_model.metadata_service.subscribe_metadata(), (defs, meta) =>
                        (IReadOnlyDictionary<AlgoKey, (AlgoData, AlgoDefinitionMetadata?)>)defs.state.ToDictionary(
                            kv => kv.Key,
                            kv => (kv.Value, meta.TryGetValue(kv.Key, out var m) ? m : (AlgoDefinitionMetadata?)null)))
                    .Table(d => d.Item1.key)
                    .Replay(1).RefCount());

        IObservable<TableUpdate<(AlgoData, AlgoDefinitionMetadata?), AlgoKey>> _studio_algos_with_meta;
    }
}
