using System;
using System.Collections.Generic;
using Obrilia.Mandel.Engine.ColourMaps;
using Obrilia.Mandel.GUI.Controls;

namespace Obrilia.Mandel.App
{
    /// <summary>
    /// The colour layer types that can be added and edited, each with the control that edits it.
    /// Classes are named as ControlPanelPluginInfo names its plugins.
    /// </summary>
    internal class LayerInformation
    {
        private static List<LayerInformation> allLayers;

        static LayerInformation()
        {
            allLayers = new List<LayerInformation>();
            AddLayer("Single Colour", "SingleColourLayer", "SingleColourLayerControl");
            AddLayer("Graded Colours", "GradedColourLayer", "GradedColourLayerControl");
            AddLayer("Colour Bands", "BandedColourLayer", "BandedColourLayerControl");
            AddLayer("Kuler Theme", "KulerLayer", "KulerLayerControl");
            AddLayer("Random Colours (HSL)", "RandomHSLLayer", "RandomLayerControl");
            AddLayer("Random Colours (RGB)", "RandomRGBLayer", "RandomLayerControl");
            AddLayer("Adjust Hue, Saturation, Brightness", "AdjustHSLLayer", "AdjustHSLLayerControl");
        }

        private static void AddLayer(string readableName, string layerClass, string controlClass)
        {
            allLayers.Add(new LayerInformation
            {
                ReadableName = readableName,
                LayerClass = "Obrilia.Mandel.Engine.ColourMaps.Layers." + layerClass,
                controlClass = "Obrilia.Mandel.GUI.Controls.Layers." + controlClass,
                PrivateOnly = false
            });
        }

        /// <summary>
        /// A copy, so callers cannot change the list
        /// </summary>
        internal static LayerInformation[] AllLayers
        {
            get { return allLayers.ToArray(); }
        }

        internal string ReadableName { get; private set; }

        /// <summary>
        /// Full name of the layer class
        /// </summary>
        internal string LayerClass { get; private set; }

        private string controlClass;

        /// <summary>
        /// Not offered for adding, only for editing layers that exist
        /// </summary>
        internal bool PrivateOnly { get; private set; }

        internal Layer getNewLayer()
        {
            return (Layer)create(LayerClass);
        }

        internal LayerControl getNewControl()
        {
            return (LayerControl)create(controlClass);
        }

        private static object create(string className)
        {
            Type type = Type.GetType(className);
            if (type == null)
            {
                throw new LayerInformationException("There is no type " + className + ".");
            }
            return Activator.CreateInstance(type, true);
        }
    }

    internal class LayerInformationException : ApplicationException
    {
        internal LayerInformationException(string message)
            : base(message)
        {
        }
    }
}
