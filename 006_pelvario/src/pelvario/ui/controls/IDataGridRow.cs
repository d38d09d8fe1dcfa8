namespace pelvario.ui.controls
{
    /// <summary>
    /// A DataGridEx row: its cells by column key and by position.
    /// </summary>
    public interface IDataGridRow<TRowKey, TColKey, TCell> : IDataGridCellCollection
        where TCell : DataGridCellBase<TRowKey, TColKey>
    {
    }

    public interface IDataGridRow<TRowKey, TColKey> : IDataGridRow<TRowKey, TColKey, DataGridCellBase<TRowKey, TColKey>>
    {
    }
}
