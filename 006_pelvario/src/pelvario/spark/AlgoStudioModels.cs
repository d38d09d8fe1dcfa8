/*
 * Defines a value type holding per-definition user metadata, with value equality,
 * copy-with-changes and conversion to a persisted form. Also holds helpers that apply table
 * updates to a keyed view-model collection, sort keys into display groups, and order definitions
 * by group and then by name. Each comparer ranks groups by their position in a fixed list before
 * comparing names alphanumerically.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using briribex.api.orderman.algo;
using briribex.persist.algo;
using briribex.proto;
using briribex.utils;
using pelvario.collections;
using pelvario.ui.controls;
using pelvario.ui.utilities;
using pelvario.utils;

namespace pelvario.spark
{
    /// <summary>
    /// Treated as a value: with returns a new instance instead of changing fields, and equality
    /// covers every field, including the favorite list in order.
    /// </summary>
    internal struct AlgoDefinitionMetadata : IEquatable<AlgoDefinitionMetadata>
    {
        public readonly AlgoKey                       id;
        public readonly AlgoKey                       default_template;
        /// <summary>
        /// A null backing array is exposed as an empty list, so callers never get null.
        /// </summary>
        public          IReadOnlyList<AlgoKey>        favorite_templates => _favorite_templates ?? Array.Empty<AlgoKey>();
        private readonly AlgoKey[]                    _favorite_templates;
        public readonly  bool                         is_favorite;
        public readonly  bool                         is_hidden;
        public readonly  string?                      abbreviation;
        public readonly  System.Windows.Media.Color? badge_color;

        /// <summary>
        /// Sets only the id; the default template is default, the favorites array is null (read as
        /// empty), both flags are false, and abbreviation and badge color are null.
        /// </summary>
        public AlgoDefinitionMetadata(AlgoKey id) : this(id, default, null, default, default, default, default)
        {
        }

        public AlgoDefinitionMetadata(AlgoKey id, AlgoKey default_template, AlgoKey[]? favorite_templates, bool is_favorite, bool is_hidden, string? abbreviation, System.Windows.Media.Color? badge_color)
        {
            this.id                 = id;
            this.default_template   = default_template;
            _favorite_templates     = favorite_templates;
            this.is_favorite        = is_favorite;
            this.is_hidden          = is_hidden;
            this.abbreviation       = abbreviation;
            this.badge_color        = badge_color;
        }

        /// <summary>
        /// Requires a persisted id, otherwise it throws. A non-persisted default template becomes
        /// default, and non-persisted favorites are dropped: for favorites [persisted 5,
        /// unpersisted, persisted 9] the result holds keys 5 and 9.
        /// </summary>
        internal AlgoDefinitionPersistedMetadata to_persisted()
        {
            if (id.mode == AlgoKey.Mode.Persisted)
                return new AlgoDefinitionPersistedMetadata(new AlgoPersistedKey(id.persisted),
                                                           default_template.mode == AlgoKey.Mode.Persisted ? new AlgoPersistedKey(default_template.persisted) : default,
                                                           favorite_templates.Where(t => t.mode == AlgoKey.Mode.Persisted).Select(t => new AlgoPersistedKey(t.persisted)).ToArray(),
                                                           is_favorite, is_hidden, abbreviation, new NullableColorProto(badge_color));

            throw new InvalidOperationException("Metadata does not have a persisted key.");
        }

        /// <summary>
        /// A null argument keeps the current value, so abbreviation can't be reset to null here.
        /// The badge color is different: a supplied NullableColorProto whose value is null clears
        /// the color, while passing null keeps it. Supplied favorites are copied into a new array.
        /// </summary>
        public AlgoDefinitionMetadata with(AlgoKey? id                    = null,
                                           AlgoKey? default_template      = null,
                                           IEnumerable<AlgoKey>?            favorite_templates = null,
                                           bool?    is_favorite                              = null,
                                           bool?    is_hidden                              = null,
                                           string? abbreviation = null,
                                           NullableColorProto? badge_color = null)
        {
            return new AlgoDefinitionMetadata(id ?? this.id, default_template ?? this.default_template, favorite_templates == null ? _favorite_templates : favorite_templates.ToArray(),
                                              is_favorite ?? this.is_favorite, is_hidden ?? this.is_hidden, abbreviation ?? this.abbreviation, badge_color.HasValue ? badge_color.Value.value : this.badge_color);
        }

        /// <summary>
        /// Favorites are compared element by element in order, through the property, so a null
        /// array equals an empty one here.
        /// </summary>
        public bool Equals(AlgoDefinitionMetadata other)
        {
            return id == other.id &&
                   default_template == other.default_template &&
                   is_favorite == other.is_favorite &&
                   is_hidden == other.is_hidden &&
                   abbreviation == other.abbreviation &&
                   badge_color == other.badge_color &&
                   favorite_templates.SequenceEqual(other.favorite_templates);
        }

        public override bool   Equals(object? obj)            => EqualityComparer.equals_obj(this, obj);
        public override int    GetHashCode()                  => EqualityComparer.aggregate_hash(id.GetHashCode(), default_template.GetHashCode(), is_favorite.GetHashCode(), is_hidden.GetHashCode(),
                                                                                                 abbreviation?.GetHashCode() ?? 0,
                                                                                                 badge_color?.GetHashCode() ?? 0,
                                                                                                 _favorite_templates == null ? 0 : EqualityComparer.aggregate_hash_limited(_favorite_templates, 16));

        public static bool operator ==(AlgoDefinitionMetadata a, AlgoDefinitionMetadata b) => a.Equals(b);
        public static bool operator !=(AlgoDefinitionMetadata a, AlgoDefinitionMetadata b) => !a.Equals(b);
    }

    static class AlgoCollectionHelper
    {
        /// <summary>
        /// Applies removals, then changes, then additions. A change whose key is absent is ignored.
        /// An addition whose key already exists reloads that entry instead of adding it, so the
        /// factory runs only for new keys.
        /// </summary>
        public static void update_persisted_definitions(ObservableKeyedCollection<AlgoDefinitionVM, AlgoKey> target, briribex.api.core.TableUpdate<AlgoData, AlgoKey> update, Func<AlgoData, AlgoDefinitionVM> factory)
        {
            foreach (var r in update.removed)
                target.Remove(r.key);
            
            foreach (var c in update.changed)
                if (target.TryGetValue(c.key, out var def)) def.reload_definition(c);

            foreach (var a in update.added)
            {
                if (target.TryGetValue(a.key, out var existing))
                    existing.reload_definition(a);
                else
                    target.Add(factory(a));
            }
        }

        /// <summary>
        /// Order types that OrderUtils reports as algo orders belong to BRIRIBEX. Every other order
        /// type belongs to Exchange.
        /// </summary>
        public static AlgoDisplayGroup display_group(string order_type) => OrderUtils.is_algo_order(order_type) ? AlgoDisplayGroup.BRIRIBEX : AlgoDisplayGroup.Exchange;

        /// <summary>
        /// Unpersisted and persisted definitions are Studio. OrderType keys go by their order type,
        /// and any other mode, None included, falls to BRIRIBEX.
        /// </summary>
        public static AlgoDisplayGroup display_group(this AlgoKey key)
        {
            switch (key.mode)
            {
                case AlgoKey.Mode.Unpersisted: case AlgoKey.Mode.Persisted:
                    return AlgoDisplayGroup.Studio;
                case AlgoKey.Mode.OrderType:
                    return display_group(key.order_type);
                default:
                    return AlgoDisplayGroup.BRIRIBEX;
            }
        }

        /// <summary>
        /// Orders by group rank, then by name alphanumerically; the AlgoData variant ranks by each
        /// key's display_group().
        /// </summary>
        public static readonly IComparer<AlgoDefinitionVM> algo_definition_vm_comparer = new ComparerBuilder<AlgoDefinitionVM>(new[] { Comparer<AlgoDefinitionVM>.Create(_CompareUtils.compare_groups)
                                                                                                                               , Comparer<AlgoDefinitionVM>.Create(_CompareUtils.compare_names) }).to_comparer().to_safe();

        public static readonly IComparer<AlgoData> algo_data_comparer = new ComparerBuilder<AlgoData>(new[] { Comparer<AlgoData>.Create(_CompareUtils.compare_groups)
                                                                                                     , Comparer<AlgoData>.Create(_CompareUtils.compare_names) }).to_comparer();

        /// <summary>
        /// Compares view models by the AlgoData they hold, with the same group-then-name order.
        /// </summary>
        public static readonly IComparer<AlgoDataVM> algo_data_vm_comparer = algo_data_comparer.wrap((AlgoDataVM vm) => vm.data);

        public static readonly IComparer<IAlgoVM> algo_vm_comparer = new ComparerBuilder<IAlgoVM>(new[] { Comparer<IAlgoVM>.Create(_CompareUtils.compare_groups)
                                                                                                 , Comparer<IAlgoVM>.Create(_CompareUtils.compare_names) }).to_comparer().to_safe();

        private static class _CompareUtils
        {
            /// <summary>
            /// Groups rank in this list's order. A group not listed gets IndexOf -1 and sorts
            /// before Exchange: Exchange is 0 and Studio is 2, so Exchange comes first.
            /// </summary>
            private static readonly AlgoDisplayGroup[] _sorted_groups = { AlgoDisplayGroup.Exchange, AlgoDisplayGroup.BRIRIBEX, AlgoDisplayGroup.Studio, AlgoDisplayGroup.API };

            public static int compare_groups(AlgoDefinitionVM a, AlgoDefinitionVM b) => Array.IndexOf(_sorted_groups, a.group).CompareTo(Array.IndexOf(_sorted_groups, b.group));
            public static int compare_groups(AlgoData a, AlgoData b)                 => Array.IndexOf(_sorted_groups, a.key.display_group()).CompareTo(Array.IndexOf(_sorted_groups, b.key.display_group()));
            public static int compare_groups(IAlgoVM a, IAlgoVM b)                   => Array.IndexOf(_sorted_groups, a.group).CompareTo(Array.IndexOf(_sorted_groups, b.group));

            public static int compare_names(AlgoDefinitionVM a, AlgoDefinitionVM b) => a.name.compare_alpha_numeric(b.name);
            public static int compare_names(AlgoData a, AlgoData b)                 => a.name.compare_alpha_numeric(b.name);
            /// <summary>
            /// The IAlgoVM variant compares display_name, while the other two compare name.
            /// </summary>
            public static int compare_names(IAlgoVM a, IAlgoVM b)                   => a.display_name.compare_alpha_numeric(b.display_name);
        }
    }
}
