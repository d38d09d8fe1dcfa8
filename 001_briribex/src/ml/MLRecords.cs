using System.Runtime.InteropServices;

namespace briribex.ml
{
    /// <summary>
    /// One market-by-order packet of a security: the trades and order events of one exchange packet and the book after
    /// them. The field order is the column order of the sheet (Reflector) and of MLInterop.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct MBOPacketRecord
    {
        public long transact_time;   // ns since 1970 UTC
        public long security_id;
        public double bid_price;     // best bid and ask
        public double ask_price;
        public double bs0q, bs1q, bs2q, bs3q, bs4q;   // bid sizes, levels 0 to 4
        public double as0q, as1q, as2q, as3q, as4q;   // ask sizes, levels 0 to 4
        public double ltpx;          // price of the packet's last trade
        public double ltsq;          // traded size in the packet
        public double ltnoq;         // number of orders the trades filled
        public double ltas;          // aggressor side: 1 buy, -1 sell, 0 no trade
        public double mbc0, mac0;    // orders at the best bid and ask
        public double mbm0, mam0;    // of those, modified in the packet
        public double mba0, maa0;    // of those, added in the packet
        public double nbr;           // book events in the packet
    }

    /// <summary>A row of a Parquet file of MBO packets: the columns of MBOPacketRecord, by name.</summary>
    public class MBOPacketRecordParquet
    {
        public long transact_time;
        public long security_id;
        public double bid_price, ask_price;
        public double bs0q, bs1q, bs2q, bs3q, bs4q;
        public double as0q, as1q, as2q, as3q, as4q;
        public double ltpx, ltsq, ltnoq, ltas;
        public double mbc0, mac0, mbm0, mam0, mba0, maa0;
        public double nbr;
    }

    /// <summary>The book of the last packet and the model's view of the next move.</summary>
    public struct MLTickAnalysis
    {
        public double mid;
        public double spread;
        public double imbalance;     // (bid size - ask size) / (bid size + ask size) at the best level
        public double p_down, p_flat, p_up;
        public double prediction;    // p_up - p_down
    }

    public struct MLStatsSummary
    {
        public long packets_accumulated;
        public long samples_trained;
        public int num_features;
        public int num_classes;
        public double training_loss;      // mean cross-entropy of the last training pass
        public double training_accuracy;  // share of training samples whose class the model picks
    }

    /// <summary>Direction calls: a value beyond center +- thresh is up or down, else flat.</summary>
    public struct MLAccuracy
    {
        public int samples;
        public int calls;            // predictions that are not flat
        public int hits;             // calls whose direction the actual value has
        public double accuracy;      // hits / calls
        public int flat_hits;        // flat predictions with flat actual values
    }

    public struct MLWinLoss
    {
        public int calls;
        public int wins;
        public int losses;
        public double win_rate;      // wins / (wins + losses)
        public double gain;          // sum over calls of direction * (actual - center)
    }
}
