/*
 * Turns menu and toolbar actions into command objects that post a tagged parameter on an api.IBus.
 * A PartialCommand holds the title, icon, tag and key gesture. Each complete overload adds a
 * parameter source and returns either a SparkCommand<T>, which pulls its parameter on execute, or
 * a SparkCommandParamObserver<T>, which keeps the latest value pushed by an observable. Other
 * subclasses adapt existing WPF ICommands, react to values pushed through IObserver, or follow
 * observable titles and enablement. SparkCommandVM wraps any SparkCommand for WPF binding, mirrors
 * its change events and builds grouped child view models. SparkCommands lists the application's
 * command definitions, building a fresh instance on each property access, plus shared key
 * gestures.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using pelvario;
using pelvario.spark;
using pelvario.ui;

namespace briribex.spark
{
  public static class SparkCommandExtensions
  {
    /// <summary>
    ///  Gets a command which will execute this command using the supplied bus.
    ///  This can be bound with WPF, e.g. ICommand=
    ///  
    ///  Only use this if you need to provide the command to WPF.
    /// </summary>
    /// <param name="sp"></param>
    /// <param name="bus"></param>
    /// <returns></returns>
    public static System.Windows.Input.ICommand ICommand(this SparkCommand sp, api.IBus bus)
    {
      // The DelegateCommand runs execute against the captured bus and queries sp.canExecute each
      // time WPF asks. It does not listen to sp itself, so the handler below forwards sp's change
      // notifications to it.
      var cmd = new pelvario.ui.DelegateCommand(() => sp.execute(bus), sp.canExecute);

      //  The WeakReference may not be necessary, since sp.CanExecuteChanged cannot
      //  have a pointer to cmd.
      var weak_cmd = new WeakReference<System.Windows.Input.ICommand>(cmd);
      // The handler is declared as null first so the lambda can refer to itself in order to
      // unsubscribe. The null check inside covers the gap before the assignment completes.
      EventHandler handler = null;
      handler = (o, e) =>
      {
        // While cmd is still alive, each change on sp is re-raised on it. Once cmd has been
        // collected, the next notification detaches the handler, so sp stops holding this closure.
        if (weak_cmd.TryGetTarget(out var c))
          c.TryRaiseCanExecuteChanged();
        else if (handler != null)
          sp.CanExecuteChanged -= handler;
      };
      sp.CanExecuteChanged += handler;

      // From sp's side only the weak reference points at the returned command, so whoever binds it
      // must keep it alive.
      return cmd;
    }
  }

  /// <summary>
  /// Holds everything a bus command needs except how its parameter is obtained. Each complete
  /// overload supplies that and returns a new command, so one partial can be completed any number
  /// of times, each with the same title, icon, tag and gesture.
  /// </summary>
  public class PartialCommand<T>
  {
    public PartialCommand(string title, System.Windows.Media.ImageSource icon, api.ITag<T> tag,
                          System.Windows.Input.KeyGesture key_gesture)
    {
      this.title = title;
      this.icon = icon;
      this.tag = tag;
      _key_gesture = key_gesture;
    }

    public string    title { get; }
    public System.Windows.Media.ImageSource icon { get; }
    public api.ITag<T> tag { get; }
    /// <summary>
    /// Captures a fixed value, so every execution posts this same value as it was when complete was
    /// called.
    /// </summary>
    public SparkCommand<T> complete(T value)
    {
      return SparkCommand.create(title, icon, tag, () => value, _key_gesture);
    }

    /// <summary>
    /// The function is invoked on each execution, so the posted parameter reflects state at the
    /// moment the command runs rather than when it was built.
    /// </summary>
    public SparkCommand<T> complete(Func<T> value)
    {
      return SparkCommand.create(title, icon, tag, value, _key_gesture);
    }

    /// <summary>
    /// Posts default(T): null for reference types, zero or false for numbers and booleans.
    /// </summary>
    public SparkCommand<T> complete()
    {
      return SparkCommand.create(title, icon, tag, () => default(T), _key_gesture);
    }

    /// <summary>
    /// The returned SparkCommandParamObserver subscribes to observables and implements IDisposable.
    /// The caller owns it and must dispose it to end those subscriptions.
    /// </summary>
    public SparkCommandParamObserver<T> complete(IObservable<T> value)
    {
      return SparkCommand.create(title, icon, tag, value, _key_gesture);
    }

    /// <summary>
    /// Adds a predicate that decides whether the resulting command is enabled.
    /// </summary>
    public SparkCommand<T> complete(Func<T> value, Func<bool> can_execute)
    {
      return SparkCommand.create(title, icon, tag, value, can_execute, _key_gesture);
    }

    /// <summary>
    /// The null confirmation means no prompt is asked. The cast picks the factory overload whose
    /// parameter is a Func&lt;bool&gt;.
    /// </summary>
    public SparkCommandParamObserver<T> complete(IObservable<T> value, Func<T, bool> can_execute)
    {
      return SparkCommand.create(title, icon, tag, value, can_execute, (Func<bool>)null, _key_gesture);
    }

    /// <summary>
    /// On a SparkCommandParamObserver, a confirmation callback that returns false skips the post,
    /// even when the command is enabled.
    /// </summary>
    public SparkCommandParamObserver<T> complete(System.IObservable<T> value,
                                                 System.Func<T, bool> can_execute,
                                                 System.Func<bool>    is_confirmation_affirmed)
    {
      return SparkCommand.create(title, icon, tag, value, can_execute,
        is_confirmation_affirmed, _key_gesture);
    }

    /// <summary>
    /// Takes a source of another type, plus a filter and a selector for deriving T. The factory
    /// receives all three, with no confirmation callback.
    /// </summary>
    public SparkCommandParamObserver<T> complete<TSource>(
        IObservable<TSource> value_source,
        Func<TSource, bool> value_source_where,
        Func<TSource, T> value_selector)
    {
      return SparkCommand.create(title, icon, tag, value_source, value_source_where, value_selector,
        (Func<bool>)null, _key_gesture);
    }

    /// <summary>
    /// Here enablement comes from a stream of booleans rather than from a predicate on the
    /// parameter.
    /// </summary>
    public SparkCommandParamObserver<T> complete(System.IObservable<T> parameter,
                                                 System.IObservable<bool> can_execute)
    {
      return SparkCommand.create(title, icon, tag, parameter, can_execute, (Func<bool>)null, _key_gesture);
    }

    /// <summary>
    /// Passed to every command this partial builds, so all of its completions share the same
    /// shortcut.
    /// </summary>
    private readonly System.Windows.Input.KeyGesture _key_gesture;
  }

  /// <summary>
  /// Adapts an existing WPF ICommand to SparkCommand. Execution hands the bus to the wrapped
  /// command as its parameter, and disposal is forwarded only when the wrapped command is
  /// disposable.
  /// </summary>
  public class SparkCommandWrapper : SparkCommand, IDisposable
  {
    public SparkCommandWrapper(string title, System.Windows.Media.ImageSource icon,
                               System.Windows.Input.ICommand cmd,
                               System.Windows.Input.KeyGesture key_gesture = null) :
        base(title, icon, true, true, key_gesture)
    {
      _cmd = cmd;
    }

    public override void execute(api.IBus bus)
    {
      _cmd.Execute(bus);
    }

    public override bool canExecute()
    {
      // Enablement is queried with a null parameter, so it cannot depend on the bus.
      return _cmd.CanExecute(null);
    }

    /// <summary>
    /// The as-cast yields null for non-disposable commands, and the null-conditional then skips the
    /// call.
    /// </summary>
    public void Dispose()
    {
      (_cmd as IDisposable)?.Dispose();
    }

    private readonly System.Windows.Input.ICommand _cmd;
  }

  /// <summary>
  /// Command that, when executed, pulls its parameter from a function and posts it on the bus under
  /// its typed tag.
  /// </summary>
  public class SparkCommand<T> : SparkCommand
  {
    public SparkCommand(string title, System.Windows.Media.ImageSource icon, api.ITag<T> tag,
                        System.Func<T> param, System.Func<bool> can_execute,
                        System.Windows.Input.KeyGesture key_gesture = null) :
        base(title, icon, true, true, key_gesture)
    {
      this.tag     = tag;
      // A null parameter function is replaced here so get_parameter can always invoke
      // _get_parameter; such a command posts default(T).
      _get_parameter = param ?? (() => default(T));
      _can_execute = can_execute;
    }

    public api.ITag<T> tag { get; }

    /// <summary>
    /// A throwing parameter function is logged and replaced by default(T), so execute still posts,
    /// just with the default value.
    /// </summary>
    private T get_parameter()
    {
      try
      {
        return _get_parameter();
      }
      catch (Exception e)
      {
        Log.Ui.Warn($"Error retrieving parameter for '{title}' - Exception: '{e}'");
        return default(T);
      }
    }

    /// <summary>
    /// Exceptions from bus.post are logged rather than propagated, so they never reach the caller,
    /// such as WPF's command invocation or SparkCommandVM.
    /// </summary>
    public override void execute(api.IBus bus)
    {
      try
      {
        var p = get_parameter();
        bus.post(tag, p);
      }
      catch (Exception e)
      {
        Log.Ui.Warn($"Error invoking command '{title}' - Exception: '{e}'");
      }
    }

    public override bool canExecute()
    {
      // Without a predicate the base class decides enablement. With one, the predicate is
      // evaluated on every query.
      return _can_execute?.Invoke() ?? base.canExecute();
    }

    /// <summary>
    /// Notifications are raised only when a predicate exists. Without one, calls here do nothing.
    /// </summary>
    public override void raiseCanExecuteChanged()
    {
      if (_can_execute != null)
        base.raiseCanExecuteChanged();
    }

    /// <summary>
    /// Builds a new command that shares this one's title, icon, tag and parameter function but uses
    /// a different predicate; this instance is left unchanged.
    /// </summary>
    public SparkCommand<T> conditional(Func<bool> can_execute)
    {
      return new SparkCommand<T>(title, icon, tag, _get_parameter, can_execute);
    }

    private Func<T>   _get_parameter;
    private Func<bool> _can_execute;
  };

  /// <summary>
  /// Wraps a WPF ICommand, running it with a null parameter and ignoring the bus passed to execute.
  /// </summary>
  public class SparkCommandCommand : SparkCommand
  {
    public SparkCommandCommand(string title, System.Windows.Media.ImageSource icon, System.Windows.Input.ICommand cmd,
                               System.Windows.Input.KeyGesture key_gesture = null) :
        base(title, icon, true, true, key_gesture)
    {
      _cmd = cmd;
    }

    /// <summary>
    /// Handlers are attached to both the wrapped command's event and the base event, so listeners
    /// hear changes raised by either. Removal mirrors addition so both lists stay in step.
    /// </summary>
    public override event EventHandler CanExecuteChanged
    {
      add
      {
        _cmd.CanExecuteChanged += value;
        base.CanExecuteChanged += value;
      }

      remove
      {
        _cmd.CanExecuteChanged -= value;
        base.CanExecuteChanged -= value;
      }
    }

    public override void execute(api.IBus bus)
    {
      _cmd.Execute(null);
    }

    public override bool canExecute()
    {
      // The null-conditional falls back to the base result when the command was built with a null
      // ICommand.
      return _cmd?.CanExecute(null) ?? base.canExecute();
    }

    private readonly System.Windows.Input.ICommand _cmd;
  }

  // Custom Command to bind serveral subscriptions together:
  //  1. obtain the latest parameter; doesn't matter when.
  //  2. obtain the latest can_execute condition; fires changes.
  public class SparkCommandParamObserver<T> : SparkCommand, IDisposable
  {
    /// <summary>
    /// Both subscriptions go through OnDispatcher before updating fields, and are combined into
    /// _subs, which Dispose releases.
    /// </summary>
    public SparkCommandParamObserver(string title, System.Windows.Media.ImageSource icon, api.ITag<T> tag,
                                     IObservable<T> parameter, IObservable<bool> can_execute,
                                     Func<bool> is_confirmation_affirmed = null,
                                     System.Windows.Input.KeyGesture key_gesture = null) :
        base(title, icon, true, true, key_gesture)
    {
      _tag = tag;
      _is_confirmation_affirmed = is_confirmation_affirmed;
      _subs = pelvario.Disposable.Create(
        parameter.OnDispatcher().Subscribe(p => _parameter = p),
        can_execute.OnDispatcher().Subscribe(ce =>
        {
          // Every value from can_execute raises a change notification, even one that repeats the
          // previous value.
          _can_execute = ce;
          raiseCanExecuteChanged();
        }));
    }

    public override bool canExecute()
    {
      // False until can_execute first emits, since a bool field starts false, so the command
      // starts disabled.
      return _can_execute;
    }

    public override void execute(api.IBus bus)
    {
      // Enablement is checked again at execution time, and confirmation is asked only after that
      // check passes. The posted parameter is the last one received, or default(T) if the
      // parameter stream has not emitted yet.
      if (_can_execute && (_is_confirmation_affirmed == null || _is_confirmation_affirmed()))
      {
        try
        {
          bus.post(_tag, _parameter);
        }
        catch (Exception e)
        {
          Log.Ui.Warn($"Error invoking command '{title}' - Exception: '{e}'");
        }
      }
    }

    public void Dispose()
    {
      // Disposing the combined subscriptions stops further parameter and enablement updates; the
      // last values stay in the fields.
      pelvario.Disposable.dispose(ref _subs);
    }

    private readonly api.ITag<T> _tag;
    private IDisposable          _subs;
    private T                    _parameter;
    private bool                 _can_execute;
    private readonly Func<bool>  _is_confirmation_affirmed;
  }

  /// <summary>
  /// Command that is also an observer: each value pushed to OnNext becomes the parameter and
  /// recomputes the title and enablement. Execution calls the supplied action with that parameter
  /// instead of posting on the bus.
  /// </summary>
  class ObservantSparkCommandCommand<T> : SparkCommand, IObserver<T>
  {
    public ObservantSparkCommandCommand(System.Windows.Media.ImageSource icon, Func<T, string> fmt_title,
                                        Func<T, bool> get_can_execute, Action<T> execute, T init_parameter = default) :
        base("", icon, true, true)
    {
      _fmt_title         = fmt_title;
      _get_can_execute  = get_can_execute;
      _execute     = execute;
      // Run once in the constructor so the title and enablement reflect init_parameter before any
      // value arrives. The three delegates must be assigned first because OnNext calls two of
      // them.
      OnNext(init_parameter);
    }

    #region SparkCommand Extended
    public override bool canExecute()
    {
      return _can_execute;
    }

    public override void execute(api.IBus bus)
    {
      _execute(_parameter);
    }
    #endregion

    #region IObserver<T> Members
    /// <summary>
    /// Completion and errors from the source are ignored, and the command keeps its last title,
    /// parameter and enablement.
    /// </summary>
    public void OnCompleted()
    {
    }

    public void OnError(Exception error)
    {
    }

    public void OnNext(T value)
    {
      _parameter = value;
      // The title is recomputed from every value, even when enablement stays the same.
      title  = _fmt_title(value);
      var cec = _get_can_execute(value);
      // Flipping the field gives the same result as assigning cec, because it differs from cec
      // here. Notifications fire only on an actual change: going from false to true raises once,
      // and a second true raises nothing.
      if (_can_execute != cec)
      {
        _can_execute = !_can_execute;
        raiseCanExecuteChanged();
      }
    }
    #endregion

    private readonly Func<T, string>  _fmt_title;
    private readonly Func<T, bool> _get_can_execute;
    private readonly Action<T>     _execute;
    private T                _parameter;
    private bool             _can_execute;
  }

  /// <summary>
  /// Command whose title and enablement follow observables; execution runs a plain action and
  /// ignores the bus.
  /// </summary>
  class ReactiveSparkCommand : SparkCommand, IDisposable
  {
    public ReactiveSparkCommand(IObservable<string> title, System.Windows.Media.ImageSource icon, Action execute,
                                System.IObservable<bool> can_execute) :
        base("", icon, true, true)
    {
      _execute = execute;
      // Both subscriptions share one CompositeDisposable, so Dispose ends them together. No
      // dispatcher step is applied here, so values are handled on whatever thread the observables
      // emit on.
      _subs    = new System.Reactive.Disposables.CompositeDisposable(
        title.Subscribe(t => this.title = t),
        can_execute.Subscribe((ce) =>
        {
          // Only a real change raises a notification, and before the first emission the command is
          // disabled.
          if (_can_execute != ce)
          {
            _can_execute = ce;
            raiseCanExecuteChanged();
          }
        }));
    }

    #region SparkCommand Implementation
    public override void execute(api.IBus bus)
    {
      _execute();
    }

    public override bool canExecute()
    {
      return _can_execute;
    }
    #endregion

    #region IDisposable
    public void Dispose()
    {
      pelvario.Disposable.dispose(ref _subs);
    }
    #endregion

    private readonly Action         _execute;
    private bool                    _can_execute;
    private System.IDisposable _subs;
  }

  /// <summary>
  /// View model that exposes a SparkCommand to WPF. It forwards the command's properties and change
  /// events, implements ICommand itself, and mirrors child commands into grouped child view models.
  /// </summary>
  public class SparkCommandVM : pelvario.ui.shell.ViewModelBase, System.Windows.Input.ICommand
  {
    public SparkCommandVM(SparkCommand cmd, api.IBus bus)
    {
      _cmd            = cmd;
      _bus            = bus;
      _selectable_cmd = cmd as pelvario.ui.ISelectable;
      // These handlers are attached to the command's events, so the command holds references to
      // this view model through them.
      cmd.title_changed              += () => RaisePropertyChanged(nameof(title));
      cmd.group_changed              += () => RaisePropertyChanged(nameof(group));
      cmd.show_in_toolbar_changed    += () => RaisePropertyChanged(nameof(show_in_toolbar));
      cmd.show_in_context_menu_changed += () => RaisePropertyChanged(nameof(show_in_context_menu));
      if (cmd.child_items != null)
      {
        // Each child is wrapped in a new SparkCommandVM that shares this bus, and that view model
        // in turn wraps the child's own children.
        pelvario.ui.utility.ObservableAutoWrapper.connect(cmd.child_items, child_items, item => new SparkCommandVM(item, bus));

        // The view groups children by their group property, and first_child_group holds the first
        // group's name. For example, children in groups "A", "A", "B" give "A".
        child_items_view = new System.Windows.Data.ListCollectionView(child_items);
        child_items_view.GroupDescriptions.Add(new System.Windows.Data.PropertyGroupDescription(nameof(group)));
        var incc = (child_items_view.Groups as System.Collections.Specialized.INotifyCollectionChanged);
        // Groups is watched only when it supports change notification. Otherwise first_child_group
        // is never set and stays null.
        if (incc != null)
        {
          System.Collections.Specialized.NotifyCollectionChangedExtensions.Subscribe(incc, (s, e) => update_first_group());
          // Called once right away, so the value is correct before any grouping change arrives.
          update_first_group();
        }
      }

      if (_selectable_cmd != null)
      {
        // Selection changes are bridged only when the command implements ISelectable.
        _selectable_cmd.is_selected_changed += (a) => RaisePropertyChanged(nameof(is_selected));
      }
    }

    #region Presentation
    public string title => _cmd.title;
    public string    group => _cmd.group;
    public System.Windows.Input.KeyGesture key_gesture => _cmd.key_gesture;
    public System.Windows.Media.ImageSource icon => _cmd.icon;
    public bool               show_in_toolbar => _cmd.show_in_toolbar;
    public bool               show_in_context_menu => _cmd.show_in_context_menu;
    public bool               is_selectable => _selectable_cmd != null;
    /// <summary>
    /// For a command that does not implement ISelectable, setting is ignored and reading returns
    /// false.
    /// </summary>
    public bool               is_selected
    {
      set
      {
        if (_selectable_cmd != null)
          _selectable_cmd.is_selected = value;
      }
      get => _selectable_cmd?.is_selected ?? false;
    }

    /// <summary>
    /// Exposes this view model as its own command for binding.
    /// </summary>
    public System.Windows.Input.ICommand command => this;

    public System.Collections.ObjectModel.ObservableCollection<SparkCommandVM> child_items { get; } =
        new System.Collections.ObjectModel.ObservableCollection<SparkCommandVM>();

    public System.Windows.Data.ListCollectionView child_items_view { get; }

    public object first_child_group
    {
      get => _first_child_group;
      set => Set(ref _first_child_group, value);
    }
    #endregion

    #region ICommand
    /// <summary>
    /// Handlers go straight to the wrapped command, so its notifications reach WPF without this
    /// view model raising anything itself.
    /// </summary>
    event EventHandler System.Windows.Input.ICommand.CanExecuteChanged
    {
      add => _cmd.CanExecuteChanged    += value;
      remove => _cmd.CanExecuteChanged -= value;
    }

    /// <summary>
    /// The WPF parameter is ignored; enablement comes only from the wrapped command.
    /// </summary>
    bool System.Windows.Input.ICommand.CanExecute(object parameter)
    {
      return _cmd.canExecute();
    }

    /// <summary>
    /// The parameter is ignored and the stored bus is always used. As an async void method, it
    /// returns to WPF at the yield and runs the command afterwards.
    /// </summary>
    async void System.Windows.Input.ICommand.Execute(object parameter)
    {
      //  Yield to ensure the menu has closed first.
      await System.Threading.Tasks.Task.Yield();
      _cmd.execute(_bus);
    }
    #endregion

    private void update_first_group()
    {
      // Groups holds CollectionViewGroup items. The first one's Name becomes first_child_group, or
      // null when there are no groups.
      first_child_group = (child_items_view.Groups.FirstOrDefault() as System.Windows.Data.CollectionViewGroup)?.Name;
    }

    private readonly SparkCommand  _cmd;
    private readonly api.IBus      _bus;
    private readonly pelvario.ui.ISelectable _selectable_cmd;
    private object _first_child_group;
  }

  /// <summary>
  /// Every member is expression-bodied, so each access builds a new command instance. The
  /// KeyGestures fields, by contrast, are created once and shared.
  /// </summary>
  static class SparkCommands
  {
    /// <summary>
    /// The Pick variants below hand this partial to a pick tag instead of posting it directly.
    /// </summary>
    public static PartialCommand<pelvario.spark.SecurityCriteria> ShowMarketView =>
      SparkCommand.create("Market View", pelvario.ui.Icons.Sheets, pelvario.spark.SparkTags.ShowMarketViewTag);

    public static SparkCommand PickMarketView =>
      SparkCommand.create("Market View", pelvario.ui.Icons.Sheets, pelvario.spark.SparkTags.ShowPickMultiple, ShowMarketView);

    public static PartialCommand<pelvario.spark.SecurityCriteria> ShowTimeAndSales =>
      SparkCommand.create("Time and Sales", pelvario.ui.Icons.Clock, pelvario.spark.SparkTags.ShowTimeAndSalesTag);

    public static SparkCommand PickTimeAndSales =>
      SparkCommand.create("Time and Sales", pelvario.ui.Icons.Clock, pelvario.spark.SparkTags.ShowPickMultiple, ShowTimeAndSales);

    public static PartialCommand<shell.orderbook.OrderBookStartupData> ShowOrders =>
      SparkCommand.create("Order Book", pelvario.ui.Icons.Book, pelvario.spark.SparkTags.ShowOrderBookTag);

    /// <summary>
    /// The optional gesture lets a call site attach a shortcut such as KeyGestures.ShowFills; the
    /// default null means no shortcut.
    /// </summary>
    public static PartialCommand<shell.fills.FillsSettings> ShowFills(System.Windows.Input.KeyGesture key_gesture = null) =>
      SparkCommand.create("Fills", pelvario.ui.Icons.Payment, pelvario.spark.SparkTags.ShowFillsTag, key_gesture);

    public static PartialCommand<shell.manual_fills.ManualFillsSettings> ShowManualFills(System.Windows.Input.KeyGesture key_gesture = null) =>
      SparkCommand.create("Manual Fills", pelvario.ui.Icons.DataEdit, pelvario.spark.SparkTags.ShowManualFillsTag, key_gesture);

    public static PartialCommand<shell.PAndLWindowFactory.PAndLStartupData> ShowPAndL =>
      SparkCommand.create("P&L (1.0)", pelvario.ui.Icons.Accounting, pelvario.spark.SparkTags.ShowPAndLTag);

    public static PartialCommand<shell.pnl.PNLSettings> ShowPNL =>
      SparkCommand.create("P&L (2.0)", pelvario.ui.Icons.Accounting, pelvario.spark.SparkTags.ShowPNLTag);

    /// <summary>
    /// The three Ladder commands share a title and icon but differ in tag and parameter type: a set
    /// of uints, one SecurityMD, or a list of them.
    /// </summary>
    public static PartialCommand<System.Collections.Immutable.IImmutableSet<uint>> ShowLadderAutoLookup(
      System.Windows.Input.KeyGesture key_gesture = null) =>
      SparkCommand.create("Ladder", pelvario.ui.Icons.Ladder, pelvario.spark.SparkTags.ShowLadderAutoLookupTag, key_gesture);

    public static PartialCommand<SecurityMD> ShowLadder(System.Windows.Input.KeyGesture key_gesture = null) =>
      SparkCommand.create("Ladder", pelvario.ui.Icons.Ladder, pelvario.spark.SparkTags.ShowLadderTag, key_gesture);

    public static PartialCommand<System.Collections.Generic.IReadOnlyList<SecurityMD>> ShowLadders(
      System.Windows.Input.KeyGesture key_gesture = null) =>
      SparkCommand.create("Ladder", pelvario.ui.Icons.Ladder, pelvario.spark.SparkTags.ShowLaddersTag, key_gesture);

    public static PartialCommand<IObservable<SecurityMD>> ShowLinkedLadder =>
        SparkCommand.create("Linked Ladder", pelvario.ui.Icons.Ladder, pelvario.spark.SparkTags.ShowLinkedLadder);

    /// <summary>
    /// The explicit type argument makes the payload a PartialCommand&lt;SecurityMD&gt;;
    /// ShowLadder() is built without a gesture.
    /// </summary>
    public static SparkCommand PickLadder =>
      SparkCommand.create<PartialCommand<SecurityMD>>("Ladder", pelvario.ui.Icons.Ladder, pelvario.spark.SparkTags.ShowPickOne,
        ShowLadder());

    public static PartialCommand<System.Collections.Immutable.IImmutableSet<uint>> ShowOrderTicketAutoLookup(
      System.Windows.Input.KeyGesture key_gesture = null) =>
      SparkCommand.create("Order Ticket", pelvario.ui.Icons.AddOrders, pelvario.spark.SparkTags.ShowOrderTicketAutoLookupTag,
        key_gesture);

    /// <summary>
    /// The parameter is a named tuple of an order definition, a price and a quantity.
    /// </summary>
    public static PartialCommand<(briribex.api.orderman.OrderDefinitionImmutable od, double price, long quantity)> ShowOrderTicket(
      System.Windows.Input.KeyGesture key_gesture = null) =>
      SparkCommand.create("Order Ticket", pelvario.ui.Icons.AddOrders, pelvario.spark.SparkTags.ShowOrderTicketTag,
        key_gesture);

    public static PartialCommand<SecurityMD> ShowOrderTicketFromSecurity(
      System.Windows.Input.KeyGesture key_gesture = null) =>
      SparkCommand.create("Order Ticket", pelvario.ui.Icons.AddOrders, pelvario.spark.SparkTags.ShowOrderTicketFromSecurityTag,
        key_gesture);

    public static SparkCommand PickOrderTicket =>
      SparkCommand.create("Order Ticket", pelvario.ui.Icons.AddOrders, pelvario.spark.SparkTags.ShowPickOne,
        ShowOrderTicketFromSecurity());

    public static PartialCommand<shell.AlgoStudioWindowFactory.StartupData> ShowAlgoStudio =>
      SparkCommand.create("Algo Studio", pelvario.ui.Icons.Tetris, pelvario.spark.SparkTags.ShowAlgoStudioTag);

    public static PartialCommand<pelvario.spark.SecurityCriteria> ShowSyntheticCreate(
      System.Windows.Input.KeyGesture key_gesture = null) =>
      SparkCommand.create("Create Synthetic", pelvario.ui.Icons.AddSynthetic, pelvario.spark.SparkTags.ShowSyntheticCreateTag, key_gesture);

    public static SparkCommand PickSyntheticCreate =>
      SparkCommand.create("Create Synthetic", pelvario.ui.Icons.AddSynthetic, pelvario.spark.SparkTags.ShowPickMultiple,
        ShowSyntheticCreate());

    public static PartialCommand<briribex.api.SecurityImmutable> ShowSyntheticStrategy =>
      SparkCommand.create("Execution Strategy", pelvario.ui.Icons.Knight, pelvario.spark.SparkTags.ShowSyntheticStrategyTag);

    public static SparkCommand ShowSyntheticManagement =>
      SparkCommand.create("Synthetics", pelvario.ui.Icons.Synthetics, pelvario.spark.SparkTags.ShowSyntheticManagementTag);

    /// <summary>
    /// Several entries share the NotImplemented tag, so they differ only in title and icon.
    /// </summary>
    public static SparkCommand ShowLatencyReport =>
        SparkCommand.create("Latency Report", pelvario.ui.Icons.Analytics, pelvario.spark.SparkTags.NotImplemented);

    public static SparkCommand ShowWorkspaces =>
      SparkCommand.create("Workspaces", pelvario.ui.Icons.FavoriteWindow, pelvario.spark.SparkTags.ShowWorkspaces);

    public static SparkCommand ShowSettings =>
      SparkCommand.create("Settings", pelvario.ui.Icons.Admin, pelvario.spark.SparkTags.ShowSettings);

    /// <summary>
    /// ShowUri commands carry a fixed Uri as their parameter, and the Uri is built anew on each
    /// access.
    /// </summary>
    public static SparkCommand ShowManual =>
      SparkCommand.create("Manual", pelvario.ui.Icons.Browser, pelvario.spark.SparkTags.ShowUri,
        new Uri("https://www.vendor-docs.example/documentation/"));

    public static SparkCommand ShowReleaseNotes =>
      SparkCommand.create("Release Notes", pelvario.ui.Icons.Browser, pelvario.spark.SparkTags.ShowUri,
        new Uri("briribex://docs/release_notes/"));

    public static SparkCommand DoNothing =>
        SparkCommand.create("Nothing", pelvario.ui.Icons.Support, pelvario.spark.SparkTags.NotImplemented);

    public static SparkCommand ShowAuditLogs =>
        SparkCommand.create("Audit Logs", pelvario.ui.Icons.Book, pelvario.spark.SparkTags.NotImplemented);

    public static SparkCommand ShowDiagnostics =>
        SparkCommand.create("Diagnostics", pelvario.ui.Icons.Target, pelvario.spark.SparkTags.NotImplemented);

    public static SparkCommand ShowAboutSpark =>
        SparkCommand.create("About Spark", pelvario.ui.Icons.Support, pelvario.spark.SparkTags.About);

    public static SparkCommand ShowActivityLog =>
        SparkCommand.create("Activity Log", pelvario.ui.Icons.Wrench, pelvario.spark.SparkTags.ShowActivityLog);

    public static SparkCommand ShowGlobalAlerts =>
        SparkCommand.create("Alerts", pelvario.ui.Icons.Speaker, pelvario.spark.SparkTags.ShowGlobalAlertsTag);

    /// <summary>
    /// Partial command whose string parameter is supplied by the caller on completion.
    /// </summary>
    public static PartialCommand<string> ShowReportIssue =>
      SparkCommand.create("Report a Problem", pelvario.ui.Icons.Support, pelvario.spark.SparkTags.Support);

    /// <summary>
    /// The four cancel commands post the same tag; only the title, icon and the supplied order ids
    /// differ between them.
    /// </summary>
    public static PartialCommand<IEnumerable<uint>> CancelSelectedOrders =>
        SparkCommand.create("Cancel Selected", pelvario.ui.Icons.CancelSelected, pelvario.spark.SparkTags.CancelOrders);

    public static PartialCommand<IEnumerable<uint>> CancelOrders =>
        SparkCommand.create("Cancel All", pelvario.ui.Icons.CancelOrders, pelvario.spark.SparkTags.CancelOrders);

    public static PartialCommand<IEnumerable<uint>> CancelBuyOrders =>
        SparkCommand.create("Cancel Buys", pelvario.ui.Icons.CancelBuys, pelvario.spark.SparkTags.CancelOrders);

    public static PartialCommand<IEnumerable<uint>> CancelSellOrders =>
        SparkCommand.create("Cancel Sells", pelvario.ui.Icons.CancelSells, pelvario.spark.SparkTags.CancelOrders);

    public static PartialCommand<uint> ShowModifyOrder =>
      SparkCommand.create("Modify", pelvario.ui.Icons.ModifyOrder, pelvario.spark.SparkTags.ShowModifyOrderTag);

    public static PartialCommand<IEnumerable<(briribex.api.orderman.OrderDefinitionImmutable od, double price, long quantity)>>
      RecreateSelectedOrders =>
        SparkCommand.create("Recreate", pelvario.ui.Icons.Beaker, pelvario.spark.SparkTags.RecreateOrder);

    /// <summary>
    /// get_param pairs the partial command to complete with its criteria, as one tuple used as the
    /// parameter source.
    /// </summary>
    public static SparkCommand change_securities_command(
      Func<(PartialCommand<SecurityCriteria> cmd, SecurityCriteria param)> get_param) =>
        SparkCommand.create("Securities", pelvario.ui.Icons.HandPointingOverDocument,
          pelvario.spark.SparkTags.ShowAndEditPickMultiple, get_param);

    /// <summary>
    /// A new SparkTag is built on each call from the window name. For example, "Orders" gives
    /// "Change Orders securities callback".
    /// </summary>
    public static PartialCommand<SecurityCriteria> change_securities_callback(string window_name) =>
        SparkCommand.create(window_name, pelvario.ui.Icons.HandPointingOverDocument,
          new pelvario.spark.SparkTags.SparkTag<SecurityCriteria>($"Change {window_name} securities callback"));

    /// <summary>
    /// Wraps the dialog command in a SparkCommandWrapper, so the bus is handed to it as the
    /// parameter when executed.
    /// </summary>
    public static SparkCommand window_settings_command(pelvario.ui.IDialogCommand launch_settings_editor) =>
        new SparkCommandWrapper("Settings", pelvario.ui.Icons.Admin, launch_settings_editor);

    /// <summary>
    /// Shared shortcuts: Ctrl+Shift+F, Ctrl+L, Ctrl+T and Ctrl+R.
    /// </summary>
    public static class KeyGestures
    {
      public static readonly System.Windows.Input.KeyGesture ShowFills =
        new System.Windows.Input.KeyGesture(
          System.Windows.Input.Key.F,
          System.Windows.Input.ModifierKeys.Control | System.Windows.Input.ModifierKeys.Shift);

      public static readonly System.Windows.Input.KeyGesture ShowLadder =
        new System.Windows.Input.KeyGesture(
          System.Windows.Input.Key.L,
          System.Windows.Input.ModifierKeys.Control);

      public static readonly System.Windows.Input.KeyGesture ShowOrderTicket =
        new System.Windows.Input.KeyGesture(
          System.Windows.Input.Key.T,
          System.Windows.Input.ModifierKeys.Control);

      public static readonly System.Windows.Input.KeyGesture ShowSyntheticCreate =
          new System.Windows.Input.KeyGesture(
              System.Windows.Input.Key.R,
              System.Windows.Input.ModifierKeys.Control);
    }
  }
}
