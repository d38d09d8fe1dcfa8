/*
 * Declares a service that streams algo definition metadata, as a whole map keyed by AlgoKey or as
 * one entry's values, and updates an entry asynchronously by passing a function that maps one
 * metadata value to its replacement.
 */
using briribex.api.orderman;
using pelvario.spark;
using pelvario.ui;
using NLog;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace briribex
{
    internal interface IAlgoDefinitionMetadataService
    {
        IObservable<IReadOnlyDictionary<AlgoKey, AlgoDefinitionMetadata>> subscribe_metadata();

        IObservable<AlgoDefinitionMetadata> subscribe_metadata(AlgoKey definition_key);

        Task update_metadata(AlgoKey definition, Func<AlgoDefinitionMetadata, AlgoDefinitionMetadata> update);
    }
}
