using System.Windows.Forms;

using Obrilia.Mandel.Engine;
using Obrilia.Mandel.Engine.ColourMaps;

namespace Obrilia.Mandel.GUI.Controls {
    /// <summary>
    /// Base user control whose virtual BoundLayer lets subclasses react to binding.
    /// </summary>
    class LayerControl : UserControl {
        virtual internal Layer BoundLayer { get; set; }
    }
}
