namespace Obrilia.Mandel.Engine.ColourMaps
{
    /// <summary>
    /// Says which setting of a layer changed; a layered colour map passes it on as its own change.
    /// </summary>
    internal class LayerChangedEventArgs : ColourMapChangedEventArgs
    {
        internal LayerChangedReason Reason { get; private set; }

        internal LayerChangedEventArgs(LayerChangedReason reason)
        {
            this.Reason = reason;
        }
    }

    /// <summary>
    /// Thrown when no layer of a layered colour map gives a colour for a dwell.
    /// </summary>
    internal class DwellNotHandledException : System.ApplicationException
    {
        internal DwellNotHandledException()
            : base("No layer of the colour map handles this dwell")
        {
        }
    }
}
