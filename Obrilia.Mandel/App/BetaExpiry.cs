using System;
using System.Windows.Forms;

namespace Obrilia.Mandel.App
{
    /// <summary>
    /// This is a beta version, which stops working after its expiry date.
    /// </summary>
    internal static class BetaExpiry
    {
        /// <summary>
        /// The last day on which this beta runs
        /// </summary>
        private static readonly DateTime expiryDate = new DateTime(2012, 6, 30);

        /// <summary>
        /// Tells the user when this beta has expired; returns true if it has, and the program must
        /// then close.
        /// </summary>
        internal static bool CheckExpiry()
        {
            if (DateTime.Today <= expiryDate)
            {
                return false;
            }
            MessageBox.Show("This beta version of Mandelbrot Explorer expired on " + expiryDate.ToLongDateString() +
                ".\r\n\r\nPlease install the current version.", "Beta Expired", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return true;
        }
    }
}
