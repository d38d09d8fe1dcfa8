/*
 * Holds a nullable size and lets calculator button clicks, commands and an optional stream of
 * button arrays change it. A click replaces the value when Shift is held or the amount is 0. With
 * Ctrl held it subtracts, flooring at zero. Otherwise it adds, and a null value takes the clicked
 * amount. validate rejects a null or zero value and flashes an error on it.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Windows.Input;
using briribex.api;
using pelvario;
using pelvario.config;
using pelvario.ui;
using pelvario.ui.converters;
using pelvario.ui.shell;
using static pelvario.APIExtensions;
using briribex.config;
using pelvario.ui.controls;
using NLog;

namespace pelvario.spark
{
	public class CalculatorLogic : DisposableViewModelBase
	{
		private readonly UserProperty<long?> _value;

		private int[] _buttons;

		public CalculatorLogic(long? initial_size)
		{
			_value = new UserProperty<long?>( backing("value", initial_size) );
		}

		public CalculatorLogic(long? initial_size, IObservable<int[]> buttons_source) : this(initial_size)
		{
			// Keeps the subscription in _dispose; each array the source emits replaces buttons.
			_dispose = buttons_source.Subscribe( newval => { buttons = newval; } );
		}

		public long? value
		{
			get { return _value.Value; }
			set { _value.Value = value; }
		}

		public bool value_setter_called { get { return _value.setter_called; } }

		public IObservable<long?> value_observable
		{
			// Projects each emitted pair onto its second item, the new value.
			get { return _value.Select(vals => vals.Item2); }
		}

		public int[] buttons
		{
			set { this.Set(ref _buttons, value); }
			get { return _buttons; }
		}

		public ICommand click
		{
			// Each get builds a new command bound to handle_calculator_click.
			get { return new DelegateCommand<long>(handle_calculator_click); }
		}

		public ICommand set_value_command
		{
			get { return new DelegateCommand<long>(v => { _value.Value = v; }); }
		}

		public ICommand clear
		{
			get { return new DelegateCommand(() => { _value.Value = null; }); }
		}

		public IObservable<long?> observe_current(bool start_immediately = false)
		{
			return _value.observe_current(start_immediately);
		}

		public void bypass_value_setter( long value )
		{
			_value.bypass_setter(value);
		}

		public bool validate()
		{
			if (!value.HasValue || value == 0)
			{
			    flash_error(nameof(value)).ignore();
				return false;
			}
			return true;
		}

		public void flash_error()
		{
			flash_error( nameof(value) ).ignore();
		}

		private void handle_calculator_click( long value )
		{
			// Shift or a 0 button wins over Ctrl, so Ctrl+Shift+5 sets 5.
			if (Keyboard.IsKeyDown( Key.LeftShift ) || Keyboard.IsKeyDown( Key.RightShift ) || value == 0)
			{
				_value.Value = value;
			}
			else if (KeyboardExtensions.IsCtrlDown())
			{
				// Ctrl with no value gives 0 rather than a negative or null.
				if (_value.Value == null )
				{
					_value.Value = 0;
					return;
				}
				// Subtracting more than the value gives 0: 5 minus 10 gives 0, while 10 minus 5
				// gives 5.
				if (value > _value.Value)
				{
					_value.Value = 0;
					return;
				}
				_value.Value = _value.Value - value;
			}
			else
			{
				if (_value.Value == null)
				{
					_value.Value = value;
					return;
				}
				_value.Value = _value.Value + value;
			}
		}
	}
}
