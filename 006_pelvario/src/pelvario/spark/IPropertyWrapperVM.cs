/*
 * Two-way wrappers in which load_from reads a source into the view model and assign_to writes it
 * back. The second form takes a mutable target and an immutable source, and both type parameters
 * are contravariant.
 */
namespace pelvario.spark
{
    internal interface IPropertyWrapperVM<T>
    {
        void assign_to(T value);
        void load_from(T value);
    }

    // two types 
    internal interface IPropertyWrapperVM<in TMutable, in TImmutable>
    {
        void assign_to(TMutable value);
        void load_from(TImmutable value);
    }
}
