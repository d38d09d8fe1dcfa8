/*
 * Wraps a protobuf OrderEntry in a read-only struct: the public constructor clones its input, the
 * read accessors forward to that private copy, and changes are made only by building new values.
 * The with method assembles a fresh OrderEntry from the current fields plus any non-null overrides
 * and wraps it without a second clone. CloneToMutable hands back an independent copy for code that
 * needs to edit. Equality, hashing, size, serialization and text all delegate to the wrapped
 * message, so two wrappers compare equal exactly when their messages do.
 */
using briribex.api;
using briribex.api.orderman;
using briribex.spark;

namespace briribex.order_sink
{
    public readonly struct OrderEntryImmutable : IImmutableMessage
    {
        /// <summary>
        /// Only the constructors set this field; a default(OrderEntryImmutable) leaves it null, so
        /// any member that reads it then throws.
        /// </summary>
        private readonly OrderEntry _impl;

        /// <summary>
        /// Both the static and the interface descriptor return OrderEntry's, so reflection over
        /// this wrapper sees the same message schema as the mutable type.
        /// </summary>
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => OrderEntry.Descriptor;
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor => OrderEntry.Descriptor;

        public int CalculateSize() => _impl.CalculateSize();

        public void WriteTo(Google.Protobuf.CodedOutputStream output) => _impl.WriteTo(output);

        /// <summary>
        /// Clones src, so later edits to the caller's OrderEntry do not reach this value; a null
        /// src throws NullReferenceException carrying the type name.
        /// </summary>
        public OrderEntryImmutable(OrderEntry src)
        {
            if (src == null)
            {
                throw new System.NullReferenceException(nameof(OrderEntry));
            }
            _impl = src.Clone();
        }

        /// <summary>
        /// Lets the struct skip the clone when it already owns a fresh instance, as with does for
        /// the message it has just built.
        /// </summary>
        private OrderEntryImmutable(OrderEntry src, bool clone)
        {
            if (src == null)
            {
                throw new System.NullReferenceException(nameof(OrderEntry));
            }
            _impl = clone ? src.Clone() : src;
        }

        /// <summary>
        /// Returns a new clone on each call, so edits to the result never change this wrapper.
        /// </summary>
        public OrderEntry CloneToMutable() => _impl.Clone();

        /// <summary>
        /// Maps null to a null Nullable and otherwise wraps other without cloning, so later changes
        /// to that same OrderEntry are seen through the resulting value.
        /// </summary>
        public static implicit operator OrderEntryImmutable?(OrderEntry other)
            => other != null ? new OrderEntryImmutable(other, false) : (OrderEntryImmutable?)null;

        /// <summary>
        /// Only a boxed OrderEntryImmutable can match; any other object, including a boxed
        /// OrderEntry, gives false because is applies no user-defined conversion.
        /// </summary>
        public override bool Equals(object other) => other is OrderEntryImmutable && Equals((OrderEntryImmutable)other);
        public bool Equals(OrderEntryImmutable other) => _impl.Equals(other._impl);
        /// <summary>
        /// A null argument gives false; otherwise the wrapped messages are compared as in the
        /// overload above.
        /// </summary>
        public bool Equals(OrderEntryImmutable? other)
            => other != null && _impl.Equals(other.Value._impl);

        public override int GetHashCode() => _impl.GetHashCode();

        public override string ToString() => _impl.ToString();

        /// <summary>
        /// object.Equals boxes both sides, finds them distinct and non-null, and ends in the
        /// Equals(object) override, so == follows message equality rather than reference identity.
        /// </summary>
        public static bool operator ==(OrderEntryImmutable left, OrderEntryImmutable right) => object.Equals(left, right);
        public static bool operator !=(OrderEntryImmutable left, OrderEntryImmutable right) => !(left == right);
        public string Clordid => _impl.Clordid;
        public string SecDesc => _impl.SecDesc;
        public string Account => _impl.Account;
        public string Owner => _impl.Owner;
        public string Target => _impl.Target;
        public string SenderSubId => _impl.SenderSubId;
        public briribex.api.Side Side => _impl.Side;
        public NativeOrderType NativeType => _impl.NativeType;
        public long Mantissa => _impl.Mantissa;
        public int Exponent => _impl.Exponent;
        public long Quantity => _impl.Quantity;
        public ManualOrderIndicator Moi => _impl.Moi;
        public long OpenQuantity => _impl.OpenQuantity;
        public long ExecutedQuantity => _impl.ExecutedQuantity;
        public double AvgExecutedPrice => _impl.AvgExecutedPrice;
        public double LastExecutedPrice => _impl.LastExecutedPrice;
        public long LastExecutedQuantity => _impl.LastExecutedQuantity;
        /// <summary>
        /// Throws NullReferenceException when the message has no create time, so callers should
        /// check HasCreateTime first.
        /// </summary>
        public Google.Protobuf.WellKnownTypes.Timestamp CreateTime
        {
            get => _impl.CreateTime ?? throw new System.NullReferenceException(nameof(_impl.CreateTime));
        }
        public bool HasCreateTime => _impl.CreateTime != null;
        /// <summary>
        /// Follows the same rule as CreateTime: read HasLastUpdateTime before this getter to avoid
        /// the throw.
        /// </summary>
        public Google.Protobuf.WellKnownTypes.Timestamp LastUpdateTime
        {
            get => _impl.LastUpdateTime ?? throw new System.NullReferenceException(nameof(_impl.LastUpdateTime));
        }
        public bool HasLastUpdateTime => _impl.LastUpdateTime != null;
        public ulong Priority => _impl.Priority;
        public ulong Id => _impl.Id;
        public TimeInForce TimeInForce => _impl.TimeInForce;
        public string Text => _impl.Text;
        public bool IsExchangeOrder => _impl.IsExchangeOrder;
        public AggressorIndicator AggressorIndicator => _impl.AggressorIndicator;
        public string ExecId => _impl.ExecId;
        public uint ParentOrderId => _impl.ParentOrderId;
        public long StopMantissa => _impl.StopMantissa;
        public int StopExponent => _impl.StopExponent;
        /// <summary>
        /// Each argument left null keeps the current field, so with(quantity: 5) yields a value
        /// that differs only in Quantity; because null means keep, this method cannot be used to
        /// clear a string or timestamp field.
        /// </summary>
        public OrderEntryImmutable with(
            string clordid = default(string),
            string sec_desc = default(string),
            string account = default(string),
            string owner = default(string),
            string target = default(string),
            string sender_sub_id = default(string),
            Side? side = default(Side?),
            NativeOrderType? native_type = default(NativeOrderType?),
            long? mantissa = default(long?),
            int? exponent = default(int?),
            long? quantity = default(long?),
            ManualOrderIndicator? moi = default(ManualOrderIndicator?),
            long? open_quantity = default(long?),
            long? executed_quantity = default(long?),
            double? avg_executed_price = default(double?),
            double? last_executed_price = default(double?),
            long? last_executed_quantity = default(long?),
            Google.Protobuf.WellKnownTypes.Timestamp create_time = default(Google.Protobuf.WellKnownTypes.Timestamp),
            Google.Protobuf.WellKnownTypes.Timestamp last_update_time = default(Google.Protobuf.WellKnownTypes.Timestamp),
            ulong? priority = default(ulong?),
            ulong? id = default(ulong?),
            TimeInForce? time_in_force = default(TimeInForce?),
            string text = default(string),
            bool? is_exchange_order = default(bool?),
            AggressorIndicator? aggressor_indicator = default(AggressorIndicator?),
            string exec_id = default(string),
            uint? parent_order_id = default(uint?),
            long? stop_mantissa = default(long?),
            int? stop_exponent = default(int?))
        {
            // Builds a fresh message rather than editing the wrapped one, so the source wrapper
            // stays unchanged and the new OrderEntry object is reachable only through the result.
            var impl = new OrderEntry
            {
                Clordid = clordid ?? _impl.Clordid,
                SecDesc = sec_desc ?? _impl.SecDesc,
                Account = account ?? _impl.Account,
                Owner = owner ?? _impl.Owner,
                Target = target ?? _impl.Target,
                SenderSubId = sender_sub_id ?? _impl.SenderSubId,
                Side = side ?? _impl.Side,
                NativeType = native_type ?? _impl.NativeType,
                Mantissa = mantissa ?? _impl.Mantissa,
                Exponent = exponent ?? _impl.Exponent,
                Quantity = quantity ?? _impl.Quantity,
                Moi = moi ?? _impl.Moi,
                OpenQuantity = open_quantity ?? _impl.OpenQuantity,
                ExecutedQuantity = executed_quantity ?? _impl.ExecutedQuantity,
                AvgExecutedPrice = avg_executed_price ?? _impl.AvgExecutedPrice,
                LastExecutedPrice = last_executed_price ?? _impl.LastExecutedPrice,
                LastExecutedQuantity = last_executed_quantity ?? _impl.LastExecutedQuantity,
                CreateTime = create_time ?? _impl.CreateTime,
                LastUpdateTime = last_update_time ?? _impl.LastUpdateTime,
                Priority = priority ?? _impl.Priority,
                Id = id ?? _impl.Id,
                TimeInForce = time_in_force ?? _impl.TimeInForce,
                Text = text ?? _impl.Text,
                IsExchangeOrder = is_exchange_order ?? _impl.IsExchangeOrder,
                AggressorIndicator = aggressor_indicator ?? _impl.AggressorIndicator,
                ExecId = exec_id ?? _impl.ExecId,
                ParentOrderId = parent_order_id ?? _impl.ParentOrderId,
                StopMantissa = stop_mantissa ?? _impl.StopMantissa,
                StopExponent = stop_exponent ?? _impl.StopExponent
            };
            // The clone is skipped because impl was created just above and no other reference to
            // it escapes.
            return new OrderEntryImmutable(impl, false);
        }
    }

}
