/*
 * Connects row predicates to cell and row animations. PredicateAnimations bundles a predicate's
 * animation lists and flattens row and cell animations into wrapped definitions.
 * PredicateAnimator, one per row, re-evaluates its predicate map whenever the row reports an
 * update: a newly triggered predicate attaches its animations to the row or to the matching cell
 * stores, reference-counted so a shared animation is attached once, and timed ones are detached
 * again after their duration. The row is invalidated after every refresh and after any delayed
 * removal.
 */
using System.Collections.Generic;
using pelvario;
using static pelvario.ui.controls.DIYGrid;
using briribex;
using briribex.collections;
using briribex.shell;
using System;
using pelvario.collections;

namespace pelvario.ui
{
	interface IPredicateAnimationsData<out TRow, out TPredicateData>
	{
		TPredicateData             predicate_data       { get; }
		IReadOnlyList<CellAnimation> cell_animations    { get; }
		IReadOnlyList<RowAnimation>  row_animations     { get; }
		IReadOnlyList<SoundNotification> sound_notifications { get; }
	}

	static class PredicateAnimations
	{
		class PredicateAnimationsData<TRowData, TPredicateData> : IPredicateAnimationsData<TRowData, TPredicateData>
		{
			public                              PredicateAnimationsData( TPredicateData                           predicate_data,
																		 IReadOnlyList<CellAnimation>          cell_animations,
																		 IReadOnlyList<RowAnimation>           row_animations,
																		 IReadOnlyList<SoundNotification>      sound_notifications )
			{
				this.predicate_data        = predicate_data;
				this.cell_animations       = cell_animations;
				this.row_animations        = row_animations;
				this.sound_notifications   = sound_notifications;
			}

			public TPredicateData             predicate_data       { get; }
			public IReadOnlyList<CellAnimation> cell_animations    { get; }
			public IReadOnlyList<RowAnimation>  row_animations     { get; }
			public IReadOnlyList<SoundNotification> sound_notifications { get; }
		}

		public static IPredicateAnimationsData<T, TPredicateData> create_data<T, TPredicateData>( TPredicateData                               predicate_data,
																								  IReadOnlyList<CellAnimation>          cell_animations,
																								  IReadOnlyList<RowAnimation>           row_animations,
																								  IReadOnlyList<SoundNotification>      sounds )
			=> new PredicateAnimationsData<T, TPredicateData>( predicate_data, cell_animations, row_animations, sounds );

		/// <summary>
		/// Lazy iterator: yields every row animation before any cell animation, wrapping each with
		/// col_lookup, and creates new wrappers on each enumeration.
		/// </summary>
		public static IEnumerable<AnimationDefinitionWrapper<TRow>> flat_definitions<TRow, TRowData>( IEnumerable<RowAnimation> row_animations, IEnumerable<CellAnimation> cell_animations, Func<string, IGridColumn<TRow>> col_lookup )
			where TRow : IRowVM
		{
			foreach( var row_animation in row_animations )
			{
				yield return new AnimationDefinitionWrapper<TRow>( new AnimationDefinition { row = row_animation }, col_lookup );
			}

			foreach( var cell_animation in cell_animations )
			{
				yield return new AnimationDefinitionWrapper<TRow>( new AnimationDefinition { cell = cell_animation }, col_lookup );
			}
		}
	}

	class PredicateAnimator<TRow, TRowData> where TRow : IAnimatableRowVM<TRowData>
	{
		readonly 	TRow								   _row;
		/// <summary>
		/// Maps each predicate to the set of animations it triggers; set_predicate_animations
		/// replaces it wholesale.
		/// </summary>
		private		SetMap<IPredicate<TRowData>, AnimationDefinitionWrapper<TRow>> _predicate_animation_map         = new SetMap<IPredicate<TRowData>, AnimationDefinitionWrapper<TRow>>();
		/// <summary>
		/// Predicates that have already fired; only set_predicate_animations clears this set, so a
		/// predicate fires at most once per map until then.
		/// </summary>
		private		HashSet<IPredicate<TRowData>>		   _active_predicates            = new HashSet<IPredicate<TRowData>>();
		/// <summary>
		/// Counts how many triggers hold each animation, so it is attached once and detached only
		/// when the last hold is released.
		/// </summary>
		private		RefCountMap<AnimationDefinitionWrapper<TRow>>	   _animation_ref_count                         = new RefCountMap<AnimationDefinitionWrapper<TRow>>();

		public                   PredicateAnimator( TRow row )
		{
			_row = row;
			// Subscribes before the first refresh so every later data update re-evaluates the
			// predicates.
			_row.add_updated( _ => _refresh() );

			_refresh();
		}

		public void set_predicate_animations( SetMap<IPredicate<TRowData>, AnimationDefinitionWrapper<TRow>> predicate_animations )
		{
			// Resets fired state and counts and strips attached animations before swapping maps,
			// so the new map starts from a blank row.
			_active_predicates.Clear();
			_animation_ref_count.Clear();

			_row.row_animations.Clear();
			foreach( var store in _row.cell_stores )
			{
				store.animations.Clear();
			}

			_predicate_animation_map = predicate_animations;
			_refresh();
		}

		void _refresh()
		{
			var animation_clear_map = new SetMap<TimeSpan, AnimationDefinitionWrapper<TRow>>();
			var timed_counted       = new HashSet<AnimationDefinitionWrapper<TRow>>();
			foreach( var gs in _predicate_animation_map )
			{
				// HashSet.Add returns false for a predicate that already fired, so a trigger that
				// stays true does not attach its animations again.
				if( gs.Key.trigger( _row.current_data ) && _active_predicates.Add( gs.Key ) )
				{
					foreach( var anim in gs )
					{
						var timer = anim.def.get_duration();
						if( timer != null )
						{
							// Timed animations are grouped by duration so each group gets one
							// delayed clear.
							animation_clear_map.add( timer.Value, anim );
						}

						// timed_counted lets a timed animation take at most one count per refresh
						// even when several newly triggered predicates share it; untimed ones are
						// counted once per predicate and get no scheduled release here. The
						// animation is attached only when the increment reports its key as newly
						// added.
						if( ( timer == null || timed_counted.Add( anim ) ) && _animation_ref_count.increment_adds_key( anim ) )
						{
							switch( anim.def.animation_type )
							{
								case AnimationDefinition.AnimationTypeOneofCase.Row:  _row.row_animations.Add( anim.def.row );                     break;
								case AnimationDefinition.AnimationTypeOneofCase.Cell: anim.column.get_cell_store( _row ).animations.Add( anim.def.cell ); break;
							}
						}
					}
				}
			}

			foreach( var gs in animation_clear_map )
			{
				// Runs after the group's duration; an animation is detached only when its
				// decrement drops the key, and the row is invalidated only if something was
				// detached.
				TaskHelper.DelayActionThreadSafe( gs.Key, () =>
				{
					bool cleared = false;
					foreach( var anim in gs )
					{
						if( _animation_ref_count.decrement_removes_key( anim ) )
						{
							cleared = true;
							switch( anim.def.animation_type )
							{
								case AnimationDefinition.AnimationTypeOneofCase.Row:  _row.row_animations.Remove( anim.def.row );                     break;
								case AnimationDefinition.AnimationTypeOneofCase.Cell: anim.column.get_cell_store( _row ).animations.Remove( anim.def.cell ); break;
							}
						}
					}

					if( cleared ) _row.raise_invalidated();
				} );
			}

			// Invalidates unconditionally, even when no predicate newly triggered.
			_row.raise_invalidated();
		}
	}
}
