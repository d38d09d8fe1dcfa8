/*
 * Converts a parameter's nesting depth into a left indent for its label at 16 units per level, so
 * depth 3 gives a 48-unit left margin.
 */
using briribex.collections;
using briribex.utils;
using pelvario.ui.controls;
using pelvario.ui.converters;
using pelvario.ui.extensions;
using pelvario.spark;
using NLog;
using System;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Threading;

namespace pelvario.ui.spark
{
	internal class AlgoParamLabelMarginConverter : System.Windows.Data.IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			try
			{
				var depth = System.Convert.ToInt32(value);
			
				// Negative depths are clamped to 0, giving no indent.
				if (depth < 0) depth = 0;

				return new Thickness(16 * depth, 0, 0, 0);
			}
			catch (Exception)
			{
				return new Thickness(0);
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
