/*
 * Shows a message window with an icon and a set of buttons, records which button was clicked in
 * Result, and then closes. Every static helper builds the window through _create_message_box,
 * which fills in the text, title, buttons and icon, binds the window to itself, plays a system
 * sound and positions the window. Show either blocks in ShowDialog and returns the clicked button,
 * or shows the window non-modally and returns at once. ShowAsync instead returns a Task that
 * completes from the Closed event. Ctrl+C copies the time, title and text to the clipboard,
 * retrying when the clipboard is busy.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Threading.Tasks;

namespace pelvario.ui
{
   /// <summary>
   /// Interaction logic for BRIRIBEXMessageBox.xaml
   /// </summary>
   public partial class BRIRIBEXMessageBox : Window
   {
      /// <summary>
      /// The constructor is private, so instances come only from _create_message_box, which
      /// overwrites this default Text and the Error image.
      /// </summary>
      BRIRIBEXMessageBox(BRIRIBEXMessageBoxButtons buttons)
      {
         this.InitializeComponent();
         Text = "There has been an error in the designer and you need to set text in order for it to be displayed.";
         Image = MessageBoxImage.Error;
      }

      public String Text { get; private set; } // the display message to show in window...

      public System.Windows.MessageBoxImage Image { get; private set; } // which image to show.
      public BRIRIBEXMessageBoxButtons Buttons { get; private set; } // which buttons to show (eg. 'show OK, cancel')
      /// <summary>
      /// Result keeps the enum's default value until a button handler sets it, so closing the
      /// window any other way reports that default.
      /// </summary>
      public BRIRIBEXMessageBoxButtons Result { get; private set; } // result - which button did user press?

      // convenient properties...
      public bool show_ok { get { return Buttons.HasFlag(BRIRIBEXMessageBoxButtons.OK); } }
      public bool show_cancel { get { return Buttons.HasFlag(BRIRIBEXMessageBoxButtons.Cancel); } }
      /// <summary>
      /// Either the Yes or the No flag is enough to make this true.
      /// </summary>
      public bool show_yes_no { get { return Buttons.HasFlag(BRIRIBEXMessageBoxButtons.Yes) || Buttons.HasFlag(BRIRIBEXMessageBoxButtons.No); } }
      public bool show_support { get { return Buttons.HasFlag(BRIRIBEXMessageBoxButtons.Support); } }


      // convenience methods

      public static bool Confirm(string message, string title)
      {
         return Confirm(message, title, MessageBoxImage.Question);
      }

      public static bool Confirm(string message, string title, MessageBoxImage icon)
      {
         // The box is modal, opens at the mouse, stays topmost and first activates the main
         // window. Only a Yes click returns true; No or closing the window returns false.
         var result = BRIRIBEXMessageBox.Show(message, title, BRIRIBEXMessageBoxButtons.Yes | BRIRIBEXMessageBoxButtons.No, icon, true, true, true);
         return result == BRIRIBEXMessageBoxButtons.Yes;
      }

      public static void Error(string message, string title)
      {
         BRIRIBEXMessageBox.Show(message, title, BRIRIBEXMessageBoxButtons.OK, MessageBoxImage.Error, true, true, true);
      }

      public static Task<BRIRIBEXMessageBoxButtons> ShowAsync(string message, string title)
      {
         // Doesn't need to be thread safe as TaskCompletionSource event handling is thread safe
         var tcs = new TaskCompletionSource<BRIRIBEXMessageBoxButtons>();

         // following code will execute on the dispatcher thread as this is a WPF app.

         BRIRIBEXMessageBox messageBox = BRIRIBEXMessageBox._create_message_box(message, title, BRIRIBEXMessageBoxButtons.OK, MessageBoxImage.None, false, false);
         // The handler is attached before Show so the task is guaranteed to complete when the
         // window closes. It carries Result, which is the default value if no button was clicked.
         messageBox.Closed += (s, e) => tcs.SetResult(messageBox.Result);

         messageBox.Show();

         // return task for the caller.  they can 'await' this, and will not get result until window closes.
         return tcs.Task;
      }

      public static Task<BRIRIBEXMessageBoxButtons> ShowAsTask(string message, string title, BRIRIBEXMessageBoxButtons buttons)
      {
         return pelvario.ui.BRIRIBEXMessageBox.ShowAsync(message, title, buttons, MessageBoxImage.None);
      }

      public static Task<BRIRIBEXMessageBoxButtons> ShowAsync(string message, string title, 
            BRIRIBEXMessageBoxButtons buttons, MessageBoxImage icon)
      {
         // top_most is passed as false explicitly, overriding the true default of the longer
         // overload.
         return pelvario.ui.BRIRIBEXMessageBox.ShowAsync(message, title, buttons, icon, false, false);
      }

      public static Task<BRIRIBEXMessageBoxButtons> ShowAsync(string message, string title,
            BRIRIBEXMessageBoxButtons buttons, MessageBoxImage icon, bool move_to_mouse, bool top_most = true)
      {
         // Doesn't need to be thread safe as TaskCompletionSource event handling is thread safe
         var tcs = new TaskCompletionSource<BRIRIBEXMessageBoxButtons>();

         // following code will execute on the dispatcher thread as this is a WPF app.

         BRIRIBEXMessageBox messageBox = _create_message_box(message, title, buttons, icon, move_to_mouse, top_most);
         messageBox.Closed += (s, e) => tcs.SetResult(messageBox.Result);

         messageBox.Show();

         // return task for the caller.  they can 'await' this, and will not get result until window closes.
         return tcs.Task;
      }

      /// <summary>
      /// The message doubles as the window title.
      /// </summary>
      public static BRIRIBEXMessageBoxButtons Show(String message) { return BRIRIBEXMessageBox.Show(message, message); }
      public static BRIRIBEXMessageBoxButtons Show(String message, String title) { return BRIRIBEXMessageBox.Show(message, title, BRIRIBEXMessageBoxButtons.OK); }
      public static BRIRIBEXMessageBoxButtons Show(String message, String title, BRIRIBEXMessageBoxButtons buttons) { return BRIRIBEXMessageBox.Show(message, title, buttons, MessageBoxImage.None); }

      public static BRIRIBEXMessageBoxButtons Show(String message, String title,
            BRIRIBEXMessageBoxButtons buttons, MessageBoxImage icon,
            bool move_to_mouse = false, bool is_modal = true, bool top_most = false, bool focus_main_window = false)
      {
         // The main window is activated before the box is created, so the box opens after it.
         if (focus_main_window) Application.Current?.MainWindow?.Activate();
         var messageBox = _create_message_box(message, title, buttons, icon, move_to_mouse, top_most);
         // When the box is not modal, Show returns immediately and the returned Result is still
         // the default. Only the modal path returns the user's choice.
         if (is_modal)
         {
            messageBox.ShowDialog();
         }
         else
         {
            messageBox.Show();
         }

         return messageBox.Result;
      }

      /// this one is suitable for showing your error messages provided the original expection is passed
      /// and including full stacktrace, which you usually need to pass to top level support.
      public static BRIRIBEXMessageBoxButtons ShowError(String error_prefix, String title, Exception ex, bool show_full_error = false)
      {
         // The text joins the prefix with either ex.ToString(), which includes the stack trace, or
         // just ex.Message. The box is non-modal, so the returned value is the unset default, not
         // the user's choice.
         return BRIRIBEXMessageBox.Show(
               "{0}:\n{1}".fmt(error_prefix, show_full_error ? ex.ToString() : ex.Message),
               title, BRIRIBEXMessageBoxButtons.OK, MessageBoxImage.Error, true, is_modal: false, top_most: true);
      }

      private static BRIRIBEXMessageBox _create_message_box(String message, String title,
          BRIRIBEXMessageBoxButtons buttons, MessageBoxImage icon, bool move_to_mouse, bool top_most)
      {
         var message_box = new BRIRIBEXMessageBox(buttons);
         message_box.Text = message;
         message_box.Title = title;
         message_box.Buttons = buttons;
         message_box.Image = icon;
         // The window is its own DataContext, so its bindings resolve against Text, Image and the
         // show_* properties.
         message_box.DataContext = message_box;

         if (top_most)
         {
            message_box.Topmost = true;
         }

         // Error maps to the Hand sound. None and any unlisted icon play nothing.
         switch (icon)
         {
         case MessageBoxImage.Asterisk:
            System.Media.SystemSounds.Asterisk.Play();
            break;
         case MessageBoxImage.Exclamation:
            System.Media.SystemSounds.Exclamation.Play();
            break;
         case MessageBoxImage.Question:
            System.Media.SystemSounds.Question.Play();
            break;
         case MessageBoxImage.Error:
            System.Media.SystemSounds.Hand.Play();
            break;
         case MessageBoxImage.None:
         default:
            break;
         }

         if (move_to_mouse)
         {
            // A Manual startup location keeps WPF from recentring the window after it has been
            // placed at an offset of (-70, -50) from the mouse.
            message_box.WindowStartupLocation = WindowStartupLocation.Manual;
            message_box.move_to_mouse(-70, -50);
         }
         else
         {
            message_box.WindowStartupLocation = WindowStartupLocation.CenterScreen;
         }
         

         return message_box;
      }


      #region event_handlers

      /// <summary>
      /// Each button handler stores its result before Close, so the value is in place when Closed
      /// fires and when ShowDialog returns.
      /// </summary>
      void ok_click(object sender, RoutedEventArgs e)
      {
         Result = BRIRIBEXMessageBoxButtons.OK;
         Close();
      }

      void cancel_click(object sender, RoutedEventArgs e)
      {
         Result = BRIRIBEXMessageBoxButtons.Cancel;
         Close();
      }

      void yes_click(object sender, RoutedEventArgs e)
      {
         Result = BRIRIBEXMessageBoxButtons.Yes;
         Close();
      }

      void no_click(object sender, RoutedEventArgs e)
      {
         Result = BRIRIBEXMessageBoxButtons.No;
         Close();
      }

      void support_click(object sender, RoutedEventArgs e)
      {
         Result = BRIRIBEXMessageBoxButtons.Support;
         Close();
      }

      #endregion

      #region OnKeyDown

      protected override void OnKeyDown(KeyEventArgs e)
      {
         base.OnKeyDown(e);

         // The modifier test uses equality, so only Ctrl alone counts; Ctrl+Shift+C does not copy.
         if (e.Key == Key.C && Keyboard.Modifiers == ModifierKeys.Control)
         {
            SetClipboardAsync("Time:{0}\nTitle:{1}\n=====\n{2}".fmt(System.DateTime.Now.ToShortTimeString(), Title, Text));
         }
      }

      /// <summary>
      /// Fire-and-forget: count-- &gt; 0 admits counts 5, 4, 3, 2 and 1, so there are five
      /// attempts, each failure followed by a 100 ms wait. If every attempt fails, the copy is
      /// silently dropped.
      /// </summary>
      static async void SetClipboardAsync(string text)
      {
         int count = 5;
         bool success = false;

         while (!success && count-- > 0)
         {
            try
            {
               Clipboard.SetText(text);
               success = true;
            }
            catch (System.Runtime.InteropServices.ExternalException)
            {
               // may throw exception because clipboard was open on another thread.
            }

            if (!success)
               await Task.Delay(100);
         }
      }

      #endregion OnKeyDown
   }
}
