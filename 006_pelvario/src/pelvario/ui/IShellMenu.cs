/*
 * Hooks that are called as the shell menu opens and as it closes.
 */
namespace pelvario.ui
{
    public interface IShellMenu
    {
        void opening();
        void closing();
    }
}
