using System;
using System.Drawing;
using System.Windows.Forms;

using Obrilia.Basics.Controls;

namespace Obrilia.Mandel.GUI.Controls.Layers
{
    /// <summary>
    /// The colour and width asked for a band.
    /// </summary>
    internal class ColourBandChangedEventArgs : EventArgs
    {
        internal ColourBandChangedEventArgs(Color color, int bandWidth)
        {
            Color = color;
            BandWidth = bandWidth;
        }

        internal Color Color { get; private set; }
        internal int BandWidth { get; private set; }
    }

    /// <summary>
    /// One slot of a banded colour layer's editor. It shows a band (its colour and width, with
    /// buttons to move it, widen or narrow it and delete it), or the slot that adds a band, or
    /// nothing. Clicking the band or the add slot opens its editing view, where a colour and width
    /// are chosen and OK asks for them. The slot changes nothing itself: each button raises a
    /// request that the layer's editor carries out.
    /// </summary>
    internal class ColourBandControl : UserControl
    {
        private Label lblBand;
        private Button btnUp, btnDown, btnWider, btnNarrower, btnDelete, btnAdd, btnOK;
        private ColorPanel colourPanel;
        private NumericTextBox ntbxWidth;
        private Color colour;
        private int bandWidth = 5;

        internal event EventHandler MoveUpRequested;
        internal event EventHandler MoveDownRequested;
        internal event EventHandler IncrementWidthRequested;
        internal event EventHandler DecrementWidthRequested;
        internal event EventHandler StartEditRequested;
        internal event EventHandler DeleteRequested;
        internal event ColourBandChangedEventHandler NewValuesRequested;

        public ColourBandControl()
        {
            Size = new Size(48, 40);
            lblBand = new Label { Location = new Point(0, 0), Size = new Size(48, 20), BorderStyle = BorderStyle.FixedSingle, TextAlign = ContentAlignment.MiddleCenter, Cursor = Cursors.Hand };
            lblBand.Click += (o, e) => startEdit(colour, bandWidth);
            btnUp = smallButton("<", 0, (o, e) => raise(MoveUpRequested));
            btnDown = smallButton(">", 1, (o, e) => raise(MoveDownRequested));
            btnWider = smallButton("+", 2, (o, e) => raise(IncrementWidthRequested));
            btnNarrower = smallButton("-", 3, (o, e) => raise(DecrementWidthRequested));
            btnDelete = smallButton("x", 4, (o, e) => raise(DeleteRequested));
            btnAdd = new Button { Location = new Point(0, 0), Size = new Size(48, 40), Text = "Add" };
            btnAdd.Click += (o, e) => startEdit(Color.White, 5);
            colourPanel = new ColorPanel { Location = new Point(0, 0), Size = new Size(20, 20), BorderStyle = BorderStyle.FixedSingle };
            ntbxWidth = new NumericTextBox { Location = new Point(21, 0), Size = new Size(27, 20), TextBoxType = NumericTextBox.NumericTextBoxType.WholeNumber };
            btnOK = new Button { Location = new Point(0, 21), Size = new Size(48, 19), Text = "OK" };
            btnOK.Click += (o, e) =>
            {
                if (NewValuesRequested != null) NewValuesRequested(this, new ColourBandChangedEventArgs(colourPanel.ColorValue, Math.Max(1, (int)ntbxWidth.NumericValue)));
            };
            Controls.AddRange(new Control[] { lblBand, btnUp, btnDown, btnWider, btnNarrower, btnDelete, btnAdd, colourPanel, ntbxWidth, btnOK });
            SetValues(false);
        }

        private Button smallButton(string text, int position, EventHandler click)
        {
            Button button = new Button { Location = new Point(position * 9 + 1, 21), Size = new Size(9, 19), Text = text, Padding = Padding.Empty, FlatStyle = FlatStyle.Flat };
            button.Font = new Font(button.Font.FontFamily, 6f);
            button.Click += click;
            return button;
        }

        private void raise(EventHandler handler)
        {
            if (handler != null) handler(this, new EventArgs());
        }

        /// <summary>
        /// The slot's place in the layer
        /// </summary>
        internal int Index { get; set; }

        internal void SetColorDialog(ColorDialog dialog)
        {
            colourPanel.DialogBox = dialog;
        }

        /// <summary>
        /// Shows a band; the first cannot move up, the last cannot move down, and a lone band
        /// cannot be deleted.
        /// </summary>
        internal void SetValues(Color colour, int bandWidth, bool isFirst, bool isLast)
        {
            this.colour = colour;
            this.bandWidth = bandWidth;
            showView(true, false, false);
            lblBand.BackColor = colour;
            lblBand.ForeColor = colour.GetBrightness() > 0.5 ? Color.Black : Color.White;
            lblBand.Text = bandWidth.ToString();
            btnUp.Enabled = !isFirst;
            btnDown.Enabled = !isLast;
            btnNarrower.Enabled = bandWidth > 1;
            btnDelete.Enabled = !(isFirst && isLast);
        }

        /// <summary>
        /// Shows the slot that adds a band, or (false) leaves the slot empty
        /// </summary>
        internal void SetValues(bool isAddSlot)
        {
            showView(false, isAddSlot, false);
            Visible = isAddSlot;
        }

        internal void Disable()
        {
            Enabled = false;
        }

        private void startEdit(Color startColour, int startWidth)
        {
            raise(StartEditRequested);
            colourPanel.ColorValue = startColour;
            ntbxWidth.NumericValue = startWidth;
            showView(false, false, true);
        }

        private void showView(bool band, bool add, bool edit)
        {
            Enabled = Visible = true;
            lblBand.Visible = btnUp.Visible = btnDown.Visible = btnWider.Visible = btnNarrower.Visible = btnDelete.Visible = band;
            btnAdd.Visible = add;
            colourPanel.Visible = ntbxWidth.Visible = btnOK.Visible = edit;
        }
    }
}
