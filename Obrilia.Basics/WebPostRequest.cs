using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.Web;
using System.IO;
using System.Drawing;

namespace Obrilia.Basics
{
	/// <summary>
	/// This class sets up a POST request to a server, and posts the contents of the passed-in images.  However, 
	///		it only functions if the code being posted to at the server accepts Multipart documents; this requires
	///		suitable handling at the remote end.
	/// e.g. usage:
	/// Bitmap img = new Bitmap(2,2,PixelFormat.Format32bppArgb);
	///	img.SetPixel(0,0,Color.Blue);
	///	img.SetPixel(0,1,Color.Green);
	///	img.SetPixel(1,0,Color.Red);
	///	img.SetPixel(1,1,Color.Yellow);
	///	WebPostRequest posty = new WebPostRequest(TextBoxURL.Text);
	///	posty.Add("key1", "this is some val");
	///	posty.Add("key2", img);
	/// string results = posty.getMultiPartResponse();
	/// </summary>
	public class WebPostRequest
	{
		#region Instance Variables

		/// <summary>
		/// The request to the remote server
		/// </summary>
		private WebRequest theRequest;

		/// <summary>
		/// The response from the remote server (should be a "success" string
		/// </summary>
		private HttpWebResponse theResponse;

		/// <summary>
		/// This variable stores the passed-in data if we're doing a name-value POST; for a Multipart document,
		///		this variable is ignored
		/// </summary>
		private List<string> theQueryData;

		/// <summary>
		/// This variable stores the bytes that will serve as the POST content; each item in the list
		///		is appended in turn once we figure out how long the posted document will be.
		/// </summary>
		private List<Byte[]> multipartData;

		/// <summary>
		/// For a multipart document, this string (computed during the constructor) separates
		///		the posted items.
		/// </summary>
		private string boundary;

		#endregion

		#region Constructor, and setup for both types of posts

		public WebPostRequest(string url)
		{
			theRequest = WebRequest.Create(url);
			theRequest.Method = "POST";

			theQueryData = new List<string>();
			multipartData = new List<byte[]>();
			// The boundary is the current tick count, so that digit string must not appear inside
			// any posted value.
			boundary = DateTime.Now.Ticks.ToString();
		}

		#endregion

		#region Add Classic POST Data

		public void Add(string key, string value)
		{
			// Each value is stored both ways, so either GetResponse or getMultiPartResponse can be
			// called afterwards.
			theQueryData.Add(string.Format("{0}={1}", key, HttpUtility.UrlEncode(value)));

			// Add to the multipart collection anyway
			multipartData.Add(Encoding.UTF8.GetBytes("--" + boundary + "\r\n" +
				"Content-Disposition: form-data; name=\"" + key + "\"\r\n\r\n" +
				value + "\r\n"));
		}

		#endregion

		#region Add Multi-Part Data

		public void Add(string key, Image value)
		{
			MemoryStream memStream = new MemoryStream();
			// Images are always sent as JPEG, whatever their source format.
			value.Save(memStream, System.Drawing.Imaging.ImageFormat.Jpeg);
			byte[] bytes = memStream.ToArray();
			string theBoundaryBit = "--" + boundary + "\r\n" +
			"Content-Disposition: form-data; name=\"" + key + "\"; filename=\"foo.jpg\"\r\n" +
			"Content-Type: image/jpeg\r\nContent-Transfer-Encoding: binary\r\n\r\n";
			byte [] boundaryBytes = Encoding.ASCII.GetBytes(theBoundaryBit);
			byte [] endBoundaryBytes = Encoding.ASCII.GetBytes("\r\n");
			// Each part is header, then JPEG bytes, then CRLF, so the next boundary starts on its
			// own line.
			byte[] a = new byte[boundaryBytes.Length + bytes.Length + endBoundaryBytes.Length];
			boundaryBytes.CopyTo(a,0);
			bytes.CopyTo(a,boundaryBytes.Length);
			endBoundaryBytes.CopyTo(a,boundaryBytes.Length + bytes.Length);
			multipartData.Add(a);
		}

		#endregion

		#region Get Results of the POST operation (means uploading, too)

		public string getMultiPartResponse()
		{
			theRequest.ContentType = "multipart/form-data; boundary=" + boundary;
			StreamReader reader = null;
			Stream stream = null;
			List<byte> allByteData = new List<byte>();
			foreach (byte[] b in multipartData)
			{
				allByteData.AddRange(b);
			}
			// The closing boundary ends with "--" after the last part.
			allByteData.AddRange(Encoding.ASCII.GetBytes("--" + boundary + "--"));
			byte[] all = allByteData.ToArray();
			// The content length must be set before the request stream is opened.
			theRequest.ContentLength = all.Length;
			try
			{
				stream = theRequest.GetRequestStream();
				int iter = 0;
				while (iter < all.Length)
				{
					int howMany = 100;
					if (iter + howMany > all.Length)
					{
						howMany = all.Length - iter;
					}
					stream.Write(all, iter, howMany);
					iter += howMany;
				}				
				stream.Close();
				theResponse = (HttpWebResponse)theRequest.GetResponse();
				reader = new StreamReader(theResponse.GetResponseStream());
				string ourResults = reader.ReadToEnd();
				// Success returns an empty string; the response body is read but not returned.
				// Failures return a message instead.
				return "";
			}
			catch (WebException wex)
			{
				return wex.Message;
			}
			catch (Exception ex)
			{
				if (ex is IOException && ex.InnerException != null && 
					(ex.InnerException) is System.Net.Sockets.SocketException &&
					ex.InnerException.Message == "An existing connection was forcibly closed by the remote host")
				{
					return "Connection closed during upload";
				}
				else
				{
					return "error";
				}
			}
			finally
			{
				if (reader != null) reader.Close();
				if (stream != null) stream.Close();
			}
		}

		#endregion

		#region Simple POST with Text Data

		public string GetResponse()
		{
			theRequest.ContentType = "application/x-www-form-urlencoded";
			string dataString = String.Join("&", theQueryData.ToArray());
			theRequest.ContentLength = dataString.Length;
			StreamWriter sw = new StreamWriter(theRequest.GetRequestStream());
			sw.Write(dataString);
			sw.Close();
			StreamReader sr = null;
			try
			{
				theResponse = (HttpWebResponse)theRequest.GetResponse();
				sr = new StreamReader(theResponse.GetResponseStream());
				return sr.ReadToEnd();
			}
			catch(Exception)
			{
			}
			finally
			{
				if (sr != null) sr.Close();
			}
			// Any failure after the data is written returns "Error" rather than throwing.
			return "Error";
		}	
	
		#endregion
	}
}
