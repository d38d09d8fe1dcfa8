/*
 * Template keys for the two sound actions: system sound or custom sound.
 */
namespace pelvario.ui.controls
{
    static class SoundActionTemplateKeys
    {
        public const string SystemSound = "SystemSound";
        public const string CustomSound = "CustomSound";
    }
}
