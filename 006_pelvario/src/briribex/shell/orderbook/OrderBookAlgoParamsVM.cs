/*
 * Backs a dialog that shows an algo's parameters and can commit them. The constructor fills the
 * parameter groups from the given definition and builds the OK and Cancel items that dialog_skirt
 * exposes. OK raises RequestCommit with the definition's JSON and then RequestClose; Cancel only
 * raises RequestClose.
 */
using System;
using System.Collections.ObjectModel;
using pelvario;
using pelvario.spark;
using pelvario.ui;
using pelvario.ui.controls;
using pelvario.ui.shell;
using Newtonsoft.Json.Linq;

namespace briribex.shell.orderbook
{
    class OrderBookAlgoParamsVM : DisposableViewModelBase, IRequestViewClose
    {
        public event EventHandler RequestClose;
        public event Action<JObject> RequestCommit;

        readonly ObservableCollection<AlgoParamsGroupVM> _algo_params = new ObservableCollection<AlgoParamsGroupVM> ();
        readonly DialogSkirtItem _commit;
        readonly DialogSkirtItem _cancel;

        public OrderBookAlgoParamsVM (AlgoDefinitionVM algo_definition, bool can_user_edit)
        {
            this.algo_definition = algo_definition;
            algo_definition.get_algo_params (_algo_params);
            // The CanExecute delegate returns the captured can_user_edit, so in a read-only dialog
            // OK stays disabled for the dialog's whole life.
            _commit = new DialogSkirtItem ("OK", new DelegateCommand (() =>
            {
                // RequestCommit fires before RequestClose, so handlers get the JSON before any
                // close handling runs.
                RequestCommit?.Invoke (algo_definition.create_algo_def ().json_value);
                RequestClose?.Invoke (this, EventArgs.Empty);
            }, () => can_user_edit)) { is_default = true };
            _cancel = new DialogSkirtItem ("Cancel", new DelegateCommand (() =>
            {
                RequestClose?.Invoke (this, EventArgs.Empty);
            })) { is_cancel = true };
        }

        public AlgoDefinitionVM algo_definition { get; }

        public ObservableCollection<AlgoParamsGroupVM> algo_params { get { return _algo_params; }}

        /// <summary>
        /// Yields OK, then Cancel, on each enumeration.
        /// </summary>
        public System.Collections.Generic.IEnumerable<DialogSkirtItem> dialog_skirt
        {
            get
            {
                yield return _commit;
                yield return _cancel;
            }
        }
    }
}
