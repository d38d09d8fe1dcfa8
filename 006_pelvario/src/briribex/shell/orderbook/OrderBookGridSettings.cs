using System.Collections.Generic;
using System.Linq;
using briribex.api.orderman;
using pelvario;
using pelvario.spark;
using pelvario.ui;
using pelvario.ui.settings;
using ProtoBuf;

namespace briribex.shell.orderbook
{
    /// <summary>
    /// The order book grid's look (columns, fonts, sort), its alerts (order rules with the cell,
    /// row and sound animations they set off) and how the algo order tree is shown. ProtoMember
    /// numbers are keys in stored data: never reuse or change one.
    /// </summary>
    [ProtoContract]
    class OrderBookGridSettings : IGridSettingsWithNotifications<OrderSecurity, OrderRecordTuplePredicate>
    {
        [ProtoMember(1)] public GridSettings general { get; private set; }
        [ProtoMember(2)] List<OrderRecordTuplePredicateAnimations> _predicate_animations;
        [ProtoMember(3)] public AlgoTreeDisplayMode algo_tree_display_mode { get; set; }

        OrderBookGridSettings() { }

        public OrderBookGridSettings(GridSettings general, IEnumerable<IPredicateAnimationsData<OrderSecurity, OrderRecordTuplePredicate>> predicate_animations)
        {
            this.general = general;
            _predicate_animations = (predicate_animations ?? Enumerable.Empty<IPredicateAnimationsData<OrderSecurity, OrderRecordTuplePredicate>>())
                .Select(a => a as OrderRecordTuplePredicateAnimations ??
                             new OrderRecordTuplePredicateAnimations(a.predicate_data, a.cell_animations, a.row_animations, a.sound_notifications))
                .ToList();
        }

        public IEnumerable<IPredicateAnimationsData<OrderSecurity, OrderRecordTuplePredicate>> predicate_animations =>
            _predicate_animations ?? (_predicate_animations = new List<OrderRecordTuplePredicateAnimations>());

        /// <summary>
        /// A copy with another general look; the alerts and the tree mode carry over.
        /// </summary>
        public OrderBookGridSettings with(GridSettings general) =>
            new OrderBookGridSettings(general, predicate_animations) { algo_tree_display_mode = algo_tree_display_mode };
    }
}
