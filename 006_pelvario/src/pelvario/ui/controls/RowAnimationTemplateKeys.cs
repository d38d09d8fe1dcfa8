/*
 * Template key strings for row animations, with the same values as the cell animation keys.
 */
namespace pelvario.ui.controls
{
    static class RowAnimationTemplateKeys
    {
        public const string FlashBackground = "FlashBackground";
        public const string FlashSymbol = "FlashSymbol";
    }
}
