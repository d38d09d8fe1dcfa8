using System;

namespace pelvario.ui
{
    /// <summary>
    /// Marks a settings property (or class) for the user settings editor: its display name,
    /// how it is shown and the template that edits it.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class DisplayInfo : Attribute
    {
        public enum DisplayStyle { Default, GroupBox }

        public DisplayInfo() { }
        public DisplayInfo(string name) => this.name = name;

        public string name { get; set; }
        public DisplayStyle style { get; set; }
        public string template { get; set; }
    }
}
