/*
 * Exposes a typed key that a style selector can use to choose a style.
 */
namespace pelvario.ui
{
    internal interface IStyleSelectorKey<TKey>
    {
        TKey key { get; }
    }
}
