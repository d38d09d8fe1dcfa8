using System.Windows;

// Default styles of the shell's controls (LogViewer) come from Themes/Generic.xaml of this assembly.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
