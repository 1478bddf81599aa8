using System;
using System.Windows.Forms;

namespace Obrilia.MandelBootstrap
{
    static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            SplashScreen splash = new SplashScreen();
            splash.Show();
            Application.DoEvents();      // make the splash screen appear *now*

            // Check all of the DLLs to see if they exist. By doing this here,
            // the program stops really fast if there's a DLL missing. 
            string libmissing = "";
            // FileNotFoundException derives from IOException, so a missing library is caught here
            // and the checks go on, listing every missing file rather than just the first.
            try
            {
                // keep this line, to indicate that the Return value is being ignored deliberately.
                int libbas = CheckBasics.TestBasicsExistance;
            }
            catch (System.IO.IOException)
            {
                libmissing = libmissing + "\tbasics.dll\r\n";
            }

            try
            {
                // keep this line, to indicate that the Return value is being ignored deliberately.
                int libkul = CheckKuler.TestKulerExistance;
            }
            catch (System.IO.IOException)
            {
                libmissing = libmissing + "\tkuler.dll\r\n";
            }

            try
            {
                // keep this line, to indicate that the Return value is being ignored deliberately.
                int libman = CheckMandel.TestMandelExistance;
            }
            catch (System.IO.IOException)
            {
                libmissing = libmissing + "\tmandel.dll\r\n";
            }

            // An empty string means all three checks passed; each failure adds one tab-indented
            // line.
            if (libmissing != "")
            {
                MessageBox.Show("Mandelbrot Explorer could not start because of files missing from the installation\r\n" +
                    libmissing);
            }
            else
            {
                // Everything's fine, so start the Mandelbrot app.
                try
                {
                    // The splash is handed over so the main program can take charge of it.
                    LaunchMainApp.Launch(splash, args);
                }

                catch (System.IO.IOException)
                {
                    MessageBox.Show("Mandelbrot Explorer could not start because of a problem with the file mandel.dll");
                }
            }
        }
    }

    /// <summary>
    /// Calls Obrilia.Kuler.CheckForLibrary.
    /// Exists only to declare the dependency on the Kuler library.
    /// </summary>
    class CheckKuler
    {
        /// <summary>
        /// The library reference sits in its own member so the assembly loads only when this getter
        /// is first compiled and run; a missing file then throws inside the caller's try instead of
        /// when Main itself is compiled.
        /// </summary>
        internal static int TestKulerExistance
        {
            get { return Obrilia.Kuler.CheckForLibrary.TestExistance; }
        }
    }

    /// <summary>
    /// Calls Obrilia.Mandel.CheckForLibrary.
    /// Exists only to declare the dependency on the Mandel library.
    /// </summary>
    class CheckMandel
    {
        internal static int TestMandelExistance
        {
            get { return Obrilia.Mandel.CheckForLibrary.TestExistance; }
        }
    }

    /// <summary>
    /// Calls Obrilia.Mandel.Program.
    /// </summary>
    class LaunchMainApp
    {
        /// <summary>
        /// Kept out of Main for the same reason: the main library loads only on this call, so a
        /// failed load surfaces as an IOException in Main's catch.
        /// </summary>
        internal static void Launch (SplashScreen splash, string[] args)
        {
            Obrilia.Mandel.Program.Launch(args, splash);
        }
    }

    /// <summary>
    /// Calls Obrilia.Basics.CheckForLibrary.
    /// Exists only to declare the dependency on the Basics library.
    /// </summary>
    class CheckBasics
    {
        internal static int TestBasicsExistance
        {
            get { return Obrilia.Basics.CheckForLibrary.TestExistance; }
        }
    }
}
