/*
 * Holds the static values the algo content XAML binds to: visual state names, style key strings,
 * two converters and three order-kind descriptors. The converters turn view-model data into names.
 * One picks a drop-down style key from the algo's type, and the other picks the trigger-timeout
 * visual state from an enabled flag and the editing permissions.
 */
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using System.Reactive.Linq;
using pelvario.ui.controls;
using pelvario.ui.extensions;
using pelvario.ui.converters;
using pelvario.spark;

namespace pelvario.ui.spark
{
	internal class AlgoContentTemplate
	{
		public static class VisualStateNames
		{
			public static class TriggerTimeout
			{
				public const string GroupName = "TriggerTimeout"; // Needs to match the VisualStateGroup Name

				public static readonly string
					Active = "TriggerTimeoutActive",
					Inactive = "TriggerTimeoutInactive";
			}
		};

		public const string
				DefinitionDropDownStyleKey					= "DefinitionDropDownStyleKey",
				TriggerTimeoutEnabledStateName				= "TriggerTimeoutEnabledStateName";

		public AlgoContentTemplate()
		{
		}

		/// <summary>
		/// Only an AlgoDefinitionVM yields DefinitionDropDownStyleKey; any other algo, a non-algo
		/// object or null gives a null key.
		/// </summary>
		public static readonly IValueConverter AlgoDropDownStyleKeyConverter =
			ValueConverter.create(
				(obj) => (obj as IAlgoVM) switch
				{
					AlgoDefinitionVM _	=> DefinitionDropDownStyleKey,
					_					=> (string)null,
				});

		/// <summary>
		/// Active needs both inputs. For example, an enabled timeout with permissions that lack
		/// AllowEditValues still gives Inactive.
		/// </summary>
		public static IMultiValueConverter TriggerTimeoutStateConverter = ValueConverter.create<bool, AlgoEditingPermissions, string>(
			(is_timeout_enabled, editing_permissions) =>
				(is_timeout_enabled && editing_permissions.HasFlag(AlgoEditingPermissions.AllowEditValues))
					? VisualStateNames.TriggerTimeout.Active
					: VisualStateNames.TriggerTimeout.Inactive);


		public class OrderKind
		{
			public OrderKind(string name, string description)
			{
				this.name = name;
				this.description = description;
			}

			public string name { get; }
			public string description { get; }

			/// <summary>
			/// Returns only the name, so a control showing the object as text shows "Child",
			/// "Hedge" or "Stop".
			/// </summary>
			public override string ToString() => name;
		};

		public static readonly OrderKind
				ChildKind = new OrderKind("Child", "This is the type of order to be placed when the algo is triggered."),
				HedgeKind = new OrderKind("Hedge", "This is the type of the hedge order to send for each fill of Child Order."),
				StopKind = new OrderKind("Stop", "This is the type of the 'stop' order to send.");

	}
}
