/*
 * Two identical contracts that create a T and load state from an existing T; as separate types,
 * one does not satisfy the other.
 */
namespace pelvario.spark
{
    internal interface IValueFactoryVM<T>
    {
        T create();
        void load_from(T value);
    }

    internal interface IValueFactory<T>
    {
        T create();
        void load_from(T value);
    }
}
