using System.Linq;

namespace pelvario.ui.utility {
    internal partial class ObservableAppendCollection<T> {
        /// <summary>
        ///     Writes the middle part (between the appended items) back to the inner collection,
        ///     whose change notices are not mirrored back meanwhile.
        /// </summary>
        void sync_back() {
            _suspend_update = true;
            try {
                _inner!.sync_with(this.Skip(prefix).Take(Count - prefix - suffix).ToList());
            } finally {
                _suspend_update = false;
            }
        }
    }
}
