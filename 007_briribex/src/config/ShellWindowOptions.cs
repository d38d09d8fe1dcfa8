using ProtoBuf;
using System;
using System.ComponentModel;
using System.Linq;

namespace briribex.config
{
    /// <summary>
    /// Contains config for various operational and user experience settings for the application.
    /// </summary>
    [ProtoContract]
    public class MultiThreadedWindows : IExtensible
    {
        /// <summary>
        /// Holds fields that were read from the wire but are not declared on this class. Keeping
        /// them lets a message from a newer schema be read and written back without losing those
        /// fields.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            // Extensible allocates the store lazily when createIfMissing is true. Otherwise it
            // returns the current store, which may be null when no unknown fields were read.
            return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }

        /// <summary>
        /// Null means the value was never set or read from the wire. The getter then falls back to
        /// true, and ShouldSerializemarket_view keeps the field off the wire. So an unset value and
        /// an explicit true read the same but serialize differently.
        /// </summary>
        private bool? __pbn__market_view;
        /// <summary>
        /// Boolean value that determines if the UI thread for MDP updates is separate from the main UI thread. If the UI thread is separate then the application will instantly startup with the MDP window empty. Once MDP connections are established the window will update asynchronously on a separaet thread. If this value is false then the application will call MDPApi.initMDP and block the main UI thread until MDP connections are established.
        /// </summary>
        [ProtoMember(1, IsRequired = false), DefaultValue(true)]
        public bool market_view
        {
            // The fallback here must stay equal to the DefaultValue attribute above. If the two
            // differ, an unset field and a round-tripped default no longer agree.
            get { return __pbn__market_view ?? true; }
            set { __pbn__market_view = value; }
        }
        /// <summary>
        /// protobuf-net calls this by naming convention to decide whether to write field 1. It
        /// returns false only while the backing field is null, so an explicit true is still
        /// written.
        /// </summary>
        public bool ShouldSerializemarket_view() { return __pbn__market_view != null; }
        /// <summary>
        /// Setting the field back to null restores the default of true and leaves the field out of
        /// the next message. Assigning true instead would keep it serialized.
        /// </summary>
        public void Resetmarket_view() { __pbn__market_view = null; }

        /// <summary>
        /// This flag, like the others in this class, defaults to true when unset, so every window
        /// gets its own thread unless a stored message turns it off.
        /// </summary>
        private bool? __pbn__time_and_sales;
        /// <summary>
        /// Determines a separate UI thread for the TimeAndSales Window.
        /// </summary>
        [ProtoMember(2, IsRequired = false), DefaultValue(true)]
        public bool time_and_sales
        {
            get { return __pbn__time_and_sales ?? true; }
            set { __pbn__time_and_sales = value; }
        }
        public bool ShouldSerializetime_and_sales() { return __pbn__time_and_sales != null; }
        public void Resettime_and_sales() { __pbn__time_and_sales = null; }

        private bool? __pbn__order_book;
        /// <summary>
        /// Determines a separate UI thread for the OrderMenuWindow.
        /// </summary>
        [ProtoMember(3, IsRequired = false), DefaultValue(true)]
        public bool order_book
        {
            get { return __pbn__order_book ?? true; }
            set { __pbn__order_book = value; }
        }
        public bool ShouldSerializeorder_book() { return __pbn__order_book != null; }
        public void Resetorder_book() { __pbn__order_book = null; }

        private bool? __pbn__fills;
        /// <summary>
        /// Determines a separate UI thread for the Fills window.
        /// </summary>
        [ProtoMember(4, IsRequired = false), DefaultValue(true)]
        public bool fills
        {
            get { return __pbn__fills ?? true; }
            set { __pbn__fills = value; }
        }
        public bool ShouldSerializefills() { return __pbn__fills != null; }
        public void Resetfills() { __pbn__fills = null; }

