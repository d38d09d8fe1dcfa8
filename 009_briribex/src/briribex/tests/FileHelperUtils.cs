/*
 * Opens a file, retrying after an IOException such as a busy file and giving up at once on any
 * other exception. The caller owns the returned stream, or gets null when every attempt fails.
 */
using System;
using System.IO;
using System.Threading;


namespace briribex.tests {
    using briribex.api;


    /// <summary>
    /// Some helper function for files operations.
    /// </summary>
    public static class FileHelperUtils {
        public static FileStream TryOpenFile(string filePath, uint retryCount = 0, int delayBetweenAttemptsMs = 30_000, FileMode mode = FileMode.Open) {
            uint attemptNumber = 0;
            FileStream fs = null;
            // Makes at most retryCount + 1 attempts: with the default 0 there is exactly one
            // attempt, and with 2 there can be three.
            while (attemptNumber <= retryCount && fs == null) {
                try {
                    fs = File.Open(filePath, mode);
                } catch (IOException ex) {
                    // The seconds figure in the message uses integer division, so the default
                    // 30_000 ms prints as 30 seconds and 1_500 ms prints as 1.
                    string message_suffix = attemptNumber < retryCount ? $"retrying in {delayBetweenAttemptsMs / 1000} seconds." : "retry count exceeded.";
                    Console.WriteLine($"Error: file is busy, {message_suffix} reason: {ex.Message}");
                    attemptNumber++;
                    Thread.Sleep(delayBetweenAttemptsMs);
                } catch (Exception ex) {
                    Console.WriteLine($"Failed to  open file, reason: {ex}");
                    break;
                }
            }
            return fs;
        }
    }
}
