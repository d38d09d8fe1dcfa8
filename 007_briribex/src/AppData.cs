/*
 * Resolves the application's root directory once, from an environment variable or a platform
 * default, and exposes its data, logging and conf subfolders, creating each when the class is
 * first used.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;

namespace briribex {
    public class AppData {

        /// <summary>
        /// These initializers run on first use of the class; DataFolder and LogFolder each resolve
        /// the root again, and CreateDirectory on an existing folder does nothing, so the repeat
        /// changes nothing.
        /// </summary>
        public static string DataFolder { get; } = get_data_folder();
        public static string LogFolder { get; } = create_folder(get_data_folder(), "logging");
        public static string ConfFolder { get; } = create_folder(get_root_folder(), "conf");

        static private string get_data_folder() {
            return create_folder(get_root_folder(), "data");
        }

        static private string get_root_folder() {
            // A non-empty SPARKDATA is returned as given without being created; the subfolders
            // built from it still appear, since CreateDirectory creates missing parents.
            string data_dir = Environment.GetEnvironmentVariable("SPARKDATA");
            if (!string.IsNullOrEmpty(data_dir)) return data_dir;

            if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux)) {
                string sparkdata_dir = "/sparkdata";
                if (Directory.Exists(sparkdata_dir)) return sparkdata_dir;
                // With no /sparkdata and HOME=/home/u, the root is /home/u/sparkdata and
                // DataFolder becomes /home/u/sparkdata/data.
                return Path.Combine(Environment.GetEnvironmentVariable("HOME"), "sparkdata");
            }

            return create_folder(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "briribex");
        }

        /// <summary>
        /// Returns parent combined with name after making sure that folder exists.
        /// </summary>
        static private string create_folder(string parent, string name) {
            string path = Path.Combine(parent, name);
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
