/*
 * Code-behind for the algo studio editor. It defines the visual state names the XAML switches
 * between and wires a custom badge color picker popup to its button. It also follows the
 * DataContext: when an AlgoStudioVM is connected, the view subscribes to its request to focus the
 * name field, and it unsubscribes when that view model is disconnected. Activating the picker by
 * mouse or keyboard focus turns on the selected definition's custom badge color, and a converter
 * shows the edit pane whenever a value is present.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Reactive.Linq;
using System.Reactive.Concurrency;
using pelvario.ui.controls;
using pelvario.ui.extensions;
using pelvario.ui.converters;
using pelvario.spark;
using NLog;
using briribex.utils;
using System.Reactive;

namespace pelvario.ui.spark
{
	internal partial class AlgoStudioView : UserControl
	{
		public static class VisualStateNames
		{
			public static class EditPane
			{
				public const string GroupName = "EditPane";

				public static readonly string
						Active		= "EditPaneActive",
						Inactive	= "EditPaneInactive";
			}

			public static class Name
			{
				public const string GroupName = "Name"; // This needs to match the VisualStateGroup Name

				public static readonly string
						Active								= "NameActive",
						Inactive							= "NameInactive",
						CannotRenameDefinition				= "CannotRenameDefinition",
						CannotRenameDefinitionWhileTemplatesPresent
															= "CannotRenameDefinitionWhileTemplatesPresent",
						CannotRenameTemplate				= "CannotRenameTemplate";
			}

			public static class Abbreviation
			{
				public const string GroupName				= "Abbreviation";
				public static readonly string
						Populated							= "AbbreviationPopulated",
						Unpopulated							= "AbbreviationUnpopulated";
			}

			public static class BadgeSelector
			{
				public const string GroupName				= "BadgeSelector";
				public static readonly string
						Active								= "BadgeSelectorActive",
						Inactive							= "BadgeSelectorInactive";
			}

			public static class FavoriteToggleButton
			{
				public const string GroupName = "FavoriteToggleButton";

				public static readonly string
						Active = "FavoriteToggleButtonActive",
						Inactive = "FavoriteToggleButtonInactive";
			}
		}


		public AlgoStudioView()
		{
            InitializeComponent();
			this.custom_badge_color_picker_popup.attach(this.custom_badge_color_picker_button, false);

			// Subscribing in the connect callback and removing the handler in the disconnect
			// callback means only the current view model can move focus into this view.
			this.ConnectDataContext<AlgoStudioVM>(vm => {

				vm.request_view_focus_name += _on_request_focus_name;

			}, vm => {

				vm.request_view_focus_name -= _on_request_focus_name;
			});
        }

		private void _on_badge_color_picker_activated(object sender, MouseButtonEventArgs e)
		{
			_on_badge_color_picker_activated();
		}

		private void _on_badge_color_picker_activated(object sender, KeyboardFocusChangedEventArgs e)
		{
			_on_badge_color_picker_activated();
		}

		private void _on_badge_color_picker_activated()
        {
            // Nothing happens unless the DataContext is an AlgoStudioVM whose selected definition
            // is an AlgoDefinitionVM, for example when no definition is selected.
            if (DataContext is AlgoStudioVM studio_vm && studio_vm.selected_definition is AlgoDefinitionVM selected_algo_definition)
            {
                selected_algo_definition.custom_badge_color.enabled = true;
            }
        }


		/// <summary>
		/// Any non-null value, of any type, selects Active; only null selects Inactive.
		/// </summary>
		public static readonly IValueConverter EditPaneVisualStateConverter = ValueConverter.create(
				(obj) => obj != null ? VisualStateNames.EditPane.Active : VisualStateNames.EditPane.Inactive);

		// Sets the keyboard focus on the name field
		private void _on_request_focus_name(AlgoDefinitionVM target)
		{
			// Focus is queued on the dispatcher rather than set inside the view model's event, so
			// it runs after the current call stack returns.
			Dispatcher.InvokeAsync(() => {

				return Keyboard.Focus(name_text_box);
			});
		}
	}
}
