/*
 * Defines the exception raised when a color lookup finds no match. It has the three usual
 * Exception constructors, and only the parameterless one supplies a fixed message.
 */
using System;
using System.Windows;
using System.Windows.Media;
using WinColor = System.Drawing.Color;
using WinPoint = System.Drawing.Point;
using System.ComponentModel.Composition;
using WPFRect = System.Windows.Int32Rect;

namespace pelvario.ui { 
  /// <summary>An exception thrown when a looked-up color is not defined.</summary>
  class ColorNotFoundException : Exception {
    /// <summary>
    /// With no arguments, the message is this fixed text naming the color set.
    /// </summary>
    public ColorNotFoundException() : base("The color is not defined in BRIRIBEXColors") { }
    public ColorNotFoundException(string message) : base(message) { }
    public ColorNotFoundException(string message, Exception inner) : base(message, inner) { }
  }
}
