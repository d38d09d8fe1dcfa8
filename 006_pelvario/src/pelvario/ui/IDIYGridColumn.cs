/*
 * A grid column identified by a string id; the generic form retypes the id as T.
 */
namespace pelvario.ui
{
    public interface IDIYGridColumn
    {
        string id { get; }
    }

    public interface IDIYGridColumn<T> : IDIYGridColumn
    {
        new T id { get; }
    }
}
