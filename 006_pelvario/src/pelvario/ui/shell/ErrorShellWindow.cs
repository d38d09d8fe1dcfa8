/*
 * Stands in for a shell window of fixed type "Error" with a settable title, icon and content. It
 * has no owner and ignores any owner assigned to it. Saving state, attaching a view model and
 * Dispose do nothing. Both events start with empty handlers, so invoking them needs no null check.
 */
using System;
using System.Windows.Media;
using pelvario.utils;

namespace pelvario.ui.shell
{
  public class ErrorShellWindow : IShellWindow, System.IDisposable
  {
    const string _window_type = "Error";

    public string Title { get; set; }

    public ImageSource Icon { get; set; }

    public string window_type { get { return _window_type; } }
    public IShellModule Owner { get { return null; } set { } }

    public event Action TitleChanged = () => { };
    public event Action IconChanged = () => { };

    public ShellWindowUI Content { get; set; }

    public ShellWindowUI GetContent()
    {
      return Content;
    }

    public void GetState(System.IO.Stream save_here)
    {
    }

    public void on_shell_window_vm(ShellWindowVM shell_window_vm)
    {
    }

    public void Dispose()
    {
    }
  }
}
