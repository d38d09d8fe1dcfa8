/*
 * Routed command handlers that forward a command to an IBus found as the "Bus" resource.
 */
using System.Windows;
using System.Windows.Input;
using briribex.api;
using pelvario.spark;
using pelvario.utils;

namespace pelvario.ui.spark {
	internal static class RoutedSparkCommands {
		/// <summary>
		/// Looks up the resource from the sender; if the sender is no FrameworkElement or the
		/// resource is missing, nothing is posted.
		/// </summary>
		static ExecutedRoutedEventHandler _executed<T>(ITag<T> tag)
		=> (s, e) => ((s as FrameworkElement)?
			.TryFindResource("Bus") as IBus)
			?.post(tag ,e.Parameter.try_convert<T>());

		public static RoutedCommand LaunchAlgoStudioCommand = new RoutedCommand();
		public static readonly ExecutedRoutedEventHandler LaunchAlgoStudioExecuted = _executed(SparkTags.ShowAlgoStudioTag);
		public static readonly CanExecuteRoutedEventHandler LaunchAlgoStudioCanExecute =(s, e) => e.CanExecute = true;
	}
}
