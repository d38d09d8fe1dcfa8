/*
 * Dependency objects for declaring named states in XAML. A StateDefinition carries a State string
 * as its XAML content and a Group reference. It raises StateChanged with the old and new values
 * when State changes through its dependency property. StateGroupsManager and
 * StateDefinitionCollection declare no members of their own.
 */
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Markup;
using pelvario.ui.shell;
using static pelvario.ui.WPFHelper;

namespace pelvario.ui
{
    /// <summary>
    /// The group a StateDefinition belongs to (StateDefinition.Group).
    /// </summary>
    internal class StateGroupsManager : DependencyObject
    {
    }

    internal class StateDefinitionCollection : ObservableCollection<StateDefinition>
    {
    }

    [ContentProperty( nameof( State ) )]
    internal class StateDefinition : DependencyObject
    {
        /// <summary>
        /// The property callback relays each State change to StateChanged, so writes from bindings
        /// and styles are reported as well as direct sets.
        /// </summary>
        public static readonly DependencyProperty StateProperty = create_dp<string, StateDefinition>("State", ( o, oldval, newval ) => o.StateChanged?.Invoke( oldval, newval ), default(string));
        public string State
        {
            get => GetValue( StateProperty ) as string;
            set => SetValue( StateProperty, value );
        }

        public static readonly DependencyProperty GroupProperty = create_dp<StateGroupsManager, StateDefinition>("Group", default(StateGroupsManager));
        public StateGroupsManager Group
        {
            get => GetValue( GroupProperty ) as StateGroupsManager;
            set => SetValue( GroupProperty, value );
        }

        /// <summary>
        /// Has no subscribers by default; the property callback uses a null-conditional call, so
        /// changes are simply not reported then.
        /// </summary>
        public event PropertyChange<string> StateChanged;
    }
}
