/*
 * Sets up change detection on a target that raises property-changed notifications and returns an
 * IDisposable.
 */
using pelvario.ui.shell;
using System;

namespace briribex.utils
{
	internal interface IPropertyChangedDetector<T> where T : IRaiseNotifyPropertyChanged
	{
		IDisposable detect_changes(T target);
	}
}
