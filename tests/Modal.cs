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
        /// <summary>
        /// Types the file's name into the next file dialog and presses its Open or Save button;
        /// what follows it, such as an answer to the window that comes next, starts first
        /// </summary>
        internal static void ChooseFile(string file, Action then = null)
        {
            Answer(DialogResult.None, form =>
            {
                form.Controls.OfType<ComboBox>().First(box => box.DropDownStyle != ComboBoxStyle.DropDownList).Text = file;
                then?.Invoke();
                ((Button)form.AcceptButton).PerformClick();
            });
        }

        /// <summary>
        /// The message of a message box (Mono draws it rather than putting it in a label)
        /// </summary>
        internal static string Message(Form box)
        {
            var field = box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            return field == null ? null : (string)field.GetValue(box);
        }

        /// <summary>
        /// Acts on the next modal window, then closes it with the result (None leaves it to the
        /// action)
        /// </summary>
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
                if (result != DialogResult.None) form.DialogResult = result;
            };
            timer.Start();
        }
    }
}
