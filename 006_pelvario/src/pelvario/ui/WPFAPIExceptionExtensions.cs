using System;
using System.Windows;

namespace pelvario.ui {
  /// <summary>An exception at the API level that indicates debugging assertions have been violated.</summary>
  public class DebugException : Exception {
    /// <summary>
    /// Message-less form, for assertion failures where the type alone is enough.
    /// </summary>
    public DebugException() { }
    public DebugException(string message) : base(message) { }
    public DebugException(string message, Exception inner) : base(message, inner) { }
  }

  /// <summary>
  /// Builders return the exception instead of throwing, so callers write "throw" and the compiler
  /// sees the exit.
  /// </summary>
  static class WPFExceptionBuilder {
    public static InvalidOperationException style_target_type(Type expected, Type actual) {
      return new InvalidOperationException(string.Format(
          "Expected Style.TargetType to be {0}, actually {1}.", expected, actual));
    }

    /// <summary>
    /// ParamName is always "sender", matching the changed-handler argument these checks usually
    /// guard.
    /// </summary>
    public static ArgumentException dp_target_type(Type expected, Type actual) {
      return new ArgumentException(string.Format(
          "The dependency property expects targets to be {0}, actually {1}.", expected, actual),
          "sender");
    }

    /// <summary>
    /// Same as above, with the dependency property's text added to the message for context.
    /// </summary>
    public static ArgumentException dp_target_type(
        Type expected,
        Type actual,
        DependencyProperty dp) {
      return new ArgumentException(string.Format(
          "The dependency property '{0}' expects targets to be {1}, actually {2}.",
          dp, expected, actual), "sender");
    }
  }

  static class WPFExceptionHelper {
    /// <summary>
    /// This is used most frequently with AttachedProperties which expect
    /// a particular TargetType.  Throws when the TargetTypes don't match,
    /// and when style == null unless allow_null is set.
    /// </summary>
    public static void assert_style_target_type(
        Style style,
        Type expected,
        bool allow_null = false) {
      if (style == null) {
        // A null style is accepted only when allow_null is set.
        if (!allow_null) { throw new ArgumentException(nameof(style)); }
      } else if (style.TargetType != expected) {
        throw WPFExceptionBuilder.style_target_type(expected, style.TargetType);
      }
    }

    /// <summary>Verify the target object (usually in a DPChanged handler) is the expected type.</summary>
    public static T assert_dp_target_type<T>(
        DependencyObject target) where T : DependencyObject {
      // Uses "as", so subclasses of T pass. A null target reports a null actual type.
      var obj = target as T;
      if (obj == null) {
        throw WPFExceptionBuilder.dp_target_type(typeof(T), target?.GetType());
      }
      return obj;
    }

    /// <summary>
    /// Verify the target object (usually in a DPChanged handler) is the expected type.
    /// The dependency property is used for additional context in cases where this is available.
    /// </summary>
    public static T assert_dp_target_type<T>(
        DependencyObject target,
        DependencyProperty dp) where T : DependencyObject {
      // Same check as above. A null target also fails here and reports a null actual type.
      var obj = target as T;
      if (obj == null) {
        throw WPFExceptionBuilder.dp_target_type(typeof(T), target?.GetType(), dp);
      }
      return obj;
    }
  }
}