        /// <summary>
        /// Field number 9 sits between 4 and 5 in source order. Tag numbers, not declaration order,
        /// identify a field on the wire, so existing numbers must never be renumbered or reused for
        /// a different meaning.
        /// </summary>
        private bool? __pbn__manual_fills;
        /// <summary>
        /// Determines a separate UI thread for the Manual Fills window.
        /// </summary>
        [ProtoMember(9, IsRequired = false), DefaultValue(true)]
        public bool manual_fills
        {
            get { return __pbn__manual_fills ?? true; }
            set { __pbn__manual_fills = value; }
        }
        public bool ShouldSerializemanual_fills() { return __pbn__manual_fills != null; }
        public void Resetmanual_fills() { __pbn__manual_fills = null; }

        private bool? __pbn__pnl;
        /// <summary>
        /// Determines a separate UI thread for the PNL window.
        /// </summary>
        [ProtoMember(5, IsRequired = false), DefaultValue(true)]
        public bool pnl
        {
            get { return __pbn__pnl ?? true; }
            set { __pbn__pnl = value; }
        }
        public bool ShouldSerializepnl() { return __pbn__pnl != null; }
        public void Resetpnl() { __pbn__pnl = null; }

        private bool? __pbn__algo_studio;
        /// <summary>
        /// Determines a separate UI thread for the Algo Studio window.
        /// </summary>
        [ProtoMember(6, IsRequired = false), DefaultValue(true)]
        public bool algo_studio
        {
            get { return __pbn__algo_studio ?? true; }
            set { __pbn__algo_studio = value; }
        }
        public bool ShouldSerializealgo_studio() { return __pbn__algo_studio != null; }
        public void Resetalgo_studio() { __pbn__algo_studio = null; }

        /// <summary>
        /// A separate ladder thread is on by default. Only a stored false turns it off.
        /// </summary>
        private bool? __pbn__ladder;
        /// <summary>
        /// Determines a separate UI thread for the Ladder window.
        /// </summary>
        [ProtoMember(7, IsRequired = false), DefaultValue(true)]
        public bool ladder
        {
            get { return __pbn__ladder ?? true; }
            set { __pbn__ladder = value; }
        }
        public bool ShouldSerializeladder() { return __pbn__ladder != null; }
        public void Resetladder() { __pbn__ladder = null; }

