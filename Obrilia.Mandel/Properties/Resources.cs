/*
 * Supplies the program's fixed strings (file extensions, help page names, numeric limits and
 * product ids) and its bitmaps through static read-only properties. Each string property returns a
 * constant. Each bitmap property calls placeholder, so every read creates a new 16 by 16 Bitmap
 * that the caller then owns.
 */
using System.Drawing;

namespace Obrilia.Mandel.Properties
{
    /// <summary>
    /// The strings the program reads, and its pictures. The pictures are blank placeholders: the
    /// program's artwork is not part of this source.
    /// </summary>
    internal static class Resources
    {
        internal static string EditLayerHelp { get { return "EditLayer.htm"; } }
        /// <summary>
        /// The extensions include their leading dot, so they can be joined straight onto a file
        /// name or compared with what Path.GetExtension returns.
        /// </summary>
        internal static string FileExt_AllData { get { return ".mbx"; } }
        internal static string FileExt_Colour { get { return ".mbc"; } }
        internal static string FileExt_Csv { get { return ".csv"; } }
        internal static string FileExt_LegacyColour { get { return ".frc"; } }
        internal static string FileExt_LegacyRegion { get { return ".frr"; } }
        internal static string FileExt_Raw { get { return ".mbxd"; } }
        internal static string FileExt_Region { get { return ".mbr"; } }
        /// <summary>
        /// This entry is a full absolute address, while the help entries around it are bare file
        /// names.
        /// </summary>
        internal static string FinishUploadURL { get { return "http://www.uploads.example/finishupload"; } }
        internal static string HelpURL { get { return "help.chm"; } }
        internal static string MainWindowHelp { get { return "MainWindow.htm"; } }
        /// <summary>
        /// MaxMag and RandomSmallestNextRegion are numbers held as strings, so any code that uses
        /// them has to parse them first.
        /// </summary>
        internal static string MaxMag { get { return "13"; } }
        internal static string RandomSmallestNextRegion { get { return "10"; } }

        // Zazzle product ids are not part of this source; the placeholder stands for each one.
        internal static string ZazzleGreetingsCard { get { return "ZAZZLE_PRODUCT_ID"; } }
        internal static string ZazzleMagnet { get { return "ZAZZLE_PRODUCT_ID"; } }
        internal static string ZazzleMensTShirt { get { return "ZAZZLE_PRODUCT_ID"; } }
        internal static string ZazzleMousepad { get { return "ZAZZLE_PRODUCT_ID"; } }
        internal static string ZazzlePostcard { get { return "ZAZZLE_PRODUCT_ID"; } }
        internal static string ZazzlePoster { get { return "ZAZZLE_PRODUCT_ID"; } }
        internal static string ZazzleSimpleMug { get { return "ZAZZLE_PRODUCT_ID"; } }
        internal static string ZazzleStickers { get { return "ZAZZLE_PRODUCT_ID"; } }
        internal static string ZazzleUIIDLookup { get { return "ZAZZLE_PRODUCT_ID"; } }
        internal static string ZazzleWomensTShirt { get { return "ZAZZLE_PRODUCT_ID"; } }
        internal static string ZazzleWrapMug { get { return "ZAZZLE_PRODUCT_ID"; } }

        /// <summary>
        /// Creates a new 16 by 16 bitmap on each call, so no bitmap object is ever shared between
        /// properties or between reads.
        /// </summary>
        private static Bitmap placeholder()
        {
            return new Bitmap(16, 16);
        }

        /// <summary>
        /// Because every one of these reads through placeholder, two reads of the same property
        /// give two distinct objects, and comparing them by reference is never true.
        /// </summary>
        internal static Bitmap FreqSel { get { return placeholder(); } }
        internal static Bitmap FreqSelOutOfSync { get { return placeholder(); } }
        internal static Bitmap KulerLogo { get { return placeholder(); } }
        internal static Bitmap KulerSmall { get { return placeholder(); } }
        internal static Bitmap NoUser { get { return placeholder(); } }
        internal static Bitmap Star { get { return placeholder(); } }
        internal static Bitmap btn_Cancel { get { return placeholder(); } }
        internal static Bitmap btn_Play { get { return placeholder(); } }
        internal static Bitmap btn_Redo { get { return placeholder(); } }
        internal static Bitmap btn_Refresh { get { return placeholder(); } }
        internal static Bitmap btn_Undo { get { return placeholder(); } }
        internal static Bitmap btnsml_Cancel { get { return placeholder(); } }
        internal static Bitmap plugin_BrushPlus { get { return placeholder(); } }
        internal static Bitmap plugin_ChangeFractal { get { return placeholder(); } }
        internal static Bitmap plugin_Clock { get { return placeholder(); } }
        internal static Bitmap plugin_EditColours { get { return placeholder(); } }
        internal static Bitmap plugin_NextArrow { get { return placeholder(); } }
        internal static Bitmap plugin_Random { get { return placeholder(); } }
        internal static Bitmap plugin_facebook { get { return placeholder(); } }
        internal static Bitmap plugin_Folder { get { return placeholder(); } }
        internal static Bitmap plugin_CurrentDisplay { get { return placeholder(); } }
        internal static Bitmap plugin_Zoom { get { return placeholder(); } }
        internal static Bitmap tlb_Back { get { return placeholder(); } }
    }
}
