/*
 * Defines an empty InputBinding subclass, and a shared gesture that matches a triple click of the
 * left mouse button.
 */
using System;
using System.Windows.Input;

namespace pelvario.ui
{
    class CustomInputBinding : InputBinding
    {
        public CustomInputBinding():base()
        {
            
        }

                
    }

    static class InputGestures
    {
        /// <summary>
        /// One static instance serves every binding, which works because the gesture keeps no
        /// state.
        /// </summary>
        public static readonly InputGesture LeftTripleClick = new LeftTripleClickGesture();


        class LeftTripleClickGesture : InputGesture
        {
            public override bool Matches(Object targetElement, InputEventArgs inputEventArgs)
            {
                var mbea = inputEventArgs as MouseButtonEventArgs;
                // Only mouse button events match, with the changed button Left and a ClickCount of
                // exactly 3. A fourth rapid click reports a ClickCount of 4 and does not match.
                return mbea != null && mbea.ChangedButton == MouseButton.Left && mbea.ClickCount == 3;    
            }        
        }
    }
}
