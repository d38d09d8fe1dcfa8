/*
 * Five font sizes in one-point steps from 10 to 14, stored as doubles so they assign directly to
 * WPF FontSize.
 */
namespace pelvario.ui
{
    // Contains standard font sizes
    static class FontSizes
    {
        public const double Smallest = 10.0;
        public const double Small    = 11.0;
        public const double Regular  = 12.0;
        public const double Large    = 13.0;
        public const double Largest  = 14.0;
    }
}
