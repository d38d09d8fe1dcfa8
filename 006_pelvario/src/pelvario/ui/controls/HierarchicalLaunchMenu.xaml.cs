/*
 * Declares a shell-hostable launch menu and the view models its XAML binds to. The control
 * implements IShellWindow with mostly empty members and wraps itself in a ShellWindowUI.
 * HierarchicalViewModel holds a dictionary of named groups and shows it through InternalData, with
 * a button whose visibility follows its text. SelectableItem, LaunchItem and LaunchItemWithDelete
 * are the item kinds a group may hold.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using pelvario.ui.shell;
using WPFHelper = pelvario.ui.WPFHelper;
using System.Windows.Controls;
using System.Windows.Media;

namespace pelvario.ui.controls
{
  public partial class HierarchicalLaunchMenu : UserControl, IShellWindow
  {
    public HierarchicalLaunchMenu( object context )
    {
      DataContext = context;
      InitializeComponent();
    }

    public void on_shell_window_vm( ShellWindowVM shell_window_vm ) { }
    public string Title { get; set; }
    /// <summary>
    /// Starting with a no-op handler lets the event be raised without a null check.
    /// </summary>
    public event Action TitleChanged = () => { };
    public ImageSource Icon { get; set; }
    public event Action IconChanged = () => { };
    public string window_type { get; set; }
    public IShellModule Owner { get; set; }
    public void Dispose() { }
    public void GetState( Stream save_here ) { }
    public ShellWindowUI GetContent() { return new ShellWindowUI( this ); }
  }

  public class HierarchicalViewModel : pelvario.ui.shell.ViewModelBase
  {
    private System.Collections.Generic.Dictionary<string, System.Collections.ObjectModel.ObservableCollection<object>> _data;
    /// <summary>
    /// The setter notifies "InternalData" rather than "Data", because the view binds to the
    /// projection.
    /// </summary>
    public System.Collections.Generic.Dictionary<string, System.Collections.ObjectModel.ObservableCollection<object>> Data
    {
      get 
      { 
        return _data; 
      }
      set 
      { 
        _data = value;
        RaisePropertyChanged( "InternalData" ); 
      }
    }

    public IEnumerable<HierarchicalGroupItem> InternalData
    {
      get
      {
        // Each read builds fresh HierarchicalGroupItem objects, one per key, so identities differ
        // between reads. A null dictionary yields null rather than an empty sequence.
        return _data == null ? null : _data.Select( k => new HierarchicalGroupItem() { Key = k.Key, Value = k.Value } );
      }
    }

    private string _btext = String.Empty;
    public string ButtonText
    {
      get
      {
        return _btext;
      }
      set
      {
        _btext = value;
        RaisePropertyChanged( "ButtonText" );
        // ButtonVisibility is derived from _btext, so it must be notified too, for example ""
        // gives Collapsed and "Go" gives Visible.
        RaisePropertyChanged( "ButtonVisibility" );
      }
    }

    public Visibility ButtonVisibility
    {
      get
      {
        if( !String.IsNullOrEmpty( _btext ) )
          return System.Windows.Visibility.Visible;
        return System.Windows.Visibility.Collapsed;
      }
    }

    public System.Windows.Input.ICommand Command { get; set; }
  }

  public class HierarchicalGroupItem
  {
    public string Key { get; set; }
    public object Value { get; set; }
  }

  public class SelectableItem : ViewModelBase
  {
    public Action<bool> on_selected_changed;
    
    public SelectableItem() 
    {
      // The no-op subscriber means invoking on_selected_changed needs no null check.
      on_selected_changed += _ => { };
    }

    /// <summary>
    /// Unlike the is_selected setter, this raises PropertyChanged and calls the callback only on
    /// request, letting code update the view without re-triggering selection logic.
    /// </summary>
    public void set_selected( bool is_selected, bool raise_on_selected_changed = false )
    {
      _is_selected = is_selected;
      RaisePropertyChanged( "is_selected" );

      if(raise_on_selected_changed)
        on_selected_changed( is_selected );
    }

    public string name { get; set; }

    private bool _is_selected;
    public bool is_selected
    {
      get { return _is_selected; }
      // Calls the callback but raises no PropertyChanged.
      set { _is_selected = value; on_selected_changed( value ); }
    }

    public object args { get; set; }
  }

  public class LaunchItem
  {
    public string name { get; set; }
    public System.Windows.Input.ICommand command { get; set; }
    public object args { get; set; }
  }

  public class LaunchItemWithDelete
  {
    public LaunchItemWithDelete(string name, Action launch, Action delete)
    {
      this.name   = name;
      // The command parameter is ignored, and the given actions are captured for each execution.
      this.launch = new DelegateCommand( _ => launch() );
      this.delete = new DelegateCommand( _ => delete() );
    }
    public string              name   { get; set; }
    public System.Windows.Input.ICommand launch { get; set; }
    public System.Windows.Input.ICommand delete { get; set; }
  }
  
}
