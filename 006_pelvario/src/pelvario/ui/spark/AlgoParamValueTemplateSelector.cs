/*
 * Chooses the value-editor template for a parameter from its view-model type, with one template
 * per kind of value. Any type not listed gets null.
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
	internal class AlgoParamValueTemplateSelector : DataTemplateSelector
	{
		public DataTemplate BoolValue { get; set; }
		public DataTemplate IntegerValue { get; set; }
		public DataTemplate DoubleValue { get; set; }
		public DataTemplate EnumValue { get; set; }
		public DataTemplate StringValue { get; set; }
		public DataTemplate ChildValue { get; set; }
		public DataTemplate PriceValue { get; set; }
		public DataTemplate SizeValue { get; set; }

		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			switch(item)
			{
				// Price and size parameters are tested first, so if one also matches a later
				// pattern it still gets PriceValue or SizeValue.
				case	PriceParamVM		_	:	return PriceValue;
				case	SizeParamVM			_	:	return SizeValue;

				case	BoolJsonParamVM		_	:	return BoolValue;
				case	IntegerJsonParamVM	_	:	return IntegerValue;
				case	DoubleJsonParamVM	_	:	return DoubleValue;
				case	EnumJsonParamVM		_	:	return EnumValue;
				case	StringJsonParamVM	_	:	return StringValue;
				case	ChildJsonParamVM	_	:	return ChildValue;

				default							:	return null;
			}
		}
	}
}
