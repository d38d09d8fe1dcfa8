/*
 * Builds, for three order event predicate types (completed, filled, sent), a lookup from each
 * oneof case to a view-model wrapper that edits that case on a predicate entity. The three classes
 * share one shape: the AnyOrder entry is given a lambda that sets the entity's security field to
 * null, and the SecurityOrder entry reads and writes the security criteria through a getter and
 * setter pair. The bus is passed only to the security criteria factory, and each call to
 * get_oneofs builds a new dictionary and new wrappers.
 */
using briribex.api;
using pelvario.spark;
using pelvario.ui.settings;
using System.Collections.Generic;

namespace pelvario {
    /// <summary>
    /// Handles completed-order predicates; the filled and sent factories below repeat this layout
    /// with only the entity type changed.
    /// </summary>
    static class  OrderCompletedEventPredicateVMFactory 
    {
        /// <summary>
        /// Keys are the two oneof cases, AnyOrder and SecurityOrder, so a case with no entry here
        /// has no wrapper in the returned map.
        /// </summary>
        public static Dictionary< OrderCompletedEventPredicate.PredicateTypeOneofCase, ITemplatedPropertyWrapperVM<OrderCompletedEventPredicate>> get_oneofs( IBus bus)
        {
            return new Dictionary< OrderCompletedEventPredicate.PredicateTypeOneofCase, ITemplatedPropertyWrapperVM<OrderCompletedEventPredicate>>()
            {
                         {
                             OrderCompletedEventPredicate.PredicateTypeOneofCase.AnyOrder ,
                           PredicateVMWrapper
                             .create< OrderCompletedEventPredicate>( ( p)=> p.security = null ) },
                         { OrderCompletedEventPredicate.PredicateTypeOneofCase.SecurityOrder ,
                           SecurityCriteriaVMFactory
                             .create<  OrderCompletedEventPredicate>( bus,( ent) => ent.security?.is_value ?? ( new SecurityCriteria()  ),
                                                                              ( ent, futuresDateCriteria) =>
                                                                              {
                                                                                  // The SecurityPredicate is created on first write,
                                                                                  // since the AnyOrder lambda can leave security null
                                                                                  // and the assignment below would otherwise throw.
                                                                                  if ( ent.security == null )
                                                                                      ent.security = new SecurityPredicate();
                                                                                  // Writing is_value on an existing security keeps
                                                                                  // that SecurityPredicate object and replaces only
                                                                                  // its criteria.
                                                                                  ent.security.is_value = futuresDateCriteria;
                                                                              } ) }
            };
        }
    }

    /// <summary>
    /// Same mapping as the completed-order factory, for filled-order predicates.
    /// </summary>
    static class  OrderFilledEventPredicateVMFactory 
    {
        public static Dictionary< OrderFilledEventPredicate.PredicateTypeOneofCase, ITemplatedPropertyWrapperVM<OrderFilledEventPredicate>> get_oneofs( IBus bus)
        {
            return new Dictionary< OrderFilledEventPredicate.PredicateTypeOneofCase, ITemplatedPropertyWrapperVM<OrderFilledEventPredicate>>()
            {
                         {
                             OrderFilledEventPredicate.PredicateTypeOneofCase.AnyOrder ,
                           PredicateVMWrapper
                             .create< OrderFilledEventPredicate>( ( p)=> p.security = null ) },
                         { OrderFilledEventPredicate.PredicateTypeOneofCase.SecurityOrder ,
                           SecurityCriteriaVMFactory
                             .create<  OrderFilledEventPredicate>( bus,( ent) => ent.security?.is_value ?? ( new SecurityCriteria()  ),
                                                                              ( ent, futuresDateCriteria) =>
                                                                              {
                                                                                  // Same lazy creation as in the completed-order
                                                                                  // setter; without it a predicate whose security was
                                                                                  // cleared by AnyOrder would throw here.
                                                                                  if ( ent.security == null )
                                                                                      ent.security = new SecurityPredicate();
                                                                                  ent.security.is_value = futuresDateCriteria;
                                                                              } ) }
            };
        }
    }

    /// <summary>
    /// Same mapping again, for sent-order predicates.
    /// </summary>
    static class  OrderSentEventPredicateVMFactory 
    {
        public static Dictionary< OrderSentEventPredicate.PredicateTypeOneofCase, ITemplatedPropertyWrapperVM<OrderSentEventPredicate>> get_oneofs( IBus bus)
        {
            return new Dictionary< OrderSentEventPredicate.PredicateTypeOneofCase, ITemplatedPropertyWrapperVM<OrderSentEventPredicate>>()
            {
                         {
                             OrderSentEventPredicate.PredicateTypeOneofCase.AnyOrder ,
                           PredicateVMWrapper
                             .create< OrderSentEventPredicate>( ( p)=> p.security = null ) },
                         { OrderSentEventPredicate.PredicateTypeOneofCase.SecurityOrder ,
                           SecurityCriteriaVMFactory
                             .create<  OrderSentEventPredicate>( bus,( ent) => ent.security?.is_value ?? ( new SecurityCriteria()  ),
                                                                              ( ent, futuresDateCriteria) =>
                                                                              {
                                                                                  // Same lazy creation of the SecurityPredicate before
                                                                                  // is_value is set.
                                                                                  if ( ent.security == null )
                                                                                      ent.security = new SecurityPredicate();
                                                                                  ent.security.is_value = futuresDateCriteria;
                                                                              } ) }
            };
        }
    }

}
