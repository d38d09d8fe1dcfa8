using System;
using System.Threading.Tasks;
using pelvario.ui.shell;

namespace pelvario.persist
{
	internal interface IWindowSettingsManager<T> where T : class
	{
		/// <summary>
		/// Round-trips client settings to the server saying "I really want to save these as the default settings".
		/// get/set
		/// 
		/// Has normal _hasValue_ semantics.
		/// 
		/// getting returns the default settings from the server OR the instance settings if there are not default settings.
		/// 
		/// setting replaces the instance settings to return.
		/// 
		/// The settings may be shared with others justifiably. (As in the default settings.) 
		/// If you intend to modify the settings structurally you need to call as_non_shared first to get
		/// a manager with an unshared instance settings. 
		/// 
		/// There could be classes of settings that should just never be shared, for instance order entry settings --
		/// you don't want to save buffered orders
		/// </summary>
		T instance_settings { get; set; }

		/// <summary>
		/// Round-trips to server saying 'here are the default settings now'.
		/// Has normal hasValue semantics
		/// </summary>
		T default_settings { get; }

		/// <summary>
		/// Raised when instance_settings is replaced.
		/// </summary>
		event Action<T> instance_settings_changed;

		/// <summary>
		/// When the default gets changed on the server this fires.
		/// You should be aware that the instance version does not change,
		/// so you should decide whether you want to change it when you get the new default
		/// </summary>
		IObservable<T> subscribe_default();

		/// <summary>
		/// Cause the server to set these as the default settings.
		/// All clients are notified with a message to subscribe_default
		/// The local client (optionally) sets a new instance_settings
		/// </summary>
		Task save_default_settings(T value);

		/// <summary>
		/// use when instance setttings are not shared justifiably (even in structure)
		/// and references need to be held onto by a (mutated) clone of the interface
		/// </summary>
		IWindowSettingsManagerNonShared<T> as_non_shared();
	}

	/// <summary>
	/// A manager over a clone of the shared defaults; disposing it stops following the defaults.
	/// </summary>
	internal interface IWindowSettingsManagerNonShared<T> : IWindowSettingsManager<T>, IDisposable where T : class
	{
	}

	internal static class WindowSettingsManagerDisposeExtensions
	{
		/// <summary>Disposes the manager when it holds resources (the non-shared ones do).</summary>
		public static void Dispose<T>(this IWindowSettingsManager<T> manager) where T : class => (manager as IDisposable)?.Dispose();
	}
}
