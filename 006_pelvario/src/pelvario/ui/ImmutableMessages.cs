/*
 * Wraps two generated protobuf messages, OrderBookSettings and ColumnOrder, in read-only structs
 * that implement IImmutableMessage. Size calculation and serialization pass straight to the
 * wrapped message. Equality and hashing compare message contents. The public constructors clone
 * their source, while the implicit conversions and the with methods wrap a message without copying
 * it. Each with method builds a new message from the current values plus any overrides, so the
 * read side and the edit side always produce new wrappers and never change an existing one.
 */
using System;
using System.Collections.Immutable;
using briribex.api;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;

namespace pelvario.ui
{
  public readonly struct OrderBookSettingsImmutable: IImmutableMessage
  {		
    /// <summary>
    /// The wrapped message, which no member of this struct mutates; in
    /// default(OrderBookSettingsImmutable) it is null, so every member then throws
    /// NullReferenceException.
    /// </summary>
    private readonly OrderBookSettings _impl;
    public static MessageDescriptor Descriptor => OrderBookSettings.Descriptor;
    MessageDescriptor IImmutableMessage.Descriptor => OrderBookSettings.Descriptor;
    /// <summary>
    /// CalculateSize and WriteTo forward to the wrapped message, so the struct serializes
    /// byte-for-byte as the underlying message.
    /// </summary>
    public int CalculateSize()
    {
      return _impl.CalculateSize();
    }

    public void WriteTo(Google.Protobuf.CodedOutputStream output)
    {
      _impl.WriteTo(output);
    }

    /// <summary>
    /// Cloning here means later edits to src do not show through this wrapper; a null src throws
    /// NullReferenceException carrying the message type name.
    /// </summary>
    public OrderBookSettingsImmutable(OrderBookSettings src)
    {
      if (src == null)
        throw new NullReferenceException(nameof(OrderBookSettings));
      _impl = src.Clone();
    }
    /// <summary>
    /// Lets internal callers that already hold a message nobody else will edit skip the copy by
    /// passing clone: false.
    /// </summary>
    private OrderBookSettingsImmutable(OrderBookSettings src, bool clone)
    {
      if (src == null)
        throw new NullReferenceException(nameof(OrderBookSettings));
      _impl = clone ? src.Clone() : src;
    }

    /// <summary>
    /// Returns a copy, so edits to the result never reach this wrapper.
    /// </summary>
    public OrderBookSettings CloneToMutable()
    {
      return _impl.Clone();
    }
    /// <summary>
    /// Null converts to a null wrapper; otherwise the instance is wrapped without cloning, so any
    /// later change to other is visible through the wrapper.
    /// </summary>
    public static implicit operator OrderBookSettingsImmutable?(OrderBookSettings other)
    {
      if (other == null)
        return null;
      return new OrderBookSettingsImmutable(other, clone: false);
    }
    /// <summary>
    /// A boxed wrapper, including a boxed non-null nullable wrapper, compares by message contents;
    /// any other type gives false.
    /// </summary>
    public override bool Equals(object? other)
    {
      return other is OrderBookSettingsImmutable immutable && this.Equals(immutable);
    }

    public bool Equals(OrderBookSettingsImmutable other)
    {
      return _impl.Equals(other._impl);
    }    
    /// <summary>
    /// A null nullable is never equal to a wrapper.
    /// </summary>
    public bool Equals(OrderBookSettingsImmutable? other)
    {
      if (!other.HasValue)
        return false;
      return _impl.Equals(other.Value._impl);
    }
      
    /// <summary>
    /// Delegates to the message hash so that wrappers equal by Equals also hash alike.
    /// </summary>
    public override int GetHashCode()
    {
      return _impl.GetHashCode();
    }
      
    public override string ToString()
    {
      return _impl.ToString();
    }
      
    /// <summary>
    /// Resolves to the static object.Equals, which boxes both sides into distinct objects and then
    /// calls the Equals(object) override, so == compares message contents rather than references.
    /// </summary>
    public static bool operator ==(OrderBookSettingsImmutable left, OrderBookSettingsImmutable right)
    {
      return OrderBookSettingsImmutable.Equals(left, right);
    }
      
    public static bool operator !=(OrderBookSettingsImmutable left, OrderBookSettingsImmutable right)
    {
      return !(left == right);
    }
    /// <summary>
    /// Throws when the sub-message is unset, so check HasCalculatorButtons first; a set message
    /// goes through the implicit conversion to CalculatorButtonsImmutable? before Value is read.
    /// </summary>
    public CalculatorButtonsImmutable CalculatorButtons
    {
      get
      {
        if (_impl.CalculatorButtons == null)
          throw new NullReferenceException(nameof(CalculatorButtons));
        CalculatorButtonsImmutable? that = _impl.CalculatorButtons;
        return that.Value;
      }
    }
      
    public bool HasCalculatorButtons => _impl.CalculatorButtons != null;
    /// <summary>
    /// Throws when unset, so check HasColumnVisibility first; ColumnOrderImmutable's implicit
    /// conversion wraps without cloning, so the result shares the sub-message held by this
    /// wrapper's message.
    /// </summary>
    public ColumnOrderImmutable ColumnVisibility
    {
      get
      {
        if (_impl.ColumnVisibility == null)
          throw new NullReferenceException(nameof(ColumnVisibility));
        ColumnOrderImmutable? that = _impl.ColumnVisibility;
        return that.Value;
      }
    }
      
    public bool HasColumnVisibility => _impl.ColumnVisibility != null;
		
    /// <summary>
    /// A null argument keeps the current sub-message, so with cannot clear a field:
    /// with(column_visibility: x) keeps the existing calculator buttons and uses x. The outer
    /// message is freshly built, so it is wrapped without another clone.
    /// </summary>
    public OrderBookSettingsImmutable with(
      CalculatorButtons? calculator_buttons = null,
      ColumnOrder? column_visibility = null)
    {
      return new OrderBookSettingsImmutable(new OrderBookSettings
			{
        CalculatorButtons = calculator_buttons ?? _impl.CalculatorButtons,
        ColumnVisibility = column_visibility ?? _impl.ColumnVisibility,
      }, clone: false);
    }
  }
  /// <summary>
  /// Same wrapper pattern for a message of sixteen boolean column flags.
  /// </summary>
  public readonly struct ColumnOrderImmutable: IImmutableMessage
  {		
    private readonly ColumnOrder _impl;
    public static MessageDescriptor Descriptor => ColumnOrder.Descriptor;
    MessageDescriptor IImmutableMessage.Descriptor => ColumnOrder.Descriptor;
    public int CalculateSize()
    {
      return _impl.CalculateSize();
    }

    public void WriteTo(Google.Protobuf.CodedOutputStream output)
    {
      _impl.WriteTo(output);
    }

    public ColumnOrderImmutable(ColumnOrder src)
    {
      if (src == null)
        throw new NullReferenceException(nameof(ColumnOrder));
      _impl = src.Clone();
    }
    private ColumnOrderImmutable(ColumnOrder src, bool clone)
    {
      if (src == null)
        throw new NullReferenceException(nameof(ColumnOrder));
      _impl = clone ? src.Clone() : src;
    }

    public ColumnOrder CloneToMutable()
    {
      return _impl.Clone();
    }
    public static implicit operator ColumnOrderImmutable?(ColumnOrder other)
    {
      if (other == null)
        return null;
      return new ColumnOrderImmutable(other, clone: false);
    }
    public override bool Equals(object? other)
    {
      return other is ColumnOrderImmutable immutable && this.Equals(immutable);
    }

    public bool Equals(ColumnOrderImmutable other)
    {
      return _impl.Equals(other._impl);
    }    
    public bool Equals(ColumnOrderImmutable? other)
    {
      if (!other.HasValue)
        return false;
      return _impl.Equals(other.Value._impl);
    }
      
    public override int GetHashCode()
    {
      return _impl.GetHashCode();
    }
      
    public override string ToString()
    {
      return _impl.ToString();
    }
      
    public static bool operator ==(ColumnOrderImmutable left, ColumnOrderImmutable right)
    {
      return ColumnOrderImmutable.Equals(left, right);
    }
      
    public static bool operator !=(ColumnOrderImmutable left, ColumnOrderImmutable right)
    {
      return !(left == right);
    }
    /// <summary>
    /// Each flag reads straight from the wrapped message.
    /// </summary>
    public bool Security => _impl.Security;
    public bool Time => _impl.Time;
    public bool User => _impl.User;
    public bool Account => _impl.Account;
    public bool Exchange => _impl.Exchange;
    public bool Orders => _impl.Orders;
    public bool Side => _impl.Side;
    public bool Status => _impl.Status;
    public bool Price => _impl.Price;
    public bool Quantity => _impl.Quantity;
    public bool Filled => _impl.Filled;
    public bool AveragePrice => _impl.AveragePrice;
    public bool FlatOrderParams => _impl.FlatOrderParams;
    public bool BriribexOrder => _impl.BriribexOrder;
    public bool ExchangeOrder => _impl.ExchangeOrder;
    public bool Details => _impl.Details;
		
    /// <summary>
    /// Every null argument keeps the current flag through GetValueOrDefault, so with(price: false,
    /// details: true) copies the other fourteen flags unchanged; there is no way to pass "unset".
    /// </summary>
    public ColumnOrderImmutable with(
      bool? security = null,
      bool? time = null,
      bool? user = null,
      bool? account = null,
      bool? exchange = null,
      bool? orders = null,
      bool? side = null,
      bool? status = null,
      bool? price = null,
      bool? quantity = null,
      bool? filled = null,
      bool? average_price = null,
      bool? flat_order_params = null,
      bool? briribex_order = null,
      bool? exchange_order = null,
      bool? details = null)
    {
      return new ColumnOrderImmutable(new ColumnOrder
			{
        Security = security.GetValueOrDefault(_impl.Security),
        Time = time.GetValueOrDefault(_impl.Time),
        User = user.GetValueOrDefault(_impl.User),
        Account = account.GetValueOrDefault(_impl.Account),
        Exchange = exchange.GetValueOrDefault(_impl.Exchange),
        Orders = orders.GetValueOrDefault(_impl.Orders),
        Side = side.GetValueOrDefault(_impl.Side),
        Status = status.GetValueOrDefault(_impl.Status),
        Price = price.GetValueOrDefault(_impl.Price),
        Quantity = quantity.GetValueOrDefault(_impl.Quantity),
        Filled = filled.GetValueOrDefault(_impl.Filled),
        AveragePrice = average_price.GetValueOrDefault(_impl.AveragePrice),
        FlatOrderParams = flat_order_params.GetValueOrDefault(_impl.FlatOrderParams),
        BriribexOrder = briribex_order.GetValueOrDefault(_impl.BriribexOrder),
        ExchangeOrder = exchange_order.GetValueOrDefault(_impl.ExchangeOrder),
        Details = details.GetValueOrDefault(_impl.Details),
      }, clone: false);
    }
  }
}
