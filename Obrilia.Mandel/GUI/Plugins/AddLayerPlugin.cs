/*
 * Offers a panel for adding one colour layer at a time to the engine's next colour map. At
 * construction it builds a hidden editor control and a template layer for each known layer type,
 * and ties every template to the shared minimum and maximum dwell editors. Picking a type in the
 * combo box shows only that type's editor. Adding places a clone of the selected template into a
 * layered colour map, optionally followed by a redraw. Engine state changes switch the add buttons
 * on or off.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using Obrilia.Mandel;
using Obrilia.Mandel.App;
using Obrilia.Mandel.Engine;
using Obrilia.Mandel.Engine.ColourMaps;
using Obrilia.Mandel.Engine.Application;
using Obrilia.Mandel.GUI.Controls;
using Obrilia.Mandel.Engine.Fractals;
using Obrilia.Mandel.Properties;

namespace Obrilia.Mandel.GUI.Plugins
{
    public partial class AddLayerPlugin : ControlPanelPlugin
    {

        /// <summary>
        /// Editor controls for each layer type, in the order the types are enumerated; looked up by
        /// the combo box's selected index.
        /// </summary>
        private List<LayerControl> layerControls;
        /// <summary>
        /// Template layers, one per type in the same order, each bound to the control at the same
        /// position; only clones of these reach the colour map.
        /// </summary>
        private List<Layer> layers;
        /// <summary>
        /// Two links per template layer, one for the minimum dwell editor and one for the maximum,
        /// so every template shares the same two dwell editors.
        /// </summary>
        private List<DwellControlLayerLink> dwellLinks;

        internal AddLayerPlugin(ApplicationEngine engine, ControlPanel panel)
            : base(engine, panel)
        {
            InitializeComponent();

            layerControls = new List<LayerControl>();
            layers = new List<Layer>();
            dwellLinks = new List<DwellControlLayerLink>();

            // Must run before SelectedIndex is set, because the selection handler indexes
            // layerControls; setting index 0 also needs at least one non-private type in the combo
            // box.
            AddLayerTypes();
            cboChooseLayerType.SelectedIndex = 0;

            // Default dwell range for new layers is 10 to 100.
            minDwellEditor.Dwell = new Dwell(false, 10f);
            maxDwellEditor.Dwell = new Dwell(false, 100);
        }

        internal override string DisplayName
        {
            get { return "Add Colour Layer"; }
        }

        internal override Image Icon
        {
            get { return Resources.plugin_BrushPlus; }
        }

        internal override void EngineApplicationStateChanged(ApplicationStateChangedArgs args)
        {
            setAddDrawButtonStatuses();
        }

        internal override void EngineNextCalcParametersChanged(NextCalcParametersChangedArgs args)
        {
            setAddDrawButtonStatuses();
        }

        internal override void PluginNowCurrent()
        {
            setAddDrawButtonStatuses();
        }
        
        private void setAddDrawButtonStatuses()
        {
            // Both add buttons need an idle engine, since adding changes the next colour map.
            cmdAdd.Enabled = engine.State == ApplicationState.Idle;
            cmdAddDraw.Enabled = engine.State == ApplicationState.Idle;
            if (cmdAddDraw.Enabled)
            {
                // The doubled ampersand shows as a single "&" on the button instead of marking a
                // shortcut key; the label reflects whether the click will draw a changed fractal
                // or only repaint.
                if (engine.NextFractalChanged)
                    cmdAddDraw.Text = "Add && Draw Next";
                else
                    cmdAddDraw.Text = "Add and Repaint";
            }
        }

        private void AddLayerTypes()
        {
            foreach (LayerInformation layerType in LayerInformation.AllLayers)
            {
                // Private-only types get no combo entry but still get a control, a layer and dwell
                // links.
                if (!layerType.PrivateOnly)
                    cboChooseLayerType.Items.Add(layerType.ReadableName);

                LayerControl control = layerType.getNewControl();
                control.Location = new Point(0, 0);
                control.Visible = false;
                layerDetailPanel.Controls.Add(control);
                layerControls.Add(control);

                Layer layer = layerType.getNewLayer();
                layers.Add(layer);
                // The control edits this template layer directly.
                control.BoundLayer = layer;

                DwellControlLayerLink dwellLink = new DwellControlLayerLink();
                dwellLink.WhichDwell = DwellControlLayerLink.MaxMin.Min;
                dwellLink.DwellControl = minDwellEditor;
                dwellLink.Layer = layer;
                dwellLinks.Add(dwellLink);
                dwellLink = new DwellControlLayerLink();
                dwellLink.WhichDwell = DwellControlLayerLink.MaxMin.Max;
                dwellLink.DwellControl = maxDwellEditor;
                dwellLink.Layer = layer;
                dwellLinks.Add(dwellLink);
            }
        }

        private void cmdAdd_Click(object sender, EventArgs e)
        {
            addCurrentlyDisplayedLayer();
        }

        internal override string HelpURL
        {
            get { return "/help/3.0/advfeat/colours/addlayer.htm"; }
        }

        private void addCurrentlyDisplayedLayer()
        {
            // Any colour map that is not layered is replaced by an empty layered map, so the new
            // layer becomes its only layer.
            if (!(engine.NextColourMap is LayeredColourMap))
                engine.SetNextColourMap(new LayeredColourMap());

            ((LayeredColourMap)engine.NextColourMap).AddLayer(layers[cboChooseLayerType.SelectedIndex].Clone());
        }

        private void cmdAddDraw_Click(object sender, EventArgs e)
        {
            addCurrentlyDisplayedLayer();
            // Draws only after the layer is in the next colour map, so the drawing uses it.
            engine.DrawNext();
        }

        private void cboChooseLayerType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Hides every editor first so that exactly one stays visible in the shared panel.
            foreach (LayerControl control in layerControls)
            {
                control.Visible = false;
            }
            layerControls[cboChooseLayerType.SelectedIndex].Visible = true;
        }
    }
}
