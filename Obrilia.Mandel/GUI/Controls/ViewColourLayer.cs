using System;
using Obrilia.Mandel.Engine;
using Obrilia.Mandel.Engine.ColourMaps;
using System.Windows.Forms;

namespace Obrilia.Mandel.GUI.Controls
{
    /// <summary>
    /// Each instance of ViewColourLayer describes one layer in the ColourMap.
    /// </summary>
    class ViewColourLayer : UserControl
    {
        /// <summary>
        /// Layer number and total are stored as given, with no range check; both start at 0. Each
        /// setter below stores its field and then calls a protected virtual hook that does nothing
        /// here, so a derived control overrides the hook to refresh its display, reading the new
        /// value from the field.
        /// </summary>
        private int layerNumber = 0;
        private Layer boundLayer;
        private int totalLayers = 0;
        private bool isBusy;

        #region New Events
        /// <summary>
        /// Notifies the form that the layer is to be moved up one position in the creation order
        /// List.
        /// </summary>
        internal event EventHandler MoveUpRequested;

        /// <summary>
        /// The four On... methods check for null because an event with no subscribers is null. This
        /// control only raises the requests; the handling form does the moving, deleting or
        /// editing.
        /// </summary>
        protected void OnMoveUpRequested(EventArgs args)
        {
            if (MoveUpRequested != null)
                MoveUpRequested(this, args);
        }

        /// <summary>
        /// Notifies the form that the layer is to be moved down one position in the creation order
        /// List.
        /// </summary>
        internal event EventHandler MoveDownRequested;

        protected void OnMoveDownRequested(EventArgs args)
        {
            if (MoveDownRequested != null)
                MoveDownRequested(this, args);
        }

        /// <summary>
        /// Notifies the form that this layer is to be deleted.
        /// </summary>
        internal event EventHandler DeleteRequested;

        protected void OnDeleteRequested(EventArgs args)
        {
            if (DeleteRequested != null)
                DeleteRequested(this, args);
        }

        /// <summary>
        /// Notifies the form that the details for editing a layer ar to be popped up. 
        /// </summary>
        internal event EventHandler EditRequested;

        protected void OnEditRequested(EventArgs args)
        {
            if (EditRequested != null)
                EditRequested(this, args);
        }

        #endregion New Events

        internal int LayerNumber
        {
            get { return layerNumber; }
            set
            {
                layerNumber = value;
                layerNumberChanged();
            }
        }

        internal Layer BoundLayer
        {
            get { return boundLayer; }
            set
            {
                boundLayer = value;
                boundLayerChanged();
            }
        }

        internal int TotalLayers
        {
            get { return totalLayers; }
            set
            {
                totalLayers = value;
                totalLayersChanged();
            }
        }

        internal bool IsBusy
        {
            get { return isBusy; }
            set
            {
                isBusy = value;
                this.isBusyChanged();
            }
        }

        protected virtual void isBusyChanged()
        {
        }

        protected virtual void totalLayersChanged()
        {
        }

        protected virtual void boundLayerChanged()
        {
        }

        protected virtual void layerNumberChanged()
        {
        }
    }
}
