using System.Collections.Generic;

namespace pelvario.ui.utility {
    public partial class BeholderCollection<T> {
        /// <summary>
        ///     Makes the collection hold the emitted sequence, changing only what differs.
        /// </summary>
        void on_next(IEnumerable<T> items) => this.sync_with(items);
    }
}
