/*
 * A lookless control for a titled section of parameters whose description can be shown or hidden.
 * Its static constructor points the default style key at its own type, so its look comes from a
 * style keyed on ParameterSectionView. Each instance builds its own toggle command and exposes it
 * through a read-only dependency property that only this class can set. The command flips
 * ShowDescription, which starts false.
 */
namespace pelvario.ui.spark
{
	using pelvario.ui.utility;
	using System;
	using System.Windows;
	using System.Windows.Automation.Peers;
	using System.Windows.Controls;
	using System.Windows.Input;

	internal class ParameterSectionView : Control
	{
		static ParameterSectionView()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(ParameterSectionView), new FrameworkPropertyMetadata(typeof(ParameterSectionView)));
		}

		public static readonly DependencyProperty SectionTitleProperty =
			DependencyProperty.Register(nameof(SectionTitle), typeof(string), typeof(ParameterSectionView), new PropertyMetadata(String.Empty));

		public static readonly DependencyProperty DescriptionProperty =
			DependencyProperty.Register(nameof(Description), typeof(string), typeof(ParameterSectionView), new PropertyMetadata(String.Empty));

		public static readonly DependencyProperty ShowDescriptionProperty =
			DependencyProperty.Register(nameof(ShowDescription), typeof(bool), typeof(ParameterSectionView), new PropertyMetadata(false));

		/// <summary>
		/// The key stays private, so outside code and XAML can read the command but not replace it.
		/// </summary>
		private static readonly DependencyPropertyKey ToggleShowDescriptionPropertyKey =
			DependencyProperty.RegisterReadOnly(nameof(ToggleShowDescription), typeof(ICommand), typeof(ParameterSectionView), new PropertyMetadata());
		public static readonly DependencyProperty ToggleShowDescriptionProperty =
			ToggleShowDescriptionPropertyKey.DependencyProperty;


		public string SectionTitle
		{
			get { return GetValue(SectionTitleProperty) as string; }
			set { SetValue(SectionTitleProperty, value); }
		}

		public string Description
		{
			get { return GetValue(DescriptionProperty) as string; }
			set { SetValue(DescriptionProperty, value); }
		}

		public bool ShowDescription
		{
			get { return (bool)GetValue(ShowDescriptionProperty); }
			set { SetValue(ShowDescriptionProperty, value); }
		}

		public ICommand ToggleShowDescription
		{
			get { return GetValue(ToggleShowDescriptionPropertyKey.DependencyProperty) as ICommand; }
			private set { SetValue(ToggleShowDescriptionPropertyKey, value); }
		}

		public ParameterSectionView()
		{
			// Each call inverts the current value, so two invocations return ShowDescription to
			// where it started.
			ToggleShowDescription = new DelegateCommand(() => {
				ShowDescription = !ShowDescription;
			});
		}
	}
}
