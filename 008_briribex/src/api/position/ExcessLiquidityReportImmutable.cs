/*
 * Read-only wrapper around a protobuf ExcessLiquidityReport. Plain fields are exposed as getters,
 * nested messages come back as their own immutable wrappers, and serialisation, equality, hashing
 * and text all delegate to the wrapped message. The public constructor clones its input, while the
 * implicit conversion and with skip the clone and hold the object they are given. with builds a
 * new message from the current values plus any overrides, so every change yields a new wrapper and
 * the existing one stays as it was.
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
    /// Copies of this struct all refer to the same wrapped message, since it holds a single
    /// reference.
    /// </summary>
    public readonly struct ExcessLiquidityReportImmutable : IImmutableMessage
    {
        readonly ExcessLiquidityReport _impl;
        public static MessageDescriptor Descriptor { get { return ExcessLiquidityReport.Descriptor; } }
        MessageDescriptor IImmutableMessage.Descriptor { get { return Descriptor; } }
        public int CalculateSize() { return _impl.CalculateSize(); }
        public void WriteTo(CodedOutputStream output) { _impl.WriteTo(output); }

        /// <summary>
        /// Cloning src means later changes to the caller's object do not show through; a null src
        /// throws NullReferenceException naming the message type.
        /// </summary>
        public ExcessLiquidityReportImmutable(ExcessLiquidityReport src)
        {
           if (src == null)
              throw new NullReferenceException(nameof(ExcessLiquidityReport));
           _impl = src.Clone();
        }
        /// <summary>
        /// Private path used where the message is already owned by the wrapper, so no second copy
        /// is made.
        /// </summary>
        ExcessLiquidityReportImmutable(ExcessLiquidityReport src, bool clone)
        {
           if (src == null)
              throw new NullReferenceException(nameof(ExcessLiquidityReport));
           _impl = clone ? src.Clone() : src;
        }
        public ExcessLiquidityReport CloneToMutable() { return _impl.Clone(); }

        /// <summary>
        /// Null maps to a null nullable; anything else is wrapped without cloning, so later changes
        /// made to other are visible through the result.
        /// </summary>
        public static implicit operator ExcessLiquidityReportImmutable?(ExcessLiquidityReport other)
        {
            return other == null ? (ExcessLiquidityReportImmutable?)null : new ExcessLiquidityReportImmutable(other, false);
        }

        public override bool Equals(object other)
        {
            return other is ExcessLiquidityReportImmutable ? Equals((ExcessLiquidityReportImmutable)other) : false;
        }
        public bool Equals(ExcessLiquidityReportImmutable other)
        {
            return _impl.Equals(other._impl);
        }
        /// <summary>
        /// A null nullable is never equal; otherwise the wrapped messages are compared by value.
        /// </summary>
        public bool Equals(ExcessLiquidityReportImmutable? other)
        {
            return other == null ? false : _impl.Equals(other.GetValueOrDefault()._impl);
        }
        public    override    int GetHashCode()  { return _impl.GetHashCode(); }
        public    override    string ToString()   { return _impl.ToString(); }

        /// <summary>
        /// object.Equals boxes both sides and goes through Equals(object), so == compares message
        /// contents, not references.
        /// </summary>
        public static bool operator ==(ExcessLiquidityReportImmutable left, ExcessLiquidityReportImmutable right) { return object.Equals(left, right); }
        public static bool operator !=(ExcessLiquidityReportImmutable left, ExcessLiquidityReportImmutable right) { return !(left == right); }
        public string Account { get { return _impl.Account; } }
        public uint AccountId { get { return _impl.AccountId; } }
        public double LeverageFactor { get { return _impl.LeverageFactor; } }
        public double CashBalance { get { return _impl.CashBalance; } }
        /// <summary>
        /// Throws when the field is unset, so check HasMarginResult first; the nested message is
        /// wrapped through the implicit conversion and is not cloned.
        /// </summary>
        public MarginResultImmutable MarginResult { get { if (_impl.MarginResult == null) throw new NullReferenceException(nameof(MarginResult)); return ((MarginResultImmutable?)_impl.MarginResult).Value; } }
        public bool HasMarginResult { get { return _impl.MarginResult != null; } }
        public AccountPNLImmutable AccountPnl { get { if (_impl.AccountPnl == null) throw new NullReferenceException(nameof(AccountPnl)); return ((AccountPNLImmutable?)_impl.AccountPnl).Value; } }
        public bool HasAccountPnl { get { return _impl.AccountPnl != null; } }
        public bool ShouldEnforceMargin { get { return _impl.ShouldEnforceMargin; } }
        public double ExcessLiquidity { get { return _impl.ExcessLiquidity; } }

        /// <summary>
        /// A null argument keeps the current value, so with cannot clear a string or nested
        /// message; with(cash_balance: 0) does set 0, because only null is skipped.
        /// </summary>
        public ExcessLiquidityReportImmutable with(
            string account = null,
            uint? account_id = null,
            double? leverage_factor = null,
            double? cash_balance = null,
            MarginResult margin_result = null,
            AccountPNL account_pnl = null,
            bool? should_enforce_margin = null,
            double? excess_liquidity = null)
        {
           var dst = new ExcessLiquidityReport
           {
              Account = account ?? _impl.Account,
              AccountId = account_id ?? _impl.AccountId,
              LeverageFactor = leverage_factor ?? _impl.LeverageFactor,
              CashBalance = cash_balance ?? _impl.CashBalance,
              MarginResult = margin_result ?? _impl.MarginResult,
              AccountPnl = account_pnl ?? _impl.AccountPnl,
              ShouldEnforceMargin = should_enforce_margin ?? _impl.ShouldEnforceMargin,
              ExcessLiquidity = excess_liquidity ?? _impl.ExcessLiquidity
           };
           // dst was just built here, so the new wrapper can take it without cloning.
           return new ExcessLiquidityReportImmutable(dst, false);
        }
    }
}
