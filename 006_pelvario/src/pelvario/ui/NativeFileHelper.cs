using System;
using System.Runtime.InteropServices;

namespace pelvario.ui
{
    /// <summary>
    /// What the Windows shell knows of files.
    /// </summary>
    internal static class NativeFileHelper
    {
        /// <summary>
        /// The shell's name of a file type (".csv" gives e.g. "Microsoft Excel Comma Separated
        /// Values File"); "CSV File" when the shell has none.
        /// </summary>
        public static string get_file_type_description(string extension)
        {
            var info = new SHFILEINFO();
            var ok = SHGetFileInfo(extension, FILE_ATTRIBUTE_NORMAL, ref info, (uint)Marshal.SizeOf<SHFILEINFO>(),
                                   SHGFI_TYPENAME | SHGFI_USEFILEATTRIBUTES) != IntPtr.Zero;
            return ok && !string.IsNullOrEmpty(info.szTypeName) ? info.szTypeName : $"{extension.TrimStart('.').ToUpperInvariant()} File";
        }

        const uint FILE_ATTRIBUTE_NORMAL = 0x80;
        const uint SHGFI_TYPENAME = 0x400;
        const uint SHGFI_USEFILEATTRIBUTES = 0x10;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)] public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)] public string szTypeName;
        }

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);
    }
}
