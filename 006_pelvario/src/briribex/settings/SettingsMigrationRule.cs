/*
 * Runs settings migration rules in sequence, each rule seeing the output of those before it, and
 * reports whether any of them changed the value. merge packs a list of rules into a single rule
 * with the same chaining, and wrap lifts a rule written for an inner part of a settings object to
 * the whole object by reading that part with a getter and rebuilding the outer value with a
 * setter.
 */
using System;
using System.Collections.Generic;

using briribex.utils;

namespace briribex.settings
{
	public interface ISettingsMigrationRule<T>
	{
		//returns true and outputs the new 'cleaned' settings object if this rule applies; false otherwise
		bool apply(T settings, out T new_settings);
	}

	internal static class SettingsMigrationHelper
	{
		/// <summary>
		/// Order matters: a later rule receives the value produced by an earlier one. When no rule
		/// applies, including an empty list, new_settings is default(T), so callers must check the
		/// return value before using it.
		/// </summary>
		public static bool apply<T>(T settings, IEnumerable<ISettingsMigrationRule<T>> migration_rules, out T new_settings)
		{
			bool applied = false;
			foreach(var rule in migration_rules)
			{
				T migratedSettings;
				if(rule.apply(settings, out migratedSettings))
				{
					settings = migratedSettings;
					applied = true;
				}
			}
			new_settings = applied ? settings : default(T);
			return applied;
		}

		/// <summary>
		/// Leaves settings untouched when no rule applies.
		/// </summary>
		public static void apply_quiet<T>(ref T settings, IEnumerable<ISettingsMigrationRule<T>> migration_rules)
		{
			T new_settings;
			if(apply(settings, migration_rules, out new_settings))
				settings = new_settings;
		}
		
		//this glorious method allows you to compose multiple rules and represent them as they would be only one
		public static ISettingsMigrationRule<T> merge<T>(this IEnumerable<ISettingsMigrationRule<T>> rules) => new MergeWrapper<T>(rules);
		
		//this method lifts a rule declared on an inner settings value to the outer settings value
		public static ISettingsMigrationRule<TOuter> wrap<TInner, TOuter>(this ISettingsMigrationRule<TInner> rule, 
			IImmutableProperty<TOuter, TInner> propi)
		=> new SelectorWrapper<TInner, TOuter>(rule, propi.get, propi.set);

		public static ISettingsMigrationRule<TOuter> wrap<TInner, TOuter>(this ISettingsMigrationRule<TInner> rule, 
			Func<TOuter, TInner> get, Func<TOuter, TInner, TOuter> set)
		=> new SelectorWrapper<TInner, TOuter>(rule, get, set);

		private class MergeWrapper<T> : ISettingsMigrationRule<T>
		{
			/// <summary>
			/// Enumerated anew on every apply, so a lazy sequence is re-evaluated each time.
			/// </summary>
			private readonly IEnumerable<ISettingsMigrationRule<T>> _rules;
			public MergeWrapper(IEnumerable<ISettingsMigrationRule<T>> rules) { _rules = rules; }
			
			public bool apply(T settings, out T new_settings)
			{
				bool applied = false;
				foreach (var rule in _rules)
				{
					T migratedSettings;
					if (rule.apply(settings, out migratedSettings))
					{
						settings = migratedSettings;
						applied = true;
					}
				}
				new_settings = applied ? settings : default(T);
				return applied;
			}
		}
		private class SelectorWrapper<TInner, TOuter> : ISettingsMigrationRule<TOuter>
		{
			private readonly ISettingsMigrationRule<TInner> _rule;
			private readonly Func<TOuter, TInner> _get;
			private readonly Func<TOuter, TInner, TOuter> _set;

			public SelectorWrapper(ISettingsMigrationRule<TInner> rule, Func<TOuter, TInner> get, Func<TOuter, TInner, TOuter> set)
			{
				_rule	= rule;
				_get	= get;
				_set	= set;
			}

			public bool apply(TOuter settings, out TOuter new_settings)
			{
				// A null outer value is never passed to the getter or the rule; it simply reports
				// no change.
				if(settings != null)
				{
					var inner = _get(settings);
					TInner new_inner;
					if(_rule.apply(inner, out new_inner))
					{
						// The setter receives the original outer value and the migrated inner one
						// and returns the rebuilt outer value.
						new_settings = _set(settings, new_inner);
						return true;
					}
				}

				new_settings = default(TOuter);
				return false;
			}
		}
	}
}
