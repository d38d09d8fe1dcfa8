using System;
using System.IO;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Media;

namespace pelvario.ui
{
    /// <summary>
    /// Module-wide resources are released in Dispose. Windows are separate disposables.
    /// </summary>
    public interface IShellModule : IDisposable
    {
        /// <summary>
        /// icon, name, priority and actions are read even for modules that never display, so keep
        /// them cheap and free of window setup.
        /// </summary>
        ImageSource icon { get; }

        string name { get; }

        // The lower the priority number, the earlier the module loads and gets displayed in the shell
        // but if a module has a number greater than number_of_shell_modules, it won't be displayed
        // and it won't load its windows ever, but the 
        // icon, name, priority, actions, and create( Stream ) will be accessed and called
        int priority { get; }

        // returns actions that shows up on the task-bar menu
        // Useful to create windows in the current module, or launch external programs, etc.
        IEnumerable<briribex.spark.SparkCommand> actions { get; }

        // Bring us a function that can be used to initialize a particular window
        Task<IShellWindow> create(
            Stream load_stream     // Can be null if no prior state to initialize into
        );
    }
}
