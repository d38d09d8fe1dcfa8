/*
 * Chooses the template for an algo parameter by its view-model type: scalar-like parameters get
 * Scalar, group and group-array parameters get their own templates, and arrays get Array. Cases
 * are tested top to bottom, so an item matching several patterns gets the first match. An
 * unmatched item gets null, so no template is chosen here.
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
using System.Windows.Threading;

namespace pelvario.ui.spark
{
	public class AlgoParamTemplateSelector : DataTemplateSelector
	{
		public DataTemplate Scalar { get; set; }
		public DataTemplate Array { get; set; }
		public DataTemplate Group { get; set; }
		public DataTemplate GroupArray { get; set; }

		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			switch (item)
			{
				case	IAlgoParamVM<bool?>			_	:
				case	IAlgoParamVM<long?>			_	:
				case	IAlgoParamVM<double?>		_	:
				case	EnumJsonParamVM				_	:
				case	AlgoParamVM<string>			_	:
				case	ChildJsonParamVM			_	:	return Scalar;
					
				case	GroupJsonParamVM			_	:	return Group;
				case	GroupArrayJsonParamVM		_	:	return GroupArray;
					
				case	ArrayJsonParamVM			_	:	return Array;

				default										:	return null;
			}
		}
	}
}
