/*
 * Order ticket code-behind: loads its XAML, then listens for close requests.
 */
namespace pelvario.ui.spark;
using pelvario.ui.utility;
using System.Windows;

public partial class OrderTicket {
    public OrderTicket() {
        InitializeComponent();
        this.listen_for_close_requests();
    }
}
