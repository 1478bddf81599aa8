using System;
using System.Windows.Forms;
using Obrilia.Mandel.App.Settings;
using Obrilia.Mandel.Engine.CalcDraw;

namespace Obrilia.Mandel.App.Enum
{
    /// <summary>
    /// Class defining the four main cursor modes used by this app.
    /// </summary>
    class CursorMode
    {
        /// <summary>
        /// The name of the mode (used, e.g. for storing favourite)
        /// </summary>
        internal string Name { get; private set; }
        /// <summary>
        /// The system cursor when not busy.
        /// </summary>
        internal Cursor IdleCursor { get; private set; }
        /// <summary>
        /// The system cursor when busy.
        /// </summary>
        internal Cursor BusyCursor { get; private set; }

        /// <summary>
        /// Action for a left click in this mode.
        /// </summary>
        internal ClickActions LeftClick { get; set; }
        /// <summary>
        /// Action for a left double click in this mode.
        /// </summary>
        internal ClickActions LeftDoubleClick { get; set; }
        /// <summary>
        /// Action for a right click in this mode.
        /// </summary>
        internal ClickActions RightClick { get; set; }
        /// <summary>
        /// Action for a right double click in this mode.
        /// </summary>
        internal ClickActions RightDoubleClick { get; set; }

        /// <summary>
        /// Private constructor - use static propeties to get instances.
        /// </summary>
        private CursorMode(string name, Cursor idleCursor, Cursor busyCursor)
        {
            // Cursors are shared from ApplicationCursors; this class does not own or dispose them.
            this.Name = name;
            this.IdleCursor = idleCursor;
            this.BusyCursor = busyCursor;
        }

        /// <summary>
        /// Zoom In Mode
        /// </summary>
        internal static CursorMode ZoomIn {
            get
            {
                // Every access builds a new instance, so compare modes with == or Equals, never by
                // reference.
                return new CursorMode(
                    "Zoom In",
                    ApplicationCursors.ZoomIn, ApplicationCursors.ZoomInBusy)
                {
                    LeftClick = new ClickActions("ZoomPlusSingleLeftFactor", false, "ZoomPlusSingleLeftAuto"),
                    RightClick = new ClickActions("ZoomPlusSingleRightFactor", false, "ZoomPlusSingleRightAuto"),
                    LeftDoubleClick = new ClickActions("ZoomPlusDoubleLeftFactor", false, "ZoomPlusDoubleLeftAuto"),
                    RightDoubleClick = new ClickActions("ZoomPlusDoubleRightFactor", false, "ZoomPlusDoubleRightAuto"),
                };
            }
        }

        /// <summary>
        /// Zoom Out Mode
        /// </summary>
        internal static CursorMode ZoomOut {
            get
            {
              // Inverted factors turn each stored zoom-in amount into its reciprocal, giving a
              // factor below 1 when the stored value exceeds 1.
              return new CursorMode(
                    "Zoom Out",
                    ApplicationCursors.ZoomOut, ApplicationCursors.ZoomOutBusy)
                {
                    LeftClick = new ClickActions("ZoomMinusSingleLeftFactor", true, "ZoomMinusSingleLeftAuto"),
                    RightClick = new ClickActions("ZoomMinusSingleRightFactor", true, "ZoomMinusSingleRightAuto"),
                    LeftDoubleClick = new ClickActions("ZoomMinusDoubleLeftFactor", true, "ZoomMinusDoubleLeftAuto"),
                    RightDoubleClick = new ClickActions("ZoomMinusDoubleRightFactor", true, "ZoomMinusDoubleRightAuto"),
                };
            }
        }

        /// <summary>
        /// Point Mode
        /// </summary>
        internal static CursorMode Point
        {
            get
            {
                // Point and CrossHair leave all four click actions null, so callers must check
                // before reading Factor or AutoDraw.
                return new CursorMode(
                    "Pointer",
                    ApplicationCursors.Pointer, ApplicationCursors.Busy);
            }
        }

        /// <summary>
        /// Select arbitrary point
        /// </summary>
        internal static CursorMode CrossHair
        {
            get
            {
                return new CursorMode(
                    "Select Region",
                    ApplicationCursors.CrossHair, ApplicationCursors.CrossHairBusy);
            }
        }

        /// <summary>
        /// Is cm1 the same as cm2
        /// </summary>
        public static bool operator ==(CursorMode cm1, CursorMode cm2)
        {
            // Casting to object avoids recursing into this operator when testing for null.
            if (((object)cm1) == null) {
                return ((object)cm2 == null);
            } else {
                return cm1.Equals(cm2);
            }
        }

        /// <summary>
        /// Are cm1 and cm2 different modes?
        /// </summary>
        public static bool operator !=(CursorMode cm1, CursorMode cm2)
        {
            return !(cm1 == cm2);
        }

        /// <summary>
        /// Equality and hashing rest only on Name, so two modes with the same name but different
        /// cursors are equal.
        /// </summary>
        public override int GetHashCode()
        {
            return this.Name.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            else
            {
                return (obj is CursorMode && ((CursorMode)obj).Name == this.Name);
            }
        }

        public override string ToString()
        {
            return "Cursor Mode: " + this.Name;
        }
    }
}
