/*
 * View model for where the spark window's menu docks and whether it is hidden, collapsed or
 * expanded. Both settings live in backing properties; a parent SparkCommandCommand gathers a
 * show/hide toggle plus one dock choice per Dock value, and each child re-raises its selection
 * when the owner's matching property changes. create and load_from copy state to and from
 * SparkMenuDisplaySettings, and the extension class binds it onto a SparkWindowView, tolerating a
 * null view model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using briribex.shell;
using briribex.spark;
using briribex.view;
using pelvario.spark;
using pelvario.ui.shell;
using pelvario.ui.utility;

namespace pelvario.ui {

   internal
   class SparkMenuDisplayVM : DisposableViewModelBase 
                            , IValueFactory<SparkMenuDisplaySettings>
   {
      public SparkMenuDisplayVM()
      {
         _subs = new List<IDisposable>();

         // Defaults are docked left and collapsed, so the Show Menu toggle starts selected.
         _menu_dock = backing<Dock>("menu_dock", Dock.Left);
         _menu_display_state = backing<SparkMenuDisplayState>("menu_display_state", SparkMenuDisplayState.Collapsed);

         spark_cmd = new SparkCommandCommand("Menu Display",
                                             Icons.MenuOrientation,
                                             DelegateCommand.empty,
                                             null);
         {
            // The braces only group these settings; the command appears in context menus under the
            // Menu Display group, not in the toolbar.
            spark_cmd.group = "Menu Display";
            spark_cmd.show_in_toolbar = false;
            spark_cmd.show_in_context_menu = true;
         }

         // The toggle comes first, then the dock choices in Dock enum order.
         spark_cmd.child_items.Add(new MenuVisibilityToggleSparkCommand(owner:this));
         
         spark_cmd.child_items
                  .AddRange( EnumHelper.get_values<Dock>()
                                       .Select( d => new MenuDockSparkCommand(owner:this, dock:d)));

         _dispose = Disposable.Create(()=> {

            _subs.DisposeAll();
            _subs.Clear();

         });
      }

      private readonly List<IDisposable> _subs;
      private readonly Property<Dock> _menu_dock;
      private readonly Property<SparkMenuDisplayState> _menu_display_state;

      public Dock menu_dock { get => _menu_dock.Value ; set { _menu_dock.Value = value; } }
      public SparkMenuDisplayState menu_display_state { get => _menu_display_state.Value ; set { _menu_display_state.Value = value; } }

      public SparkCommandCommand spark_cmd { get; }

      /// <summary>
      /// Snapshots the current state as settings; load_from is its inverse, writing dock first,
      /// then display state.
      /// </summary>
      public SparkMenuDisplaySettings create()
      {
         return new SparkMenuDisplaySettings(menu_display_state, menu_dock);
      }

      public void load_from(SparkMenuDisplaySettings settings)
      {
         menu_dock = settings.dock;
         menu_display_state = settings.display_state;
      }


      /// <summary>
      /// One radio-style entry per dock side: selected when the owner's dock matches; selecting it
      /// moves the menu there and unhides it.
      /// </summary>
      private class MenuDockSparkCommand : SparkCommand, ISelectable
      {
         private readonly SparkMenuDisplayVM _owner;
         private readonly Dock _dock;

         public MenuDockSparkCommand(SparkMenuDisplayVM owner, Dock dock)
            : base(dock.ToString(), null, false, true, null)
         {
            _owner = owner;
            _dock = dock;

            // Re-raises on every dock change, so all dock entries refresh together, since each
            // compares against the same owner dock.
            _owner._menu_dock.Changed += (oldval, newval) => is_selected_changed?.Invoke(is_selected);

            group = "Dock States";
         }

         public event Action<bool> is_selected_changed;

         public bool is_selected
         {
            get => _owner.menu_dock == _dock;
            set
            {
               // Only a change to selected acts; deselecting is ignored, so the side changes only
               // by picking another entry. E.g. choosing Top while Hidden gives Top and Collapsed.
               if (value != is_selected)
               {
                  if (value)
                  {
                     _owner.menu_dock = _dock;

                     if (_owner.menu_display_state == SparkMenuDisplayState.Hidden)
                     {
                        _owner.menu_display_state = SparkMenuDisplayState.Collapsed;
                     }
                  }
               }
            }
         }

         public override void execute(briribex.api.IBus bus)
         {
         }
      }


      /// <summary>
      /// Show Menu entry, selected whenever the display state is anything but Hidden.
      /// </summary>
      private class MenuVisibilityToggleSparkCommand : SparkCommand, ISelectable
      {
         private readonly SparkMenuDisplayVM _owner;

         public MenuVisibilityToggleSparkCommand(SparkMenuDisplayVM owner)
            : base("Show Menu", null, false, true, null)
         {
            _owner = owner;

            // Re-raises on every display state change so the entry's selection follows the state
            // whatever set it.
            _owner._menu_display_state.Changed += (oldval, newval) => is_selected_changed?.Invoke(is_selected);
         }

         public event Action<bool> is_selected_changed;

         public bool is_selected
         {
            get => _owner.menu_display_state != SparkMenuDisplayState.Hidden;
            set
            {
               // Setting the current value does nothing; turning it off stores Hidden, and turning
               // it on can only start from Hidden, which becomes Collapsed.
               if (is_selected != value)
               {
                  _owner.menu_display_state = value
                                              ? (_owner.menu_display_state == SparkMenuDisplayState.Hidden
                                                 ? SparkMenuDisplayState.Collapsed
                                                 : SparkMenuDisplayState.Expanded)
                                              : SparkMenuDisplayState.Hidden;
               }
            }
         }

         public override void execute(briribex.api.IBus bus)
         {
         }
      }
   }


   internal static 
   class SparkMenuDisplayVMExtensions
   {
      public static SparkMenuDisplaySettings safe_create(this SparkMenuDisplayVM spark_menu_display_vm)
      {
         // A null view model yields SparkMenuDisplaySettings.Default instead of throwing.
         return spark_menu_display_vm?.create() ?? SparkMenuDisplaySettings.Default; 
      }

      public static void safe_bind_to_view(this SparkMenuDisplayVM spark_menu_display_vm,
                                           briribex.view.SparkWindowView         parent_view)
      {
         // Binding is skipped for a null view model, leaving the view's own values in place.
         if (spark_menu_display_vm is not null)
         {
            _bind_to_view(spark_menu_display_vm, parent_view);
         }
      }


      private static
      void _bind_to_view(SparkMenuDisplayVM spark_menu_display_vm,
                         briribex.view.SparkWindowView         parent_view)
      {
         _ = spark_menu_display_vm ?? throw new ArgumentNullException(nameof(spark_menu_display_vm));

         // Dock uses the binding's default mode, while display state is bound TwoWay so changes
         // made in the view are written back to menu_display_state.
         parent_view.SetBinding(SparkWindowView.MenuDockProperty,
                                new Binding("menu_dock") { Source = spark_menu_display_vm });

         parent_view.SetBinding(SparkWindowView.MenuDisplayStateProperty,
                                new Binding("menu_display_state") { Source = spark_menu_display_vm,
                                                                    Mode = BindingMode.TwoWay });
      }
   }

}
