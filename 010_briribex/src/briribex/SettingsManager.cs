/*
 * Forwards the settingsmanager verb to a public static run method found by reflection on a type in
 * an assembly loaded by name, then returns 0; a failed load or lookup surfaces as an exception.
 */
using briribex.api;
using CommandLine;
using System.Reflection;
using System.Runtime.InteropServices;

namespace briribex
{
    [Verb("settingsmanager", false, HelpText = "Copy workspaces around")]
    public class SettingsManagerOptions
    {
    }

    public class SettingsManagerCommand
    {
        public static int Run(SettingsManagerOptions _)
        {
            var asm = Assembly.Load("spark");
            var type = asm.GetType("briribex.settings.SettingsManagerTool");
            var method = type.GetMethod("run", BindingFlags.Static | BindingFlags.Public);
            method.Invoke(null, new object[] { });
        
            return 0;
        }
    }
}
