/*
 * Keeps one dwell limit of a Layer (the maximum or the minimum, chosen by WhichDwell) in two-way
 * step with a DwellControl. Setting either end unhooks the previous object, copies the layer's
 * current value into the control, and subscribes to the new object. From then on, edits in the
 * control are written to the layer, and layer Changed events for the chosen limit refresh the
 * control. Nothing is copied until both ends are set. BreakLinks unsubscribes from both ends and
 * clears them.
 */
using System;

using Obrilia.Mandel.Engine;
using Obrilia.Mandel.Engine.ColourMaps;

namespace Obrilia.Mandel.GUI.Controls {
    class DwellControlLayerLink {
        DwellControl dwellControl;
        Layer layer;
        /// <summary>
        /// Defaults to Max, so a link whose WhichDwell is never set drives Layer.MaxDwell.
        /// </summary>
        MaxMin whichDwell = MaxMin.Max;

        internal DwellControlLayerLink() {
        }
        internal DwellControl DwellControl {
            get { return dwellControl; }
            set {
                if (dwellControl != null) {
                    dwellControl.DwellChanged -= dwellControl_DwellChanged;
                }

                dwellControl = value;

                // The copy runs layer to control, so a newly bound control takes the layer's
                // value. The value must be non-null because the handler below is attached
                // unconditionally.
                setDwellControlValue();
                dwellControl.DwellChanged += dwellControl_DwellChanged;
            }
        }

        void dwellControl_DwellChanged(object sender, EventArgs e) {
            if (layer == null) {
                return;
            }

            switch (whichDwell) {
                case MaxMin.Min: {
                        layer.MinDwell = dwellControl.Dwell;
                        break;
                    }
                case MaxMin.Max: {
                        layer.MaxDwell = dwellControl.Dwell;
                        break;
                    }
            }
        }


        internal Layer Layer {
            get { return layer; }
            set {
                if (layer != null) {
                    layer.Changed -= layer_Changed;
                }

                layer = value;

                setDwellControlValue();
                layer.Changed += layer_Changed;
            }
        }

        void layer_Changed(object source, LayerChangedEventArgs args) {
            // Other change reasons are ignored, and so are changes to the limit this link does not
            // track.
            if ((args.Reason == LayerChangedReason.MaxDwellChanged && whichDwell == MaxMin.Max) ||
                 (args.Reason == LayerChangedReason.MinDwellChanged && whichDwell == MaxMin.Min)) {
                setDwellControlValue();
            }
        }

        private void setDwellControlValue() {
            if (dwellControl == null || layer == null) {
                return;
            }

            switch (whichDwell) {
                case MaxMin.Max: {
                        dwellControl.Dwell = layer.MaxDwell;
                        break;
                    }
                case MaxMin.Min: {
                        dwellControl.Dwell = layer.MinDwell;
                        break;
                    }
            }
        }

        internal MaxMin WhichDwell {
            get { return whichDwell; }
            set {
                whichDwell = value;
                // Switching limits reloads the control at once from the newly chosen layer value.
                setDwellControlValue();
            }
        }

        internal enum MaxMin {
            Max,
            Min
        }
        /// <summary>
        /// After this call the link holds neither object and no longer receives their events.
        /// </summary>
        internal void BreakLinks() {
            if (layer != null) {
                layer.Changed -= layer_Changed;
            }
            if (dwellControl != null) {
                dwellControl.DwellChanged -= dwellControl_DwellChanged;
            }

            layer = null;
            dwellControl = null;
        }
    }
}
