using System;
using System.Collections.Generic;
using Obrilia.Mandel.Engine;
using Obrilia.Mandel.App.Settings;
using Obrilia.Mandel.Properties;
using System.Drawing;
using System.Windows.Forms;
using Obrilia.Basics;
using System.Text.RegularExpressions;

namespace Obrilia.Mandel.App.Enum
{
    /// <summary>
    /// Zazzle product line types.
    /// </summary>
    class ZazzleProductLines
    {
        /// <summary>
        /// Singleton instances.
        /// </summary>
        private static Dictionary<string, ZazzleProductLines> instances =
            new Dictionary<string, ZazzleProductLines>();

        private WebBrowser browser;

        private object lockObject = new object();

        private string uuidFilename = "";

        /// <summary>
        /// Singleton constructor.
        /// </summary>
        /// <param name="HumanName">Human-reading term for product, for use in GUI.</param>
        /// <param name="PID">Zazzle PID for this product</param>
        private ZazzleProductLines(string HumanName, string PID) {
            this.HumanName = HumanName;
            this.PID = PID;
        }

        private static ZazzleProductLines GetInstance (string HumanName, string PID) {
            // The dictionary is unguarded, so creation is only race-free when all callers use one
            // thread.
            if (!instances.ContainsKey(HumanName))
            {
                instances[HumanName] = new ZazzleProductLines(HumanName, PID);
            }
            return instances[HumanName];
        }

        /// <summary>
        /// Posters
        /// </summary>
        internal static ZazzleProductLines Poster
        {
            get
            {
                return GetInstance("Poster", Resources.ZazzlePoster);
            }
        }

        /// <summary>
        /// Mousepads
        /// </summary>
        internal static ZazzleProductLines MousePad
        {
            get
            {
                return GetInstance("Mousepad", Resources.ZazzleMousepad);
            }
        }

        /// <summary>
        /// Mugs (basic)
        /// </summary>
        internal static ZazzleProductLines SimpleMug
        {
            get
            {
                return GetInstance("Simple Mug", Resources.ZazzleSimpleMug);
            }
        }

        /// <summary>
        /// Mugs (wrap-round)
        /// </summary>
        internal static ZazzleProductLines WrapMug
        {
            get
            {
                return GetInstance("Wrap-round Mug", Resources.ZazzleWrapMug);
            }
        }

        /// <summary>
        /// Greeting Cards
        /// </summary>
        internal static ZazzleProductLines GreetingsCard
        {
            get
            {
                return GetInstance("Greetings Card", Resources.ZazzleGreetingsCard);
            }
        }

        /// <summary>
        /// Post cards
        /// </summary>
        internal static ZazzleProductLines PostCard
        {
            get
            {
                return GetInstance("Postcard", Resources.ZazzlePostcard);
            }
        }

        /// <summary>
        /// Men's plain / v / crew neck / long sleeved t-shirts
        /// </summary>
        internal static ZazzleProductLines MensTShirt
        {
            get
            {
                return GetInstance("Men's T-Shirt", Resources.ZazzleMensTShirt);
            }
        }

        /// <summary>
        /// Women's plain / v / crew neck / long sleeved t-shirts
        /// </summary>
        internal static ZazzleProductLines WomensTShirt
        {
            get
            {
                return GetInstance("Women's T-Shirt", Resources.ZazzleWomensTShirt);
            }
        }

        /// <summary>
        /// Stickers
        /// </summary>
        internal static ZazzleProductLines Stickers
        {
            get
            {
                return GetInstance("Stickers", Resources.ZazzleStickers);
            }
        }

        /// <summary>
        /// Magnets
        /// </summary>
        internal static ZazzleProductLines Magnet
        {
            get
            {
                return GetInstance("Magnet", Resources.ZazzleMagnet);
            }
        }

        /// <summary>
        /// UUID Lookup
        /// </summary>
        internal static ZazzleProductLines UUIDLookup
        {
            get
            {
                return GetInstance("Gettings Card Image Lookup", Resources.ZazzleUIIDLookup);
            }
        }
        /// <summary>
        /// Zazzle PID for product line
        /// </summary>
        internal string PID { get; private set; }

        /// <summary>
        /// Human-readable term for product line
        /// </summary>
        internal string HumanName { get; private set; }

        /// <summary>
        /// The beginning of URL for zazzle based on the prefs
        /// </summary>
        private string urlBeginning
        {
            get
            {
                return "http://www.zazzle." + Preferences.Default.ZazzleTLD +
                            "/api/create/at-YOUR_ZAZZLE_ASSOCIATE_ID?rf=YOUR_ZAZZLE_ASSOCIATE_ID" +
                            "&ax=Linkover" +
                            "&pd=";

            }
        }

