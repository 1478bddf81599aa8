/*
 * Holds a colour map with the local time it was captured, compares it with other maps, and
 * describes itself by thumbnail rather than text.
 */
namespace Obrilia.Mandel.Engine
{
    /// <summary>
    /// ColourSchemeUndoEntry
    /// used to record a change of ColourScheme for undo purposes
    /// </summary>
    internal class ColourSchemeUndoEntry : Obrilia.Basics.UndoEntryDescriptor
    {
        internal ColourMap ColourMap { get; private set; }
        internal System.DateTime CreatedTime { get; private set; }

        internal ColourSchemeUndoEntry(ColourMap map)
        {
            this.ColourMap = map;
            this.CreatedTime = System.DateTime.Now;
        }

        internal bool IsTheSameAs(ColourMap map)
        {
            // Uses the argument's Equals override, so a null map throws rather than returning
            // false.
            return map.Equals(this.ColourMap);
        }

        public string TextDescription { get { return ""; } }

        public System.Drawing.Image IconDescription
        {
            get
            {
                // Only layered maps can produce a thumbnail; any other map gives no icon.
                if (!(this.ColourMap is Obrilia.Mandel.Engine.ColourMaps.LayeredColourMap))
                    return null;
                return ((Obrilia.Mandel.Engine.ColourMaps.LayeredColourMap)(this.ColourMap)).GetThumbnail(120, 14);
            }
        }
    }
}
