/*
 * Price entry control whose template must supply a TextBox and a TickUpDown. Edits to the text are
 * parsed into the double Value. Changes to Value are formatted back into the text, using the
 * contract spec when one is set. A shared gate keeps each direction from re-triggering the other.
 * Tick commands step Value by the spec's tick rules, and arrow-key settings are held until the
 * template provides the TickUpDown that uses them.
 */
using briribex.api;
using pelvario.ui.utilities;
using pelvario.spark;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using pelvario.ui.controls;
using pelvario.ui.extensions;
using pelvario.ui.utility;
using briribex.utils;
using System.Globalization;
using System.Linq;

namespace pelvario.ui.spark
{
	class PriceEntryControl : Control
	{
		public double Value { get { return (double) GetValue (ValueProperty); } set { SetValue (ValueProperty, value); } }
		public double TickDefaultValue { get { return (double) GetValue (TickDefaultValueProperty); } set { SetValue (TickDefaultValueProperty, value); } }
		public ICommand? TickUpCommand { get { return GetValue (TickUpCommandProperty) as ICommand; } private set { SetValue (TickUpCommandPropertyKey, value); } }
		public ICommand? TickDownCommand { get { return GetValue (TickDownCommandProperty) as ICommand; } private set { SetValue (TickDownCommandPropertyKey, value); } }
		public ContractSpecificationImmutable? ContractSpec { get { return GetValue (ContractSpecProperty) as ContractSpecificationImmutable?; } set { SetValue (ContractSpecProperty, value); } }
		public bool AlwaysReformatOnSpecChange { get; set; }
		public bool EnableArrowKeyTick { get { return _enable_arrow_key_tick.value; } set { _enable_arrow_key_tick.value = value; } }
		public ModifierKeys ArrowKeyTickModifiers { get { return _arrow_key_tick_modifiers.value; } set { _arrow_key_tick_modifiers.value = value; } }
		public ModifierKeys ArrowKeyTickAltModifiers { get { return _arrow_key_tick_alt_modifiers.value; } set { _arrow_key_tick_alt_modifiers.value = value; } }
		static PriceEntryControl ()
		{
			// Bindings to Value are two-way unless told otherwise. The first callback rewrites the
			// text for the new value. The second records the unrounded input in _raw_value and
			// returns the value to store, snapped to the tick grid unless there is no spec or the
			// value is NaN or infinite.
			ValueProperty = WPFHelper.create_dp<double, PriceEntryControl> ("Value", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault , (o , v) => o._update_text (v) , (o , v) => {
				o._raw_value = v;
				if(o._spec == null || v.IsNaNOrInfinity ())
					{
						return v;
					}
				var t = (double) TickUtils.round_to_tick (o._spec.Value , (decimal) v);
				// If snapping only moves the value by floating-point noise, the value is kept
				// exactly as typed, so the text is not rewritten under the user.
				return MathUtils.epsilon_equals (t , v) ? v : t;
			} , double.NaN);
			TickDefaultValueProperty = DependencyProperty.Register ("TickDefaultValue" , typeof (double) , typeof (PriceEntryControl) , new PropertyMetadata (0.0));
			TickUpCommandPropertyKey = DependencyProperty.RegisterReadOnly ("TickUpCommand" , typeof (ICommand) , typeof (PriceEntryControl) , new PropertyMetadata ((PropertyChangedCallback?) null));
			TickUpCommandProperty = TickUpCommandPropertyKey.DependencyProperty;
			TickDownCommandPropertyKey = DependencyProperty.RegisterReadOnly ("TickDownCommand" , typeof (ICommand) , typeof (PriceEntryControl) , new PropertyMetadata ((PropertyChangedCallback?) null));
			TickDownCommandProperty = TickDownCommandPropertyKey.DependencyProperty;
			ContractSpecProperty = WPFHelper.create_dp<ContractSpecificationImmutable?, PriceEntryControl> ("ContractSpec" , (o , v) => {
				o._spec = v;
				// _raw_value stays null until a value has passed through the snapping callback.
				// Otherwise the original unrounded input is re-applied, so it is snapped to the
				// new spec's ticks rather than the old spec's result.
				if(o._raw_value != null)
					{
						o.SetCurrentValue (ValueProperty , o._raw_value.Value);
						// If the re-snapped value equals the old one, WPF raises no change and the
						// text keeps the old spec's formatting; this flag forces a reformat.
						if(o.AlwaysReformatOnSpecChange)
							{
								o._update_text ();
							}
					}
			} , SecurityDataHelper.Defaults.ContractSpecificationImmutable);
			DefaultStyleKeyProperty.OverrideMetadata (typeof (PriceEntryControl) , new FrameworkPropertyMetadata (typeof (PriceEntryControl)));
		}

		public PriceEntryControl ()
		{
			// The change callback does not run for the default value, so the default spec is
			// copied into _spec here.
			_spec = ContractSpec;
			// The propagator lambda treats this control as the target and the template's
			// TickUpDown as the value, handing that TickUpDown to the three arrow-key propagators.
			_explicit_props.target = this;
			TickUpCommand = new DelegateCommand (_tick_up);
			TickDownCommand = new DelegateCommand (_tick_down);
		}

