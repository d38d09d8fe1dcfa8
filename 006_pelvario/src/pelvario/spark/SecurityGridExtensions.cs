/*
 * Extension methods that expose security-grid state as Rx observables. They cover the current
 * security's market data, joined from a bus or a dictionary stream, and the selected securities.
 * They also cover the selected rows' market data, emitted again on every selection change.
 */
using System.Windows.Controls;
using briribex;
using System.Reactive.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System;
using briribex.collections;
using briribex.api.core;
using System.Runtime.CompilerServices;
using System.Linq;
using briribex.api;

using briribex.md;
using briribex.zalsator;
using pelvario.config;
using briribex.config;
using pelvario.ui;
using pelvario.utils;
using pelvario.ui.utility.text;
using briribex.utils;
using NLog;
using NLog.Conditions;
using NLog.Layouts;
using NLog.Targets;


namespace pelvario.spark
{
	static class SecurityGridExtensions
	{
		public static IObservable<SecurityMD?> current_security_md_observable<TRow,TRowModel>(this SecurityGridBase<TRow,TRowModel> security_grid, IBus bus)
			where TRow : class, ISecurityRow
		{ return security_grid.current_security_md_observable(bus.subscribe<IReadOnlyDictionary<uint, SecurityMD>>(SparkTags.SecuritiesTag)); }

		public static IObservable<SecurityMD?> current_security_md_observable<TRow,TRowModel>(this SecurityGridBase<TRow,TRowModel> security_grid, IObservable<IReadOnlyDictionary<uint, SecurityMD>> md) where TRow : class, ISecurityRow
		{
			// CombineLatest emits nothing until both streams have produced a value, then emits on
			// each change of either. The result is null when there is no current security, no
			// dictionary, or no entry for its Id, so subscribers must handle null.
			return security_grid.current_security_observable.CombineLatest(md, (s, m) => (s, m)).Select(sm =>
			{
				SecurityMD security_md;
				return sm.s != null && sm.m != null && sm.m.TryGetValue(sm.s.Value.Id, out security_md) ? security_md : (SecurityMD?) null; });
		}

		public static IObservable<IReadOnlyList<SecurityImmutable>> selected_securities_observable<TRow,TRowModel>(this SecurityGridBase<TRow,TRowModel> security_grid) where TRow : class, ISecurityRow
		{
			return security_grid.selected_securities.ObserveSelf();
		}
		
		public static IObservable<IReadOnlyList<SecurityMD>> selected_security_mds_observable<TRow, TRowModel>(this SecurityMDGrid<TRow, TRowModel> security_md_grid) where TRow : class, ISecurityMDRow
		{
			return Observable.Create<IReadOnlyList<SecurityMD>>(o =>
			{
				// The wrapper is built once per subscription, and that same object is emitted
				// immediately and again after every selection change. Disposing the subscription
				// detaches the handler.
				var sec_md_list = security_md_grid.selected_rows.WrapSelectorRO(r => r.md);
				o.OnNext(sec_md_list);
				void OnChange((IEnumerable<TRow> Added, IEnumerable<TRow> Removed) change)
				{ o.OnNext(sec_md_list); }

				security_md_grid.selection_changed += OnChange;
				return Disposable.Create(() => { security_md_grid.selection_changed -= OnChange; });
			});
		}
	}
}
