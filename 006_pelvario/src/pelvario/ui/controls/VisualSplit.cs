/*
 * Holds at most one split ratio, horizontal or vertical. Setting either one to a non-null value
 * clears the other. Orientation is derived from which one is present, and is null when neither is.
 */
using System.Windows.Controls;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace pelvario.ui.controls {
internal class VisualSplit : INotifyPropertyChanged
{
	private HorizontalSplitRatio _horizontal_split;
	private VerticalSplitRatio _vertical_split;

	public Orientation? Orientation {
		get {
			if (_horizontal_split != null)
				return System.Windows.Controls.Orientation.Horizontal;
			if (_vertical_split != null)
				return System.Windows.Controls.Orientation.Vertical;
			return null;
		}
	}

	public HorizontalSplitRatio HorizontalSplit {
		get {  return _horizontal_split; }
		set {
			// Assigning null clears only this ratio. A vertical split stays in place when
			// HorizontalSplit is set to null.
			if (value != null)
				_vertical_split = null;
			
			_horizontal_split = value;
			_raise_prop_changed(nameof(HorizontalSplit));
		}
	}

	public VerticalSplitRatio VerticalSplit {
		get {  return _vertical_split; }
		set {
			if (value != null)
				_horizontal_split = null;
			
			_vertical_split = value;
			_raise_prop_changed(nameof(VerticalSplit));
		}
	}

	private void _raise_prop_changed([CallerMemberName]string prop = "") {
		PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(prop));
	}

	public event PropertyChangedEventHandler PropertyChanged;
}

/// <summary>
/// The integer weights become star sizes, so Left 2 and Right 1 give a 2:1 split.
/// </summary>
internal class HorizontalSplitRatio {
	public int Left { get; set; }
	public int Right { get; set; }
}

internal class VerticalSplitRatio {
	public int Top { get; set; }
	public int Bottom { get; set; }
}
}
