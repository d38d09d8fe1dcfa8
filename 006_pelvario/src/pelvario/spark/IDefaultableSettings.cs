/*
 * Settings that switch between their own values and defaults with a single settable use_defaults
 * flag.
 */
namespace pelvario.spark
{
    internal interface IDefaultableSettings
    {
        bool use_defaults { get; set; }
    }
}
