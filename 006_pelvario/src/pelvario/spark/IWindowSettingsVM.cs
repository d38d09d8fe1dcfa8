/*
 * A settings view model that is loaded from a T and returns a T, limited to reference types.
 */
namespace pelvario.spark
{
    internal interface IWindowSettingsVM<T> where T : class
    {
        void load(T value);
        T get_result();
    }
}
