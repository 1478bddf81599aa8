using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;

namespace Obrilia.Basics
{
	/// <summary>
	/// Simple helper class to download the contents of a web page to a string variable.  Note that in .Net 2.0, this
	///		can be completed with two lines:
	///		WebClient wc = new WebClient();
	///		string html = wc.DownloadString(TextBoxURL.Text);
	///	However, mono doesn't support DownloadString, so this class enables you to do the equivalent
	/// </summary>
	public class WebAccessHelper
	{

		/// <summary>
		/// Routes to retrieval function with default parameters
		/// </summary>
		/// <param name="url"></param>
		/// <param name="allowAutoRedirect"></param>
		/// <param name="returnError"></param>
		/// <returns></returns>
		public static string GetWebPage(string url, bool allowAutoRedirect, bool returnError)
		{
			return GetWebPage(url, "", allowAutoRedirect, returnError);
		}


		/// <summary>
		/// Set to true to have class analyze how long requests are taking; if not per-request, then
		///		over recent time.
		/// </summary>
		public static bool LogRequestTimes = false;

		/// <summary>
		/// Keyed by completion time; two requests that finish on the same timestamp keep only the
		/// later value.
		/// </summary>
		private static Dictionary<DateTime, double> historicRequestTimes = new Dictionary<DateTime,double>();

		public static TimeSpan getResponseAverage(TimeSpan within)
		{
			// Entries more than 24 hours old are purged on each call, so a longer window could not
			// be answered.
			if (within > TimeSpan.FromHours(24.0) || within < TimeSpan.FromSeconds(1.0))
			{
				throw new ArgumentException("Need an interval between a second and 24 hours");
			}
			DateTime threshold = DateTime.Now - within;
			DateTime oldThreshold = DateTime.Now - TimeSpan.FromHours(24.0);
			List<DateTime> removeUs = new List<DateTime>();
			long numHits = 0;
			double timeGoneBy = 0;
			lock (historicRequestTimes)
			{
				foreach (DateTime dt in historicRequestTimes.Keys)
				{
					if (dt < oldThreshold) removeUs.Add(dt);
					if (dt > threshold)
					{
						numHits++;
						timeGoneBy += historicRequestTimes[dt];
					}
				}
				foreach (DateTime dt in removeUs)
				{
					historicRequestTimes.Remove(dt);
				}
			}
			// TimeSpan.MinValue signals that no requests fell in the window.
			if (numHits == 0) return TimeSpan.MinValue;
			return TimeSpan.FromMilliseconds(timeGoneBy / numHits);
		}


		/// <summary>
		/// Retrieves the passed-in URL as a string from the web
		/// </summary>
		/// <param name="url"></param>
		/// <returns></returns>
		public static string GetWebPage(string url, string userAgent, bool allowAutoRedirect, bool returnError)
		{
	
			WebRequest request;
			// Only the first four characters choose FTP; every other scheme is treated as HTTP.
			if (url.Substring(0, 4) == "ftp:")
			{
				request = (FtpWebRequest)WebRequest.Create(url);
			}
			else
			{
				request = (HttpWebRequest)WebRequest.Create(url);
				((HttpWebRequest)request).AllowAutoRedirect = allowAutoRedirect;
				((HttpWebRequest)request).UserAgent = userAgent;
			}
			BackgroundWorker worker = new BackgroundWorker();
			worker.DoWork += new DoWorkEventHandler(worker_DoWork);
			// The same array carries the request in and the result out; slot 0 ends up holding the
			// text or an exception.
			object[] data = new object[2];
			data[0] = request;
			data[1] = returnError;
			worker.RunWorkerAsync(data);
			// Blocks the caller but pumps window messages every 100 ms so a UI thread keeps
			// responding.
			while (worker.IsBusy)
			{
				System.Threading.Thread.Sleep(100);
				Application.DoEvents();
			}
			object ret = data[0];
			// Exceptions caught on the worker are rethrown here on the calling thread.
			if (ret is Exception) throw (Exception) ret;
			return ret.ToString();

		}

		private static void worker_DoWork(object sender, DoWorkEventArgs e)
		{
			StreamReader reader = null;
			e.Result = e.Argument;
			try
			{
				WebRequest request = (WebRequest)((object[])e.Argument)[0];
				DateTime startTime = DateTime.Now;
				WebResponse resp = request.GetResponse();
				reader = new StreamReader(resp.GetResponseStream());
				string value = reader.ReadToEnd();
				TimeSpan loggedForResponseTime = DateTime.Now - startTime;
				if (LogRequestTimes)
				{
					lock (historicRequestTimes)
					{
						historicRequestTimes[DateTime.Now] = loggedForResponseTime.TotalMilliseconds;
					}
				}
				resp.Close();
				reader.Close();
				((object[])e.Argument)[0] = value;
			}
			catch (WebException ex)
			{
				// With returnError set, an HTTP error page is returned as text instead of as an
				// exception.
				if (ex.Status == WebExceptionStatus.ProtocolError &&  (bool) ((object[])e.Argument)[1])
				{
					try
					{
						reader = new StreamReader(ex.Response.GetResponseStream());
						string value = reader.ReadToEnd();
						ex.Response.Close();
						reader.Close();
						((object[])e.Argument)[0] = value;
					}
					catch (Exception yex)
					{
						((object[])e.Argument)[0] = yex;
					}
				}
				else
				{
					if (ex.Response != null) ex.Response.Close();
					((object[])e.Argument)[0] = ex;
				}
			}
			catch (Exception ex)
			{
				((object[])e.Argument)[0] = ex;
			}
			finally
			{
				try
				{
					// reader is still null if the request failed before reading; the empty catch
					// absorbs that case.
					reader.Dispose();
				}
				catch { }
			}
		}

		/// <summary>
		/// Retrieves the passed-in URL as an image from the web
		/// </summary>
		/// <param name="url"></param>
		/// <returns></returns>
		public static Bitmap RetrieveImage(string url)
		{
			bool ftpRetrieve = url.Substring(0, 4) == "ftp:";
			WebRequest request;
			Stream webStream = null;
			try
			{
				if (ftpRetrieve)
				{
					request = (FtpWebRequest)WebRequest.Create(url);
				}
				else
				{
					request = (HttpWebRequest)WebRequest.Create(url);
				}
				webStream = request.GetResponse().GetResponseStream();
				// The copy holds its own pixels, so it stays usable once the stream is closed below.
				using (Bitmap read = new Bitmap(webStream))
				{
					return new Bitmap(read);
				}
			}
			finally
			{
				try
				{
					webStream.Dispose();
				}
				catch { }
			}
		}
	}
}
