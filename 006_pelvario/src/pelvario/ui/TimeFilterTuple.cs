using System;
using System.Globalization;
using pelvario.ui.controls;
using ProtoBuf;

namespace pelvario.ui
{
    /// <summary>
    /// A time as the user typed it; result is the parsed time, null when the text is no time.
    /// </summary>
    [ProtoContract]
    public readonly struct TimeTextTuple : IEquatable<TimeTextTuple>
    {
        [ProtoMember(1)] public readonly string text;

        public TimeTextTuple(string text) => this.text = text;

        public static TimeTextTuple FromDateTime(DateTime time) => new TimeTextTuple(time.ToString("G", CultureInfo.CurrentCulture));

        public DateTime? result => DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out var t) ? t : (DateTime?)null;

        public bool Equals(TimeTextTuple other) => text == other.text;
        public override bool Equals(object obj) => obj is TimeTextTuple t && Equals(t);
        public override int GetHashCode() => text?.GetHashCode() ?? 0;
        public override string ToString() => text;
    }

    /// <summary>
    /// The saved state of a time filter: its mode and, in Period mode, the bounds.
    /// </summary>
    [ProtoContract]
    public class TimeFilterTuple : IEquatable<TimeFilterTuple>
    {
        [ProtoMember(1)] public TimeFilterMode mode { get; private set; }
        [ProtoMember(2)] public TimeTextTuple begin { get; private set; }
        [ProtoMember(3)] public TimeTextTuple end { get; private set; }
        public bool is_active => mode != TimeFilterMode.Anytime;

        TimeFilterTuple() { }

        public TimeFilterTuple(TimeFilterMode mode, TimeTextTuple begin, TimeTextTuple end)
        {
            this.mode = mode;
            this.begin = begin;
            this.end = end;
        }

        public bool Equals(TimeFilterTuple other) => other != null && mode == other.mode && begin.Equals(other.begin) && end.Equals(other.end);
        public override bool Equals(object obj) => Equals(obj as TimeFilterTuple);
        public override int GetHashCode() => HashCode.Combine(mode, begin, end);
    }
}
