using pelvario.ui;

namespace pelvario.spark
{
    /// <summary>
    /// A property wrapper VM whose key picks the data template that edits it.
    /// </summary>
    internal interface ITemplatedPropertyWrapperVM<T> : IPropertyWrapperVM<T>, ITemplateSelectorKey
    {
    }

    /// <summary>
    /// A predicate editor: the selected oneof case picks the child VM that edits the predicate.
    /// </summary>
    internal interface IPredicateVM<TRowData, TPredicate, TPredicateOneof> : ITemplatedPropertyWrapperVM<TPredicate>
    {
    }

    internal interface IChildPredicateVM<TPredicate, TChild, TChildKey> : ITemplatedPropertyWrapperVM<TPredicate>
    {
    }
}
