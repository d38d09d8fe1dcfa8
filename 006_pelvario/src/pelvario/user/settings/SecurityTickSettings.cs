/*
 * Tick settings for one security: a RegionalTickFactors for price and a TickFactors for theo, both
 * given defaults by the constructor so neither starts null.
 */
using pelvario.ui;
using ProtoBuf;

namespace pelvario.user.settings
{
    [DisplayInfo("Tick Settings")]
    [ProtoContract]
    internal class SecurityTickSettings : SecurityBasedSettings
    {
        public SecurityTickSettings()
        {
            price_tick = new RegionalTickFactors();
            theo_tick = new TickFactors();
        }

        [DisplayInfo("Price", style = DisplayInfo.DisplayStyle.GroupBox)]
        [ProtoMember(1)]
        public RegionalTickFactors price_tick { get; set; }

        [DisplayInfo("Theo")]
        [ProtoMember(2)]
        public TickFactors theo_tick { get; set; }
    }
}
