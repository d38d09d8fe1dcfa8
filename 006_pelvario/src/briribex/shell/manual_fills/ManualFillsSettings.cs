/*
 * Holds the manual-fills view's sorting criteria as a protobuf-serialized settings object. Default
 * sorts by the Security column.
 */
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;

namespace briribex.shell.manual_fills
{
    [ProtoContract]
    class ManualFillsSettings
    {
        [ProtoMember(1)]
        readonly pelvario.ui.SortingCriteria[] _sorting_criterion;

        public static ManualFillsSettings Default => new ManualFillsSettings(new[] {new pelvario.ui.SortingCriteria(nameof(pelvario.ui.spark.ManualFillsView.Columns.Security), true)});

        /// <summary>
        /// Parameterless constructor used for deserialization; it leaves the array null.
        /// </summary>
        public ManualFillsSettings() {}

        public ManualFillsSettings(IEnumerable<pelvario.ui.SortingCriteria> sorting_criterion)
        {
            _sorting_criterion = sorting_criterion.ToArray();
        }

        public IReadOnlyList<pelvario.ui.SortingCriteria> sorting_criterion
        {
            // Falls back to an empty array when nothing was stored or deserialized.
            get { return _sorting_criterion ?? new pelvario.ui.SortingCriteria[0]; }
        }
    }
}
