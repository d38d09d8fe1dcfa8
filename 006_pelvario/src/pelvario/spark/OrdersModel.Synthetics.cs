using System.ComponentModel.Composition;

namespace pelvario.spark
{
    // More of OrdersModel (OrdersModel.cs): the synthetic securities (SyntheticSecurityService).
    partial class OrdersModel
    {
        /// <summary>
        /// The synthetic securities and their creation (SyntheticSecurityService).
        /// </summary>
        [Import] public SpreaderModel spreader { get; private set; }
    }
}
