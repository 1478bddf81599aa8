using System;
using System.IO;
using System.Net;
using System.Xml;
using System.Xml.Serialization;
using Obrilia.Kuler.Serialize;
using System.Drawing;

namespace Obrilia.Kuler.Search
{
    /// <summary>
    /// This class is the one that performs the actual searches. Once construted, it simply requires a call
    /// to one of the public functions to perform the search, the results are then returned in the LastSearchResults
    /// property when it has finished.
    /// </summary>
    public class KulerSearch
    {
		/// <summary>
		/// Guards url and the result properties between the calling thread and the background
		/// search.
		/// </summary>
		object lockObject = new object();
        
        static string baseUrl { get { return Properties.Settings.Default.KulerBaseUrl; } }
        static string key = "YOUR_KULER_API_KEY";
        /// <summary>
        /// Query prefixes; callers append the list type or search term after them.
        /// </summary>
        static string getUrl { get { return baseUrl + "/get.cfm?key=" + key + "&listtype="; } }
        static string searchUrl { get { return baseUrl +"/search.cfm?key=" + key + "&searchQuery="; } }

        System.Xml.Serialization.XmlSerializer ser;

		System.ComponentModel.BackgroundWorker worker = new System.ComponentModel.BackgroundWorker();

        string url;
        
        /// <summary>
        /// This event is fired off as soon as a search is complete
        /// </summary>
        public event EventHandler SearchFinished;
        /// <summary>
        /// Utility function to fire off the SearchFinished event
        /// </summary>
        /// <param name="args">EventArgs object that accompanies the event</param>
        void OnSearchFinished(EventArgs args)
        {
            if (SearchFinished != null)
                SearchFinished(this, args);
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public KulerSearch()
        {
            // Built once per instance because creating an XmlSerializer is costly.
            ser = new System.Xml.Serialization.XmlSerializer(typeof(RssFileMain));

			worker.DoWork +=  new System.ComponentModel.DoWorkEventHandler(worker_DoWork);
			worker.RunWorkerCompleted +=  new System.ComponentModel.RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
        }

		void worker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			// Cleared before raising the event so handlers can start the next search at once.
			IsBusy = false;
			OnSearchFinished(new EventArgs());
		}

		void worker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			// No lock is held here: url stays fixed while IsBusy is set, so a start call made
			// meanwhile is refused at once instead of waiting for the download.
			Stream s = null;
			try
			{
				// Results are reset first, so a failed search never leaves the previous
				// results visible.
				LastSearchResults = null;
				LastSearchSucceeded = null;
				LastErrorMessage = null;

				HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
				s = req.GetResponse().GetResponseStream();

				XmlReaderSettings settings = new XmlReaderSettings();
				// DTDs are ignored and external resolution is off, so the feed cannot pull in
				// other resources.
				settings.DtdProcessing = DtdProcessing.Ignore;
				settings.XmlResolver = null;
				RssFileMain data = (RssFileMain)ser.Deserialize(XmlReader.Create(s, settings));
				LastSearchResults = data.GetSearchResults();
				LastSearchSucceeded = true;
				s.Close();
			}
			catch (WebException ex)
			{
				LastErrorMessage = ex.Message;
				LastSearchSucceeded = false;
			}
			catch (InvalidOperationException)
			{
				LastErrorMessage = "The data received from kuler was not in the form expected";
				LastSearchSucceeded = false;
			}
			catch (Exception)
			{
				LastErrorMessage = "The data received from kuler was not what was expected";
				LastSearchSucceeded = false;
			}
			finally
			{
				// Disposal failures are swallowed so they cannot replace the outcome recorded
				// above.
				try
				{
					if (s != null)
						s.Dispose();
				}
				catch (Exception)
				{
				}
			}
		}


        /// <summary>
        /// Gets IsBusy - read-only
        /// </summary>
        public bool IsBusy { get; private set; }
        /// <summary>
        /// Gets LastSearchResults - read-only
        /// </summary>
        public SearchResults LastSearchResults { get; private set; }
        /// <summary>
        /// Gets LastSearchSucceeded - read-only
        /// </summary>
        public bool? LastSearchSucceeded { get; private set; }
        /// <summary>
        /// Gets LastErrorMessage - read-only
        /// </summary>
        public string LastErrorMessage { get; private set; }

