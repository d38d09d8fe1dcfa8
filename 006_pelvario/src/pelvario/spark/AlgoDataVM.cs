using System;
using System.Windows.Media;

namespace pelvario.spark
{
    /// <summary>
    /// One algo of the order type and root algo filter lists (order book, fills): its definition,
    /// its metadata (null while it has none), shown by badge and name and grouped by display group.
    /// </summary>
    internal sealed class AlgoDataVM : IEquatable<AlgoDataVM>
    {
        public static readonly Func<AlgoDataVM, AlgoID> id_fn = vm => vm.ID;

        public AlgoDataVM(AlgoData data, AlgoDefinitionMetadata? meta)
        {
            this.data = data;
            this.meta = meta;
        }

        public static AlgoDataVM from_data(AlgoData data, AlgoDefinitionMetadata? meta) => new AlgoDataVM(data, meta);
        public static AlgoDataVM from_data((AlgoData data, AlgoDefinitionMetadata? meta) t) => new AlgoDataVM(t.data, t.meta);

        public AlgoData data { get; }
        public AlgoDefinitionMetadata? meta { get; }
        public AlgoID ID => AlgoID.from_algo_key(data.key);
        public string display_name => meta?.abbreviation is string a && a.Length > 0 ? $"{data.name} ({a})" : data.name;
        public string order_type => data.order_type;
        public AlgoDisplayGroup group => data.key.display_group();

        Brush _badge_fill;
        public Brush badge_fill => _badge_fill ?? (_badge_fill = new SolidColorBrush(meta?.badge_color ?? Colors.Transparent));

        public bool Equals(AlgoDataVM other) => other != null && data.Equals(other.data) && Nullable.Equals(meta, other.meta);
        public override bool Equals(object obj) => Equals(obj as AlgoDataVM);
        public override int GetHashCode() => data.GetHashCode();
        public override string ToString() => display_name;
    }
}
