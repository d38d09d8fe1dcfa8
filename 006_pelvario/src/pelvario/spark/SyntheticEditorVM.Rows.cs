using System;
using System.Collections.Generic;
using pelvario.ui.controls;
using pelvario.ui.spark;

namespace pelvario.spark
{
    partial class SyntheticEditorVM
    {
        /// <summary>
        /// A row of ExecutionStrategyEditor's parameter grid. The editor groups the rows by
        /// section, one level per element of section_path, read through the indexer ("[0]", "[1]"...).
        /// </summary>
        public interface IParameterRowVM
        {
            string[] section_path { get; }

            /// <summary>
            /// The section at that level; null past the end of section_path.
            /// </summary>
            string this[int level] { get; }
        }

        /// <summary>
        /// One leg's value of a parameter: its data type picks the cell template; a disabled cell
        /// shows no editor.
        /// </summary>
        public interface ICell
        {
            Type data_type { get; }
            bool enabled { get; }
        }

        /// <summary>
        /// A parameter row with a cell per leg. Each leg column's CellKey is its
        /// LegSpreaderParamsTuple, so the grid finds a leg's cell through get_cell.
        /// </summary>
        public class RowVM : IParameterRowVM, IDataGridExRow
        {
            readonly IReadOnlyDictionary<LegSpreaderParamsTuple, ICell> _cells;

            public RowVM(string[] section_path, bool read_only, IReadOnlyDictionary<LegSpreaderParamsTuple, ICell> cells)
            {
                this.section_path = section_path;
                this.read_only = read_only;
                _cells = cells;
            }

            public string[] section_path { get; }

            public string this[int level] => level < section_path.Length ? section_path[level] : null;

            public bool read_only { get; }

            /// <summary>
            /// The leg's cell; null for a key that is not one of the row's legs.
            /// </summary>
            public object get_cell(object col_key) =>
                col_key is LegSpreaderParamsTuple leg && _cells.TryGetValue(leg, out var cell) ? cell : null;
        }
    }
}
