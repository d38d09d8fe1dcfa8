/*
 * A single loaded() callback for objects that are told when loading has happened.
 */
namespace pelvario.ui
{
    internal interface IDelayLoad
    {
        void loaded();
    }
}
