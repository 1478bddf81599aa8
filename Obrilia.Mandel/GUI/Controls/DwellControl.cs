using System;
using System.Windows.Forms;

using Obrilia.Mandel.Engine;

namespace Obrilia.Mandel.GUI.Controls {
    /// <summary>
    /// Base of the controls that show and set a single Dwell; DwellChanged is raised whenever the
    /// value changes, whether set by the user or by code.
    /// </summary>
    public class DwellControl : UserControl {
        private Dwell dwell;

        public event EventHandler DwellChanged;

        public Dwell Dwell {
            get { return dwell; }
            set {
                if (value == dwell) {
                    return;
                }
                dwell = value;
                if (DwellChanged != null) {
                    DwellChanged(this, new EventArgs());
                }
            }
        }
    }
}
