using briribex.proto;
using System;

namespace pelvario.ui
{
   /// This struct represents a bit of an animation transition.  It tells DataVisualization
   /// which brushes and pens are of interest, and what animation to run.  The bit of animation
   /// that's supported overall is called a TransitionPoint -- you can see DataVisualization
   /// for how that bit of support goes in overall.
   [ProtoBuf.ProtoContract]
   struct BackgroundAnimationProto : IEquatable<BackgroundAnimationProto>
   {
      #region BackgroundAnimation

      /// <summary>
      /// The ProtoMember numbers 1 to 4 on the fields are what is stored; renumbering or reusing
      /// one makes existing data load into the wrong field.
      /// </summary>
      public BackgroundAnimationProto(ColorOpacityProto? background_brush, ColorOpacityProto? border_brush, ThicknessProto border_thickness, float seconds)
      {
         _background_brush = background_brush;
         _border_brush = border_brush;
         _border_thickness = border_thickness;
         _seconds = seconds;
      }

      public BackgroundAnimationProto(BackgroundAnimation data)
      {
         _background_brush = data.brush == null ? null 
               : new ColorOpacityProto(data.brush.Color, data.brush.Opacity);

         // A border is kept only when the pen's brush is a SolidColorBrush; with any other brush
         // both border color and thickness are dropped.
         if (data.pen?.Brush is System.Windows.Media.SolidColorBrush brush)
         {
            _border_brush = new ColorOpacityProto(brush.Color, brush.Opacity);
            // A pen has one thickness, stored as a Thickness with all four sides equal; the
            // reverse conversion reads Left back, e.g. 2 becomes (2,2,2,2) and then 2.
            _border_thickness = new ThicknessProto(new System.Windows.Thickness(data.pen.Thickness));
         }
         else
         {
            _border_brush = null;
            _border_thickness = default(ThicknessProto);
         }

         // A null duration is stored as 0 seconds and _get_duration maps it back to null, so null,
         // 0 and negative values all round-trip to no animation; 1.5 s comes back as 1.5 s.
         _seconds = data.duration.HasValue ? (float)data.duration.Value.TotalSeconds : 0;
      }

      // brush used for the background fill color of the DIYGrid / DataVisualization
      [ProtoBuf.ProtoMember(1)]
      readonly ColorOpacityProto? _background_brush;
      public ColorOpacityProto? background_brush => _background_brush;

      // border's color that surrounds cell (pen's brush)
      [ProtoBuf.ProtoMember(2)]
      readonly ColorOpacityProto? _border_brush;
      public ColorOpacityProto? border_brush => _border_brush;

      // thickness for the border around around cell (pen's thickness)
      [ProtoBuf.ProtoMember(3)]
      readonly ThicknessProto _border_thickness;
      public ThicknessProto border_thickness => _border_thickness;

      // Seconds to animate
      [ProtoBuf.ProtoMember(4)]
      readonly float _seconds;
      public float seconds => _seconds;

      // Gets TimeSpan for the duration of the animation based on value of seconds
      public TimeSpan? duration()
      {
         return _get_duration(_seconds);
      }
      #endregion

      #region Internals

      // check for zero duration and return as TimeSpan or null if zero
      static TimeSpan? _get_duration(float seconds)
      {
         return seconds > 0 ? (TimeSpan?)TimeSpan.FromSeconds(seconds) : null;
      }

      public BackgroundAnimation to_data() { return new BackgroundAnimation(this); }

      public bool Equals(BackgroundAnimationProto other)
      {
         // Seconds are compared as exact floats.
         return briribex.utils.EqualityComparer.nullable_equals(_background_brush, other._background_brush) &&
            briribex.utils.EqualityComparer.nullable_equals(_border_brush, other._border_brush) &&
            _border_thickness == other._border_thickness &&
            _seconds == other._seconds;
      }

      #endregion
   }

   class BackgroundAnimation : IEquatable<BackgroundAnimation>
   {
      #region BackgroundAnimation

      public BackgroundAnimation(BackgroundAnimationProto proto)
      {
         brush = proto.background_brush?.to_brush();
         // Frozen brushes and pens cannot be modified afterwards and can be shared across threads.
         brush?.Freeze();
         var border_brush = proto.border_brush?.to_brush();
         if (border_brush != null)
         {
            border_brush.Freeze();
            // A pen is built only when a border color exists; otherwise pen stays null and the
            // thickness is ignored.
            this.pen = new System.Windows.Media.Pen(border_brush, proto.border_thickness.to_thickness().Left);
            pen.Freeze();
         }
         // Zero or negative stored seconds give a null duration, meaning no animation.
         this.duration = proto.duration();
      }

      public BackgroundAnimation(System.Windows.Media.SolidColorBrush brush, 
            System.Windows.Media.Pen pen, 
            Nullable<TimeSpan> duration)
      {
         this.brush = brush;
         this.pen = pen;
         this.duration = duration;
      }

      public System.Windows.Media.SolidColorBrush brush { get; set; }
      public System.Windows.Media.Pen pen { get; set; }
      public Nullable<TimeSpan> duration { get; set; }  // null/empty for no animation

      public BackgroundAnimationProto to_proto() { return new BackgroundAnimationProto(this); }

      #endregion

      #region Equals

      // call whenever you need to compare
      public bool Equals(BackgroundAnimation other)
      {
         return other != null &&
            briribex.utils.EqualityComparer.null_check_equals(this.brush, other.brush) &&
            briribex.utils.EqualityComparer.null_check_equals(this.pen, other.pen) &&
            briribex.utils.EqualityComparer.nullable_equals(this.duration, other.duration);
      }

      public override bool Equals(object obj)
      {
         return this.Equals(obj as BackgroundAnimation);
      }

      public override int GetHashCode()
      {
         return briribex.utils.EqualityComparer.aggregate_hash(brush?.GetHashCode() ?? 0, 
               pen?.GetHashCode() ?? 0, 
               duration?.GetHashCode() ?? 0);
      }
      #endregion
   }
}
