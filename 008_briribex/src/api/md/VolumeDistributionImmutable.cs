using System;
using System.Collections.Generic;
using System.Linq;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using Google.Protobuf.WellKnownTypes;

namespace briribex.api.md
{
  /// <summary>Holder for immutable type</summary>
  public readonly struct VolumeDistributionImmutable : IImmutableMessage
  {
    /// <summary>
    /// This field is set only by the constructors. On a default value of this struct it is null,
    /// and every member that reads it throws.
    /// </summary>
    private readonly VolumeDistribution _impl;

    /// <summary>Descriptor</summary>
    public static MessageDescriptor Descriptor => VolumeDistribution.Descriptor;
    MessageDescriptor IImmutableMessage.Descriptor => VolumeDistribution.Descriptor;

    /// <summary>
    /// Size of this message in bytes when written with CodedOutputStream.
    /// Cached when first calculated, invalidated by mutation.
    /// </summary>
    public int CalculateSize()
    {
      return _impl.CalculateSize();
    }

    /// <summary>
    /// Writes the message to a CodedOutputStream.
    /// </summary>
    public void WriteTo(CodedOutputStream output)
    {
      _impl.WriteTo(output);
    }

    /// <summary>Constructs immutable type from mutable message</summary>
    /// <param name="src">Source mutable message (not protected against subsequent changes)</param>
    public VolumeDistributionImmutable(VolumeDistribution src)
    {
      // A null source is rejected here, so every constructed instance wraps a message.
      if (src is null)
      {
        throw new NullReferenceException(@"VolumeDistribution");
      }
      // The message is deep-copied, so later edits to src do not reach this instance.
      _impl = src.Clone();
    }

    private VolumeDistributionImmutable(VolumeDistribution src, bool clone)
    {
      if (src is null)
      {
        throw new NullReferenceException(@"VolumeDistribution");
      }
      // With clone false, the instance takes ownership of src, and the caller must not modify src
      // afterwards.
      _impl = clone ? src.Clone() : src;
    }

    /// <summary>Returns deeply cloned and detached mutable instance.</summary>
    /// <returns>Mutable instance (like: new Option(this))</returns>
    public VolumeDistribution CloneToMutable()
    {
      return _impl.Clone();
    }

    /// <summary>Converts VolumeDistribution to nullable immutable value type.
    /// Actual <see cref="VolumeDistribution"/> instance is not cloned.</summary>
    /// <param name="other">Source to wrap</param>
    /// <returns>An immutable VolumeDistribution</returns>
    public static implicit operator VolumeDistributionImmutable?(VolumeDistribution other)
    {
      // No copy is made here, so later edits to other show through this value. A null message
      // becomes a null nullable rather than throwing.
      return !(other is null) ?
          (VolumeDistributionImmutable?)new VolumeDistributionImmutable(other, clone: false) : null;
    }

    /// <summary>
    /// Determines whether the specified VolumeDistributionImmutable is equal to the current VolumeDistributionImmutable.
    /// </summary>
    /// <param name="other">The VolumeDistributionImmutable to compare with the current VolumeDistributionImmutable.</param>
    /// <returns>true if the specified VolumeDistributionImmutable is equal to the current VolumeDistributionImmutable;
    /// otherwise, false.</returns>
    public override bool Equals(object other)
    {
      return other is VolumeDistributionImmutable && Equals((VolumeDistributionImmutable)other);
    }

    /// <summary>
    /// Determines whether the specified VolumeDistributionImmutable is equal to the current VolumeDistributionImmutable.
    /// </summary>
    /// <param name="other">The VolumeDistributionImmutable to compare with the current VolumeDistributionImmutable.</param>
    /// <returns>true if the specified VolumeDistributionImmutable is equal to the current VolumeDistributionImmutable;
    /// otherwise, false.</returns>
    public bool Equals(VolumeDistributionImmutable other)
    {
      // Two wrappers are equal when their messages have equal field values, whether or not they
      // share one message.
      return _impl.Equals(other._impl);
    }

    /// <summary>
    /// Determines whether the specified VolumeDistributionImmutable is equal to the current VolumeDistributionImmutable.
    /// </summary>
    /// <param name="other">The VolumeDistributionImmutable to compare with the current VolumeDistributionImmutable.</param>
    /// <returns>True if other has value and content is same</returns>
    public bool Equals(VolumeDistributionImmutable? other)
    {
      // A nullable without a value never equals an instance, even a default one.
      if (!other.HasValue) return false;
      return this.Equals(other.Value);
    }

    /// <summary>
    /// Returns a hash code for the current VolumeDistributionImmutable.
    /// </summary>
    /// <returns>A hash code for the current VolumeDistributionImmutable.</returns>
    public override int GetHashCode()
    {
      // The hash comes from message content, matching the content-based Equals.
      return _impl.GetHashCode();
    }

    /// <summary>
    /// Converts the VolumeDistributionImmutable to string with format similar to text format.
    /// </summary>
    /// <returns>A string that represents the current VolumeDistributionImmutable.</returns>
    public override string ToString()
    {
      return _impl.ToString();
    }

    /// <summary>
    /// Determines whether VolumeDistributionImmutable instances are equal by comparing all element values.
    /// </summary>
    public static bool operator ==(VolumeDistributionImmutable left, VolumeDistributionImmutable right)
    {
      // Both operands are boxed and compared through Equals(object), which compares content rather
      // than references.
      return object.Equals(left, right);
    }

    /// <summary>
    /// Determines whether VolumeDistributionImmutable instances are not equal by comparing all element values.
    /// </summary>
    public static bool operator !=(VolumeDistributionImmutable left, VolumeDistributionImmutable right)
    {
      return !(left == right);
    }
    /// <summary>Field VOLUME_TOTAL</summary>
    public double VolumeTotal => (double)_impl.VolumeTotal;
    /// <summary>Field VOLUME_MEAN</summary>
    public double VolumeMean => (double)_impl.VolumeMean;
    /// <summary>Field VOLUME_VARIANCE</summary>
    public double VolumeVariance => (double)_impl.VolumeVariance;
    /// <summary>Field VOLUME_SKEWNESS</summary>
    public double VolumeSkewness => (double)_impl.VolumeSkewness;
    /// <summary>Field PRICE_MEAN</summary>
    public double PriceMean => (double)_impl.PriceMean;
    /// <summary>Field PRICE_VARIANCE</summary>
    public double PriceVariance => (double)_impl.PriceVariance;
    /// <summary>Field PRICE_SKEWNESS</summary>
    public double PriceSkewness => (double)_impl.PriceSkewness;
    /// <summary>Field NUM_DAYS</summary>
    public uint NumDays => _impl.NumDays;
    /// <summary>Field SLICE_DURATION</summary>
    public uint SliceDuration => _impl.SliceDuration;
    /// <summary>Field TRADING_DAY_START</summary>
    public Timestamp TradingDayStart => _impl.TradingDayStart ?? throw new NullReferenceException("TradingDayStart");
    /// <summary>Gets whether the trading_day_start field is set</summary>
    public bool HasTradingDayStart => _impl.TradingDayStart != (Timestamp)null;
    /// <summary>Field TRADING_DAY_END</summary>
    public Timestamp TradingDayEnd => _impl.TradingDayEnd ?? throw new NullReferenceException("TradingDayEnd");
    /// <summary>Gets whether the trading_day_end field is set</summary>
    public bool HasTradingDayEnd => _impl.TradingDayEnd != (Timestamp)null;
    /// <summary>Field QUAREVIA_INSTRUMENT_NAME</summary>
    public string QuareviaInstrumentName => _impl.QuareviaInstrumentName;
    /// <summary>Field SLICES</summary>
    public IEnumerable<AggregatedSliceImmutable> Slices => _impl.Slices.Select((t) => (AggregatedSliceImmutable)t);

    /// <summary>Create copy of immutable instance with specified fields modified</summary>
    public VolumeDistributionImmutable with(double? volume_total = null, double? volume_mean = null, double? volume_variance = null, double? volume_skewness = null, double? price_mean = null, double? price_variance = null, double? price_skewness = null, uint? num_days = null, uint? slice_duration = null, Timestamp trading_day_start = null, Timestamp trading_day_end = null, string quarevia_instrument_name = null, IEnumerable<AggregatedSlice> slices = null)
    {
      // A fresh message is filled in so that the wrapped message is never mutated.
      var res = new VolumeDistribution();
      // A null argument keeps the current value, so this method cannot clear a field. To zero a
      // number, pass 0 explicitly.
      res.VolumeTotal = volume_total ?? _impl.VolumeTotal;
      res.VolumeMean = volume_mean ?? _impl.VolumeMean;
      res.VolumeVariance = volume_variance ?? _impl.VolumeVariance;
      res.VolumeSkewness = volume_skewness ?? _impl.VolumeSkewness;
      res.PriceMean = price_mean ?? _impl.PriceMean;
      res.PriceVariance = price_variance ?? _impl.PriceVariance;
      res.PriceSkewness = price_skewness ?? _impl.PriceSkewness;
      res.NumDays = num_days ?? _impl.NumDays;
      res.SliceDuration = slice_duration ?? _impl.SliceDuration;
      res.TradingDayStart = trading_day_start ?? _impl.TradingDayStart;
      res.TradingDayEnd = trading_day_end ?? _impl.TradingDayEnd;
      // Only null keeps the old name. An empty string replaces it.
      res.QuareviaInstrumentName = quarevia_instrument_name ?? _impl.QuareviaInstrumentName;
      // The slices argument replaces the whole list and is not merged with the current slices. An
      // empty sequence leaves the copy with no slices.
      res.Slices.AddRange(slices ?? _impl.Slices);
      // res was built here and is referenced nowhere else, so it is wrapped without a second
      // clone.
      return new VolumeDistributionImmutable(res, clone : false);
    }
    }
  }
