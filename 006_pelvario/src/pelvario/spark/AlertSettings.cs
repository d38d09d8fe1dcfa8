/*
 * Models persisted trade alerts: a list of alerts, each pairing a match condition with a sound and
 * an enabled flag. Every type here is serialised with protobuf-net and compared by value.
 * TradeAlertPredicate.create turns a stored condition into one predicate over trades. It does this
 * by joining whichever security, size, price and side constraints are defined.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reactive.Subjects;
using System.Windows;
using ProtoBuf;
using briribex;
using briribex.api;
using briribex.shell;
using briribex.utils;

namespace pelvario.spark
{
    /// <summary>
    /// A null alert array, as left by deserialising a message with no alerts, reads as empty. Such
    /// an instance therefore equals one built from an empty sequence.
    /// </summary>
    [ProtoContract]
    class GlobalAlertSettings : IEquatable<GlobalAlertSettings>
    {
        public GlobalAlertSettings()
        {
        }

        public GlobalAlertSettings(IEnumerable<TradeAlert> trade_alerts)
        {
            _trade_alerts = trade_alerts.ToArray();
        }

        public IReadOnlyList<TradeAlert> trade_alerts => _trade_alerts ?? Array.Empty<TradeAlert>();

        public bool Equals(GlobalAlertSettings other) => other != null && trade_alerts.SequenceEqual(other.trade_alerts);

        public override bool Equals(object obj) => Equals(obj as GlobalAlertSettings);

        public override int GetHashCode() => EqualityComparer.auto_phase(trade_alerts);

        /// <summary>
        /// The ProtoMember numbers here and in the structs below are the serialised field tags.
        /// Changing one stops saved settings from loading into that field.
        /// </summary>
        [ProtoMember(1)] TradeAlert[] _trade_alerts;
    }

    [ProtoContract]
    readonly struct TradeAlert : IEquatable<TradeAlert>
    {
        public TradeAlert(TradeAlertPredicate predicate, SoundNotification sound = default, bool is_enabled = default)
        {
            this.predicate = predicate;
            this.sound = sound;
            this.is_enabled = is_enabled;
        }

        /// <summary>
        /// Null arguments keep the current value, so a sound that is set cannot be cleared through
        /// with. The flag can still be turned off by passing false.
        /// </summary>
        public TradeAlert with(TradeAlertPredicate? predicate = default, SoundNotification sound = default,
            bool? is_enabled = default) => new TradeAlert(predicate ?? this.predicate, sound ?? this.sound,
            is_enabled ?? this.is_enabled);

        [ProtoMember(1)] public readonly TradeAlertPredicate predicate;
        [ProtoMember(2)] public readonly SoundNotification sound;
        [ProtoMember(3)] public readonly bool is_enabled;

        public bool Equals(TradeAlert other) => predicate.Equals(other.predicate) &&
                                                GlobalExtensions.safe_equals(sound, other.sound) &&
                                                is_enabled == other.is_enabled;

        public override bool Equals(object obj) => obj is TradeAlert z ? Equals(z) : false;

        public override int GetHashCode() =>
            EqualityComparer.auto_phase(predicate.GetHashCode(), sound?.GetHashCode() ?? 0,
                is_enabled.GetHashCode());

        public static bool operator ==(TradeAlert a, TradeAlert b) => a.Equals(b);

        public static bool operator !=(TradeAlert a, TradeAlert b) => !a.Equals(b);
    }

    [ProtoContract]
    readonly struct TradeAlertPredicate : IEquatable<TradeAlertPredicate>
    {
        public TradeAlertPredicate(SecurityCriteria security_criteria = default,
            DoublePredicate quantity = default, DoublePredicate price = default, Side[] side = default)
        {
            this.security_criteria = security_criteria;
            this.quantity = quantity;
            this.price = price;
            _side = side;
        }

        public IReadOnlyList<Side> side => _side ?? Array.Empty<Side>();

        public IPredicate<TradeInfo> create()
        {
            // Starts at null and adds each defined constraint through and_safe. When no constraint
            // is defined, the method returns null.
            IPredicate<TradeInfo> predicate = null;
            // Copied to a local because a lambda inside a struct cannot capture this or its
            // instance fields. The captured qty, px and agg_side locals below rely on the same
            // rule.
            var criteria = security_criteria;
            if (criteria.is_defined())
            {
                predicate = predicate.and_safe(PredicateBuilder.create<TradeInfo>(t =>
                    ContractPickerModel.security_in_criteria(criteria, t.security)));
            }

            // Size and price conditions apply only when their DoublePredicate exists and its
            // create yields an IPredicate<double>. The predicate is then applied to the trade's
            // size or price.
            if (quantity?.create() is IPredicate<double> qty)
            {
                predicate = predicate.and_safe(PredicateBuilder.wrap<TradeInfo, double>(qty, t => t.trade.Size));
            }

            if (price?.create() is IPredicate<double> px)
            {
                predicate = predicate.and_safe(PredicateBuilder.wrap<TradeInfo, double>(px, t => t.trade.price()));
            }


            // A side condition applies only when exactly one side is chosen. An empty, null or
            // two-side array adds no side check, so trades from either aggressor match.
            if (_side != null && _side.Length == 1)
            {
                var agg_side = OrderUtils.to_aggressor(_side[0]);
                predicate = predicate.and_safe(PredicateBuilder.create<TradeInfo>(t => t.trade.AggressorSide == agg_side));
            }

            return predicate;
        }

        [ProtoMember(1)] public readonly SecurityCriteria security_criteria;
        [ProtoMember(2)] public readonly DoublePredicate quantity;
        [ProtoMember(3)] public readonly DoublePredicate price;
        [ProtoMember(4)] readonly Side[] _side;

        /// <summary>
        /// All four stored fields take part. security_criteria and sound-style reference fields go
        /// through safe_equals, and the side arrays are compared element by element.
        /// </summary>
        public bool Equals(TradeAlertPredicate other) => GlobalExtensions.safe_equals(security_criteria,
                                                             other.security_criteria) &&
                                                         quantity == other.quantity && price == other.price &&
                                                         _side.safe_sequence_equals(other._side);

        public override bool Equals(object obj) => obj is TradeAlertPredicate z ? Equals(z) : false;

        /// <summary>
        /// Side adds to the hash only when exactly one side is set, as in create. Equal side arrays
        /// therefore still produce equal hashes.
        /// </summary>
        public override int GetHashCode() => EqualityComparer.auto_phase(
            security_criteria?.GetHashCode() ?? 0, quantity?.GetHashCode() ?? 0, price?.GetHashCode() ?? 0,
            _side != null && _side.Length == 1 ? (int)_side[0] : 0);

        public static bool operator ==(TradeAlertPredicate a, TradeAlertPredicate b) => a.Equals(b);

        public static bool operator !=(TradeAlertPredicate a, TradeAlertPredicate b) => !a.Equals(b);
    }
}
