/*
 * Holds the price, size and order properties for an inline order ticket. Every constructor ends in
 * the last one, which replaces a missing price or size with a default property, so neither field
 * is ever null.
 */
using pelvario.ui;

using briribex.api.orderman;

namespace pelvario.spark
{
internal class InlineOrderTicketProperties
{
    /// <summary>
    /// Seeds size from the ladder settings and forces it, and leaves price at its default.
    /// </summary>
    public InlineOrderTicketProperties(OrdersModel model, LadderSettings settings)
        :this(new InlineOrderProperties(model, settings),
             null,
             new InlineUserProperty<long>(settings.size, force_override : true))
    {
    }

    /// <summary>
    /// Seeds price and size from the arguments, both forced; by default price is NaN and size is 0.
    /// </summary>
    public InlineOrderTicketProperties(OrdersModel model, OrderDefinitionImmutable def,
        double price = double.NaN, long size = 0)
        :this(new InlineOrderProperties(model, def),
             new InlineUserProperty<double>(price, force_override : true),
             new InlineUserProperty<long>(size, force_override : true))
    {
    }

    public InlineOrderTicketProperties(InlineOrderProperties order_props,
        InlineUserProperty<double> price = null,
        InlineUserProperty<long> size = null)
    {
        this.order_props = order_props;

        this.price = price ?? new InlineUserProperty<double>();
        this.size = size ?? new InlineUserProperty<long>();
    }

    public readonly InlineUserProperty<double> price;
    public readonly InlineUserProperty<long> size;
    public readonly InlineOrderProperties order_props;
}
}
