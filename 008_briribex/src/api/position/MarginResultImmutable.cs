/*
 * Read-only wrapper around a protobuf MarginResult that exposes each field through a getter and
 * delegates serialisation, equality, hashing and text to the wrapped message. The public
 * constructor takes a private clone, while the implicit conversion and with hold the instance they
 * receive. with produces a changed copy by filling a new message from the current fields and the
 * given overrides. ExcessLiquidityReportImmutable uses the implicit conversion to return its
 * nested margin result in this form.
 */
using Google.Protobuf;
using Google.Protobuf.Reflection;
using System;
using System.Collections.Generic;
using briribex.utils;
using briribex.api.core;


namespace briribex.api.position
{
    /// <summary>
    /// A single readonly reference, so copying the struct never copies the message.
    /// </summary>
    public readonly struct MarginResultImmutable : IImmutableMessage
    {
        readonly MarginResult _impl;
        public static MessageDescriptor Descriptor { get { return MarginResult.Descriptor; } }
        MessageDescriptor IImmutableMessage.Descriptor { get { return Descriptor; } }
        public int CalculateSize() { return _impl.CalculateSize(); }
        public void WriteTo(CodedOutputStream output) { _impl.WriteTo(output); }

        /// <summary>
        /// Takes a clone so the wrapper cannot be changed through src afterwards; null throws
        /// NullReferenceException naming the message type.
        /// </summary>
        public MarginResultImmutable(MarginResult src)
        {
           if (src == null)
              throw new NullReferenceException(nameof(MarginResult));
           _impl = src.Clone();
        }
        /// <summary>
        /// clone is false on the internal paths, where the message is new or is meant to be shared.
        /// </summary>
        MarginResultImmutable(MarginResult src, bool clone)
        {
           if (src == null)
              throw new NullReferenceException(nameof(MarginResult));
           _impl = clone ? src.Clone() : src;
        }

        /// <summary>
        /// Returns an independent copy that can be edited and later wrapped again.
        /// </summary>
        public MarginResult CloneToMutable() { return _impl.Clone(); }

        /// <summary>
        /// A null message becomes a null nullable; otherwise the message is wrapped as is, so edits
        /// to other remain visible through the wrapper.
        /// </summary>
        public static implicit operator MarginResultImmutable?(MarginResult other)
        {
            return other == null ? (MarginResultImmutable?)null : new MarginResultImmutable(other, false);
        }

        public override bool Equals(object other)
        {
            return other is MarginResultImmutable ? Equals((MarginResultImmutable)other) : false;
        }
        public bool Equals(MarginResultImmutable other)
        {
            return _impl.Equals(other._impl);
        }
        /// <summary>
        /// Returns false for a null nullable; otherwise compares the two wrapped messages by value.
        /// </summary>
        public bool Equals(MarginResultImmutable? other)
        {
            return other == null ? false : _impl.Equals(other.GetValueOrDefault()._impl);
        }
        public    override    int GetHashCode()  { return _impl.GetHashCode(); }
        public    override    string ToString()   { return _impl.ToString(); }

        /// <summary>
        /// Routed through object.Equals and thus Equals(object), so two wrappers of equal but
        /// distinct messages compare equal.
        /// </summary>
        public static bool operator ==(MarginResultImmutable left, MarginResultImmutable right) { return object.Equals(left, right); }
        public static bool operator !=(MarginResultImmutable left, MarginResultImmutable right) { return !(left == right); }
        public string Account { get { return _impl.Account; } }
        /// <summary>
        /// Returns the nested ResultStatus enum from the message type.
        /// </summary>
        public MarginResult.Types.ResultStatus Status { get { return _impl.Status; } }
        public string PortfolioId { get { return _impl.PortfolioId; } }
        public string SettleIndicator { get { return _impl.SettleIndicator; } }
        public string SettleQualifier { get { return _impl.SettleQualifier; } }
        public string AsOfTime { get { return _impl.AsOfTime; } }
        public string CalculationId { get { return _impl.CalculationId; } }
        public double OptValue { get { return _impl.OptValue; } }
        public double NonoptValue { get { return _impl.NonoptValue; } }
        public double MaintMargin { get { return _impl.MaintMargin; } }
        public double InitialMargin { get { return _impl.InitialMargin; } }

        /// <summary>
        /// Each null argument keeps the current field, so a string cannot be set to null here,
        /// while a nullable number such as maint_margin: 0 is applied because it is not null.
        /// </summary>
        public MarginResultImmutable with(
            string account = null,
            MarginResult.Types.ResultStatus? status = null,
            string portfolio_id = null,
            string settle_indicator = null,
            string settle_qualifier = null,
            string as_of_time = null,
            string calculation_id = null,
            double? opt_value = null,
            double? nonopt_value = null,
            double? maint_margin = null,
            double? initial_margin = null)
        {
           var dst = new MarginResult
           {
              Account = account ?? _impl.Account,
              Status = status ?? _impl.Status,
              PortfolioId = portfolio_id ?? _impl.PortfolioId,
              SettleIndicator = settle_indicator ?? _impl.SettleIndicator,
              SettleQualifier = settle_qualifier ?? _impl.SettleQualifier,
              AsOfTime = as_of_time ?? _impl.AsOfTime,
              CalculationId = calculation_id ?? _impl.CalculationId,
              OptValue = opt_value ?? _impl.OptValue,
              NonoptValue = nonopt_value ?? _impl.NonoptValue,
              MaintMargin = maint_margin ?? _impl.MaintMargin,
              InitialMargin = initial_margin ?? _impl.InitialMargin
           };
           // dst is new and held nowhere else, so it is wrapped without cloning.
           return new MarginResultImmutable(dst, false);
        }
    }
}
