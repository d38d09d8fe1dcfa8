/*
 * Reports whether a cell's style changes between an old and a new value, and computes the style
 * for a value.
 */
namespace pelvario.ui.controls
{
    public interface ICellStylist<RowKey, ColKey, T, TStyle>
    {
        bool style_changed(RowKey row, ColKey col, T old_val, T new_val);
        TStyle get_style(RowKey row, ColKey col, T val);
    }
}
