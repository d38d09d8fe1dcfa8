namespace pelvario.ui
{
    /// <summary>
    /// A sortable column whose typed id is its column key.
    /// </summary>
    internal interface ISortableDIYGridColumn<T> : ISortableDIYGridColumn, IDIYGridColumn<T>
    {
    }
}
