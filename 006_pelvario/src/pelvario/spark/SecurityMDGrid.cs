using briribex.collections;
using System;
using briribex.api;
using pelvario.md;
using pelvario.ui;
using pelvario.ui.ddl;
using pelvario.ui.utility;
using pelvario.ui.utility.rx;
using pelvario.ui.utility.text;
using pelvario.utils.briribex;
using briribex.zalsator.presentation.model.presenter.gridview;
using pelvario.ui.gridview;
using pelvario.ui.rxcollections;
using System.Collections.Generic;
using System.Linq;
using briribex.actor;
using briribex.md.messages;
using briribex.zalsator;
using briribex.utils;
using briribex.simon;
using pelvario.exec.external.client;
using pelvario.spark.messages;
using pelvario.ui.controls;
using pelvario.ui.pl;
using pelvario.ui.rendering;
using pelvario.ui.utility.collections;
using pelvario.utils.sod;
using LadderGridRow = pelvario.spark.LadderRowModel;
using System.Windows;
using System.Reactive;
using System.Collections;
using pelvario.simon.query;
using pelvario.utils.ddl;
using pelvario.view.spark.security_move;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using briribex.utils.iron_wrapper;
using Microsoft.Scripting.Hosting;
using SecurityRow = pelvario.spark.SparkSummaryGrid.SecurityRow;
using briribex.api.exchange;
using briribex.md.ddl;
using Briribex.Interop;
using briribex.api.bbproxy;
using pelvario.ui.converters;
using pelvario.ui.imageconverters;
using pelvario.ui.popups;
using pelvario.ui.themes;

// ReSharper disable StaticMemberInGenericType

namespace pelvario.spark
{
    /// <summary>
    /// Security grid whose rows carry market data, adding a stream of the current row's md.
    /// </summary>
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
		/// Rows are compared by security Id only, so a market-data update for the same security
		/// does not emit again. Only moving to another security, or to or from no row, emits. The
		/// value is null when there is no current row.
		/// </summary>
		public IObservable<SecurityMD?> current_security_md => current_row_observable.Select(r => ((ISecurityMDRow) r)?.md).DistinctUntilChanged(EqualityComparer.CreateNullable<SecurityMD, uint>(md => md.security.Id));
	    
    }
}
