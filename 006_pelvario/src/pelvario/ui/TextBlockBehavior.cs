/*
 * Attached FlashBoldOnTextChanged flag that makes a TextBlock turn bold whenever its Text changes
 * and return to normal weight 1.5 seconds later. Enabling it builds one storyboard per TextBlock.
 * It also stores, in a read-only attached property, a dependency object that begins the storyboard
 * on each Text change; that property's metadata callback is DisposeOldInitializeNew.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace pelvario.ui {
    public static class TextBlockBehavior {
		public static readonly DependencyProperty FlashBoldOnTextChangedProperty
            = DependencyProperty.RegisterAttached("FlashBoldOnTextChanged"
				, typeof(bool), typeof(TextBlockBehavior), new FrameworkPropertyMetadata(false, OnFlashBoldOnTextChangedChanged));
        public static bool GetFlashBoldOnTextChanged (TextBlock target) => (bool)target.GetValue(FlashBoldOnTextChangedProperty);
		public static void SetFlashBoldOnTextChanged (TextBlock target, bool value) => target.SetValue(FlashBoldOnTextChangedProperty, value);
		static void OnFlashBoldOnTextChangedChanged (DependencyObject d, DependencyPropertyChangedEventArgs e) {
			// The cast requires the flag to be set on a TextBlock; any other target throws here.
			var target = (TextBlock)d;
			if((bool)e.NewValue) {
				Storyboard storyboard = new Storyboard();
				ObjectAnimationUsingKeyFrames animation = new ObjectAnimationUsingKeyFrames();
				// There are two discrete frames: Bold at 0 s and Normal at 1.5 s. Each Begin
				// restarts from the first frame, so rapid edits keep the text bold.
				var keyFrame1 = new DiscreteObjectKeyFrame(FontWeights.Bold, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0)));
				var keyFrame2 = new DiscreteObjectKeyFrame(FontWeights.Normal, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(1.5)));
				animation.KeyFrames.Add(keyFrame1);
				animation.KeyFrames.Add(keyFrame2);
				storyboard.Children.Add(animation);
				Storyboard.SetTarget(animation, target);
				Storyboard.SetTargetProperty(animation, new PropertyPath(TextBlock.FontWeightProperty));
				SetFlashBoldOnTextChangedDependency(target, new FrameworkElementLifeStrongReferenceDependency(target, TextBlock.TextProperty, (_,__) => storyboard.Begin()));
			}
		}



		static readonly DependencyPropertyKey FlashBoldOnTextChangedDependencyPropertyKey
			= DependencyProperty.RegisterAttachedReadOnly("FlashBoldOnTextChangedDependency"
				, typeof(FrameworkElementLifeStrongReferenceDependency), typeof(TextBlockBehavior)
				, new PropertyMetadata(FrameworkElementLifeDependencyHelper.DisposeOldInitializeNew));
		internal static FrameworkElementLifeStrongReferenceDependency GetFlashBoldOnTextChangedDependency (DependencyObject target) => target.GetValue(FlashBoldOnTextChangedDependencyProperty) as FrameworkElementLifeStrongReferenceDependency;
		internal static void SetFlashBoldOnTextChangedDependency (DependencyObject target, FrameworkElementLifeStrongReferenceDependency value) => target.SetValue(FlashBoldOnTextChangedDependencyPropertyKey, value);
		/// <summary>
		/// This field must stay below the key, because static fields initialize in textual order
		/// and the key must already be assigned when it is read.
		/// </summary>
		internal static readonly DependencyProperty FlashBoldOnTextChangedDependencyProperty
			= FlashBoldOnTextChangedDependencyPropertyKey.DependencyProperty;
    }

}
