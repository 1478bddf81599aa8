/*
 * Starts the application. If App.BetaExpiry.CheckExpiry returns true, Launch returns without
 * building a window. Otherwise it creates the main window, initialises it either empty or from the
 * file named by the first argument, hands it the splash form, and runs the message loop. A missing
 * file, or a SerialisationException while opening it, falls back to an empty start after a
 * message. Any other exception reaching the outer handler ends the run: the whole exception chain
 * is copied to the clipboard and a short message is shown.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

namespace Obrilia.Mandel
{
    static public class Program
    {
        static System.Windows.Forms.Form splashScreen;   // Form to be shown during application load

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static public void Launch(string[] args, Form splashScreen)
        {
            Program.splashScreen = splashScreen;
            if (App.BetaExpiry.CheckExpiry()) return;
            try
            {
                App.MainGUI mainGUI = new Obrilia.Mandel.App.MainGUI();
                // Only args[0] is examined, so any further arguments are ignored.
                if (args.Length == 0)
                {
                    mainGUI.Initialise();
                }
                else if (!File.Exists(args[0]))
                {
                    MessageBox.Show("Mandelbrot Explorer cannot locate the file specified: " + args[0] + "\r\n\r\nThe application will start without loading this file"); 
                    mainGUI.Initialise();
                }
                else {
                    try
                    {
                        mainGUI.Initialise(args[0]);
                    }
                    catch (Obrilia.Mandel.Serialize.SerialisationException e)
                    {
                        // Only a SerialisationException from loading is handled here; the window
                        // is then initialised again with no file. Other exception types go to the
                        // outer handler.
                        MessageBox.Show("The file you requested could not be opened; the detailed error message is: \r\n\r\n\t" + e.Message);
                        mainGUI.Initialise();
                    }
                }
                mainGUI.SplashScreen = splashScreen;    // GUI will close splash screen on load (as Form is not yet shown)
                Application.Run(mainGUI);
            }
            catch (Exception e)
            {
                // The loop walks the InnerException chain, adding each message and stack trace.
                // Before level i it adds i copies of the blank-line-and-tab separator, so the
                // outermost gets none and the second inner exception gets two.
                Exception inner = e;
                int i = 0;
                String detail = "The detailed error is as follows:\r\n\r\n" + e.GetType().ToString() + "\r\n\r\n";
                while (inner != null)
                {
                    for (int n = 0; n < i; n++) detail += "\r\n\r\n\t";
                    detail += inner.Message + "\r\n";
                    detail += "Stack Trace: " + inner.StackTrace;
                    inner = inner.InnerException;
                    i++;
                }
                // The clipboard receives the full chain, while the message box shows only the
                // outermost exception's message.
                Clipboard.SetText(detail); MessageBox.Show("Sorry, but a totally unexpected error has occurred within Mandelbrot Explorer.\r\n\r\nThe program will have to close.\r\n\r\nThe detailed error message is:\r\n" + e.Message);
            }
        }
    }
}
