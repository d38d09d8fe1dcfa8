using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using pelvario.ui.shell;

namespace briribex.utils
{
    /// <summary>
    /// Property values of an object read by reflection: change detectors that raise PropertyChanged for
    /// the properties a change really altered, and getters of the properties of one type.
    /// </summary>
    internal static class ObjectSnapshot
    {
        /// <summary>
        /// detect_changes reads props of the target; disposing its handle raises PropertyChanged on the
        /// target for each of them whose value now differs.
        /// </summary>
        public static IPropertyChangedDetector<T> build_detector<T>(IEnumerable<string> props) where T : IRaiseNotifyPropertyChanged =>
            new Detector<T>(props.Select(p => typeof(T).GetProperty(p, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)).ToArray());

        /// <summary>
        /// A detector over every public readable property of T but the ones named.
        /// </summary>
        public static IPropertyChangedDetector<T> build_detector_except<T>(params string[] except) where T : IRaiseNotifyPropertyChanged =>
            new Detector<T>(typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.GetIndexParameters().Length == 0 && !except.Contains(p.Name)).ToArray());

        /// <summary>
        /// Getters of the properties of TOwner whose type is a TProp.
        /// </summary>
        public static IReadOnlyList<Func<TOwner, TProp>> property_delegates_of_type<TOwner, TProp>() =>
            typeof(TOwner).GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                .Where(p => p.CanRead && p.GetIndexParameters().Length == 0 && typeof(TProp).IsAssignableFrom(p.PropertyType))
                .Select(p => (Func<TOwner, TProp>)(o => (TProp)p.GetValue(o))).ToList();

        sealed class Detector<T> : IPropertyChangedDetector<T> where T : IRaiseNotifyPropertyChanged
        {
            readonly PropertyInfo[] _props;

            public Detector(PropertyInfo[] props) => _props = props;

            public IDisposable detect_changes(T target)
            {
                var before = Array.ConvertAll(_props, p => p.GetValue(target));
                return pelvario.Disposable.Create(() =>
                {
                    for (var i = 0; i < _props.Length; ++i)
                        if (!Equals(before[i], _props[i].GetValue(target)))
                            target.raise_notify_property_changed(_props[i].Name);
                });
            }
        }
    }
}
