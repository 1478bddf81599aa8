using System;
using System.Linq;
using System.Windows.Forms;

namespace Obrilia.Tests
{
    /// <summary>
    /// Answers the next modal window that the code under test opens, as a user would
    /// </summary>
    internal static class Modal
    {
        internal static void Answer(DialogResult result, Action<Form> act = null)
        {
            var before = Application.OpenForms.Cast<Form>().ToList();
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && !before.Contains(f));
                if (form == null) return;
                timer.Stop();
                act?.Invoke(form);
                form.DialogResult = result;
            };
            timer.Start();
        }
    }
}
