/*
 * Console helpers for test programs. Write and WriteLine print text in a chosen color and then
 * restore the previous colors. The Extended variants prefix the text with the calling file and
 * line, taken from the stack. prompt lists numbered options, reads a number until it is in range,
 * and returns the chosen option. input_prompt returns typed text or a default.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Collections.Generic;

namespace briribex.test
{
    public static class ConsoleEx
    {
        public static void WriteLine(string line, ConsoleColor foreground = ConsoleColor.Gray, ConsoleColor background = ConsoleColor.Black)
        {
            ConsoleEx.Write(line, foreground, background);
            Console.WriteLine();
        }

        public static void Write(string line, ConsoleColor foreground = ConsoleColor.Gray, ConsoleColor background = ConsoleColor.Black)
        {
            // The current colors are saved so the finally block can restore them, even if writing
            // throws.
            var fg = Console.ForegroundColor;
            var bg = Console.BackgroundColor;

            try
            {
                Console.ForegroundColor = foreground;
                Console.BackgroundColor = background;
                Console.Write(line);
            }
            finally
            {
                Console.ForegroundColor = fg;
                Console.BackgroundColor = bg;
            }
        }

        public static void WriteExtended(
            string line,
            ConsoleColor foreground = ConsoleColor.Gray, ConsoleColor background = ConsoleColor.Black,
            int skipFrames = 1)
        {
            // skipFrames 1 skips this method's own frame, so the reported file and line belong to
            // the caller.
            var stack = new StackFrame(skipFrames, true);
            Write(string.Format("File: {0,15}\tLine: {1,5}: {2}",
                    Path.GetFileName(stack.GetFileName()),
                    stack.GetFileLineNumber(), line),
                foreground,
                background);
        }

        public static void WriteLineExtended(string line,
            ConsoleColor foreground = ConsoleColor.Gray, ConsoleColor background = ConsoleColor.Black,
            int skipFrames = 2)
        {
            ConsoleEx.WriteExtended(line, foreground, background, skipFrames);
            Console.WriteLine();
        }

        public static T prompt<T>(string prompt, params T[] options)
        {
            // The cast selects the IEnumerable overload instead of calling this method again.
            return ConsoleEx.prompt(prompt, options as IEnumerable<T>);
        }

        private static (bool, int) read_small_number()
        {
            // A single key press, with no Enter needed; read_number uses this only when every
            // valid choice is one digit.
            var key = Console.ReadKey();
            return (int.TryParse(key.KeyChar.ToString(), out var result), result);
        }
        private static (bool, int) read_big_number()
        {
            return (int.TryParse(Console.ReadLine(), out var result), result);
        }

        private static int read_number(int max)
        {
            bool satisfies;
            int result;

            do
            {
                (satisfies, result) = (max <= 9) ? 
                    read_small_number() :
                    read_big_number();

            } while (!satisfies || result < 0 || result > max);

            return result;
        }

        public static T prompt<T>(string prompt, IEnumerable<T> options)
        {
            WriteLine(prompt, ConsoleColor.Yellow, ConsoleColor.Black);
            
            // Count() and ElementAt enumerate options again on every call, so the sequence must
            // yield the same items each time.
            for (var i = 0; i < options.Count(); i++)
            {
                Write($"{i}. ", ConsoleColor.Yellow, ConsoleColor.Black);
                WriteLine(options.ElementAt(i).ToString(), ConsoleColor.Gray, ConsoleColor.Black);
            }

            var number = read_number(options.Count() - 1);

            var result = options.ElementAt(number);
            Console.WriteLine(" >> " + result.ToString());
            Console.WriteLine();
            return result;
        }

        public static string input_prompt(string prompt, string default_result)
        {
            ConsoleEx.Write(prompt + " (", ConsoleColor.Yellow, ConsoleColor.Black);
            ConsoleEx.Write(default_result, ConsoleColor.White, ConsoleColor.Black);
            ConsoleEx.Write(") ", ConsoleColor.Yellow, ConsoleColor.Black);
            var line = Console.ReadLine();
            // Empty or whitespace-only input, and null at end of input, all return default_result.
            return (string.IsNullOrWhiteSpace(line)) ? default_result : line;
        }
    }
}
