/*
 * Declares the shared tags through which spark components send requests and data, each tag fixing
 * the payload type for its key. A tag holds only a display name, used by ToString. Since SparkTag
 * doesn't override equality, each static instance is its own key whatever its name. Nothing serves
 * as the payload type for tags that carry no data.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Reactive;
using System.Threading.Tasks;
using briribex;
using briribex.api;
using briribex.api.orderman;
using briribex.shell;
using briribex.shell.fills;
using briribex.shell.manual_fills;
using briribex.shell.orderbook;
using briribex.shell.pnl;
using briribex.spark;
using briribex.ui;
using pelvario.ui;

namespace pelvario.spark
{
    static class SparkTags
    {
        /// <summary>
        /// The payload is a map from uint keys to security market data, and the tag is named
        /// "Securities" for ToString.
        /// </summary>
        public static ITag<IReadOnlyDictionary<uint, SecurityMD>> SecuritiesTag { get; }
            = new SparkTag<IReadOnlyDictionary<uint, SecurityMD>>("Securities");

        /// <summary>
        /// Used to update an existing order while at the same time overriding for a specific time 'precalced order
        /// params'. An example is 'winning the yen' where you set your orders to 'one second live' while sitting in
        /// the queue in order to reduce risk exposure.
        /// </summary>
        public static ITag<IEnumerable<(OrderDefinitionImmutable od, double qty, long id)>> RecreateOrder { get; }
            = new SparkTag<IEnumerable<(OrderDefinitionImmutable od, double qty, long id)>>();

        /// <summary>
        /// Cancel and detach both take a batch of uint ids. Neither tag is given a name, so their
        /// ToString output can't tell them apart, though they remain distinct keys.
        /// </summary>
        public static ITag<IEnumerable<uint>> CancelOrders { get; } = new SparkTag<IEnumerable<uint>>();

        public static ITag<IEnumerable<uint>> DetachOrders { get; } = new SparkTag<IEnumerable<uint>>();

        /// <summary>
        /// Carries one uint id with a quantity and a long. By contrast, RecreateOrder carries full
        /// order definitions in a batch.
        /// </summary>
        public static ITag<(uint id, double qty, long oref)> UpdateOrder { get; } =
            new SparkTag<(uint id, double qty, long oref)>();

        /// <summary>
        /// The modify and order-ticket tags are named with nameof, so their ToString matches the
        /// member name. The auto-lookup variant takes a set of uint ids, and the other variants
        /// take a security or an order definition tuple.
        /// </summary>
        public static ITag<uint> ShowModifyOrderTag { get; } = new SparkTag<uint>(nameof(ShowModifyOrderTag));

        public static ITag<IImmutableSet<uint>> ShowOrderTicketAutoLookupTag { get; } =
            new SparkTag<IImmutableSet<uint>>(nameof(ShowOrderTicketAutoLookupTag));

        public static ITag<SecurityMD> ShowOrderTicketFromSecurityTag = new SparkTag<SecurityMD>(
            nameof(ShowOrderTicketFromSecurityTag));

        public static ITag<(OrderDefinitionImmutable od, double qty, long oref)> ShowOrderTicketTag =
            new SparkTag<(OrderDefinitionImmutable od, double qty, long oref)>(nameof(ShowOrderTicketTag));

        /// <summary>
        /// The picker tags use short literal names ("EditPickN", "PickN", "Pick1", "FilterPick1")
        /// that differ from their member names. Each carries a PartialCommand, paired in two cases
        /// with SecurityCriteria to edit or filter by.
        /// </summary>
        public static ITag<(PartialCommand<SecurityCriteria>, SecurityCriteria)> ShowAndEditPickMultiple { get; } =
            new SparkTag<(PartialCommand<SecurityCriteria>, SecurityCriteria)>("EditPickN");

        public static ITag<PartialCommand<SecurityCriteria>> ShowPickMultiple { get; } =
            new SparkTag<PartialCommand<SecurityCriteria>>("PickN");

        public static ITag<PartialCommand<SecurityMD>> ShowPickOne { get; } =
            new SparkTag<PartialCommand<SecurityMD>>("Pick1");

        public static ITag<(PartialCommand<SecurityMD>, SecurityCriteria)> FilterPickOne { get; } =
            new SparkTag<(PartialCommand<SecurityMD>, SecurityCriteria)>("FilterPick1");

        //N.B. ShowWindow may be called from a background thread and has a currently undefined sync context (most
        //results in whatever thread the call was made from).
        public static ITag<IShellWindow> ShowWindow { get; } = new SparkTag<IShellWindow>("Show Window");

        //same as ShowWindow except you don't have to wait for the window to arrive.
        public static ITag<Task<IShellWindow>> ShowWindowAsync { get; } =
            new SparkTag<Task<IShellWindow>>(nameof(ShowWindowAsync));

        /// <summary>
        /// Takes the same window type as ShowWindow but is a separate instance. A handler keyed on
        /// one tag does not receive payloads sent on the other.
        /// </summary>
        public static ITag<IShellWindow> ActivateWindow { get; } = new SparkTag<IShellWindow>("Activate Window");

        /// <summary>
        /// ShowWorkspaces, ShowSettings, About, NotImplemented and the other Nothing-typed tags
        /// signal an action without data.
        /// </summary>
        public static ITag<Nothing> ShowWorkspaces { get; } = new SparkTag<Nothing>(nameof(ShowWorkspaces));

        public static ITag<Nothing> ShowSettings { get; } = new SparkTag<Nothing>(nameof(ShowSettings));

        /// <summary>
        /// ShowUri carries a Uri and Support carries a string. Both are named after their members.
        /// </summary>
        public static ITag<Uri> ShowUri { get; } = new SparkTag<Uri>(nameof(ShowUri));

        public static ITag<string> Support { get; } = new SparkTag<string>(nameof(Support));

        public static ITag<Nothing> About { get; } = new SparkTag<Nothing>(nameof(About));

        /// <summary>
        /// The activity log uses two keys: ShowActivityLog carries nothing, while LogActivity
        /// carries an Activity value.
        /// </summary>
        public static ITag<Nothing> ShowActivityLog { get; } = new SparkTag<Nothing>("Show Activity Log");

        public static ITag<Activity> LogActivity { get; } = new SparkTag<Activity>("Activity Log");

        public static ITag<Nothing> NotImplemented { get; } = new SparkTag<Nothing>("Not Implemented");

        /// <summary>
        /// Fills and manual fills take their own settings types. Each tag's payload type must match
        /// what the sender passes.
        /// </summary>
        public static ITag<FillsSettings> ShowFillsTag { get; } = new SparkTag<FillsSettings>(nameof(ShowFillsTag));

        public static ITag<ManualFillsSettings> ShowManualFillsTag { get; } =
            new SparkTag<ManualFillsSettings>(nameof(ShowManualFillsTag));

        /// <summary>
        /// Ladder tags differ by payload: one security, a set of uint ids to look up, a list of
        /// securities, or an observable of securities. Their names mix literal strings and nameof.
        /// </summary>
        public static ITag<SecurityMD> ShowLadderTag { get; } = new SparkTag<SecurityMD>("Show Ladder");

        public static ITag<IImmutableSet<uint>> ShowLadderAutoLookupTag { get; } =
            new SparkTag<IImmutableSet<uint>>("Show Ladder Auto Lookup");

        public static ITag<IReadOnlyList<SecurityMD>> ShowLaddersTag { get; } =
            new SparkTag<IReadOnlyList<SecurityMD>>(nameof(ShowLaddersTag));

        public static ITag<IObservable<SecurityMD>> ShowLinkedLadder { get; } =
            new SparkTag<IObservable<SecurityMD>>("Linked Ladder");

        public static ITag<SecurityCriteria> ShowMarketViewTag { get; } =
            new SparkTag<SecurityCriteria>("Show MarketView");

        /// <summary>
        /// The order book, P&amp;L and PNL tags each take a startup or settings object. Two of
        /// these types are nested in window factory classes.
        /// </summary>
        public static ITag<OrderBookStartupData> ShowOrderBookTag { get; } =
            new SparkTag<OrderBookStartupData>(nameof(ShowOrderBookTag));

        public static ITag<PAndLWindowFactory.PAndLStartupData> ShowPAndLTag { get; } =
            new SparkTag<PAndLWindowFactory.PAndLStartupData>(nameof(ShowPAndLTag));

        public static ITag<PNLSettings> ShowPNLTag { get; } = new SparkTag<PNLSettings>(nameof(ShowPNLTag));

        /// <summary>
        /// SecurityImmutable is written fully qualified from briribex.api. The other synthetic tags
        /// take SecurityCriteria or Nothing.
        /// </summary>
        public static ITag<briribex.api.SecurityImmutable> ShowSyntheticCloneTag { get; } =
            new SparkTag<briribex.api.SecurityImmutable>(nameof(ShowSyntheticCloneTag));

        public static ITag<SecurityCriteria> ShowSyntheticCreateTag { get; } =
            new SparkTag<SecurityCriteria>(nameof(ShowSyntheticCreateTag));

        public static ITag<briribex.api.SecurityImmutable> ShowSyntheticStrategyTag { get; } =
            new SparkTag<briribex.api.SecurityImmutable>(nameof(ShowSyntheticStrategyTag));

        public static ITag<Nothing> ShowSyntheticManagementTag { get; } =
            new SparkTag<Nothing>(nameof(ShowSyntheticManagementTag));

        /// <summary>
        /// Time and sales takes SecurityCriteria, and Algo Studio takes its factory's StartupData.
        /// Both are named with literal strings.
        /// </summary>
        public static ITag<SecurityCriteria> ShowTimeAndSalesTag { get; } =
            new SparkTag<SecurityCriteria>("Show TimeAndSales");

        public static ITag<AlgoStudioWindowFactory.StartupData> ShowAlgoStudioTag { get; } =
            new SparkTag<AlgoStudioWindowFactory.StartupData>("Show Algo Studio");

        /// <summary>
        /// The recenter request carries no data, while RecenterLadderBegin and RecenterLadderNow
        /// each carry a DateTime on separate keys.
        /// </summary>
        public static ITag<Nothing> RequestRecenterLadder { get; } = new SparkTag<Nothing>("RequestRecenterLadder");

        public static ITag<DateTime> RecenterLadderBegin { get; } = new SparkTag<DateTime>("RecenterLadderBegin");

        public static ITag<DateTime> RecenterLadderNow { get; } = new SparkTag<DateTime>("RecenterLadderNow");

        public static ITag<Nothing> ShowGlobalAlertsTag { get; } = new SparkTag<Nothing>(nameof(ShowGlobalAlertsTag));

        /// <summary>
        /// Keeps only a name, which ToString returns. Without an equality override, two tags with
        /// the same name are still different keys.
        /// </summary>
        internal class SparkTag<T> : ITag<T>
        {
            public SparkTag(string name = "") => Name = name;

            public override string ToString() => Name;

            readonly string Name;
        }

        /// <summary>
        /// Its only constructor is private and is not called within the class. Code elsewhere
        /// therefore has only null to pass as a Nothing payload.
        /// </summary>
        public class Nothing
        {
            Nothing()
            {
            }
        }
    }
}
