/*
 * View model for the login window. It waits for the LoginModel's Ready signal, or reacts at once
 * if the model already has a fatal error. On Ready it switches to the dispatcher and loads the
 * last user name and recent server URLs from the current user's registry. The Url setter turns the
 * typed text into a WebSocket URI, and that URI plus a non-empty Name decide whether LoginCommand
 * can run. OnLogin saves state, calls do_login and maps the ConnectResult onto status, problem
 * flags and messages. Closing goes through RequestClose, which the view subscribes to.
 */
namespace pelvario.ui.shell {
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Diagnostics;
    using briribex;
    using briribex.api;
    using System;
    using System.Windows.Input;
    using Newtonsoft.Json;
    using Microsoft.Win32;
    using System.Windows;
    using System.Windows.Threading;

    public class LoginViewModel : ViewModelBase, IRequestViewClose
    {
        LoginModel _model;
        Dispatcher _dispatcher;
        /// <summary>
        /// Starts with an empty delegate, so CloseView can raise the event without a null check
        /// even when nobody has subscribed.
        /// </summary>
        public event EventHandler RequestClose = delegate { };
        LoginView.LoginStatus _login_status;
        public ObservableCollection<string> KnownUsers { get; } = new ObservableCollection<string>();

        public LoginViewModel(LoginModel model, Dispatcher disp)
        {
            _dispatcher = disp;
            _model = model;
            // Login is allowed only with a non-empty name and a URL that parsed. The Name and Url
            // setters call RaiseCanExecuteChanged so bound buttons re-query this.
            LoginCommand = new DelegateCommand(OnLogin, _ => !string.IsNullOrEmpty(_name) && _parsed_uri != null);
            CancelCommand = new DelegateCommand(OnCancel);
            EmailCommand = new DelegateCommand(OnSendMail);
            // When the model already reports a fatal error, the handler runs straight away instead
            // of waiting on Ready.
            if (_model.HasFatalError)
            {
                _model_Ready();
            }
            else
            {
                _model.Ready += _model_Ready;
            }
        }

        void OnSendMail(object obj)
        {
            if ( obj is string email )
            {
                if (!string.IsNullOrEmpty(email))
                {
                    // The command parameter forms the start of the URI; a subject naming the user
                    // and machine and a body with the date and ErrorMessage are appended as a
                    // query.
                    var uri = new Uri( email + $"?&subject=Error for {Environment.UserName} on {Environment.MachineName}&body=Error at {DateTime.Now.ToShortDateString()}%0A{ErrorMessage}" );
                    try
                    {
                        // Launches the URI with the shell's default handler and ignores any
                        // failure. The view closes whether or not the launch worked.
                        Process.Start(uri.ToString());
                    }
                    catch { }
                    CloseView();
                }
            }
        }

        void _model_Ready()
        {
            // Ready may arrive off the UI thread, and the work below raises bound property changes
            // and edits an ObservableCollection, so it is queued on the dispatcher.
            _dispatcher.BeginInvoke(new System.Action(()=>
            {
                if (!_model.HasFatalError)
                {
                    login_status = LoginView.LoginStatus.Ready;
                    load_state();
                    // The name just loaded from the registry, if any, is offered as a known user.
                    if ( !string.IsNullOrEmpty( _name ) ) KnownUsers.Add( _name );
                    LoginCommand.RaiseCanExecuteChanged();
                }
                else
                {
                    ErrorMessage = _model.ErrorMessage;
                    login_status = LoginView.LoginStatus.Error;
                }
            }));
        }
    
        public LoginView.LoginStatus login_status {
            get { return _login_status; }
            private set
            {
                Set(ref _login_status, value, nameof(login_status));
            }
        }

        bool _resume_workspace = true;

        public bool resume_workspace
        {
            get { return _resume_workspace; }
            set { Set(ref _resume_workspace, value, nameof(resume_workspace)); }
        }

        #region login name stuff
        string _name;
        public string Name
        {
            get { return _name; }
            set { 
                Set(ref _name, value);
                LoginCommand.RaiseCanExecuteChanged();
            }
        }
        ConnectResult.Status _connect_status;
        /// <summary>
        /// Setting the status refreshes all three problem flags: BadUser sets NameProblem,
        /// AccessDenied sets PasswordProblem and ConnectionFailure sets UrlProblem.
        /// </summary>
        ConnectResult.Status connect_status
        {
            get { return _connect_status; }
            set
            {
                _connect_status = value;
                RaisePropertyChanged(nameof(NameProblem));
                RaisePropertyChanged(nameof(PasswordProblem));
                RaisePropertyChanged(nameof(UrlProblem));
            }
        }

        public bool NameProblem { get { return _connect_status == ConnectResult.Status.BadUser; } }
        public bool PasswordProblem { get { return _connect_status == ConnectResult.Status.AccessDenied; } }

