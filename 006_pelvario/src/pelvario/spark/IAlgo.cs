/*
 * Declares the view model contracts for editing algo order definitions. Each parameter reports
 * dirty and valid state through events and can be reverted or marked committed. JSON-backed
 * parameters also convert to and from JToken, clone under a new parent path and flatten into
 * display groups. An algo view model wraps a JObject and exposes its parameters. The studio
 * content adds undo/redo and a root algo, and the model supplies definition table updates plus
 * asynchronous save and remove.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;

using Newtonsoft.Json.Linq;

namespace pelvario.spark
{
    internal interface IAlgoParamVM
    {
        event Action<bool> is_dirty_changed;
        event Action<bool> is_valid_changed;

        string id              { get; }
        string display_name    { get; }
        int    index           { get; set; }
        string display_name_with_index { get; }
        int    level           { get; }
        string description     { get; }
        object value           { get; set; }
        bool   is_enabled      { get; }
        /// <summary>
        /// is_enabled has no setter; only the local flag and the parent flag are set from outside.
        /// </summary>
        bool   is_enabled_local{ get; set; }
        bool   is_enabled_by_parent { get; set; }
        bool   is_dirty        { get; }
        bool   is_valid        { get; }
        bool   has_value       { get; }

        void revert();
        void mark_committed();
    }

    internal interface IAlgoParamVM<T> : IAlgoParamVM
    {
        // we assume "value" is something of a base type, if it changes, everyone is notified
        new event ui.shell.PropertyChange<T> value_changed;
        /// <summary>
        /// This hides the object-typed value of IAlgoParamVM. Code that holds the base interface
        /// reaches the object property instead, so an implementation has to supply both properties.
        /// </summary>
        new T value { get; set; }
    }

    // Used to notify AlgoStudio of commit/revert state changes
    internal interface IAlgoStudioContentVM: utils.IUndoRedo
    {
        string       name          { get; set; }
        IAlgoVM      algo_root     { get; }

        event Action can_redo_changed;
        event Action can_undo_changed;
        event ui.shell.PropertyChange<IAlgoVM> algo_root_changed;

        void load_committed();
    }

    internal interface IAlgoStudioModel: IAlgoOrderOracle
    {
        /// <summary>
        /// A stream of table updates for algo definitions, keyed by AlgoKey.
        /// </summary>
        IObservable<briribex.api.core.TableUpdate<AlgoData, AlgoKey>>
                                definitions { get; }
        briribex.IAlgoDefinitionMetadataService metadata_service { get; }
        /// <summary>
        /// The result can be null, so callers check it before using the saved data.
        /// </summary>
        System.Threading.Tasks.Task<AlgoData?> save_definition(AlgoData definition_data);
        System.Threading.Tasks.Task<bool>      remove_definition(AlgoKey definition_key);
        briribex.config.AlgoStudioOptions ui_configuration { get; }
    }

    // wraps a source JSON object with algo parameters
    internal interface IAlgoVM: 
        IPropertyWrapperVM<JObject>, 
        IPropertyChangedDemuxer
    {
        event Action definition_changed;

        string               order_type  { get; }
        AlgoDisplayGroup     group       { get; }
        briribex.spark.OrderMetadata meta     { get; }
        AlgoEditingPermissions editing_permissions { get; }
        bool                 can_expand  { get; }
        bool                 is_expanded { get; set; }
        string               display_name { get; }
        string               abbreviation { get; }
        JObject              json_definition { get; }
        /// <summary>The definition as the order's algo text.</summary>
        string               algo => json_definition?.ToString(Newtonsoft.Json.Formatting.None);
        bool                 is_valid { get; }

        ObservableCollection<IAlgoParamVM> algo_params { get; }

        bool key_match(KeyEventArgs e);
        void load_default_values();
        void get_algo_params(string parent_title, ObservableCollection<AlgoParamsGroupVM> dst);
        void set_legs_number(int nlegs);
    }

    // represents a single node of an algo parameter's structure 
    // corresponds to single JSON key/value pair
    internal interface IJsonParamVM: 
        IAlgoParamVM, 
        INotifyPropertyChanged
    {
        string       parent_path { get; }
        string       one_of_group { get; }
        /// <summary>
        /// Takes the parent path that the copy will use, not the source node's path.
        /// </summary>
        IJsonParamVM clone       (string parent_path);

        void make_default();

        JToken       to_json  ();
        void         from_json(JToken   j);
        void         flatten  (ObservableCollection<AlgoParamsGroupVM> groups, AlgoParamsGroupVM current);
        void         set_legs_number(int nlegs);
    }

    /// <summary>
    /// Bit flags: Sticky | AutoRevert equals 3 and sets both.
    /// </summary>
    [Flags] enum LadderFavoriteAlgoFlags
    { 
        Sticky = 0b1, 
        AutoRevert = 0b10 
    }
}
