/*
 * Opens an embedded resource stream from the executing assembly, trying the name as given and then
 * with the fixed namespace prefix; returns null if neither matches.
 */
using System.IO;
using System.Reflection;

namespace briribex.resources
{
    internal class ResourceHelper
    {
        const string _default_namespace = "spark_test.Resources";

        public static Stream LoadResource(string name)
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            return assembly.GetManifestResourceStream(name) 
                ?? assembly.GetManifestResourceStream(_default_namespace + "." + name);
        }
    }
}