        System.Uri _parsed_uri;
        string _url = "";
        public string Password { get; set; } = "";
        public string Url
        {
            get { return _url; }
            set
            {
                _url = value;
                try
                {
                    var url = _url;
                    if( url.StartsWith("http://") )
                    {
                        url = "ws" + url.Substring(4);
                    }
                    else if( url.StartsWith("https://") )
                    {
                        url = "wss" + url.Substring(5);
                    }
                    else
                    {
                        if( !url.Contains("://") )
                        {
                            url = "wss://"+url;
                        }
                    }
                    _parsed_uri = new System.Uri(url);
                }
                catch (System.Exception)
                {
                    _parsed_uri = null;
                }
                RaisePropertyChanged("Url");
                RaisePropertyChanged("UrlProblem");
                LoginCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Also true whenever the current text did not parse, whatever the connect status.
        /// </summary>
        public bool UrlProblem { get { return connect_status == ConnectResult.Status.ConnectionFailure || _parsed_uri == null; } }
        List<string> _recent_urls = new List<string>();
        public IEnumerable<string> RecentUrls { get { return _recent_urls; } }

        public string ErrorMessage
        {
            get { return _error;  }
            set { _error = value; RaisePropertyChanged(nameof(ErrorMessage)); }
        }
        string _error;

        public string WarningMessage
        {
            get { return _warning; }
            set { _warning = value; RaisePropertyChanged(nameof(WarningMessage)); }
        }
        string _warning;
        /// <summary>
        /// Key under HKEY_CURRENT_USER that holds the last login name and the recent URL list.
        /// </summary>
        string _subkey = @"Software\BRIRIBEX";
        string _login_key = @"login";


        string _recent_urls_key = "recentUrls";


        void save_state()
        {
            // Nothing is written while Name is empty.
            if( !string.IsNullOrEmpty(Name))
            {
                using (var subkey = Registry.CurrentUser.CreateSubKey(_subkey))
                {
                    subkey.SetValue(_login_key, Name);
                    // Moves the current Url to the front, drops its older copy and keeps at most
                    // 10. For example, [a, b, c] with Url b gives [b, a, c].
                    _recent_urls = _recent_urls.Where(x => x != Url).Prepend(Url).Take(10).ToList();
                    subkey.SetValue(_recent_urls_key, _recent_urls.ToArray());
                }

            }
        }

        void load_state()
        {
            // CreateSubKey also opens an existing key and creates a missing one, so a first run
            // reads from an empty key.
            using (var subkey = Registry.CurrentUser.CreateSubKey(_subkey))
            {
                var user_value = subkey.GetValue(_login_key);
                if (user_value != null)
                {
                    var user_as_string = user_value.ToString();
                    // Assigned through the property so the login command's CanExecute is
                    // re-evaluated.
                    Name = user_as_string;
                }

                // A value that is missing or not a string array is ignored and the list is left as
                // it was.
                var urls = subkey.GetValue(_recent_urls_key) as string[];
                if (urls != null)
                {
                    _recent_urls.Clear();
                    _recent_urls.AddRange(urls);
                    if (_recent_urls.Count > 0)
                    {
                        // The first entry is the most recent one. It goes through the Url setter
                        // so it is parsed and validated.
                        Url = _recent_urls[0];
                    }
                    RaisePropertyChanged(nameof(RecentUrls));
                }
            }
        }

        async void OnLogin(object arg)
        {
            // State is saved before the attempt, so the name and URL are remembered even if the
            // login fails.
            save_state();

            // A null workspace name means the login does not resume the active workspace.
            var workspace_name = _resume_workspace ? WorkspacesModel.ACTIVE_WORKSPACE_NAME : null;
            // Resetting to Success clears all problem flags before the new attempt.
            connect_status = ConnectResult.Status.Success;
            login_status = ui.shell.LoginView.LoginStatus.Ready;
            // Relies on the command's CanExecute check having ensured that _parsed_uri is not
            // null.
            var result = await _model.do_login(_parsed_uri.AbsoluteUri, Name, workspace_name, Password);
            connect_status = result.status;
            if (result.success)
            {
                login_status = ui.shell.LoginView.LoginStatus.LoggingIn;
            }
            // A failure with a reason shows a warning and the Rejected state, and a success with a
            // reason shows an information box. A failure without a reason leaves the status at
            // Ready, with only the problem flags derived from result.status.
            if (!result.success && !string.IsNullOrEmpty(result.reason))
            {
                WarningMessage = result.reason;
                login_status = LoginView.LoginStatus.Rejected;
            }
            else if (!string.IsNullOrEmpty(result.reason))
            {
                BRIRIBEXMessageBox.Show(result.reason, "Login Message", BRIRIBEXMessageBoxButtons.OK, System.Windows.MessageBoxImage.Information);
            }
        }

        void OnCancel(object unused)
        {
            CloseView();
            // Shutdown is queued on the dispatcher, so it runs after the close request has been
            // handled.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new System.Action(() => {
                System.Windows.Application.Current.Shutdown(0);
            }));            
        }

        private void CloseView()
        {
            RequestClose(this,null);
        }

        #endregion
        /// <summary>
        /// Typed as DelegateCommand, not ICommand, so this class can call RaiseCanExecuteChanged.
        /// </summary>
        public DelegateCommand LoginCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }
        public ICommand EmailCommand { get; private set; }
    }
    
}
