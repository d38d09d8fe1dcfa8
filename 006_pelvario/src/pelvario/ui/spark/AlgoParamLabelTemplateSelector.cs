/*
 * Picks the label template for an algo parameter. Group and group-array parameters get Group, and
 * any other item, including null, gets Plain.
 */
using briribex.collections;
using briribex.utils;
using pelvario.ui.controls;
using pelvario.ui.converters;
using pelvario.ui.extensions;
using pelvario.spark;
using NLog;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;

namespace pelvario.ui.spark
{
	class AlgoParamLabelTemplateSelector : DataTemplateSelector
	{
		public DataTemplate Plain { get; set; }
		public DataTemplate Group { get; set; }

		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			switch (item)
			{
				case	GroupJsonParamVM	_	:
				// Both group kinds share one label template here, while AlgoParamTemplateSelector
				// gives them separate templates.
				case	GroupArrayJsonParamVM _	:	return Group;

				default					:	return Plain;

			}
		}
	}
}
