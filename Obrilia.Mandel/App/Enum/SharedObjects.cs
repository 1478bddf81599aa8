using System.Windows.Forms;
using Obrilia.Mandel.GUI;

namespace Obrilia.Mandel.App.Enum
{
    /// <summary>
    /// Dialogs shared by every control that opens them, so each keeps its last choice (the
    /// colour dialog its custom colours, the Kuler form its last search).
    /// </summary>
    internal static class SharedObjects
    {
        private static ColorDialog colorDialog;
        private static KulerForm kulerForm;

        internal static ColorDialog ColorDialog
        {
            get
            {
                if (colorDialog == null) colorDialog = new ColorDialog { FullOpen = true };
                return colorDialog;
            }
        }

        /// <summary>
        /// Created on first use, which starts its first search
        /// </summary>
        internal static KulerForm KulerForm
        {
            get
            {
                if (kulerForm == null || kulerForm.IsDisposed) kulerForm = new KulerForm();
                return kulerForm;
            }
        }
    }
}
