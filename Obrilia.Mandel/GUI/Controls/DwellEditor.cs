/*
 * Edits a Dwell through a combo box and a text box. The combo box chooses between a numeric value,
 * the fractal edge and inside the fractal, and the text box holds the number. The editor's own
 * DwellChanged handler mirrors every change of Dwell into both controls. The combo and text box
 * handlers write back into Dwell, so each edit returns through that handler. lastNumericValue
 * remembers the last positive count so that choosing "Numeric Value" again restores it.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Obrilia.Basics;
using Obrilia.Mandel.Engine;

namespace Obrilia.Mandel.GUI.Controls {
    public partial class DwellEditor : DwellControl {
        /// <summary>
        /// Starts at 100, which is used if the numeric entry is chosen before any positive dwell
        /// has been seen.
        /// </summary>
        long lastNumericValue = 100;

        public DwellEditor() {
            InitializeComponent();

            this.DwellChanged += new EventHandler(DwellEditor_DwellChanged);
        }

        

        void DwellEditor_DwellChanged(object sender, EventArgs e) {
            if (this.Dwell.DwellValue > 0) {
                lastNumericValue = this.Dwell.DwellIntegralValue;

                if (cboSetTo.SelectedIndex != 0) {
                    cboSetTo.SelectedIndex = 0;
                }

                tbxValue.Text = Dwell.DwellValue.ToString();
                tbxValue.Enabled = true;
            } else if (this.Dwell.DwellValue == -1) {
                if (this.Dwell.InFractal) {
                    cboSetTo.SelectedIndex = 2;
                } else {
                    cboSetTo.SelectedIndex = 1;
                }

                tbxValue.Text = this.Dwell.ToString();
                tbxValue.Enabled = false;
            }
        }

        private void cboSetTo_SelectedIndexChanged(object sender, EventArgs e) {
            switch (cboSetTo.SelectedIndex) {
                case 0: {   // Numeric
                        tbxValue.Text = lastNumericValue.ToString();
                        tbxValue.Enabled = true;
                        // Setting Dwell re-enters DwellEditor_DwellChanged, which refreshes the
                        // text box from the new value.
                        Dwell = new Dwell(false, lastNumericValue);
                        break;
                    }
                case 1: {   // At Fractal Edge
                        Dwell = Dwell.InfiniteOutsideFractal;
                        break;
                    }
                case 2: {   // In Fractal
                        Dwell = Dwell.InfiniteInsideFractal;
                        break;
                    }
                default: {
                        break;
                    }
            }
        }

        private void tbxValue_Leave(object sender, EventArgs e) {
            try {
                // Zero, negative or unparseable text is not stored. The current Dwell is
                // redisplayed instead, which discards the typed text.
                if (long.Parse(tbxValue.Text) > 0) {
                    this.Dwell = new Dwell(false, long.Parse(tbxValue.Text));
                } else {
                    this.DwellEditor_DwellChanged(this, e);
                }

            } catch (Exception) {
                this.DwellEditor_DwellChanged(this, e);
            }
        }
    }
}