        private bool? __pbn__synthetic_management;
        /// <summary>
        /// Determines a separate UI thread for the Synthetic Order Management window.
        /// </summary>
        [ProtoMember(8, IsRequired = false), DefaultValue(true)]
        public bool synthetic_management
        {
            get { return __pbn__synthetic_management ?? true; }
            set { __pbn__synthetic_management = value; }
        }
        public bool ShouldSerializesynthetic_management() { return __pbn__synthetic_management != null; }
        public void Resetsynthetic_management() { __pbn__synthetic_management = null; }
    }
    /// <summary>
    /// Contains defaults for operational windows and user experience settings for the application.
    /// </summary>
    [ProtoContract]
    public class LadderKnobs : IExtensible
    {
        /// <summary>
        /// Unknown fields read into this class are kept here so that writing the object back does
        /// not drop them.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }

        /// <summary>
        /// Null means the setting is unset and the getter returns "ApplicationIdle". Assigning null
        /// through the setter has the same effect as Resetpriority. The value is free text and is
        /// not checked against the listed options here.
        /// </summary>
        private string __pbn__priority;
        /// <summary>
        /// Priority of the UI Workloop for the ladder ticker. Options are Background, ApplicationIdle, Render and Normal
        /// </summary>
        [ProtoMember(1, IsRequired = false), DefaultValue("ApplicationIdle")]
        public string priority
        {
            // Any string set here is returned as is, including an empty or misspelled one. Only
            // null falls back to "ApplicationIdle".
            get { return __pbn__priority ?? "ApplicationIdle"; }
            set { __pbn__priority = value; }
        }
        public bool ShouldSerializepriority() { return __pbn__priority != null; }
        public void Resetpriority() { __pbn__priority = null; }

        /// <summary>
        /// Stored as a double so fractional milliseconds survive. The default of 100 gives at most
        /// ten ladder ticks per second.
        /// </summary>
        private double? __pbn__interval_ms;
        /// <summary>
        /// Interval in milliseconds for the UI Timer that updates the ladder.
        /// </summary>
        [ProtoMember(2, IsRequired = false), DefaultValue(100d)]
        public double interval_ms
        {
            get { return __pbn__interval_ms ?? 100d; }
            set { __pbn__interval_ms = value; }
        }
        public bool ShouldSerializeinterval_ms() { return __pbn__interval_ms != null; }
        public void Resetinterval_ms() { __pbn__interval_ms = null; }

        /// <summary>
        /// The attribute uses a long literal, 300L, while the property is uint. The getter's 300u
        /// must stay numerically equal to it.
        /// </summary>
        private uint? __pbn__seconds_to_recenter;
        /// <summary>
        /// How many seconds must pass before the UI recenters itself if it is working and is not excessively busy.
        /// </summary>
        [ProtoMember(3, IsRequired = false), DefaultValue(300L)]
        public uint seconds_to_recenter
        {
            // The default of 300 seconds is five minutes between recentres. As an unsigned value,
            // it cannot be set below zero.
            get { return __pbn__seconds_to_recenter ?? 300u; }
            set { __pbn__seconds_to_recenter = value; }
        }
        public bool ShouldSerializeseconds_to_recenter() { return __pbn__seconds_to_recenter != null; }
        public void Resetseconds_to_recenter() { __pbn__seconds_to_recenter = null; }

        /// <summary>
        /// This is an unsigned count, so a value of zero is representable and is not rejected here.
        /// </summary>
        private uint? __pbn__max_open_ladders;
        /// <summary>
        /// The maximum number of ladders that can be open at any given time.
        /// </summary>
        [ProtoMember(4, IsRequired = false), DefaultValue(75L)]
        public uint max_open_ladders
        {
            // The fallback of 75 must match DefaultValue(75L) above, or unset and default values
            // will diverge.
            get { return __pbn__max_open_ladders ?? 75u; }
            set { __pbn__max_open_ladders = value; }
        }
        public bool ShouldSerializemax_open_ladders() { return __pbn__max_open_ladders != null; }
        public void Resetmax_open_ladders() { __pbn__max_open_ladders = null; }

        private uint? __pbn__security_timeout_secs;
        /// <summary>
        /// How many seconds must pass after a user has selected a security before the UI decides that it was a mistake and hides the ladder.
        /// </summary>
        [ProtoMember(5, IsRequired = false), DefaultValue(60L)]
        public uint security_timeout_secs
        {
            // The default of 60 seconds is one minute before the ladder is hidden.
            get { return __pbn__security_timeout_secs ?? 60u; }
            set { __pbn__security_timeout_secs = value; }
        }
        public bool ShouldSerializesecurity_timeout_secs() { return __pbn__security_timeout_secs != null; }
        public void Resetsecurity_timeout_secs() { __pbn__security_timeout_secs = null; }

        private bool? __pbn__open_algo_popup_on_select;
        /// <summary>
        /// Should the UI open the algo popup for the user before sending the algo out.
        /// </summary>
        [ProtoMember(6, IsRequired = false), DefaultValue(false)]
        public bool open_algo_popup_on_select
        {
            get { return __pbn__open_algo_popup_on_select ?? false; }
            set { __pbn__open_algo_popup_on_select = value; }
        }
        public bool ShouldSerializeopen_algo_popup_on_select() { return __pbn__open_algo_popup_on_select != null; }
        /// <summary>
        /// Resetting returns the flag to false and removes it from the serialized message.
        /// </summary>
        public void Resetopen_algo_popup_on_select() { __pbn__open_algo_popup_on_select = null; }

        private bool? __pbn__use_algo_param_grid;
        /// <summary>
        /// Internal experiment.
        /// </summary>
        [ProtoMember(7, IsRequired = false), DefaultValue(true)]
        public bool use_algo_param_grid
        {
            get { return __pbn__use_algo_param_grid ?? true; }
            set { __pbn__use_algo_param_grid = value; }
        }
        public bool ShouldSerializeuse_algo_param_grid() { return __pbn__use_algo_param_grid != null; }
        public void Resetuse_algo_param_grid() { __pbn__use_algo_param_grid = null; }

        /// <summary>
        /// This field has no summary. It is unsigned with a default of 200, and the getter's 200u
        /// must match DefaultValue(200L).
        /// </summary>
        private uint? __pbn__max_mbo_orders;
        [ProtoMember(8, IsRequired = false), DefaultValue(200L)]
        public uint max_mbo_orders
        {
            get { return __pbn__max_mbo_orders ?? 200u; }
            set { __pbn__max_mbo_orders = value; }
        }
        public bool ShouldSerializemax_mbo_orders() { return __pbn__max_mbo_orders != null; }
        public void Resetmax_mbo_orders() { __pbn__max_mbo_orders = null; }

    }
    /// <summary>
    /// Every option uses the same pattern. A nullable backing field marks presence, the getter
    /// falls back to the default, ShouldSerialize writes only present values, and Reset clears the
    /// field back to unset.
    /// </summary>
    [ProtoContract]
    public class OrderBookOptions : IExtensible
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }

        private bool? __pbn__animate_child_order_rows;
        /// <summary>
        /// Should the child order rows play a simple animation when they are sent or received from the server.
        /// </summary>
        [ProtoMember(1, IsRequired = false), DefaultValue(false)]
        public bool animate_child_order_rows
        {
            get { return __pbn__animate_child_order_rows ?? false; }
            set { __pbn__animate_child_order_rows = value; }
        }
        public bool ShouldSerializeanimate_child_order_rows() { return __pbn__animate_child_order_rows != null; }
        public void Resetanimate_child_order_rows() { __pbn__animate_child_order_rows = null; }

        /// <summary>
        /// A double with a default of 0.35. It is a mixing proportion, so only 0 to 1 makes sense
        /// for it, but nothing here enforces that range.
        /// </summary>
        private double? __pbn__status_color_opacity_when_selected;
        /// <summary>
        /// When the user clicks on the Status column and a row is selected, the selection color will mix with the status color to give a sense of which column is selected.
        /// </summary>
        [ProtoMember(2, IsRequired = false), DefaultValue(0.35)]
        public double status_color_opacity_when_selected
        {
            // The fallback 0.35 must equal DefaultValue(0.35). An explicitly stored 0.35 is still
            // serialized, because only null is skipped.
            get { return __pbn__status_color_opacity_when_selected ?? 0.35; }
            set { __pbn__status_color_opacity_when_selected = value; }
        }
        public bool ShouldSerializestatus_color_opacity_when_selected() { return __pbn__status_color_opacity_when_selected != null; }
        public void Resetstatus_color_opacity_when_selected() { __pbn__status_color_opacity_when_selected = null; }

        private bool? __pbn__can_edit_specific_algo_params;
        /// <summary>
        /// Depending on the algorithm, custom UIs can be produced which give the user control over specific algorithm fields. When this is true then the Order Book window will load these UIs where available. Otherwise it will display the general grid of Key/Value pairs which is available on all algorithm edit windows.
        /// </summary>
        [ProtoMember(3, IsRequired = false), DefaultValue(false)]
        public bool can_edit_specific_algo_params
        {
            get { return __pbn__can_edit_specific_algo_params ?? false; }
            set { __pbn__can_edit_specific_algo_params = value; }
        }
        public bool ShouldSerializecan_edit_specific_algo_params() { return __pbn__can_edit_specific_algo_params != null; }
        public void Resetcan_edit_specific_algo_params() { __pbn__can_edit_specific_algo_params = null; }
    }
    /// <summary>
    /// Presence-tracked like the other option classes. An unset close_on_send reads as false and is
    /// not written.
    /// </summary>
    [ProtoContract]
    public class OrderTicketOptions : IExtensible
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }

        private bool? __pbn__close_on_send;
        /// <summary>
        /// Depending on the confidence level of the user, we should be offering an option on the Order Ticket whereby after the user sends an order then the Order Ticket will automatically close. This is useful for an active trader who is struggling to keep track of large orders which a display in the UI.
        /// </summary>
        [ProtoMember(1, IsRequired = false), DefaultValue(false)]
        public bool close_on_send
        {
            get { return __pbn__close_on_send ?? false; }
            set { __pbn__close_on_send = value; }
        }
        public bool ShouldSerializeclose_on_send() { return __pbn__close_on_send != null; }
        public void Resetclose_on_send() { __pbn__close_on_send = null; }
    }
    /// <summary>
    /// Presence-tracked. Only explicitly stored thresholds are serialized.
    /// </summary>
    [ProtoContract]
    public class OrderAlerts : IExtensible
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }

        /// <summary>
        /// This is a signed int, so zero or negative values can be stored. The default of 60 means
        /// an order counts as untouched after one minute.
        /// </summary>
        private int? __pbn__stale_order_threshold_seconds;
        /// <summary>
        /// To prevent the user from missing untouched orders, we need to flash when orders are in the untouched state.
        /// </summary>
        [ProtoMember(1, IsRequired = false), DefaultValue(60)]
        public int stale_order_threshold_seconds
        {
            get { return __pbn__stale_order_threshold_seconds ?? 60; }
            set { __pbn__stale_order_threshold_seconds = value; }
        }
        public bool ShouldSerializestale_order_threshold_seconds() { return __pbn__stale_order_threshold_seconds != null; }
        public void Resetstale_order_threshold_seconds() { __pbn__stale_order_threshold_seconds = null; }
    }
    /// <summary>
    /// Ping settings are read independently. No relation between interval, timeout, logging
    /// threshold and backoff is checked here.
    /// </summary>
    [ProtoContract]
    public class ShellPingOptions : IExtensible
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }

        /// <summary>
        /// Unset means the ping is on. Calling Resetshell_ping_is_enabled turns it back on, not
        /// off.
        /// </summary>
        private bool? __pbn__shell_ping_is_enabled;
        /// <summary>
        /// The trailing comment refers to the default of true.
        /// </summary>
        [ProtoMember(1, IsRequired = false), DefaultValue(true)]
        public bool shell_ping_is_enabled // Yes, turn on the ShellPing
        {
            get { return __pbn__shell_ping_is_enabled ?? true; }
            set { __pbn__shell_ping_is_enabled = value; }
        }
        public bool ShouldSerializeshell_ping_is_enabled() { return __pbn__shell_ping_is_enabled != null; }
        public void Resetshell_ping_is_enabled() { __pbn__shell_ping_is_enabled = null; }

        /// <summary>
        /// The default of 5000 ms is one ping every 5 seconds. This interval is longer than the
        /// 4000 ms timeout, so a timed-out ping ends before the next send.
        /// </summary>
        private int? __pbn__workloop_milliseconds_interval;
        [ProtoMember(2, IsRequired = false), DefaultValue(5000)]
        public int workloop_milliseconds_interval // Send out the ping every 5 seconds no matter what
        {
            get { return __pbn__workloop_milliseconds_interval ?? 5000; }
            set { __pbn__workloop_milliseconds_interval = value; }
        }
        public bool ShouldSerializeworkloop_milliseconds_interval() { return __pbn__workloop_milliseconds_interval != null; }
        public void Resetworkloop_milliseconds_interval() { __pbn__workloop_milliseconds_interval = null; }

        /// <summary>
        /// The default of 4000 ms stays below the 5000 ms interval. Raising it past the interval
        /// would let one ping still be pending when the next is due.
        /// </summary>
        private int? __pbn__timeout_milliseconds_threshold;
        [ProtoMember(3, IsRequired = false), DefaultValue(4000)]
        public int timeout_milliseconds_threshold // If the ping takes more than 4 seconds then time it out
        {
            get { return __pbn__timeout_milliseconds_threshold ?? 4000; }
            set { __pbn__timeout_milliseconds_threshold = value; }
        }
        public bool ShouldSerializetimeout_milliseconds_threshold() { return __pbn__timeout_milliseconds_threshold != null; }
        public void Resettimeout_milliseconds_threshold() { __pbn__timeout_milliseconds_threshold = null; }

        /// <summary>
        /// The default of 50 ms is far below the 4000 ms timeout, so slow but successful pings are
        /// logged well before they time out.
        /// </summary>
        private int? __pbn__logging_milliseconds_threshold;
        [ProtoMember(4, IsRequired = false), DefaultValue(50)]
        public int logging_milliseconds_threshold // If the ping takes more than 50 milliseconds then log it to the Log window
        {
            get { return __pbn__logging_milliseconds_threshold ?? 50; }
            set { __pbn__logging_milliseconds_threshold = value; }
        }
        public bool ShouldSerializelogging_milliseconds_threshold() { return __pbn__logging_milliseconds_threshold != null; }
        public void Resetlogging_milliseconds_threshold() { __pbn__logging_milliseconds_threshold = null; }

        /// <summary>
        /// The default of 60000 ms is one minute, which is twelve times the 5000 ms base interval.
        /// It caps how far the interval may grow after timeouts.
        /// </summary>
        private int? __pbn__maximum_backoff_milliseconds;
        [ProtoMember(5, IsRequired = false), DefaultValue(60000)]
        public int maximum_backoff_milliseconds ///Once the ShellPing is experiencing a time out then we should backoff the intervals of the ping so that we are no longer spamming the other end
        {
            get { return __pbn__maximum_backoff_milliseconds ?? 60000; }
            set { __pbn__maximum_backoff_milliseconds = value; }
        }
        public bool ShouldSerializemaximum_backoff_milliseconds() { return __pbn__maximum_backoff_milliseconds != null; }
        public void Resetmaximum_backoff_milliseconds() { __pbn__maximum_backoff_milliseconds = null; }

    }
    /// <summary>
    /// Presence-tracked display flags. All reset to their defaults by clearing the backing field.
    /// </summary>
    [ProtoContract]
    public class PNLOptions : IExtensible
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }

        /// <summary>
        /// The new columns are shown by default while the old ones are hidden. Both flags are
        /// independent, so both or neither can be on at once.
        /// </summary>
        private bool? __pbn__show_new_pnl;
        /// <summary>
        /// Show the new realtime pnl columns. Defaults to true.
        /// </summary>
        [ProtoMember(1, IsRequired = false), DefaultValue(true)]
        public bool show_new_pnl
        {
            get { return __pbn__show_new_pnl ?? true; }
            set { __pbn__show_new_pnl = value; }
        }
        public bool ShouldSerializeshow_new_pnl() { return __pbn__show_new_pnl != null; }
        public void Resetshow_new_pnl() { __pbn__show_new_pnl = null; }

        private bool? __pbn__show_old_pnl;
        /// <summary>
        /// Show the old eod pnl columns. Defaults to false.
        /// </summary>
        [ProtoMember(2, IsRequired = false), DefaultValue(false)]
        public bool show_old_pnl
        {
            get { return __pbn__show_old_pnl ?? false; }
            set { __pbn__show_old_pnl = value; }
        }
        public bool ShouldSerializeshow_old_pnl() { return __pbn__show_old_pnl != null; }
        public void Resetshow_old_pnl() { __pbn__show_old_pnl = null; }

        private bool? __pbn__show_pause_resume;
        /// <summary>
        /// Show the pause/resync button on the pnl tab.
        /// </summary>
        [ProtoMember(3, IsRequired = false), DefaultValue(false)]
        public bool show_pause_resume
        {
            get { return __pbn__show_pause_resume ?? false; }
            set { __pbn__show_pause_resume = value; }
        }
        public bool ShouldSerializeshow_pause_resume() { return __pbn__show_pause_resume != null; }
        public void Resetshow_pause_resume() { __pbn__show_pause_resume = null; }

        private bool? __pbn__enable_animations;
        /// <summary>
        /// Enable cell animations.
        /// </summary>
        [ProtoMember(4, IsRequired = false), DefaultValue(false)]
        public bool enable_animations
        {
            get { return __pbn__enable_animations ?? false; }
            set { __pbn__enable_animations = value; }
        }
        public bool ShouldSerializeenable_animations() { return __pbn__enable_animations != null; }
        public void Resetenable_animations() { __pbn__enable_animations = null; }
    }
    /// <summary>
    /// Presence-tracked. Pausing stays disabled unless a stored message sets it to true.
    /// </summary>
    [ProtoContract]
    public class TimeAndSalesOptions : IExtensible
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }

        private bool? __pbn__can_pause_updates;
        /// <summary>
        /// Pausing Updates can cause trouble and so should be turned off until we confirm any issues.
        /// </summary>
        [ProtoMember(1, IsRequired = false), DefaultValue(false)]
        public bool can_pause_updates
        {
            get { return __pbn__can_pause_updates ?? false; }
            set { __pbn__can_pause_updates = value; }
        }
        public bool ShouldSerializecan_pause_updates() { return __pbn__can_pause_updates != null; }
        public void Resetcan_pause_updates() { __pbn__can_pause_updates = null; }
    }
    /// <summary>
    /// Permission and toolbar flags use the presence-tracked pattern. The nested enum is declared
    /// here but is not used by any field in this class.
    /// </summary>
    [ProtoContract]
    public class AlgoStudioOptions : IExtensible
    {
        /// <summary>
        /// Zero, FlatDefinitions, is the value an unset enum field takes, so it acts as the default
        /// wherever this type is read.
        /// </summary>
        [ProtoContract]
        public enum ModelType
        {
            /// <summary>
            /// Enum numbers go on the wire as integers. Existing numbers must keep their meaning,
            /// and new members need new numbers.
            /// </summary>
            FlatDefinitions = 0,
            DefinitionsAndTemplates = 1
        }

        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }

        /// <summary>
        /// Definition name, values and structure can all be modified by default. Saving specific
        /// definitions and undo or redo are off by default.
        /// </summary>
        private bool? __pbn__can_modify_definition_name;
        [ProtoMember(1, IsRequired = false), DefaultValue(true)]
        public bool can_modify_definition_name
        {
            get { return __pbn__can_modify_definition_name ?? true; }
            set { __pbn__can_modify_definition_name = value; }
        }
        public bool ShouldSerializecan_modify_definition_name() { return __pbn__can_modify_definition_name != null; }
        public void Resetcan_modify_definition_name() { __pbn__can_modify_definition_name = null; }

        private bool? __pbn__can_modify_definition_values;
        [ProtoMember(2, IsRequired = false), DefaultValue(true)]
        public bool can_modify_definition_values
        {
            get { return __pbn__can_modify_definition_values ?? true; }
            set { __pbn__can_modify_definition_values = value; }
        }
        public bool ShouldSerializecan_modify_definition_values() { return __pbn__can_modify_definition_values != null; }
        public void Resetcan_modify_definition_values() { __pbn__can_modify_definition_values = null; }

        private bool? __pbn__can_modify_definition_structure;
        [ProtoMember(3, IsRequired = false), DefaultValue(true)]
        public bool can_modify_definition_structure
        {
            get { return __pbn__can_modify_definition_structure ?? true; }
            set { __pbn__can_modify_definition_structure = value; }
        }
        public bool ShouldSerializecan_modify_definition_structure() { return __pbn__can_modify_definition_structure != null; }
        public void Resetcan_modify_definition_structure() { __pbn__can_modify_definition_structure = null; }

        /// <summary>
        /// Off unless explicitly set. Resetcan_save_specific returns it to false.
        /// </summary>
        private bool? __pbn__can_save_specific;
        [ProtoMember(4, IsRequired = false), DefaultValue(false)]
        public bool can_save_specific
        {
            get { return __pbn__can_save_specific ?? false; }
            set { __pbn__can_save_specific = value; }
        }
        public bool ShouldSerializecan_save_specific() { return __pbn__can_save_specific != null; }
        public void Resetcan_save_specific() { __pbn__can_save_specific = null; }

        private bool? __pbn__can_undo_redo;
        [ProtoMember(5, IsRequired = false), DefaultValue(false)]
        public bool can_undo_redo
        {
            get { return __pbn__can_undo_redo ?? false; }
            set { __pbn__can_undo_redo = value; }
        }
        public bool ShouldSerializecan_undo_redo() { return __pbn__can_undo_redo != null; }
        public void Resetcan_undo_redo() { __pbn__can_undo_redo = null; }

        /// <summary>
        /// Toolbar flags start at tag 11, leaving tags 6 to 10 unused in this class. Those numbers
        /// should not be given to fields with a different meaning if older messages may still carry
        /// them.
        /// </summary>
        private bool? __pbn__show_algo_toolbar_rename;
        [ProtoMember(11, IsRequired = false), DefaultValue(false)]
        public bool show_algo_toolbar_rename
        {
            get { return __pbn__show_algo_toolbar_rename ?? false; }
            set { __pbn__show_algo_toolbar_rename = value; }
        }
        public bool ShouldSerializeshow_algo_toolbar_rename() { return __pbn__show_algo_toolbar_rename != null; }
        public void Resetshow_algo_toolbar_rename() { __pbn__show_algo_toolbar_rename = null; }

        private bool? __pbn__show_algo_toolbar_revert;
        [ProtoMember(12, IsRequired = false), DefaultValue(false)]
        public bool show_algo_toolbar_revert
        {
            get { return __pbn__show_algo_toolbar_revert ?? false; }
            set { __pbn__show_algo_toolbar_revert = value; }
        }
        public bool ShouldSerializeshow_algo_toolbar_revert() { return __pbn__show_algo_toolbar_revert != null; }
        public void Resetshow_algo_toolbar_revert() { __pbn__show_algo_toolbar_revert = null; }

        private bool? __pbn__show_algo_toolbar_save;
        [ProtoMember(13, IsRequired = false), DefaultValue(false)]
        public bool show_algo_toolbar_save
        {
            get { return __pbn__show_algo_toolbar_save ?? false; }
            set { __pbn__show_algo_toolbar_save = value; }
        }
        public bool ShouldSerializeshow_algo_toolbar_save() { return __pbn__show_algo_toolbar_save != null; }
        public void Resetshow_algo_toolbar_save() { __pbn__show_algo_toolbar_save = null; }

        /// <summary>
        /// This only controls whether the toolbar button is shown. can_undo_redo, tag 5, is a
        /// separate flag with its own default, so the two can disagree.
        /// </summary>
        private bool? __pbn__show_algo_toolbar_undo_redo;
        [ProtoMember(14, IsRequired = false), DefaultValue(false)]
        public bool show_algo_toolbar_undo_redo
        {
            get { return __pbn__show_algo_toolbar_undo_redo ?? false; }
            set { __pbn__show_algo_toolbar_undo_redo = value; }
        }
        public bool ShouldSerializeshow_algo_toolbar_undo_redo() { return __pbn__show_algo_toolbar_undo_redo != null; }
        public void Resetshow_algo_toolbar_undo_redo() { __pbn__show_algo_toolbar_undo_redo = null; }
    }
    /// <summary>
    /// Presence-tracked. A single flag with a default of true.
    /// </summary>
    [ProtoContract]
    public class ManualFillsOptions : IExtensible
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }

        /// <summary>
        /// Unset means modal, which is true. Users must explicitly store false to opt out, and
        /// Resetmodal_transactions brings back the modal behaviour.
        /// </summary>
        private bool? __pbn__modal_transactions;
        /// <summary>
        /// Just in case traders get confused by our modal transaction management we should allow users to opt out of the new completely async method.
        /// </summary>
        [ProtoMember(1, IsRequired = false), DefaultValue(true)]
        public bool modal_transactions
        {
            // Only null falls back to true. An explicit false is serialized and kept across saves.
            get { return __pbn__modal_transactions ?? true; }
            set { __pbn__modal_transactions = value; }
        }
        public bool ShouldSerializemodal_transactions() { return __pbn__modal_transactions != null; }
        public void Resetmodal_transactions() { __pbn__modal_transactions = null; }
    }
}
