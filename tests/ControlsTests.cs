/*
 * Tests the NumericTextBox and ColorPanel controls. Protected event methods are called by
 * reflection, so the tests can run without real input.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Obrilia.Basics.Controls;
using Xunit;

namespace Obrilia.Tests
{
    public class ControlsTests
    {
        /// <summary>
        /// The method is looked up on Control, and invoking a virtual method through reflection
        /// still runs the control's override.
        /// </summary>
        internal static void Raise(Control control, string method, EventArgs args)
        {
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { args.GetType() }, null)
                .Invoke(control, new object[] { args });
        }

        /// <summary>
        /// Returns true when the box lets the character through, that is, when OnKeyPress leaves
        /// Handled false.
        /// </summary>
        private static bool Key(NumericTextBox box, char c)
        {
            var args = new KeyPressEventArgs(c);
            typeof(NumericTextBox).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { args });
            return !args.Handled;
        }

        [Fact]
        public void NumericTextBoxTakesOnlyNumbersOfItsType()
        {
            Ui.Run(() =>
            {
                var box = new NumericTextBox { TextBoxType = NumericTextBox.NumericTextBoxType.WholeNumber };
                int changes = 0;
                box.NumericValueChanged += (s, e) => changes++;
                // Only text that parses as the box's type changes NumericValue and raises
                // NumericValueChanged. For WholeNumber, "-5" and "1.5" are refused, so the value
                // stays 42 and the count stays 1.
                box.Text = "42";
                Assert.Equal(42, box.NumericValue);
                Assert.Equal(1, changes);
                box.Text = "-5";
                Assert.Equal(42, box.NumericValue);
                box.Text = "1.5";
                Assert.Equal(42, box.NumericValue);
                // Leaving the box puts the text of the last accepted value back, and it raises no
                // change event.
                Raise(box, "OnLeave", EventArgs.Empty);
                Assert.Equal("42", box.Text);
                Assert.Equal(1, changes);
                Assert.True(Key(box, '7'));
                Assert.False(Key(box, '-'));
                Assert.False(Key(box, '.'));
                Assert.False(Key(box, 'x'));

                box.TextBoxType = NumericTextBox.NumericTextBoxType.Double;
                // The Double type accepts 'e' for an exponent, so "-1.5e-3" is read as -0.0015,
                // which is the second change.
                Assert.True(Key(box, 'e'));
                box.Text = "-1.5e-3";
                Assert.Equal(-0.0015, box.NumericValue);
                Assert.Equal(2, changes);
                // Emptied, the box keeps its value unless it allows none
                box.Text = "";
                Assert.Equal(-0.0015, box.NumericValue);
                // Leaving the box once more restores its text before AllowNull is turned on. With
                // AllowNull on, empty text then gives a value of 0.
                Raise(box, "OnLeave", EventArgs.Empty);
                box.AllowNull = true;
                box.Text = "";
                Assert.Equal(0, box.NumericValue);
            });
        }

        /// <summary>
        /// Counts how many times the dialog is run and sets Teal before base.RunDialog, so the OK
        /// answer returns that colour to the panel.
        /// </summary>
        private class ChoosingDialog : ColorDialog
        {
            internal int Shown;
            protected override bool RunDialog(IntPtr hwndOwner)
            {
                Shown++;
                Color = Color.Teal;
                Modal.Answer(DialogResult.OK);
                return base.RunDialog(hwndOwner);
            }
        }

        [Fact]
        public void ColorPanelOpensItsDialogUnlessReadOnly()
        {
            Ui.Run(() =>
            {
                var dialog = new ChoosingDialog();
                var panel = new ColorPanel { DialogBox = dialog, IsReadOnly = true };
                int changes = 0;
                panel.ColorValueChanged += (o, a) => changes++;
                // While the panel is read-only a click never runs the dialog, so ColorValue stays
                // Color.Empty and no change event is raised.
                Raise(panel, "OnClick", EventArgs.Empty);
                Assert.Equal(0, dialog.Shown);
                Assert.Equal(Color.Empty, panel.ColorValue);

                panel.IsReadOnly = false;
                Raise(panel, "OnClick", EventArgs.Empty);
                Assert.Equal(1, dialog.Shown);
                Assert.Equal(Color.Teal, panel.ColorValue);
                Assert.Equal(1, changes);
            });
        }
    }
}
