using briribex.fix;
using briribex.history;
using Google.Protobuf.WellKnownTypes;
using NUnit.Framework;

namespace tests
{
    public class ProtoFixTests
    {
        [Test]
        public void header_fields_tagged_by_fix_tag_options_are_parsed()
        {
            // msg_seq_num and sending_time carry fix_tag 34 / 52 with fix_tag_is_header; trade_date is numbered 75.
            var line = "8=FIX.4.4\u00019=60\u000135=X\u000134=7\u000152=20240102-13:45:30.123\u000175=20240102\u000110=000\u0001";
            var msg = ProtoFix.parse_fix<MarketDataIncrementalRefresh>(line);
            Assert.That(msg.MsgSeqNum, Is.EqualTo(7));
            Assert.That(msg.SendingTime, Is.EqualTo(Timestamp.FromDateTime(new System.DateTime(2024, 1, 2, 13, 45, 30, 123, System.DateTimeKind.Utc))));
            Assert.That(msg.TradeDate, Is.EqualTo(Timestamp.FromDateTime(new System.DateTime(2024, 1, 2, 0, 0, 0, System.DateTimeKind.Utc))));
        }

        [Test]
        public void peek_field_reads_a_field_up_to_its_soh()
        {
            var line = "8=FIX.4.4\u00019=60\u000135=X\u0001268=1\u0001279=0\u0001269=2\u000155=ESZ0\u0001270=3190\u000110=000\u0001";
            Assert.AreEqual(("2", "ESZ0"), (ProtoFix.peek_field(line, 269), ProtoFix.peek_symbol(line)));
        }
    }
}
