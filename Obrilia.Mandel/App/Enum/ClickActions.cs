using System;
using Obrilia.Mandel.App.Settings;
using System.Windows.Forms;

namespace Obrilia.Mandel.App.Enum
{
    /// <summary>
    /// Class representing how to interpret a click
    /// </summary>
    public class ClickActions
    {
        /// <summary>
        /// Name of Setting that determines how much to zoom by when this is the default method of zooming
        /// </summary>
        private string ZoomFactorName { get; set; }
        /// <summary>
        /// Whether the result of the ZoomFactorName setting needs to be inverted to apply it - settings must use a persistable type so some methods use their reciprocal.
        /// </summary>
        private bool ZoomFactorInvert { get; set; }
        /// <summary>
        /// Name of Setting that determines whether to carry on drawing or not when this is the default method of zooming.
        /// </summary>
        private string AutoDrawName { get; set; }

        /// <summary>
        /// Internal constructor for use in CursorMode.
        /// </summary>
        /// <param name="ZoomFactorName">Name of Setting that determines how much to zoom by when this is the default method of zooming</param>
        /// <param name="ZoomFactorInvert">Whether the result of the ZoomFactorName setting needs to be inverted to apply it - settings must use a persistable type so some methods use their reciprocal.</param>
        /// <param name="AutoDrawName">Name of Setting that determines whether to carry on drawing or not when this is the default method of zooming.</param>
        internal ClickActions(
            string ZoomFactorName,
            bool ZoomFactorInvert,
            string AutoDrawName)
        {
            this.ZoomFactorName = ZoomFactorName;
            this.ZoomFactorInvert = ZoomFactorInvert;
            this.AutoDrawName = AutoDrawName;
        }

        /// <summary>
        /// Should drawing continue after this action
        /// </summary>
        public bool AutoDraw
        {
            get
            {
                // The setting must hold a bool; a missing name or a value of another type throws
                // here rather than defaulting.
                return (bool)Preferences.Default[AutoDrawName];
            }
        }

        /// <summary>
        /// How much should we zoom by now?
        /// </summary>
        public double Factor
        {
            get
            {
                // Read on every access, so a changed preference takes effect on the next click
                // without rebuilding the mode.
                Double d = (Double)Preferences.Default[ZoomFactorName];
                if (!ZoomFactorInvert)
                {
                    return d;
                }
                else
                {
                    // Zoom-out settings store the zoom-in size, so a stored 2.0 gives a factor of
                    // 0.5. A stored 0 gives positive infinity, not an exception.
                    return 1 / d;
                }
            }
        }
    }
}
