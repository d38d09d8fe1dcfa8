namespace pelvario.ui.controls
{
    public interface IReadOnlyCellDataStore<RowKey, ColKey, T>
    {
        /// <summary>
        /// read returns the formatted value. read_raw in the four-parameter form returns TRaw.
        /// </summary>
        T read(RowKey row, ColKey col);

        // Much of the time display info is also the data info directly here
        // But sometimes, synthetic base text columns are used to display something more complicated
        object get_display_info(RowKey row, ColKey col);
    }

    public interface IReadOnlyCellDataStore<RowKey, ColKey, TFormat, TRaw> : IReadOnlyCellDataStore<RowKey, ColKey, TFormat>
    {
        TRaw read_raw(RowKey row, ColKey col);
    }
}
