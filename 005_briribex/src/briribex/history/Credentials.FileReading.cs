using System.IO;

namespace briribex.history
{
    public partial class Credentials
    {
        /// <summary>The credentials file holds the user name on its first line and the password on its second.</summary>
        private void read_from_file(string file_name)
        {
            var lines = File.ReadAllLines(file_name);
            username = lines.Length > 0 ? lines[0].Trim() : "";
            password = lines.Length > 1 ? lines[1].Trim() : "";
        }
    }
}