		private readonly PropertyUpdateGate _price_text_gate = new PropertyUpdateGate ("Already updating property.");
		private LazyPropagator<TickUpDown , PriceEntryControl> _explicit_props = new LazyPropagator<TickUpDown , PriceEntryControl> ((t , v) => {
			t._enable_arrow_key_tick.target = v;
			t._arrow_key_tick_modifiers.target = v;
			t._arrow_key_tick_alt_modifiers.target = v;
		});
		/// <summary>
		/// Arrow-key ticking defaults to enabled, with no modifiers and an alternate modifier of
		/// Alt. Values set on this control are kept here and written to the TickUpDown through
		/// these lambdas.
		/// </summary>
		private LazyPropagator<bool , TickUpDown> _enable_arrow_key_tick = new LazyPropagator<bool , TickUpDown> ((t , v) => t.EnableArrowKeyTick = v , true);
		private LazyPropagator<ModifierKeys , TickUpDown> _arrow_key_tick_modifiers = new LazyPropagator<ModifierKeys , TickUpDown> ((t , v) => t.ArrowKeyTickModifiers = v , ModifierKeys.None);
		private LazyPropagator<ModifierKeys , TickUpDown> _arrow_key_tick_alt_modifiers = new LazyPropagator<ModifierKeys , TickUpDown> ((t , v) => t.ArrowKeyTickAltModifiers = v , ModifierKeys.Alt);
		private TickUpDown? _tick_up_down { get { return _explicit_props.value; } set { _explicit_props.value = value; } }
		private ContractSpecificationImmutable? _spec;
		private TextBox? _text;
		private IDisposable? _text_hooks;
		private double? _raw_value;

		public override void OnApplyTemplate ()
		{
			_tick_up_down = this.assert_template_child<TickUpDown> ("PART_TickUpDown");
			_text = this.assert_template_child<TextBox> ("_text");
			// Copies the control's key bindings onto the inner TextBox so the same shortcuts work
			// while the user is typing.
			_text.InputBindings.AddRange (InputBindings.OfType<KeyBinding> ());
			// Replaces any earlier subscription held in _text_hooks, so a reapplied template does
			// not leave handlers on an old TextBox.
			Disposable.replace (ref _text_hooks , _text.SubscribeTextChanged ((s , e) => _update_value ()));
			_update_text ();
		}

		private void _tick_up ()
		{
			var v = Value;
			// A NaN value means the field is empty, so the first tick starts from
			// TickDefaultValue. For example, with the default of 0 the first click sets 0 rather
			// than stepping.
			if(double.IsNaN (v))
				{
					SetCurrentValue (ValueProperty , TickDefaultValue);
					return;
				}
			var spec = ContractSpec;
			if(spec != null)
				{
					// ContractSpec is a nullable struct, so .Value gives the spec whose tickup
					// computes the next price.
					SetCurrentValue (ValueProperty , spec.Value.tickup (v));
					return;
				}
			SetCurrentValue (ValueProperty , TickDefaultValue);
		}

		private void _tick_down ()
		{
			var v = Value;
			if(double.IsNaN (v))
				{
					SetCurrentValue (ValueProperty , TickDefaultValue);
					return;
				}
			var spec = ContractSpec;
			if(spec != null)
				{
					SetCurrentValue (ValueProperty , spec.Value.tickdown (v));
					return;
				}
			SetCurrentValue (ValueProperty , TickDefaultValue);
		}

		private void _update_text ()
		{
			_update_text (Value);
		}

		private void _update_text (double v)
		{
			if(_text != null)
				{
					// Writing Text raises TextChanged and so calls _update_value. Both run through
					// the same gate, so that echo does not feed back into Value while this write
					// is in progress.
					_price_text_gate.try_update (() => _text.Text = _spec != null ? _spec.Value.format (v) : v.ToString ());
				}
		}

		private void _update_value ()
		{
			_price_text_gate.try_update (() => {
				double v;
				if(_spec != null)
					{
						// With a spec, parsing follows the contract's own price format.
						v = _spec.Value.parse (_text!.Text , 1 , "-");
					}
				else if(!double.TryParse (_text!.Text , NumberStyles.Any , CultureInfo.CurrentCulture , out v))
					{
						v = double.NaN;
					}
				// Value is only set when the parsed number differs from the current one.
				WPFHelper.set_current_if_changed (this , ValueProperty , v);
			});
		}

		/// <summary>
		/// These fields are assigned in the static constructor above, which runs before any
		/// instance is created.
		/// </summary>
		public static readonly DependencyProperty ValueProperty;
		public static readonly DependencyProperty TickDefaultValueProperty;
		/// <summary>
		/// The keys stay private, so only this class can set the two tick commands, which the
		/// constructor does.
		/// </summary>
		private static readonly DependencyPropertyKey TickUpCommandPropertyKey;
		public static readonly DependencyProperty TickUpCommandProperty;
		private static readonly DependencyPropertyKey TickDownCommandPropertyKey;
		public static readonly DependencyProperty TickDownCommandProperty;
		public static readonly DependencyProperty ContractSpecProperty;
	}
}
