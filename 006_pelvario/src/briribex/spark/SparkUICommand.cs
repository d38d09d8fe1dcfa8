using System;
using System.Windows;
using briribex.api;

namespace briribex.spark
{
    /// <summary>
    /// A menu command of a window that acts on the window itself rather than posting a bus tag.
    /// </summary>
    public class SparkUICommand : SparkCommand
    {
        readonly Action _execute;

        SparkUICommand(string title, Action execute) : base(title, null, show_in_toolbar: false) => _execute = execute;

        public override void execute(IBus bus) => _execute();

        public static SparkCommand create(string title, Action execute) => new SparkUICommand(title, execute);

        /// <summary>
        /// Opens the window create makes.
        /// </summary>
        public static SparkCommand create_dialog(string title, Func<Window> create) => new SparkUICommand(title, () => create().Show());
    }
}
