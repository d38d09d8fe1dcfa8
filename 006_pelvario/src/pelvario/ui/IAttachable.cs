/*
 * Paired attach and detach operations against a target of type T.
 */
namespace pelvario.ui
{
    internal interface IAttachable<T>
    {
        void attach(T target);
        void detach(T target);
    }
}
