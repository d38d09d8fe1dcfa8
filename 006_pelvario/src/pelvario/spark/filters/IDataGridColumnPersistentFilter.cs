/*
 * A row filter whose state can be saved with get_state and restored with load_state.
 */
namespace pelvario.spark.filters
{
    internal interface IDataGridColumnPersistentFilter<in TRow, TState>: IDataGridColumnFilter<TRow>
    {
        void load_state(TState state);
        TState get_state();
    }
}
