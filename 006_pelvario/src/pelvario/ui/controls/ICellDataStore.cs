/*
 * A writable cell store keyed by row and column. write returns a bool, handle_tick returns the
 * value after an up or down tick through an out parameter, and can_tick reports whether a tick
 * applies. The four-type form adds raw writes alongside formatted ones.
 */
namespace pelvario.ui.controls
{
    public interface ICellDataStore<RowKey, ColKey, T> : IReadOnlyCellDataStore<RowKey, ColKey, T>
    {
        bool write(RowKey row, ColKey col, T value);

        void handle_tick(RowKey row, ColKey col, TickDirection tick, out T new_value);
        bool can_tick(RowKey row, ColKey col, TickDirection tick);
    }

    public interface ICellDataStore<RowKey, ColKey, TFormat, TRaw> : ICellDataStore<RowKey, ColKey, TFormat>, IReadOnlyCellDataStore<RowKey, ColKey, TFormat, TRaw>
    {
        bool write_raw(RowKey row, ColKey col, TRaw value);
    }
}
