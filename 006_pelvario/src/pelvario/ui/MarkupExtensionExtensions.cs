/*
 * Adds shortcuts for reading the IProvideValueTarget service inside a markup extension's
 * ProvideValue, and casting its target object and target property.
 */
using System;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Controls;

namespace pelvario.ui
{
    public static class MarkupExtensionExtensions
    {
        /// <summary>
        /// The result is null when the provider does not offer IProvideValueTarget.
        /// </summary>
        public static IProvideValueTarget GetValueTargetProvider(this IServiceProvider serviceProvider)
        {
            return serviceProvider.GetService(typeof(IProvideValueTarget)) as IProvideValueTarget;
        }

        public static System.Windows.DependencyObject GetTargetObj(this IServiceProvider serviceProvider)
        {
            return GetTargetObj<DependencyObject>(serviceProvider);
        }

        public static T GetTargetObj<T>(this IServiceProvider serviceProvider) where T : class
        {
            // The provider must supply IProvideValueTarget, or this member access throws
            // NullReferenceException. The result is null when the target object is not a T.
            return serviceProvider.GetValueTargetProvider().TargetObject as T;
        }

        public static DependencyProperty GetTargetProperty(this IServiceProvider serviceProvider)
        {
            // The result is null when the target property is a plain CLR property rather than a
            // DependencyProperty.
            return serviceProvider.GetValueTargetProvider().TargetProperty as DependencyProperty;
        }
    }
}