        /// <summary>
        /// Begins a search for the Highest rated themes
        /// </summary>
        /// <param name="daysBack">Number of days to look back</param>
        public void SearchHighestRated(int daysBack)
        {
			lock (lockObject)
			{
				// Only one search may run at a time; the flag stays set until the worker
				// completes.
				if (IsBusy)
					throw new ApplicationException("Cannot start a new Kuler search while the old one is still running");

				IsBusy = true;

				// daysBack goes into the query string unchecked.
				url = getUrl + "rating&timespan=" + daysBack;
				GetResultsFromURL();
			}
        }

        /// <summary>
        /// Begins a search for the most popular themes
        /// </summary>
        /// <param name="daysBack">Number of days to look back</param>
        public void SearchPopular(int daysBack)
        {
			lock (lockObject)
			{
				if (IsBusy)
					throw new ApplicationException("Cannot start a new Kuler search while the old one is still running");
				IsBusy = true;

				url = getUrl + "popular&timespan=" + daysBack;
				GetResultsFromURL();
			}
        }

        /// <summary>
        /// Begins a search for the most recently added themes
        /// </summary>
        /// <param name="daysBack">Number of days to look back</param>
        public void SearchMostRecent(int daysBack)
        {
			lock (lockObject)
			{
				if (IsBusy)
					throw new ApplicationException("Cannot start a new Kuler search while the old one is still running");
				IsBusy = true;
				url = getUrl + "recent&timespan=" + daysBack;
				GetResultsFromURL();
			}
        }

        /// <summary>
        /// Begins a search for a random set of themes
        /// </summary>
        /// <param name="daysBack">Number of days to look back</param>
        public void SearchRandom(int daysBack)
        {
			lock (lockObject)
			{
				if (IsBusy)
					throw new ApplicationException("Cannot start a new Kuler search while the old one is still running");
				IsBusy = true;
				url = getUrl + "random&timespan=" + daysBack;
				GetResultsFromURL();
			}
        }

        public void GetTag(string s)
        {
			lock (lockObject)
			{
				if (IsBusy)
					throw new ApplicationException("Cannot start a new Kuler search while the old one is still running");
				IsBusy = true;
				url = searchUrl + "tag:" + Uri.EscapeDataString(s);
				GetResultsFromURL();
			}
        }

        public void GetThemeName(string s)
        {
			lock (lockObject)
			{
				if (IsBusy)
					throw new ApplicationException("Cannot start a new Kuler search while the old one is still running");
				IsBusy = true;

				url = searchUrl + "title:" + Uri.EscapeDataString(s);
				GetResultsFromURL();
			}
        }

        public void GetThemeId(string s)
        {
			lock (lockObject)
			{
				if (IsBusy)
					throw new ApplicationException("Cannot start a new Kuler search while the old one is still running");
				IsBusy = true;

				url = searchUrl + "themeID:" + Uri.EscapeDataString(s);
				GetResultsFromURL();
			}
        }

        public void GetColour(Color c)
        {
			lock (lockObject)
			{
				if (IsBusy)
					throw new ApplicationException("Cannot start a new Kuler search while the old one is still running");
				IsBusy = true;

				// Alpha is set to zero so ToArgb holds only the RGB bits; red 0 gives fewer than
				// six digits, padded below, for example 0x00FF00 becomes "FF00" then "00FF00".
				string hexColor = Color.FromArgb(0, c).ToArgb().ToString("X");
				for (; hexColor.Length < 6; hexColor = "0" + hexColor) ;

				url = searchUrl + "hex:" + hexColor;
				GetResultsFromURL();
			}
        }

        private void GetResultsFromURL()
        {
			// Runs on a background thread; the completed handler runs on the starting thread's
			// context when one exists.
			worker.RunWorkerAsync();
        }
        

    }
}
