/*
 * Supplies algo order schemas keyed by string, as a stream of table updates and as the current
 * map, and looks up a single schema by name.
 */
using briribex.api.core;
using pelvario.collections;
using pelvario.ui;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Reactive;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Windows;

namespace pelvario.spark
{
	internal interface IAlgoOrderOracle
	{
		IObservable<TableUpdate<AlgoOrderSchema, string>> algo_orders { get; }

		IReadOnlyDictionary<string, AlgoOrderSchema> algo_orders_current { get; }

		AlgoOrderSchema lookup_algo_order_scheme(string name);
	}
}
