/*
 * Holds a protobuf-serialized order filter in which at most one of many sub-predicates is set at a
 * time, and turns it into runtime predicates over OrderSecurity records. Every property setter
 * goes through _set, which clears all the other sub-predicates before it stores a non-null value,
 * so predicate_type_case can name the active one by checking the fields in turn. create_predicate
 * and create_notification_predicate switch on that case. Field cases pair the sub-predicate with a
 * selector that pulls the matching value out of the record, while event cases pass the data cache
 * to the event predicate. Equality and hashing follow the active case too, and a second
 * serializable class bundles one filter with the cell, row and sound animations tied to it.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using briribex.api;
using briribex.api.orderman;
using briribex.shell;
using pelvario.spark;
using pelvario.ui;
using ProtoBuf;
using static System.ExceptionHelper;
using static briribex.utils.EqualityComparer;
using static pelvario.spark.OrderUtils;
using static pelvario.spark.SparkUtils;
using static pelvario.spark.TickUtils;

namespace pelvario
{
    /// <summary>
    /// A oneof-style container: the twenty-four private sub-predicate fields act as alternatives,
    /// and the one that is non-null decides both what create_predicate builds and how Equals and
    /// GetHashCode behave.
    /// </summary>
    [ProtoContract]
    internal class OrderRecordTuplePredicate : IEquatable<OrderRecordTuplePredicate>
    {
        /// <summary>
        /// Names the active alternative. The integer value of each member is written under tag 25
        /// and also feeds GetHashCode, so reordering or inserting members changes both the stored
        /// number and the hash of existing filters.
        /// </summary>
        public enum PredicateTypeOneofCase
        {
        
            /// <summary>
            /// Reported when no sub-predicate is set. create_predicate and
            /// create_notification_predicate then return null, and Equals treats two such filters
            /// as equal.
            /// </summary>
            None,
        
            /// <summary>
            /// Cases given only a Category and AllowMultiple take no display text here, unlike Time
            /// or Side, which pass one as the first argument.
            /// </summary>
            [PredicateCase(Category = PredicateCategory.Normal, AllowMultiple = false)]
            Security,

            [PredicateCase("Time created", PredicateCategory.Normal, false)]
            Time,

            [PredicateCase(Category = PredicateCategory.Normal, AllowMultiple = false)]
            LastChange,

            [PredicateCase(Category = PredicateCategory.Normal, AllowMultiple = false)]
            User,

            [PredicateCase(Category = PredicateCategory.Normal, AllowMultiple = false)]
            Account,

            [PredicateCase(Category = PredicateCategory.Normal, AllowMultiple = false)]
            Exchange,

            [PredicateCase(Category = PredicateCategory.Normal, AllowMultiple = false)]
            TimeInForce,

            [PredicateCase(Category = PredicateCategory.Normal, AllowMultiple = false)]
            OrderType,

            [PredicateCase("Order sub-type", PredicateCategory.Normal, false)]
            SubType,

            [PredicateCase(@"B\S", PredicateCategory.Normal, false)]
            Side,

            [PredicateCase(Category = PredicateCategory.Normal, AllowMultiple = false)]
            Size,

            [PredicateCase(Category = PredicateCategory.Normal, AllowMultiple = false)]
            Price,

            [PredicateCase("Filled qty", PredicateCategory.Normal, false)]
            Filled,

            [PredicateCase("Avg fill-price", PredicateCategory.Normal, false)]
            AvgFilled,

            [PredicateCase("Last fill-price", PredicateCategory.Normal, false)]
            LastPrice,

            [PredicateCase("Order status", PredicateCategory.Normal, false)]
            Status,

            [PredicateCase("Last message", PredicateCategory.Normal, false)]
            LastMessage,

            [PredicateCase(Category = PredicateCategory.Normal, AllowMultiple = false)]
            SecurityKey,

            [PredicateCase(Category = PredicateCategory.Normal, AllowMultiple = false)]
            OrderKey,

            [PredicateCase(Category = PredicateCategory.Normal, AllowMultiple = false)]
            ParentKey,

            /// <summary>
            /// The four event cases are the only members marked with PredicateCategory.Event and
            /// AllowMultiple true; every earlier case is Normal with AllowMultiple false.
            /// </summary>
            [PredicateCase("When order is sent", PredicateCategory.Event, true)]
            SentEvent,

            [PredicateCase("When order gets a fill", PredicateCategory.Event, true)]
            FilledEvent,

            [PredicateCase("When order is completed", PredicateCategory.Event, true)]
            CompletedEvent,

            [PredicateCase("When order is canceled", PredicateCategory.Event, true)]
            CanceledEvent
        }

        /// <summary>
        /// Going by its signature, lifts a predicate over a value of type T into one over a whole
        /// OrderSecurity record by running select on the record first; every field case in
        /// create_predicate is built this way.
        /// </summary>
        [NotNull]
        internal static IPredicate<OrderSecurity> _wrap<T>(IPredicate<T> trigger, Func<OrderSecurity, T> select)
        {
            return PredicateBuilder.wrap(trigger, select);
        }

        /// <summary>
        /// Each property reads its backing field directly but writes through _set. Assigning a
        /// non-null value here discards whichever other alternative was active, while assigning
        /// null clears only this field.
        /// </summary>
        [ProtoMember(1)]
        public SecurityPredicate security
        {
            get => _security;
            set => _set(ref _security, value);
        }
    
        [ProtoMember(2)]
        public TimePredicate time_created // oneof predicates
        {
            get => _time_created;
            set => _set(ref _time_created, value);
        }

        [ProtoMember(3)]
        public TimePredicate last_change { get => _last_change; set => _set(ref _last_change, value); }

        [ProtoMember(4)]
        public DiscreteUIntPredicate account { get => _account; set => _set(ref _account, value); }

        [ProtoMember(5)]
        public DiscreteUIntPredicate user { get => _user; set => _set(ref _user, value); }

        [ProtoMember(6)]
        public ExchangePredicate exchange { get => _exchange; set => _set(ref _exchange, value);}

        [ProtoMember(7)]
        public TimeInForcePredicate time_in_force { get => _time_in_force; set => _set(ref _time_in_force, value); }

        [ProtoMember(8)]
        public SidePredicate side { get => _side; set => _set(ref _side, value); }

        [ProtoMember(9)]
        public DoublePredicate price { get => _price; set => _set(ref _price, value); }

        [ProtoMember(10)]
        public QtyPredicate quantity { get => _quantity; set => _set(ref _quantity, value); }

        [ProtoMember(11)]
        public QtyPredicate filled_quantity { get => _filled_quantity; set => _set(ref _filled_quantity, value); }

        [ProtoMember(12)]
        public DoublePredicate last_price { get => _last_price; set => _set(ref _last_price, value); }

        [ProtoMember(13)]
        public DoublePredicate avg_price { get => _avg_price; set => _set(ref _avg_price, value); }

        [ProtoMember(14)]
        public StringPredicate order_type { get => _order_type; set => _set(ref _order_type, value); }

        [ProtoMember(15)]
        public OrderSubTypePredicate order_sub_type { get => _order_sub_type; set => _set(ref _order_sub_type, value); }

        [ProtoMember(16)]
        public OrderStatusPredicate order_status { get => _order_status; set => _set(ref _order_status, value); }

        [ProtoMember(17)]
        public StringPredicate last_message { get => _last_message; set => _set(ref _last_message, value); }

        [ProtoMember(18)]
        public UIntPredicate security_key { get => _security_key; set => _set(ref _security_key, value); }

        [ProtoMember(19)]
        public UIntPredicate order_key { get => _order_key; set => _set(ref _order_key, value); }

        [ProtoMember(20)]
        public UIntPredicate parent_key { get => _parent_key; set => _set(ref _parent_key, value); }

        [ProtoMember(21)]
        public OrderFilledEventPredicate filled_event { get => _filled_event; set => _set(ref _filled_event, value); }
        
        [ProtoMember(22)]
        public OrderCompletedEventPredicate completed_event { get => _completed_event; set => _set(ref _completed_event, value); }

        [ProtoMember(23)]
        public OrderCanceledEventPredicate canceled_event { get => _canceled_event; set => _set(ref _canceled_event, value); }

        /// <summary>
        /// The tag is 26 although the property sits after tag 23, because tags 24 and 25 belong to
        /// is_toast_enabled and predicate_type_case; tags must stay fixed for data already
        /// serialized to read back.
        /// </summary>
        [ProtoMember(26)]
        public OrderSentEventPredicate sent_event { get => _sent_event; set => _set(ref _sent_event, value); }

        /// <summary>
        /// Only create_notification_predicate reads this flag. It is not part of Equals or
        /// GetHashCode, so two filters that differ only here compare equal.
        /// </summary>
        [ProtoMember(24)]
        public bool is_toast_enabled { get; set; }

        /// <summary>
        /// The first non-null field in this chain wins. Because _set leaves at most one field
        /// non-null, the order matters only if several were filled some other way. For example,
        /// after price = p and then side = s, only _side is set and this yields Side.
        /// </summary>
        [ProtoMember(25)]
        public PredicateTypeOneofCase predicate_type_case =>
            _security != null ? PredicateTypeOneofCase.Security :
            _time_created != null ? PredicateTypeOneofCase.Time :
            _last_change != null ? PredicateTypeOneofCase.LastChange :
            _user != null ? PredicateTypeOneofCase.User :
            _account != null ? PredicateTypeOneofCase.Account :
            _exchange != null ? PredicateTypeOneofCase.Exchange :
            _time_in_force != null ? PredicateTypeOneofCase.TimeInForce :
            _order_type != null ? PredicateTypeOneofCase.OrderType :
            _order_sub_type != null ? PredicateTypeOneofCase.SubType :
            _side != null ? PredicateTypeOneofCase.Side :
            _quantity != null ? PredicateTypeOneofCase.Size :
            _price != null ? PredicateTypeOneofCase.Price :
            _filled_quantity != null ? PredicateTypeOneofCase.Filled :
            _avg_price != null ? PredicateTypeOneofCase.AvgFilled :
            _last_price != null ? PredicateTypeOneofCase.LastPrice :
            _order_status != null ? PredicateTypeOneofCase.Status :
            _last_message != null ? PredicateTypeOneofCase.LastMessage :
            _security_key != null ? PredicateTypeOneofCase.SecurityKey :
            _order_key != null ? PredicateTypeOneofCase.OrderKey :
            _parent_key != null ? PredicateTypeOneofCase.ParentKey:
            _filled_event != null ? PredicateTypeOneofCase.FilledEvent:
            _completed_event != null ? PredicateTypeOneofCase.CompletedEvent:
            _canceled_event != null ? PredicateTypeOneofCase.CanceledEvent:
            _sent_event != null ? PredicateTypeOneofCase.SentEvent:
            PredicateTypeOneofCase.None;

        /// <summary>
        /// Builds the runtime predicate for the active case. data_cache is used only by the four
        /// event cases; every other case ignores it.
        /// </summary>
        public IPredicate<OrderSecurity> create_predicate(INotificationServiceDataCache data_cache)
        {
            switch (predicate_type_case)
            {
                case PredicateTypeOneofCase.Security:
                    // A record with a null security is tested against
                    // SecurityDataHelper.Defaults.SecurityImmutable rather than null, so the
                    // security sub-predicate always receives a value.
                    return _wrap(trigger: _security.create(), select: r => r.security ?? SecurityDataHelper.Defaults.SecurityImmutable);

                case PredicateTypeOneofCase.Time:
                    return _wrap(trigger: _time_created.create(), select: r => r.order.created());

                case PredicateTypeOneofCase.LastChange:
                    return _wrap(trigger: _last_change.create(), select: r => r.order.last_change());

                case PredicateTypeOneofCase.User:
                    return _wrap(trigger: _user.create(), select: r => r.order.user_id());

                case PredicateTypeOneofCase.Account:
                    return _wrap(trigger: _account.create(), select: r => r.order.account_id());

                case PredicateTypeOneofCase.Exchange:
                    // Unlike the Security case, there is no fallback here: exchange_or_default is
                    // called on r.security as it stands.
                    return _wrap(trigger: _exchange.create(), select: r => r.security.exchange_or_default());

                case PredicateTypeOneofCase.TimeInForce:
                    return _wrap(trigger: _time_in_force.create(), select: r => r.order.time_in_force());

                case PredicateTypeOneofCase.OrderType:
                    // The order type comes from the record itself, while almost every other field
                    // case reads it from r.order.
                    return _wrap(trigger: _order_type.create(), select: r => r.order_type);

                case PredicateTypeOneofCase.SubType:
                    return _wrap(trigger: _order_sub_type.create(), select: r => r.order.sub_type());

                case PredicateTypeOneofCase.Side:
                    return _wrap(trigger: _side.create(), select: r => r.order.side());

                case PredicateTypeOneofCase.Size:
                    return _wrap(trigger: _quantity.create(), select: r => r.order.quantity());

                case PredicateTypeOneofCase.Price:
                    return _wrap(trigger: _price.create(), select: r => r.order.price());

                case PredicateTypeOneofCase.Filled:
                    return _wrap(trigger: _filled_quantity.create(), select: r => r.order.filled());

                case PredicateTypeOneofCase.LastPrice:
                    return _wrap(trigger: _last_price.create(), select: r => r.order.last_price());

                case PredicateTypeOneofCase.AvgFilled:
                    return _wrap(trigger: _avg_price.create(), select: r => r.order.avg_price());

                case PredicateTypeOneofCase.Status:
                    return _wrap(trigger: _order_status.create(), select: r => r.order.status());

                case PredicateTypeOneofCase.LastMessage:
                    return _wrap(trigger: _last_message.create(), select: r => r.order.last_msg());

                case PredicateTypeOneofCase.SecurityKey:
                    return _wrap(trigger: _security_key.create(), select: r => r.order.security_key());

                case PredicateTypeOneofCase.OrderKey:
                    // Key and ParentKey are read as properties of the order, whereas the security
                    // key comes from the security_key() call.
                    return _wrap(trigger: _order_key.create(), select: r => r.order.Key);

                case PredicateTypeOneofCase.ParentKey:
                    return _wrap(trigger: _parent_key.create(), select: r => r.order.ParentKey);

                // Filled and completed events build through create_predicate, while canceled and
                // sent events build through create; both forms take the data cache.
                case PredicateTypeOneofCase.FilledEvent:
                    return _filled_event.create_predicate(data_cache);

                case PredicateTypeOneofCase.CompletedEvent:
                    return _completed_event.create_predicate(data_cache);

                case PredicateTypeOneofCase.CanceledEvent:
                    return _canceled_event.create(data_cache);

                case PredicateTypeOneofCase.SentEvent:
                    return _sent_event.create(data_cache);

                // Reached for None, so an empty filter yields null instead of a predicate, and
                // callers must handle that.
                default:
                    // !! Not supported
                    return null;
            }
        }

        /// <summary>
        /// Builds the toast notification for the active case, or returns null when no toast
        /// applies.
        /// </summary>
        [ItemCanBeNull]
        public INotificationPredicate<OrderSecurity> create_notification_predicate(
            INotificationServiceDataCache notification_service_data_cache)
        {            
            // With the flag off, no toast is built whatever the active case is.
            if (!is_toast_enabled)
                return null;

            // Only the filled, completed and canceled events can produce a toast. SentEvent and
            // all field cases fall to the default branch and give null even when the flag is set.
            switch (predicate_type_case)
            {
                case PredicateTypeOneofCase.FilledEvent:
                    return _filled_event.create_toast(notification_service_data_cache);

                case PredicateTypeOneofCase.CompletedEvent:
                    return _completed_event.create_toast(notification_service_data_cache);

                case PredicateTypeOneofCase.CanceledEvent:
                    return _canceled_event.create_toast(notification_service_data_cache);

                default:
                    // !! Not supported
                    return null;
            }
        }

        /// <summary>
        /// Two filters are equal when they have the same active case and the sub-predicates of that
        /// case are equal. Inactive fields and is_toast_enabled are not compared.
        /// </summary>
        public bool Equals(
            OrderRecordTuplePredicate other)
        {
            // A null argument, including a non-matching type passed through Equals(object) as
            // null, gives false.
            if (other == null)
                return false;

            // The case is computed once and reused, since each read of predicate_type_case walks
            // the whole null-check chain.
            var predicate_type = predicate_type_case;
            if (predicate_type != other.predicate_type_case) 
                return false;
            
            // Once the cases match, both fields of that case are known to be non-null, so calling
            // Equals on this side's field cannot hit a null.
            switch (predicate_type)
            {
                case PredicateTypeOneofCase.Security:
                    return _security.Equals(other._security);
                
                case PredicateTypeOneofCase.Time:
                    return _time_created.Equals(other._time_created);

                case PredicateTypeOneofCase.LastChange:
                    return _last_change.Equals(other._last_change);

                case PredicateTypeOneofCase.User:
                    return _user.Equals(other._user);

                case PredicateTypeOneofCase.Account:
                    return _account.Equals(other._account);

                case PredicateTypeOneofCase.Exchange:
                    return _exchange.Equals(other._exchange);

                case PredicateTypeOneofCase.TimeInForce:
                    return _time_in_force.Equals(other._time_in_force);

                case PredicateTypeOneofCase.OrderType:
                    return _order_type.Equals(other._order_type);

                case PredicateTypeOneofCase.SubType:
                    return _order_sub_type.Equals(other._order_sub_type);

                case PredicateTypeOneofCase.Side:
                    return _side.Equals(other._side);

                case PredicateTypeOneofCase.Price:
                    return _price.Equals(other._price);

                case PredicateTypeOneofCase.Size:
                    return _quantity.Equals(other._quantity);

                case PredicateTypeOneofCase.Filled:
                    return _filled_quantity.Equals(other._filled_quantity);

                case PredicateTypeOneofCase.LastPrice:
                    return _last_price.Equals(other._last_price);

                case PredicateTypeOneofCase.AvgFilled:
                    return _avg_price.Equals(other._avg_price);

                case PredicateTypeOneofCase.Status:
                    return _order_status.Equals(other._order_status);

                case PredicateTypeOneofCase.LastMessage:
                    return _last_message.Equals(other._last_message);

                case PredicateTypeOneofCase.SecurityKey:
                    return _security_key.Equals(other._security_key);

                case PredicateTypeOneofCase.OrderKey:
                    return _order_key.Equals(other._order_key);

                case PredicateTypeOneofCase.ParentKey:
                    return _parent_key.Equals(other._parent_key);

                case PredicateTypeOneofCase.FilledEvent:
                    return _filled_event.Equals(other._filled_event);

                case PredicateTypeOneofCase.CompletedEvent:
                    return _completed_event.Equals(other._completed_event);

                case PredicateTypeOneofCase.CanceledEvent:
                    return _canceled_event.Equals(other._canceled_event);

                case PredicateTypeOneofCase.SentEvent:
                    return _sent_event.Equals(other._sent_event);

                // Two empty filters are equal.
                case PredicateTypeOneofCase.None:
                    return true;

                // Guards any value outside the declared members, such as an integer cast to the
                // enum.
                default:
                    throw unexpected_oneof_case(predicate_type);
            }
        }

        /// <summary>
        /// Casting with as turns an object of any other type into null, which the typed Equals
        /// answers with false.
        /// </summary>
        public override bool Equals(object obj) => Equals(obj as OrderRecordTuplePredicate);
        /// <summary>
        /// Combines the active sub-predicate's hash, the case number and the constant 1087 through
        /// phase_hash. Equal filters share both the case and an equal field, so they hash alike. An
        /// empty filter hashes as phase_hash(0, 0, 1087), because None is 0.
        /// </summary>
        public override int GetHashCode() => phase_hash(predicate_type_case switch {
                PredicateTypeOneofCase.Security =>     _security.GetHashCode(),
                PredicateTypeOneofCase.Time =>         _time_created.GetHashCode(),
                PredicateTypeOneofCase.LastChange =>   _last_change.GetHashCode(),
                PredicateTypeOneofCase.User =>         _user.GetHashCode(),
                PredicateTypeOneofCase.Account =>      _account.GetHashCode(),
                PredicateTypeOneofCase.Exchange =>     _exchange.GetHashCode(),
                PredicateTypeOneofCase.TimeInForce =>  _time_in_force.GetHashCode(),
                PredicateTypeOneofCase.OrderType =>    _order_type.GetHashCode(),
                PredicateTypeOneofCase.SubType =>      _order_sub_type.GetHashCode(),
                PredicateTypeOneofCase.Side =>         _side.GetHashCode(),
                PredicateTypeOneofCase.Price =>        _price.GetHashCode(),
                PredicateTypeOneofCase.Size =>         _quantity.GetHashCode(),
                PredicateTypeOneofCase.Filled =>       _filled_quantity.GetHashCode(),
                PredicateTypeOneofCase.LastPrice =>    _last_price.GetHashCode(),
                PredicateTypeOneofCase.AvgFilled =>    _avg_price.GetHashCode(),
                PredicateTypeOneofCase.Status =>       _order_status.GetHashCode(),
                PredicateTypeOneofCase.LastMessage =>  _last_message.GetHashCode(),
                PredicateTypeOneofCase.SecurityKey =>  _security_key.GetHashCode(),
                PredicateTypeOneofCase.OrderKey =>     _order_key.GetHashCode(),
                PredicateTypeOneofCase.ParentKey =>    _parent_key.GetHashCode(),                
                PredicateTypeOneofCase.FilledEvent =>  _filled_event.GetHashCode(),
                PredicateTypeOneofCase.CompletedEvent =>  _completed_event.GetHashCode(),
                PredicateTypeOneofCase.CanceledEvent =>  _canceled_event.GetHashCode(),
                PredicateTypeOneofCase.SentEvent =>  _sent_event.GetHashCode(),

                PredicateTypeOneofCase.None =>         0,

                _ => throw unexpected_oneof_case(predicate_type_case),

            }, (int)predicate_type_case, 1087);


        #region Data

        /// <summary>
        /// The alternatives behind the properties. Once values are assigned through the properties,
        /// at most one of these is non-null.
        /// </summary>
        private SecurityPredicate _security;

        private SidePredicate _side;

        private DoublePredicate _price;

        private DoublePredicate _last_price;

        private DoublePredicate _avg_price;

        private QtyPredicate _quantity;

        private QtyPredicate _filled_quantity;

        private UIntPredicate _security_key;

        private UIntPredicate _order_key;

        private UIntPredicate _parent_key;

        private OrderStatusPredicate _order_status;

        private StringPredicate _order_type;

        private OrderSubTypePredicate _order_sub_type;

        private TimePredicate _time_created;

        private TimePredicate _last_change;

        private TimeInForcePredicate _time_in_force;

        private DiscreteUIntPredicate _account;

        private DiscreteUIntPredicate _user;

        private StringPredicate _last_message;

        private ExchangePredicate _exchange;

        private OrderFilledEventPredicate _filled_event;

        private OrderCompletedEventPredicate _completed_event;

        private OrderCanceledEventPredicate _canceled_event;

        private OrderSentEventPredicate _sent_event;

        #endregion

        #region Changes
        /// <summary>
        /// Keeps the alternatives exclusive. A non-null value first nulls every one of the
        /// twenty-four fields, including the target, and then is stored in field. A null value
        /// skips the clearing and only empties field, so setting security to null while a price
        /// predicate is active leaves the price predicate in place.
        /// </summary>
        private void _set<T>(ref T field, T value) 
        {
            // The clearing happens before the assignment on purpose: if it ran after, it would
            // wipe the value just stored, because field refers to one of the cleared fields.
            if (value != null)
            {
                this._security = null;
                this._time_created = null;
                this._last_change = null;
                this._exchange = null;
                this._account = null;
                this._user = null;
                this._time_in_force = null;
                this._order_sub_type = null;
                this._order_type = null;
                this._side = null;
                this._price = null;
                this._quantity = null;
                this._filled_quantity = null;
                this._last_price = null;
                this._avg_price = null;
                this._order_status = null;
                this._last_message = null;
                this._security_key = null;
                this._order_key = null;
                this._parent_key = null;

                this._filled_event = null;
                this._completed_event = null;
                this._canceled_event = null;
                this._sent_event = null;
            }

            // Runs in both branches, so this is also how a single alternative is cleared.
            field = value;
        }
        #endregion

        #region Notifications
        /// <summary>
        /// Builds the text "Order Sent: ", then the security's display name, a space, and the
        /// order's short description formatted with the security's spec or its default.
        /// </summary>
        [NotNull]
        private static string _get_order_placed_toast_msg(OrderSecurity order)
        {
            return "Order Sent: "+order.security.display_name()+" "+OrderUtils.short_description(order.order, order.security.spec_or_default());
        }

        #endregion
    }


    /// <summary>
    /// Serializable pairing of one order filter with the visual and sound effects to run when it
    /// matches; the lists stay empty when no effect of that kind is configured.
    /// </summary>
    [ProtoContract]
    internal class OrderRecordTuplePredicateAnimations 
        : IPredicateAnimationsData<OrderSecurity, OrderRecordTuplePredicate>
    {
        /// <summary>
        /// The filter this bundle belongs to; the constructor accepts null for it.
        /// </summary>
        [ProtoMember(1)]
        private OrderRecordTuplePredicate _predicate;

        [ProtoMember(2)]
        private List<CellAnimation> _cell_animations;

        [ProtoMember(3)]
        private List<RowAnimation> _row_animations;

        /// <summary>
        /// Serialized under tag 4 and exposed as sound_notifications; the lazy getter also creates
        /// it when empty.
        /// </summary>
        [ProtoMember(4)]
        private List<SoundNotification> _sound_animations ;

        /// <summary>
        /// Leaves every field null; the getters below create empty lists on first read, so callers
        /// still get non-null collections.
        /// </summary>
        public OrderRecordTuplePredicateAnimations()
        {
        }
        /// <summary>
        /// Each sequence is copied into a new list, so later changes to the caller's collections do
        /// not reach this object. A null sequence makes the List constructor throw.
        /// </summary>
        public OrderRecordTuplePredicateAnimations([CanBeNull] OrderRecordTuplePredicate predicate,
            IEnumerable<CellAnimation> cell_animations, 
            IEnumerable<RowAnimation> row_animations, 
            IEnumerable<SoundNotification> sound_animations)
        {
            _predicate = predicate;
            _cell_animations = new List<CellAnimation>(cell_animations);
            _row_animations = new List<RowAnimation>(row_animations);
            _sound_animations = new List<SoundNotification>(sound_animations);
        }

        /// <summary>
        /// Returned as stored, so it is null when the bundle was built with a null predicate or
        /// read without tag 1.
        /// </summary>
        [NotNull]
        public OrderRecordTuplePredicate predicate_data => _predicate;

        /// <summary>
        /// Creates and keeps an empty list when the field is null, as after the parameterless
        /// constructor or when no entries were read, so later reads return the same instance.
        /// </summary>
        [NotNull, ItemNotNull]
        public IReadOnlyList<CellAnimation> cell_animations => 
            _cell_animations ?? (_cell_animations = new List<CellAnimation>());
        
        [NotNull, ItemNotNull]
        public IReadOnlyList<RowAnimation> row_animations => 
            _row_animations ?? (_row_animations = new List<RowAnimation>());

        [NotNull, ItemNotNull]
        public IReadOnlyList<SoundNotification> sound_notifications =>
            _sound_animations ?? (_sound_animations = new List<SoundNotification>());
    }   
}
