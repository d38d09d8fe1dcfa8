using System;
using System.Collections.ObjectModel;
using System.Linq;
using briribex.api;
using briribex.api.core;
using briribex.api.md;
using briribex.collections;
using pelvario;
using pelvario.ui;
using pelvario.ui.shell;

namespace pelvario.spark
{
    /// <summary>
    /// Model for dialog box for subscribing to securities. Allows user to:
    ///     1. find available securities that contain their search string
    ///     2. subscribe to a security in the results found
    /// </summary>
    class SecuritySubscriberModel : ViewModelBase
    {
        private readonly IRaiseCanExecuteChangedCommand _search_securities_command;
        private readonly IRaiseCanExecuteChangedCommand _subscribe_security_command;

        private ServiceContext _sc;
        private MarketDataService _mds;

        private string _search_string;
        private SearchResponseMatch _selected_security;
        private string _info_message;

        // list of search matches which are currently returned by search query
        public ObservableCollection<SearchResponseMatch> found_securities { get; } = 
            new ObservableCollection<SearchResponseMatch>();

        #region Constructors
        public SecuritySubscriberModel(ServiceContext sc)
        {
            _sc = sc ?? throw new ArgumentNullException("Cannot discover more securities without service context");

            _mds = _sc.locate<MarketDataService>("");

            this._search_securities_command = new DelegateCommand(
                async _ =>
                {
                    // The selection is cleared before the await so Subscribe cannot run against a
                    // match from the previous results. The field is set directly, bypassing the
                    // setter, so can-execute is raised by hand.
                    info_message = string.Empty;
                    _selected_security = null;
                    _subscribe_security_command.RaiseCanExecuteChanged();

                    var request = new SearchRequest() { SearchString = this.search_string };

                    var result = await _mds.search_async(request);
                    if (!result.success)
                    {
                        // On failure the previous results stay in found_securities and
                        // info_message stays empty.
                        System.Windows.Forms.MessageBox.Show($"Security search request has failed, reason: {result.error_message}");
                        return;
                    }

                    var message = $"Found {result.value.Match.Count} securities with '{this.search_string}' search string."; 
                    // When the service flags the result as Incomplete, a note is added to the
                    // count message.
                    if (result.value.Incomplete)
                    {
                        message += " Search result is incomplete.";
                    }
                    this.info_message = message;
                    
                    found_securities.SetItems(result.value.Match);
                },
                _ =>
                {
                    return !string.IsNullOrEmpty(this.search_string);
                }
            );

            this._subscribe_security_command = new DelegateCommand(
                async _ =>
                {
                    var security = this._selected_security;
                    var request = new SubscribeRequest()
                    {
                        Venue = security.Venue,
                        SecurityDesc = security.SecurityDesc
                    };

                    var result = await this._mds.subscribe_async(request);
                    // Failure comes either from the call itself (success false) or from the
                    // service reporting an ErrorMessage. The reason shown is taken from whichever
                    // of the two failed.
                    if (!result.success || !string.IsNullOrEmpty(result.value.ErrorMessage))
                    {
                        var reason = result.success ? result.value.ErrorMessage : result.error_message;
                        System.Windows.Forms.MessageBox.Show($"Security subscription request has failed, reason: {reason}");
                        return;
                    }
                    this.info_message = $"Sucessfully subscribed to {security.Venue.ToString().ToUpper()}:{security.SecurityDesc} security.";
                },
                _ =>
                {
                    // Subscribe is enabled only while a match is selected.
                    return this._selected_security != null;
                }
            );

            this.cancel_button_command = new DelegateCommand(
                _ =>
                {
                    // Nothing happens if no handler is attached.
                    this.cancel_action?.Invoke();
                },
                _ =>
                {
                    // Cancel is always available.
                    return true;
                }
            );
        }
        #endregion

        /// <summary>
        /// Raised when the user cancels the dialog.
        /// </summary>
        public event Action cancel_action;

        /// <summary>
        /// Command raising <see cref="cancel_action"/>.
        /// </summary>
        public System.Windows.Input.ICommand cancel_button_command { get; }

        /// <summary>
        /// Command for searching desired security.
        /// </summary>
        public System.Windows.Input.ICommand search_securities_command
        {
            get { return this._search_securities_command; }
        }

        /// <summary>
        /// Command for subscribing selected security.
        /// This assumes search has already been done and user has selected desired security from the result
        /// </summary>
        public System.Windows.Input.ICommand subscribe_security_command
        {
            get { return this._subscribe_security_command; }
        }

        /// <summary>
        /// Search string used for searching matches
        /// </summary>
        public string search_string
        {
            get { return this._search_string; }
            set
            {
                this._search_string = value;
                // This raises only can-execute for Search, not PropertyChanged. Changes made from
                // code are therefore not pushed to the TextBox.
                this._search_securities_command.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Search match selected from <see cref="found_securities"/>
        /// </summary>
        public SearchResponseMatch selected_security
        {
            get { return this._selected_security; }
            set
            {
                this._selected_security = value;
                // Like search_string, this setter raises no PropertyChanged. It only re-evaluates
                // the Subscribe command.
                this._subscribe_security_command.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// String informing user how many results were found by the search (if any)
        /// </summary>
        public string info_message
        {
            get { return this._info_message; }
            set
            {
                this._info_message = value;
                // info_message is the only property that notifies the view of changes.
                this.RaisePropertyChanged(nameof(this.info_message));
            }
        }        
    }
}
