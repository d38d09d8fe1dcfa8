using System;
using System.Collections.Generic;
using briribex.api.core;
using briribex.test;

namespace briribex
{
  public static class Logon
  {
    /// <summary>
    /// Logs in a user to the Spark server
    /// </summary>
    /// <param name="ctx">The Service context with the server</param>
    /// <param name="user">username to use to login, will prompt if omitted</param>
    public static bool DoLogon(ServiceContext ctx, string user = "")
    {
      ConsoleEx.WriteLine("Loggin on to Spark", ConsoleColor.Yellow);

      string username;
      if(string.IsNullOrEmpty(user))
      {
        ConsoleEx.Write("Username: ", ConsoleColor.Yellow);
        username = Console.ReadLine();
      }
      else
      {
        username = user;
      }
   
      ConsoleEx.Write(username + "'s password: ", ConsoleColor.Yellow);
      string password = read_password();
      
      // Blocks on the asynchronous login until the server answers.
      var lr = ctx.login(username, password).Result;

      if (lr.success == false) {
        ConsoleEx.WriteLine("Logon failed", ConsoleColor.Red);
        return false;
      }

      ConsoleEx.WriteLine("Logged on", ConsoleColor.Green);
      return true;
    }

    /// <summary>
    /// Reads the password interactively, masking with * as you type
    /// Public static acccessor for re-use
    /// </summary>
    public static string read_password()
    {
      // Characters are never echoed: intercept hides each key and only "*" is written.
      string password = "";

      do {
        ConsoleKeyInfo key = Console.ReadKey(intercept: true);
        if (key.Key == ConsoleKey.Enter) {
          Console.Write("\n");
          break;
        }
        // Backspace on an empty buffer is ignored, so the prompt cannot be erased. "\b \b"
        // overwrites the last star.
        if (key.Key == ConsoleKey.Backspace) {
          if (password.Length > 0) {
            password = password.Remove(password.Length - 1);
            Console.Write("\b \b");
          }
        } else if (key.KeyChar != default(char)) {
          password += key.KeyChar;
          Console.Write("*");
        }
      } while (true);

      return password;
    }
  }
}
