/*
 * Market data for a security as observables. Best bid/offer arrives as one tuple, and each last
 * trade arrives as a tuple with its time and the total volume. There are also separate streams for
 * each price, size, volume, session low and high, and settlement price, so a subscriber can take
 * the combined tuple or only the field it needs.
 */
using System;
namespace pelvario.spark.utilities
{
    internal interface ISecurityMDPump
    {
        /// <summary>
        /// The tuple elements are named, so consumers read bid, ask and their sizes by name rather
        /// than by position.
        /// </summary>
        IObservable<(double bid, long bid_size, double ask, long ask_size)> bbo { get; }
        IObservable<(double price, long size, DateTime when, long total_volume)> last_trade { get; }
        IObservable<double> bid_price             { get; }
        IObservable<long>   bid_size             { get; }
        IObservable<double> ask_price             { get; }
        IObservable<long>   ask_size             { get; }
        IObservable<double> last_price            { get; }
        IObservable<long>   last_size            { get; }
        IObservable<long>   volume                { get; }
        IObservable<double> session_low           { get; }
        IObservable<double> session_high          { get; }
        IObservable<double> settlement_price      { get; }
    }
}
