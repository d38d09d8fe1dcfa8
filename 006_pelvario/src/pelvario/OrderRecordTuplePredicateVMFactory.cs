/*
 * Maps each event kind an order-record predicate can hold (sent, filled, completed, canceled) to a
 * view-model wrapper for editing that branch. Each entry pairs a getter and setter for the
 * matching child field with a selector of the child's own oneof case and the child factory's map
 * of case wrappers, so nested oneofs are wrapped level by level. All of the wrapping is handed to
 * wrap_child_oneof from PredicateVMWrapper.
 */
using System;
using System.Collections.Generic;
using briribex.api;
using pelvario.spark;
using pelvario.ui.settings;
using static pelvario.ui.settings.PredicateVMWrapper;

namespace pelvario;

static class OrderRecordTuplePredicateVMFactory
{
    /// <summary>
    /// Each call builds a new dictionary and calls the four child factories again with the same
    /// bus, so callers do not share wrappers. Any other case of the enum has no entry here.
    /// </summary>
    public static Dictionary<OrderRecordTuplePredicate.PredicateTypeOneofCase, ITemplatedPropertyWrapperVM<OrderRecordTuplePredicate>> get_oneofs(IBus bus, OrdersModel orders_model)
    {
        // Within an entry, the key, the getter, the setter and the child factory must all name the
        // same event; if they are mixed, choosing one case would edit another field.
        return new Dictionary<OrderRecordTuplePredicate.PredicateTypeOneofCase, ITemplatedPropertyWrapperVM<OrderRecordTuplePredicate>>
        {
            {
                OrderRecordTuplePredicate.PredicateTypeOneofCase.SentEvent,
                    wrap_event_oneof<
                        OrderSentEventPredicate,
                        OrderSentEventPredicate.PredicateTypeOneofCase
                    >(
                        rp => rp.sent_event,
                        (rp, p) => rp.sent_event = p, 
                        p => p.predicate_type_case,
                        OrderSentEventPredicateVMFactory.get_oneofs(bus)
                    )
            },
            {
                OrderRecordTuplePredicate.PredicateTypeOneofCase.FilledEvent,
                    wrap_event_oneof<
                        OrderFilledEventPredicate,
                        OrderFilledEventPredicate.PredicateTypeOneofCase
                    >(
                        rp => rp.filled_event,
                        (rp, p) => rp.filled_event = p, 
                        p => p.predicate_type_case,
                        OrderFilledEventPredicateVMFactory.get_oneofs(bus)
                    )
            },
            {
                OrderRecordTuplePredicate.PredicateTypeOneofCase.CompletedEvent,
                    wrap_event_oneof<
                        OrderCompletedEventPredicate,
                        OrderCompletedEventPredicate.PredicateTypeOneofCase
                    >(
                        rp => rp.completed_event,
                        (rp, p) => rp.completed_event = p, 
                        p => p.predicate_type_case,
                        OrderCompletedEventPredicateVMFactory.get_oneofs(bus)
                    )
            },
            {
                OrderRecordTuplePredicate.PredicateTypeOneofCase.CanceledEvent,
                    wrap_event_oneof<
                        OrderCanceledEventPredicate,
                        OrderCanceledEventPredicate.PredicateTypeOneofCase
                    >(
                        rp => rp.canceled_event,
                        (rp, p) => rp.canceled_event = p, 
                        p => p.predicate_type_case,
                        OrderCanceledEventPredicateVMFactory.get_oneofs(bus)
                    )
            }
        };
    }

    /// <summary>
    /// Fixes the parent type to OrderRecordTuplePredicate, so each entry above names only the child
    /// predicate type and its oneof case enum. new() allows a child predicate to be created with
    /// its parameterless constructor, and struct limits the case selector to value types such as
    /// the oneof case enums.
    /// </summary>
    internal static ITemplatedPropertyWrapperVM<OrderRecordTuplePredicate> wrap_event_oneof<
        TChildPredicate, TChildPredicateOneof
    >(
        Func<OrderRecordTuplePredicate, TChildPredicate> get,
        Action<OrderRecordTuplePredicate, TChildPredicate> set,
        Func<TChildPredicate, TChildPredicateOneof> key,
        Dictionary<TChildPredicateOneof, ITemplatedPropertyWrapperVM<TChildPredicate>> oneofs
    )
        where TChildPredicate : new()
        where TChildPredicateOneof : struct =>
        wrap_child_oneof(get, set, key, oneofs);
}
