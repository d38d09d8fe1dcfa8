/*
 * Supplies new items to a collection editor and reports can_add_new along with an event when it
 * changes; the generic form retypes the factory result.
 */
using System;

namespace pelvario.ui
{
    internal interface IEditableCollectionModel
    {
        event Action can_add_new_changed;
        object new_item_factory();
        bool can_add_new { get; }
    }

    internal interface IEditableCollectionModel<T> : IEditableCollectionModel
    {
        new T new_item_factory();
    }
}
