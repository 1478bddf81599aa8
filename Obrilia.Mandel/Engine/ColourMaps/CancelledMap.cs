/*
 * Colours every point by flipping a toggle on each call, so the colour depends on call order and
 * not on the dwell value. Points in the fractal alternate between dark red and indian red, and
 * points outside alternate between blanched almond and snow. Each of those two groups has its own
 * toggle.
 */
using System;
using System.Drawing;

namespace Obrilia.Mandel.Engine.ColourMaps
{
    internal class CancelledMap : ColourMap
    {
        Color outLight = Color.Snow;
        Color outDark = Color.BlanchedAlmond;
        Color inLight = Color.IndianRed;
        Color inDark  = Color.DarkRed;

        /// <summary>
        /// Both toggles start false, so the first in-fractal call returns inDark and the first
        /// outside call returns outDark.
        /// </summary>
        bool lastInDark;
        bool lastOutDark;

        internal override Color GetColour(Dwell d)
        {
            if(d.InFractal)
            {
                lastInDark = !lastInDark;
                if(lastInDark)
                {
                    return inDark;
                }
                return inLight;
            }

            // Not in the fractal
             lastOutDark = !lastOutDark;
           if(lastOutDark)
           {
               return outDark;
           }
            return outLight;
        }

        /// <summary>
        /// The clone does not copy the toggles, so it restarts at the dark colours.
        /// </summary>
        internal override ColourMap Clone()
        {
            return new CancelledMap();
        }

        /// <summary>
        /// Every CancelledMap equals every other, since none holds settings. The constant hash code
        /// stays consistent with that.
        /// </summary>
        public override Boolean Equals(Object obj)
        {
            if(!(obj is CancelledMap))
                return false;

            return true;
        }

        public override int GetHashCode()
        {
            return 2554;
        }
    }
}
