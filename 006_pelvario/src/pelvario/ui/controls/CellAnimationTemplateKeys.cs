/*
 * Template key strings for cell animations; RowAnimationTemplateKeys uses the same strings.
 */
namespace pelvario.ui.controls
{
    static class CellAnimationTemplateKeys
    {
        public const string FlashBackground = "FlashBackground";
        public const string FlashSymbol = "FlashSymbol";
    }
}
