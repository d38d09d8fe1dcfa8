/*
 * Builds a file path that does not exist yet, optionally stamping the current local time into the
 * name first and then adding a "(n)" counter when the name is taken.
 */
using System;
using System.IO;

namespace briribex.utils
{
    public static class FilePathHelper
    {
        public static string GetUniquePathWithDate(string path_root, string ext)
        {
            // The stamp holds month, day, year, 12-hour hour and minute joined by " - " and "_",
            // with no AM/PM marker, so runs twelve hours apart share a stamp and fall back to the
            // counter.
            return FilePathHelper.GetUniquePath(
                string.Format("{0}_{1:MM - dd - yyyy_hh - mm}", path_root, DateTime.Now),
                ext);
        }

        public static string GetUniquePath(string path_root, string ext)
        {
            string path2 = path_root + "." + ext;
            int num = 1;
            while (File.Exists(path2))
            {
                path2 = string.Format("{0}({1}).{2}", path_root, num++, ext);
                // Throws once the counter reaches 12, so root(1) through root(10) are the only
                // numbered names actually tested against the disk.
                if (num == 12)
                    throw new InvalidOperationException("Unable to make path unique by concating a number.");
            }
            return path2;
        }
    }
}
