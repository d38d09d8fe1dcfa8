/*
 * Base for security grids whose rows carry market data. It passes its constructor arguments
 * straight to SecurityGrid and adds a stream of the current row's market data.
 */
using briribex.collections;
using System;
using briribex.api;
using pelvario.ui;
using pelvario.ui.utility;
using pelvario.ui.utility.text;
using System.Collections.Generic;
using System.Linq;
using briribex.zalsator;
using briribex.utils;
using pelvario.ui.controls;
using System.Windows;
using System.Reactive;
using System.Collections;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using Microsoft.Scripting.Hosting;
using pelvario.ui.converters;

// ReSharper disable StaticMemberInGenericType

namespace pelvario.spark
{
    abstract class SecurityMDGrid<TRow, TRowModel> : SecurityGrid<TRow, TRowModel>
        where TRow : class, ISecurityMDRow
    {
	    protected SecurityMDGrid(IObservable<IEnumerable<TRowModel>> row_models, IEnumerable<SortingCriteria> sorting_criteria) : base(row_models, sorting_criteria)
	    {
	    }

	    protected SecurityMDGrid(IObservable<IEnumerable<TRowModel>> row_models, IEqualityComparer<TRowModel> comparer, IEnumerable<SortingCriteria> sorting_criteria) : base(row_models, comparer, sorting_criteria)
	    {
	    }

	    protected SecurityMDGrid(IRXCollection<TRowModel> row_models, IEnumerable<SortingCriteria> sorting_criteria) : base(row_models, sorting_criteria)
	    {
	    }

		/// <summary>
		/// This yields null when there is no current row. The comparer keys on security Id, so
		/// further market-data updates for the same security are dropped, and only a switch to a
		/// different security passes through.
		/// </summary>
		public IObservable<SecurityMD?> current_security_md => current_row_observable.Select(r => ((ISecurityMDRow) r)?.md).DistinctUntilChanged(EqualityComparer.CreateNullable<SecurityMD, uint>(md => md.security.Id));
	    
    }
}
