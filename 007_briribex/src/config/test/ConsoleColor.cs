using ProtoBuf;

namespace briribex.config.test;

/// <summary>The console colors ConsoleColors lists, numbered as System.ConsoleColor.</summary>
[ProtoContract()]
public class ConsoleColor
{
  public enum Colors { Black, DarkBlue, DarkGreen, DarkCyan, DarkRed, DarkMagenta, DarkYellow, Gray, DarkGray, Blue, Green, Cyan, Red, Magenta, Yellow, White }
}
