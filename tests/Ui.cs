using System;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Obrilia.Tests
{
    /// <summary>
    /// One window thread for the whole run, as the program has: tests run their code on it, and
    /// it goes on pumping messages between tests, so the engine's workers always have somewhere
    /// to report to.
    /// </summary>
    internal static class Ui
    {
        private static Control invoker;
        private static Exception unhandled;

        static Ui()
        {
            // Every engine keeps a worker busy with its one-second clock
            ThreadPool.SetMinThreads(64, 64);
            // The thread must not touch this class's fields while this constructor runs
            Control created = null;
            var ready = new ManualResetEvent(false);
            var thread = new Thread(() =>
            {
                // An exception in an event handler fails the test that is pumping, not the run
                Application.ThreadException += (s, e) => unhandled = e.Exception;
                created = new Control();
                IntPtr handle = created.Handle;
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                ready.Set();
                Application.Run();
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.WaitOne();
            invoker = created;
        }

        internal static void Run(Action action)
        {
            Exception error = null;
            invoker.Invoke((MethodInvoker)(() =>
            {
                try { action(); }
                catch (Exception e) { error = e; }
            }));
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>
        /// Pumps the window thread's messages until the condition holds
        /// </summary>
        internal static void Until(Func<bool> done, int seconds = 60)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done())
            {
                if (unhandled != null)
                {
                    Exception e = unhandled;
                    unhandled = null;
                    ExceptionDispatchInfo.Capture(e).Throw();
                }
                if (DateTime.Now > end) throw new TimeoutException("Gave up waiting after " + seconds + " s");
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }
    }
}
