/*
 * Code-behind that connects the picker's four narrowing lists and its criteria list to the
 * ContractPickerModel held in DataContext. Each list's SelectionChanged passes the selected items
 * to the matching model method. In the other direction, the model's select_security_request makes
 * the view select one security in every list. The subscription to that request follows DataContext
 * changes, so only the current model drives the view.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using briribex.api;
using pelvario.ui.controls;
using pelvario.ui;
using pelvario.spark;

namespace pelvario.spark
{
	internal partial class ContractPickerView : UserControl
	{
		/// <summary>
		/// AddOwner shares DialogSkirtOKCancel's property under this type, with its own default of
		/// false.
		/// </summary>
		public static readonly DependencyProperty CloseOnOKProperty = DialogSkirtOKCancel.CloseOnOKProperty.AddOwner(
			typeof(ContractPickerView),
			new PropertyMetadata(false)
			);

		public static readonly DependencyProperty CloseOnCancelProperty = DialogSkirtOKCancel.CloseOnCancelProperty.AddOwner(
			typeof(ContractPickerView),
			new PropertyMetadata(false)
			);

		public static readonly DependencyProperty ShowDialogSkirtProperty = WPFHelper.create_dp<bool, ContractPickerView>("ShowDialogSkirt", true);

		public bool CloseOnOK {
			get { return ( bool )GetValue(CloseOnOKProperty); }
			set { SetValue(CloseOnOKProperty, value); }
		}

		public bool CloseOnCancel {
			get { return ( bool )GetValue(CloseOnCancelProperty); }
			set { SetValue(CloseOnCancelProperty, value); }
		}

		public bool ShowDialogSkirt {
			get { return ( bool )GetValue(ShowDialogSkirtProperty); }
			set { SetValue(ShowDialogSkirtProperty, value); }
		}

		/// <summary>
		/// Leaves DataContext unset so it can be inherited or assigned later, for example from
		/// XAML.
		/// </summary>
		public ContractPickerView() : this(null) {}

		public ContractPickerView(ContractPickerModel context) {
			InitializeComponent();

			// Registered before DataContext is assigned below, so a model passed to the
			// constructor is subscribed too. Unsubscribing the old model stops a replaced model
			// from still moving this view's selection.
			DataContextChanged += (sender, e) => {
				var current_context = e.OldValue as ContractPickerModel;

				if (current_context != null)
					current_context.select_security_request -= select_security_request;

				var new_context = e.NewValue as ContractPickerModel;

				if (new_context != null)
					new_context.select_security_request += select_security_request;
			};

			if (context != null)
				this.DataContext = context;

			// These run after InitializeComponent, which creates the list fields. Every handler
			// casts DataContext, so a ContractPickerModel must be in place before any selection
			// changes.
			_exchanges.SelectionChanged += exchanges_changed;
			_security_types.SelectionChanged += security_types_changed;
			_symbols.SelectionChanged += symbols_changed;
			_securities.SelectionChanged += securities_changed;
			_criteria.SelectionChanged += criteria_changed;
		}

		private void exchanges_changed(object sender, SelectionChangedEventArgs e) {
			((ContractPickerModel)this.DataContext).exchange_selection_changed(
				_exchanges.SelectedItems.Cast<Venue>());
		}

		private void security_types_changed(object sender, SelectionChangedEventArgs e) {
			((ContractPickerModel)this.DataContext).security_type_selection_changed(
				_security_types.SelectedItems.Cast<SecurityType>());
		}

		private void securities_changed(object sender, SelectionChangedEventArgs e) {
			((ContractPickerModel)this.DataContext).security_selection_changed(
				_securities.SelectedItems.Cast<SecurityImmutable>());
		}

		private void symbols_changed(object sender, SelectionChangedEventArgs e) {
			// Clearing a multi-selection raises securities_changed first, so the model hears an
			// empty security selection before the new symbols arrive.
			if (_securities.SelectionMode != SelectionMode.Single)
				_securities.SelectedItems.Clear();

			((ContractPickerModel)this.DataContext).symbol_selection_changed(
				_symbols.SelectedItems.Cast<string>());
		}

		private void criteria_changed(object sender, SelectionChangedEventArgs e) {
			((ContractPickerModel)this.DataContext).criteria_selection_changed(
				_criteria.SelectedItems.Cast<SecurityCriteriaClause>());
		}

		/// <summary>
		/// Sets the lists from broadest to narrowest. Each change raises SelectionChanged and
		/// reaches the model before the next, narrower list is set.
		/// </summary>
		private void select_security_request(SecurityImmutable security) {
			set_control_value(_exchanges, security.Exchange);
			set_control_value(_security_types, security.ContractCase);
			set_control_value(_symbols, security.Symbol);
			set_control_value(_securities, security);
		}
		
		/// <summary>
		/// SetCurrentValue changes SelectedItem without replacing a binding or local value set on
		/// it.
		/// </summary>
		internal static void set_control_value(ListBox view, object value) {
			view.SetCurrentValue(ListBox.SelectedItemProperty, value);
		}
	}
}
