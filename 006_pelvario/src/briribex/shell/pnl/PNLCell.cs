using OneOf;

namespace briribex.shell.pnl
{
    /// <summary>
    /// Contains references required for resolving the underlying value of a data grid cell.
    /// </summary>
    readonly struct PNLCell
    {
        /// <summary>
        /// This is typed as object because it may hold a row, a group or a header row display; use
        /// oneof to get a typed cell.
        /// </summary>
        public readonly object item;
        public readonly PNLView.Columns column;

        public PNLCell(object item, PNLView.Columns column) {
            this.item = item;
            this.column = column;
        }

        public override string ToString()
        {
            return $"Item: {item}, Column: {column}";
        }
    }

    readonly struct PNLRowCell
    {
        public readonly PNLRowVM row;
        public readonly PNLView.Columns column;

        public PNLRowCell(PNLRowVM row, PNLView.Columns column) {
            this.row = row;
            this.column = column;
        }
    }

    readonly struct PNLGroupCell
    {
        public readonly PNLRowCollectionViewGroup group;
        public readonly PNLView.Columns column;

        public PNLGroupCell(PNLRowCollectionViewGroup group, PNLView.Columns column) {
            this.group = group;
            this.column = column;
        }
    }

    readonly struct PNLHeaderRowCell
    {
        public readonly PNLHeaderRowDisplay header_row;
        public readonly PNLView.Columns column;

        public PNLHeaderRowCell(PNLHeaderRowDisplay header_row, PNLView.Columns column)
        {
            this.header_row = header_row;
            this.column = column;
        }
    }

    static class PNLCellExtensions
    {
        /// <summary>
        /// Chooses the typed cell from the runtime type of item and keeps the same column; null
        /// for an item of another type.
        /// </summary>
        public static OneOf<PNLRowCell, PNLGroupCell, PNLHeaderRowCell>? oneof(this PNLCell cell) =>
            cell.item switch {
                PNLRowVM r => new PNLRowCell(r, cell.column),
                PNLRowCollectionViewGroup g => new PNLGroupCell(g, cell.column),
                PNLHeaderRowDisplay h => new PNLHeaderRowCell(h, cell.column),
                _ => (OneOf<PNLRowCell, PNLGroupCell, PNLHeaderRowCell>?)null,
            };
    }
}
