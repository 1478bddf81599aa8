using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Obrilia.Basics.Controls
{
	public delegate void WebBrowserNavigateErrorEventHandler(object sender, WebBrowserNavigateErrorEventArgs e);

	public class WebBrowserNavigateErrorEventArgs : EventArgs
	{
		public WebBrowserNavigateErrorEventArgs(string url, int statusCode)
		{
			Url = url;
			StatusCode = statusCode;
		}

		public string Url { get; private set; }

		/// <summary>
		/// The HTTP status, or the browser's own error code where no HTTP status came back
		/// </summary>
		public int StatusCode { get; private set; }

		/// <summary>
		/// Set to stop the browser showing its own error page
		/// </summary>
		public bool Cancel { get; set; }
	}

	/// <summary>
	/// A WebBrowser that can suppress its dialog boxes (Silent) and that reports failed navigations
	///		through NavigateError, which the plain WebBrowser does not pass on from the browser's
	///		DWebBrowserEvents2 events.
	/// </summary>
	public class ExtendedWebBrowser : WebBrowser
	{
		private AxHost.ConnectionPointCookie cookie;

		public event WebBrowserNavigateErrorEventHandler NavigateError;

		protected virtual void OnNavigateError(WebBrowserNavigateErrorEventArgs e)
		{
			if (NavigateError != null) NavigateError(this, e);
		}

		/// <summary>
		/// The browser's own Silent flag, which ScriptErrorsSuppressed sets: no dialog boxes
		/// </summary>
		public bool Silent
		{
			get { return ScriptErrorsSuppressed; }
			set { ScriptErrorsSuppressed = value; }
		}

		protected override void CreateSink()
		{
			base.CreateSink();
			if (ActiveXInstance != null)
			{
				cookie = new AxHost.ConnectionPointCookie(ActiveXInstance, new EventSink(this), typeof(DWebBrowserEvents2));
			}
		}

		protected override void DetachSink()
		{
			if (cookie != null)
			{
				cookie.Disconnect();
				cookie = null;
			}
			base.DetachSink();
		}

		[ComImport, Guid("34A715A0-6587-11D0-924A-0020AFC7AC4D"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FHidden)]
		public interface DWebBrowserEvents2
		{
			[DispId(271)]
			void NavigateError([In, MarshalAs(UnmanagedType.IDispatch)] object pDisp, [In] ref object URL,
				[In] ref object frame, [In] ref object statusCode, [In, Out] ref bool cancel);
		}

		private class EventSink : StandardOleMarshalObject, DWebBrowserEvents2
		{
			private ExtendedWebBrowser browser;

			public EventSink(ExtendedWebBrowser browser)
			{
				this.browser = browser;
			}

			public void NavigateError(object pDisp, ref object URL, ref object frame, ref object statusCode, ref bool cancel)
			{
				WebBrowserNavigateErrorEventArgs e = new WebBrowserNavigateErrorEventArgs((string)URL, (int)statusCode);
				browser.OnNavigateError(e);
				cancel = e.Cancel;
			}
		}
	}
}
