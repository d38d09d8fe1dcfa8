using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using ProtoBuf;
using briribex.proto;
using briribex.utils;
using pelvario.expression;
using pelvario.ui;

namespace briribex.shell.pnl
{
    /// <summary>
    /// How a P&L cell looks: each part may be unset (null, or NaN for the size).
    /// </summary>
    readonly struct PNLCellAppearance : IEquatable<PNLCellAppearance>
    {
        public PNLCellAppearance(Color? font_color, Color? background, FontWeight? font_weight, FontFamily font_family, double font_size)
        {
            foreground = font_color;
            this.background = background;
            this.font_weight = font_weight;
            this.font_family = font_family;
            this.font_size = font_size;
        }

        public Color? foreground { get; }
        public Color? background { get; }
        public FontWeight? font_weight { get; }
        public FontFamily font_family { get; }
        public double font_size { get; }

        /// <summary>
        /// Each part this appearance sets wins; the unset ones come from fallback.
        /// </summary>
        public PNLCellAppearance merge(PNLCellAppearance fallback) =>
            new PNLCellAppearance(foreground ?? fallback.foreground, background ?? fallback.background,
                font_weight ?? fallback.font_weight, font_family ?? fallback.font_family,
                font_size > 0 ? font_size : fallback.font_size);

        public bool Equals(PNLCellAppearance other) =>
            foreground == other.foreground && background == other.background && font_weight == other.font_weight
            && Equals(font_family, other.font_family) && font_size.Equals(other.font_size);

        public override bool Equals(object obj) => obj is PNLCellAppearance a && Equals(a);
        public override int GetHashCode() => HashCode.Combine(foreground, background, font_weight, font_family, font_size);
    }

    /// <summary>
    /// The saved form of a PNLCellAppearance (in PNLSettings): the background as a packed colour and
    /// the font. A colour or weight of 0 means unset.
    /// </summary>
    [ProtoContract]
    class PNLCellAppearanceProto : IEquatable<PNLCellAppearanceProto>
    {
        [ProtoMember(1)] public uint? background { get; set; }
        [ProtoMember(2)] public FontParamsProto font_params { get; set; }

        public PNLCellAppearance to_appearance()
        {
            var (family, weight, color, size) = font_params?.to_wpf_params() ?? (null, null, null, double.NaN);
            return new PNLCellAppearance(color, background?.argb_color(), weight, family, size);
        }

        public static PNLCellAppearanceProto from_appearance(PNLCellAppearance appearance) =>
            new PNLCellAppearanceProto {
                background = appearance.background?.rgb_color(),
                font_params = new FontParamsProto {
                    typeface = new TypefaceProto(appearance.font_family?.Source, appearance.font_weight?.ToOpenTypeWeight() ?? 0),
                    font_color = appearance.foreground?.rgb_color() ?? 0,
                    font_size = appearance.font_size,
                },
            };

        public bool Equals(PNLCellAppearanceProto other) =>
            other != null && background == other.background && Equals(font_params, other.font_params);

        public override bool Equals(object obj) => Equals(obj as PNLCellAppearanceProto);
        public override int GetHashCode() => HashCode.Combine(background, font_params);
    }

    /// <summary>
    /// The look an animation rule gives one column: packed colours and an OpenType weight, each
    /// null when the rule leaves it alone.
    /// </summary>
    [ProtoContract]
    class PNLAnimation : IEquatable<PNLAnimation>
    {
        [ProtoMember(1)] public PNLView.Columns column { get; set; }
        [ProtoMember(2)] public uint? foreground { get; set; }
        [ProtoMember(3)] public uint? background { get; set; }
        [ProtoMember(4)] public int? font_weight { get; set; }

        public PNLCellAppearance to_appearance() =>
            new PNLCellAppearance(foreground?.argb_color(), background?.argb_color(),
                font_weight.HasValue ? FontWeight.FromOpenTypeWeight(font_weight.Value) : (FontWeight?)null, null, double.NaN);

        public bool Equals(PNLAnimation other) =>
            other != null && column == other.column && foreground == other.foreground && background == other.background && font_weight == other.font_weight;

        public override bool Equals(object obj) => Equals(obj as PNLAnimation);
        public override int GetHashCode() => HashCode.Combine(column, foreground, background, font_weight);
    }

    /// <summary>
    /// An animation rule: while the expression holds for a row (e.g. "day_pnl &lt; 0"), each of its
    /// animations styles its column.
    /// </summary>
    [ProtoContract]
    class PNLAnimationTriggerData : IEquatable<PNLAnimationTriggerData>
    {
        [ProtoMember(1)] public string expression { get; set; }
        [ProtoMember(2)] public PNLAnimation[] animations { get; set; }

        public PNLAnimationTriggerData with(PNLAnimation[] animations = null) =>
            new PNLAnimationTriggerData { expression = expression, animations = animations ?? this.animations };

        /// <summary>
        /// An expression that does not compile for T never fires.
        /// </summary>
        public IPNLAnimationTrigger<T> to_trigger<T>() => new Trigger<T>(this);

        public bool Equals(PNLAnimationTriggerData other) =>
            other != null && expression == other.expression && (animations ?? Array.Empty<PNLAnimation>()).SequenceEqual(other.animations ?? Array.Empty<PNLAnimation>());

        public override bool Equals(object obj) => Equals(obj as PNLAnimationTriggerData);
        public override int GetHashCode() => expression?.GetHashCode() ?? 0;

        class Trigger<T> : IPNLAnimationTrigger<T>
        {
            static readonly IReadOnlyDictionary<PNLView.Columns, PNLCellAppearance> _none = new Dictionary<PNLView.Columns, PNLCellAppearance>();
            readonly Func<T, bool> _test;
            readonly IReadOnlyDictionary<PNLView.Columns, PNLCellAppearance> _appearances;

            public Trigger(PNLAnimationTriggerData data)
            {
                _test = CoreExpressionEvaluator<T>.try_create(data.expression, out var eval) ? eval.apply : (Func<T, bool>)(_ => false);
                _appearances = (data.animations ?? Array.Empty<PNLAnimation>()).ToDictionaryCrushed(a => a.column, a => a.to_appearance());
            }

            public IReadOnlyDictionary<PNLView.Columns, PNLCellAppearance> trigger(T value) => _test(value) ? _appearances : _none;
        }
    }

    static class PNLNullableExtensions
    {
        public static bool is_some<T>(this T? value) where T : struct => value.HasValue;
        public static bool has_value<T>(this T? value) where T : struct => value.HasValue;
        public static TResult? map<T, TResult>(this T? value, Func<T, TResult> f) where T : struct where TResult : struct =>
            value.HasValue ? f(value.Value) : (TResult?)null;
        public static T? to_nullable<T>(this T value) where T : struct => value;
    }
}
