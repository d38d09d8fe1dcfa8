/*
 * Reads the current keyboard state through Keyboard.IsKeyDown: whether either Ctrl or either Shift
 * is held, and which top-row digit key is pressed.
 */
using System.Windows.Input;

namespace pelvario.ui
{
    public static class KeyboardExtensions
    {
        public static bool IsCtrlDown()
        {
            return Key.LeftCtrl.IsDown() || Key.RightCtrl.IsDown();
        }

        public static bool IsShiftDown()
        {
            return Key.LeftShift.IsDown() || Key.RightShift.IsDown();
        }

        public static bool IsDown(this Key key)
        {
            return Keyboard.IsKeyDown(key);
        }

        /// <summary>
        /// The array index equals the digit, because the keys are listed in order from D0 to D9.
        /// Numpad keys are not included.
        /// </summary>
        static readonly Key[] _number_keys = new[]{Key.D0, Key.D1, Key.D2, Key.D3, Key.D4, Key.D5, Key.D6, Key.D7, Key.D8, Key.D9};

        /// <summary>
        /// Returns the lowest digit held down. For example, with 3 and 7 both held it returns 3,
        /// and with no digit held it returns null.
        /// </summary>
        public static int? GetPressedNumber()
        {
            for(int i = 0; i < _number_keys.Length; ++i)
            {
                if (Keyboard.IsKeyDown(_number_keys[i]))
                    return i;
            }

            return null;
        }
    }
}
