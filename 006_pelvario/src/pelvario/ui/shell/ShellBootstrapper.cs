/*
 * Runs the login dialog on its own background STA thread and then builds the main shell. When the
 * login model reports a fatal error, the startup thread pumps a dispatcher frame and then exits
 * with code -1. CreateShell applies the render-mode setting, creates and shows the launcher, and
 * closes the login window once the launcher is shown.
 */
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using pelvario.config;
using briribex.config;
using pelvario.ui.utility;


namespace pelvario.ui.shell
{
  class ShellBootstrapper : BRIRIBEXApplicationBootstrapper
  {
    public ShellBootstrapper()
    {
     // The login window gets a dispatcher on this thread, and that dispatcher is shut down once
     // the dialog returns, which ends the thread.
     var t = new System.Threading.Thread(arg =>
     {
        var loginVM = new LoginView(new LoginViewModel(LoginModel.instance, Dispatcher.CurrentDispatcher));
        _login = loginVM;
        loginVM.ShowDialog();
        Dispatcher.CurrentDispatcher.InvokeShutdown();
      });
      t.SetApartmentState(System.Threading.ApartmentState.STA);
      // As a background thread it does not keep the process alive after the main thread ends.
      t.IsBackground = true;
      t.Name = "Login";
      t.Start();
      if (LoginModel.instance.HasFatalError)
      {
        Dispatcher.PushFrame(new DispatcherFrame());
        System.Environment.Exit(-1);
      }
    }
    
    private Window _login;
    
    public override void CreateShell(ShellModel model)
    {
      var init_config = Configuration.get<ShellRenderMode>();
      if (init_config.software_only)
        RenderOptions.ProcessRenderMode = RenderMode.SoftwareOnly;

      var l = model.create<ILauncher>();
      if(_login != null)
        l.shown += ()=> _login.Dispatcher.BeginInvoke(new System.Action(() => { _login.Close(); _login = null; }));;
      l.show();
      model.notify_delayed_load();
    }
  }
}
