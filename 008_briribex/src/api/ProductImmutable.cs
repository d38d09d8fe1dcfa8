using System;
using Google.Protobuf;

namespace briribex.api
{
   /**
       Immutable wrapper for Product. Guarantees that message is not modified by application, in violation of .proto schema
   */
   public readonly struct ProductImmutable : IImmutableMessage
   {
      private readonly Product _impl;

      public static Google.Protobuf.Reflection.MessageDescriptor Descriptor
      {
         get { return Product.Descriptor; }
      }

      Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor
      {
         get { return Product.Descriptor; }
      }

      public int CalculateSize()
      {
         return _impl.CalculateSize();
      }

      public void WriteTo(Google.Protobuf.CodedOutputStream output)
      {
         _impl.WriteTo(output);
      }

      /// <summary>Construct an immutable instance of Product</summary>
      /// <param name="src">The message to construct the immutable instance from. This message must not be null, and
      ///     this constructor  will take a shallow clone of <paramref name="src"/>.</param>
      public ProductImmutable(Product src)
      {
         if (src == null) throw new NullReferenceException("Product");

         // A shallow clone is taken so that the client can't modify the message after transferring ownership to this
         // instance.
         _impl = src.Clone();
      }

      private ProductImmutable(Product src, bool clone)
      {
         if (src == null) throw new NullReferenceException("Product");
         // Callers pass false only for messages held nowhere else, skipping the copy that the
         // public constructor always makes.
         _impl = clone ? src.Clone() : src;
      }


      /// <summary>Clone the underlying mutable instance of Product</summary>
      /// <returns>A clone of the underlying implementation of this immutable instance.</returns>
      public Product CloneToMutable()
      {
         // The returned copy is independent, so changing it leaves this instance unchanged.
         return _impl.Clone();
      }

      /// <summary>
      /// Implicitly convert the generated mutable message type to the nullable immutable
      /// instance type. The parameter is cloned before being wrapped.
      /// </summary>
      /// <param name="other">The mutable message instance to convert to the nullable immutable type</param>
      public static implicit operator ProductImmutable?(Product other)
      {
         if (other == null)
         {
            return null;
         }
         // A clone is taken, so later changes to other do not show through the wrapper.
         return new ProductImmutable(other, true);
      }

      public override bool Equals(object other)
      {
         return other is ProductImmutable && this.Equals((ProductImmutable) other);
      }
      
      public bool Equals(ProductImmutable other)
      {
         // This compares message contents, so wrappers over distinct but equal messages are equal,
         // and GetHashCode agrees with it.
         return _impl.Equals(other._impl);
      }

      public bool Equals(ProductImmutable? other)
      {
         // An empty nullable is never equal to an instance.
         if (!other.HasValue)
         {
            return false;
         }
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
      
      public static bool operator ==(ProductImmutable left, ProductImmutable right)
      {
         // object.Equals is used instead of == (which would cause infinite loop)
         return Object.Equals(left, right);
      }

      public static bool operator !=(ProductImmutable left, ProductImmutable right)
      {
         return !(left == right);
      }

      public Venue Exchange
      {
         get { return _impl.Exchange; }
      }

      public SecurityType Type
      {
         get { return _impl.Type; }
      }

      public String Symbol
      {
         get { return _impl.Symbol; }
      }

      public ProductImmutable with( 
      Venue? exchange = null, 
      SecurityType ? type = null, 
      String symbol = null
      
      )
      {
         
               Product _value = new Product();
               // A null argument keeps the current field value, so a field cannot be cleared
               // through this method.
               _value.Exchange = exchange ?? _impl.Exchange;
               _value.Type = type ?? _impl.Type;
               _value.Symbol = symbol ?? _impl.Symbol;
               // _value was built here and is held nowhere else, so wrapping it without a clone
               // still leaves it unmodifiable.
               return new ProductImmutable(_value, false);
      }
   }
}