        /// <summary>
        /// The URL for the zazzle product without any additional parameters.
        /// </summary>
        internal string BaseURL
        {
            get
            {
                return "http://www.zazzle." + Preferences.Default.ZazzleTLD + "/" + PID;
            }
        }

        internal string ImageSpecificURL(string filename)
        {
            return urlBeginning + PID +
                            "&fwd=ProductPage" +
                            "&ed=true" +
                            "&uploaded=http%3A%2F%2Fuser.fractal-gallery.example%2F" + filename + ".png";
        }

        /// <summary>
        /// Retrieve a product representation from Zazzle
        /// </summary>
        internal Image ProductImage(string uiid) {
            return WebAccessHelper.RetrieveImage(
                "https://www.zazzle.com/rlv/isapi/designall.dll?action=view&pid="
                + PID
                + "&max_dim=150&rvtype=product&bg=0xffffff&t_uploaded_iid=" + uiid);
        }

        /// <summary>
        /// Starting a new lookup while one is running replaces the browser and filename; the
        /// earlier request is dropped and its result is not reported.
        /// </summary>
        internal void getUIID(string filename)
        {
            lock (lockObject)
            {
                if (browser != null)
                {
                    browser.DocumentCompleted -= browser_DocumentCompleted;
                    browser.Dispose();
                }
                // WebBrowser is a COM control and needs an STA thread with a message loop, so this
                // must run on the UI thread.
                browser = new WebBrowser();
                uuidFilename = filename;
                browser.DocumentCompleted +=
                    new WebBrowserDocumentCompletedEventHandler(browser_DocumentCompleted);
                browser.ScriptErrorsSuppressed = true;
                browser.Url = new Uri(ImageSpecificURL(filename));
            }
        }

        /// <summary>
        /// Look up the Zazzle PID page, work out the price and return it. 
        /// </summary>
        internal string Price
        {
            get
            {
                string text = "";
                try
                {
                    // A failed download leaves text empty, so the regex fails and the fallback
                    // message is returned.
                    text = WebAccessHelper.GetWebPage(BaseURL, true, false);
                }
                catch (Exception)
                {
                    // Continue - price lookup isn't essential.
                }
                // \S*? rejects any whitespace, so a price split by spaces or tags inside the div
                // is not matched.
                Regex priceRegex = new Regex("<div id=\"page_productUi_configurator_elements_purchaseUi_price\"[^>]*?>(\\S*?)</div>");
                Match m = priceRegex.Match(text);
                if (!m.Success)
                {
                    return "(click link to reveal price)";
                }
                else
                {
                    return m.Groups[1].Value;
                }
            }
        }

        /// <summary>
        /// The event raised when we've determeined the zazzle UUID
        /// </summary>
        internal event UUIDEventHandler RetrievedUUID;

        protected void OnRetrievedUUID(UUIDEventArgs args)
        {
            if (RetrievedUUID != null)
            {
                RetrievedUUID(this, args);
            }
        }

        /// <summary>
        /// Are we retrieving a UUID?
        /// </summary>
        internal bool IsRetrievingUUID
        {
            get
            {
                // True from the start of getUIID until the first DocumentCompleted; frames can
                // raise further DocumentCompleted events, but only the first is handled
                // meaningfully.
                return (browser != null);
            }
        }

        private void browser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            lock (lockObject)
            {
                // Text is captured before disposal, since DocumentText cannot be read afterwards.
                string text = browser.DocumentText;
                browser.Dispose();
                browser = null;
                // Group 1 takes everything up to the last quote on the line, since \S* is greedy
                // within non-whitespace.
                Regex uuidRegex = new Regex("uploaded_iid=(\\S*)\""); //eg "uploaded_iid=adc82e2b-2854-440a-8b57-57cf216ffd9e\" ">
                Match m = uuidRegex.Match(text);
                string uuid = m.Success ? m.Groups[1].Value : "";
                // Absence of the word anywhere in the page is taken to mean the site was never
                // reached, rather than returning an unexpected page.
                Regex zazzleRegex = new Regex("zazzle");
                // Cleared before the event is raised, so a handler that starts another lookup
                // keeps its new filename.
                string filename = uuidFilename;
                uuidFilename = null;
                OnRetrievedUUID(new UUIDEventArgs(
                    filename,
                    uuid,
                    uuid != "" ? "" :
                    (!zazzleRegex.Match(text).Success ? "Could not Contact Zazzle. Please check you can browse to Zazzle from your browser. If you have a firewall, please make sure Mandelbrot Explorer is allowed to access the internet." :
                    "Zazzle Website Returned an Unexpected Result. Please try again later; if the problem recurs, please check the Mandelbrot Explorer website for a new version.")));
            }
        }
    }
}
