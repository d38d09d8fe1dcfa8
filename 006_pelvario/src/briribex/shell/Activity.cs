using briribex.api;
using pelvario.ui.controls;

namespace briribex.shell
{
    /// <summary>
    /// One line of the activity log (SparkTags.LogActivity): what happened to an order of a
    /// security, under one of the ActivityLogCategory categories.
    /// </summary>
    public class Activity
    {
        public Activity(ILogViewerCategory category, SecurityImmutable security, string message)
        {
            this.category = category;
            this.security = security;
            this.message = message;
        }

        public ILogViewerCategory category { get; }

        public SecurityImmutable security { get; }

        public string message { get; }
    }
}
