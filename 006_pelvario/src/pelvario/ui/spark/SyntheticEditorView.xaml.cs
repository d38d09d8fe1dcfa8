/*
 * A window whose content and behavior come from its XAML; the constructor only loads that markup.
 */
using briribex.collections;
using pelvario.ui.converters;
using pelvario.ui.controls;
using pelvario.spark;
using pelvario.ui.extensions;
using NLog;
using System.Windows;
using System.Windows.Controls;

namespace pelvario.ui.spark
{
	internal partial class SyntheticEditorView : Window
	{
		public SyntheticEditorView()
		{
			InitializeComponent();
		}
	}
}
