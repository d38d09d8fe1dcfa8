namespace pelvario.ui.controls
{
    // All modules can define their own data grids, it's a basic tabular view
    // Grid cells are sub-views that need an item passed to them to set their data
    public interface IDataGridCellVM<T>
    {
        /// <summary>
        /// Cells receive their row item through set_data.
        /// </summary>
        void set_data(T data);
    }
}
