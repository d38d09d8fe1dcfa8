/*
 * Keeps a quantity measure, which is either an absolute whole number or a ratio, in step with
 * three separate bindable properties: the case, the absolute value and the ratio value. Each of
 * the four dependency properties has a change callback, registered in the static constructor, that
 * either rebuilds the measure or unpacks it, and then sets the other properties with
 * SetCurrentValue. All of these callbacks go through one shared update gate. The value of a case
 * that is not currently selected is kept in one of two cache fields, so switching back to that
 * case brings the last value back. Template tick controls receive the arrow key tick settings
 * through a chain of lazy propagators.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using briribex.spark;
using pelvario.ui.controls;
using pelvario.ui.converters;
using pelvario.ui.utilities;
using pelvario.ui.utility;
using WPFValueConverter = System.Windows.Data.IValueConverter;
using QuantityOneofCase = briribex.spark.QuantityMeasure.QuantityOneofCase;

namespace pelvario.ui.spark.algo
{
	internal partial class QuantityMeasureControl : Control
	{
		static QuantityMeasureControl()
		{
			QuantityCaseVisualStateConverter = ValueConverter.create<QuantityMeasure.QuantityOneofCase, string>(VisualStateNames.QuantityCase.fmt_state_name);

			// When the case changes, the value of the case being left is saved into its cache, and
			// the cached value of the new case is written into a copy of the measure. Example:
			// with Absolute at 5 and the ratio cache still at 1, switching to Ratio stores 5 in
			// _cached_absolute and sets both the measure's Ratio and the Ratio property to 1.
			// Switching back later restores 5. The default case is taken from
			// _default_quantity_measure.
			QuantityCaseProperty = WPFHelper.create_dp<QuantityMeasure.QuantityOneofCase, QuantityMeasureControl>(nameof(QuantityCase), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
					(o, oldval, newval) => o._update_gate.try_update(delegate
			{
				// The current measure is immutable, so a mutable clone is edited and a new
				// immutable measure is published. A null measure starts from a new, empty
				// QuantityMeasure.
				var quantity_measure = o.QuantityMeasure?.CloneToMutable() ?? new QuantityMeasure();

				switch (oldval)
				{
					case QuantityOneofCase.Absolute:
						o._cached_absolute = quantity_measure.Absolute;
						break;
					case QuantityOneofCase.Ratio:
						o._cached_ratio = quantity_measure.Ratio;
						break;
				}

				// Loads the remembered value of the new case into both the measure and its own
				// property. For None, the measure's value is cleared.
				switch (newval)
				{
					case QuantityOneofCase.None:
						quantity_measure.ClearQuantity();
						break;
					case QuantityOneofCase.Absolute:
						quantity_measure.Absolute = o._cached_absolute;
						o.SetCurrentValue(AbsoluteProperty, o._cached_absolute);
						break;
					case QuantityOneofCase.Ratio:
						quantity_measure.Ratio = o._cached_ratio;
						o.SetCurrentValue(RatioProperty, o._cached_ratio);
						break;
				}

				// Publishing the rebuilt measure raises QuantityMeasureProperty's own callback,
				// which runs through the same _update_gate.
				o.SetCurrentValue(QuantityMeasureProperty, new QuantityMeasureImmutable(quantity_measure));
			}), _default_quantity_measure.QuantityCase);

			// Editing the absolute value writes it into a copy of the measure, selects the
			// Absolute case and puts the Ratio property back to the cached ratio.
			AbsoluteProperty = WPFHelper.create_dp<long, QuantityMeasureControl>(nameof(Absolute), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
					(o, v) => o._update_gate.try_update(delegate
			{
				var quantity_measure = o.QuantityMeasure?.CloneToMutable() ?? new QuantityMeasure();
				quantity_measure.Absolute = v;

				o.SetCurrentValue(QuantityMeasureProperty, new QuantityMeasureImmutable(quantity_measure));
				o.SetCurrentValue(QuantityCaseProperty, QuantityOneofCase.Absolute);
				o.SetCurrentValue(RatioProperty, o._cached_ratio);
			}), _default_absolute);

			// Mirrors the absolute callback: the new ratio replaces the measure's quantity, the
			// case becomes Ratio and the Absolute property goes back to _cached_absolute. Ratio
			// defaults to 1.
			RatioProperty = WPFHelper.create_dp<double, QuantityMeasureControl>(nameof(Ratio), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
					(o, v) => o._update_gate.try_update(delegate
			{
				var quantity_measure = o.QuantityMeasure?.CloneToMutable() ?? new QuantityMeasure();
				quantity_measure.Ratio = v;
				o.SetCurrentValue(QuantityMeasureProperty, new QuantityMeasureImmutable(quantity_measure));
				o.SetCurrentValue(QuantityCaseProperty, QuantityOneofCase.Ratio);
				o.SetCurrentValue(AbsoluteProperty, o._cached_absolute);
			}), _default_ratio);

			// When the whole measure is replaced, the value of the old measure's case is cached.
			// Then the new measure's value is copied into the matching property and its case into
			// QuantityCase. Example: replacing an Absolute 7 measure with a Ratio 0.5 measure
			// stores 7 in _cached_absolute, then sets Ratio to 0.5 and QuantityCase to Ratio.
			QuantityMeasureProperty = WPFHelper.create_dp<QuantityMeasureImmutable?, QuantityMeasureControl>(nameof(QuantityMeasure), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
					(o, oldval, newval) => o._update_gate.try_update(delegate
			{
				if (oldval != null)
				{
					switch (oldval.Value.QuantityCase)
					{
						case QuantityOneofCase.Absolute:
							o._cached_absolute = oldval.Value.Absolute;
							break;
						case QuantityOneofCase.Ratio:
							o._cached_ratio = oldval.Value.Ratio;
							break;
					}
				}

				if (newval != null)
				{
					switch (newval.Value.QuantityCase)
					{
						case QuantityOneofCase.Absolute:
							o.SetCurrentValue(AbsoluteProperty, newval.Value.Absolute);
							break;
						case QuantityOneofCase.Ratio:
							o.SetCurrentValue(RatioProperty, newval.Value.Ratio);
							break;
					}

					o.SetCurrentValue(QuantityCaseProperty, newval.Value.QuantityCase);
				}
				else
				{
					// A null measure leaves Absolute and Ratio as they were and only sets the case
					// to None.
					o.SetCurrentValue(QuantityCaseProperty, QuantityOneofCase.None);
				}
			}), _default_quantity_measure);

			// Makes WPF look up this control's default style by its own type in the theme
			// dictionary, instead of using the base Control style.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(QuantityMeasureControl), new FrameworkPropertyMetadata(typeof(QuantityMeasureControl)));
		}

		#region Dependency Properties

		/// <summary>
		///     Holds the name of the column associated with the quantity's column. Can be empty.
		/// </summary>
		public static readonly DependencyProperty HeaderColNameProperty = DependencyProperty.Register(nameof(HeaderColName), typeof(string), typeof(QuantityMeasureControl));

		/// <summary>
		/// OnApplyTemplate uses this value as the SharedSizeGroup of the first column of the
		/// template's Root grid. Null leaves that column as the template defines it.
		/// </summary>
		public string HeaderColName
		{
			get => GetValue(HeaderColNameProperty) as string;
			set => SetValue(HeaderColNameProperty, value);
		}

		/// <summary>
		///     Holds which type of quantity measure this is.
		/// </summary>
		public static readonly DependencyProperty QuantityCaseProperty;

		/// <summary>
		/// Turns a QuantityOneofCase into its visual state name through
		/// VisualStateNames.QuantityCase.fmt_state_name, so Absolute becomes
		/// "QuantityCaseAbsolute".
		/// </summary>
		public static readonly WPFValueConverter QuantityCaseVisualStateConverter;

		public QuantityMeasure.QuantityOneofCase QuantityCase
		{
			get => (QuantityMeasure.QuantityOneofCase) GetValue(QuantityCaseProperty);
			set =>  SetValue(QuantityCaseProperty, value);
		}

		/// <summary>
		///     Holds the absolute control value. Has no meaning when QuantityCase != QuantityMeasure.QuantityOneofCase.Absolute.
		/// </summary>
		public static readonly DependencyProperty AbsoluteProperty;

		public long Absolute
		{
			get => (long) GetValue(AbsoluteProperty);
			set => SetValue(AbsoluteProperty, value);
		}

		/// <summary>
		///     Holds the relative control value. Has no meaning when QuantityCase != QuantityMeasure.QuantityOneofCase.Ratio.
		/// </summary>
		public static readonly DependencyProperty RatioProperty;

		public double Ratio
		{
			get => (double) GetValue(RatioProperty);
			set => SetValue(RatioProperty, value);
		}

		/// <summary>
		///     Holds the quantity measure, either absolute or ratio.
		/// </summary>
		public static readonly DependencyProperty QuantityMeasureProperty;

		/// <summary>
		/// Null means there is no measure, and the change callback then sets QuantityCase to None.
		/// </summary>
		public QuantityMeasureImmutable? QuantityMeasure
		{
			get => GetValue(QuantityMeasureProperty) as QuantityMeasureImmutable?;
			set => SetValue(QuantityMeasureProperty, value);
		}

		#endregion Dependency Properties

		#region Arrow Key Tick Properties Extensions

		/// <summary>
		/// Shared by all four property change callbacks, which set one another's properties.
		/// </summary>
		private readonly PropertyUpdateGate _update_gate = new PropertyUpdateGate("Already updating property.");

		/// <summary>
		/// Its action runs with this control as target and the pair of tick controls as value. It
		/// makes that pair the target of the three settings propagators below.
		/// </summary>
		private LazyPropagator<(TickUpDownUInt TickUpDownUInt, TickUpDownDouble TickUpDownDouble), QuantityMeasureControl> _explicit_props =
				new LazyPropagator<(TickUpDownUInt TickUpDownUInt, TickUpDownDouble TickUpDownDouble), QuantityMeasureControl>((t, v) =>
				{
					t._enable_arrow_key_tick.target = v;
					t._arrow_key_tick_modifiers.target = v;
					t._arrow_key_tick_alt_modifiers.target = v;
				});

		/// <summary>
		/// Applies the arrow key tick switch to whichever of the two tick controls exists. Either
		/// one is null when the template lacks that part.
		/// </summary>
		private LazyPropagator<bool, (TickUpDownUInt TickUpDownUInt, TickUpDownDouble TickUpDownDouble)> _enable_arrow_key_tick =
				new LazyPropagator<bool, (TickUpDownUInt TickUpDownUInt, TickUpDownDouble TickUpDownDouble)>((t, v) =>
				{
					if (t.TickUpDownUInt != null)
					{
						t.TickUpDownUInt.EnableArrowKeyTick = v;
					}

					if (t.TickUpDownDouble != null)
					{
						t.TickUpDownDouble.EnableArrowKeyTick = v;
					}
				}, true);

		/// <summary>
		/// Same pattern as _enable_arrow_key_tick, but for the modifier keys. The alt variant below
		/// is built the same way.
		/// </summary>
		private LazyPropagator<ModifierKeys, (TickUpDownUInt TickUpDownUInt, TickUpDownDouble TickUpDownDouble)> _arrow_key_tick_modifiers =
				new LazyPropagator<ModifierKeys, (TickUpDownUInt TickUpDownUInt, TickUpDownDouble TickUpDownDouble)>((t, v) =>
				{
					if (t.TickUpDownUInt != null)
					{
						t.TickUpDownUInt.ArrowKeyTickModifiers = v;
					}

					if (t.TickUpDownDouble != null)
					{
						t.TickUpDownDouble.ArrowKeyTickModifiers = v;
					}
				}, ModifierKeys.None);

		private LazyPropagator<ModifierKeys, (TickUpDownUInt TickUpDownUInt, TickUpDownDouble TickUpDownDouble)> _arrow_key_tick_alt_modifiers =
				new LazyPropagator<ModifierKeys, (TickUpDownUInt TickUpDownUInt, TickUpDownDouble TickUpDownDouble)>((t, v) =>
				{
					if (t.TickUpDownUInt != null)
					{
						t.TickUpDownUInt.ArrowKeyTickAltModifiers = v;
					}

					if (t.TickUpDownDouble != null)
					{
						t.TickUpDownDouble.ArrowKeyTickAltModifiers = v;
					}
				}, ModifierKeys.Alt);

		public bool EnableArrowKeyTick
		{
			get => _enable_arrow_key_tick.value;
			set => _enable_arrow_key_tick.value = value;
		}

		public ModifierKeys ArrowKeyTickModifiers
		{
			get => _arrow_key_tick_modifiers.value;
			set => _arrow_key_tick_modifiers.value = value;
		}

		public ModifierKeys ArrowKeyTickAltModifiers
		{
			get => _arrow_key_tick_alt_modifiers.value;
			set => _arrow_key_tick_alt_modifiers.value = value;
		}

		public QuantityMeasureControl()
		{
			// Sets this control as the target of the first link in the propagator chain, and
			// OnApplyTemplate later supplies the template parts as its value.
			_explicit_props.target = this;
		}

		#endregion Arrow Key Tick Properties Extensions

		public override void OnApplyTemplate()
		{
			object colname;
			string colname_str;
			// Only a non-null name combined with a Grid named Root applies the group, so controls
			// that use the same name share that column's width inside a shared size scope. The
			// grid needs at least one column definition.
			if ((colname = HeaderColName) != null && (colname_str = colname as string) != null && GetTemplateChild("Root") is Grid root)
			{
				root.ColumnDefinitions[0].SharedSizeGroup = colname_str;
			}

			// A missing part gives null. The pair is passed on anyway, and each setting propagator
			// checks for null before setting a control.
			var absolute = GetTemplateChild("PART_Absolute_TickUpDown") as TickUpDownUInt;
			var ratio = GetTemplateChild("PART_Ratio_TickUpDown") as TickUpDownDouble;
			_explicit_props.value = (absolute, ratio);

			// Copies the key bindings set on this control onto the inner tick controls. Other
			// kinds of input binding are not copied.
			absolute?.InputBindings.AddRange(InputBindings.OfType<KeyBinding>());
			ratio?.InputBindings.AddRange(InputBindings.OfType<KeyBinding>());
		}

		private const long _default_absolute = 0;
		/// <summary>
		/// These seed both the caches and the defaults of the Absolute and Ratio properties.
		/// </summary>
		private const double _default_ratio = 1;

		private long _cached_absolute = _default_absolute;
		private double _cached_ratio = _default_ratio;

		/// <summary>
		/// Serves as the default for QuantityMeasureProperty, and its case is the default for
		/// QuantityCaseProperty.
		/// </summary>
		private static readonly QuantityMeasureImmutable _default_quantity_measure = new QuantityMeasureImmutable(new QuantityMeasure { Absolute = 0 });

		private static class VisualStateNames
		{
			public static class QuantityCase
			{
				public const string GroupName = nameof(QuantityCase);

				/// <summary>
				/// Joins the group name and the case name, so None gives "QuantityCaseNone".
				/// </summary>
				public static string fmt_state_name(QuantityMeasure.QuantityOneofCase quantity_case)
				{
					return $"{GroupName}{quantity_case}";
				}

				public static readonly string None = fmt_state_name(QuantityOneofCase.None);
				public static readonly string Absolute = fmt_state_name(QuantityOneofCase.Absolute);
				public static readonly string Ratio = fmt_state_name(QuantityOneofCase.Ratio);
			}
		}
	}
}
