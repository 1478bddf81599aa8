/*
 * Hosts a web browser that runs the Facebook sign-in flow and reports the resulting access token
 * through the AuthoriseCompleted event. Authorise first sends the browser to the logout page. When
 * that page has loaded, webBrowser1_Navigated sends it on to the OAuth dialog. It then watches
 * each later page for the redirect to login_success.html, which carries either a token or an error
 * reason. The Status property holds where the flow has got to, and every Navigated and
 * NavigateError event is read against it. Succeed and Fail both stop the browser and return Status
 * to Idle before raising the event.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Obrilia.Basics;
using Obrilia.Basics.Controls;

namespace Obrilia.SocNetLib.Facebook
{
    public delegate void AuthoriseEventHandler (object source, AuthoriseEventArgs args);
    /// <summary>
    /// Carries the outcome of one authorisation attempt. AuthKey is "" when it failed, and
    /// ErrorMessage is "" when it succeeded.
    /// </summary>
    public class AuthoriseEventArgs : EventArgs
    {
        public bool Succeeded{ get; private set; }
        public string AuthKey { get; private set; } 
        public string ErrorMessage { get; private set; } 
        internal AuthoriseEventArgs (bool succeeded, string authKey, string errorMessage)
        {
            Succeeded = succeeded;
            AuthKey = authKey;
            ErrorMessage = errorMessage;
        }
    }
    public class AuthoriseFacebook : UserControl
    {
        /// <summary>
        /// The API key and scope are kept between Authorise and the logout page's Navigated event,
        /// because that event builds the login URL from them.
        /// </summary>
        private string facebookApiKey;
        private string[] facebookScope;
        private System.ComponentModel.IContainer components = null;
        private ExtendedWebBrowser webBrowser1;
        private Label lblStatus;
        public event AuthoriseEventHandler AuthoriseCompleted;
        /// <summary>
        /// Raised synchronously on the caller's thread; with no subscribers the result is dropped.
        /// </summary>
        protected void OnAuthoriseCompleted (AuthoriseEventArgs args)
        {
            if (AuthoriseCompleted != null) AuthoriseCompleted (this, args);
        }

        public AuthoriseFacebook ()
        {
            InitializeComponent ();
        }

        /// <summary>
        /// Status is set back to Idle before the event is raised, so a handler can call Authorise
        /// again straight away without hitting its busy check.
        /// </summary>
        private void Succeed (string authKey)
        {
                lblStatus.Text = "Authorisation Successful";
                stopBrowser();
                Status = AuthoriseFacebookStatus.Idle;
                OnAuthoriseCompleted (new AuthoriseEventArgs(true, authKey, ""));
        }

        private void stopBrowser ()
        {
            // Showing the label puts it over the browser, since the label is in front of it in the
            // z-order.
            lblStatus.Visible = true;
            // The browser is stopped on the thread that created it, then switched to about:blank.
            webBrowser1.Stop();

            // Change the screen to blank - copes a bit better cosmetically even
            // when the stop doesn't complete properly.
            webBrowser1.Url = new Uri ("about:blank");
        }

        /// <summary>
        /// Follows the same order as Succeed: the label shows the message and the control is idle
        /// before subscribers hear of the failure.
        /// </summary>
        private void Fail (string errorMessage)
        {
                lblStatus.Text = errorMessage;
                stopBrowser ();
                Status = AuthoriseFacebookStatus.Idle;
                OnAuthoriseCompleted (new AuthoriseEventArgs (false, "", errorMessage));
        }

        /// <summary>
        /// Idle lets Authorise start; RequestingLogout and WaitingAuth tell the navigation handlers
        /// which page they are waiting for.
        /// </summary>
        public enum AuthoriseFacebookStatus { Idle, RequestingLogout, WaitingAuth}

        public AuthoriseFacebookStatus Status { get; private set; }

        /// <summary>
        /// Throws unless Idle, so only one flow runs at a time. oldAuthKey must not be null,
        /// because it is compared with "" and otherwise concatenated.
        /// </summary>
        public void Authorise (string facebookApiKey, string[] facebookScope, string oldAuthKey)
        {
            if (Status != AuthoriseFacebookStatus.Idle) throw new ApplicationException ("Cannot authorise facebook when the authorisation screen is already busy");
            this.facebookScope = facebookScope;
            this.facebookApiKey = facebookApiKey;
            // With an old token the URL gains "&access_token=<token>"; with "" that parameter is
            // left out.
            string logoutUrl = "https://www.facebook.com/logout.php?confirm=1" +
                (oldAuthKey !="" ? "&access_token=" + oldAuthKey:"") + "&next=http://www.facebook.com";
            // Status must be set before navigation starts, because the Navigated event for the
            // logout page reads it to choose the next step.
            Status = AuthoriseFacebookStatus.RequestingLogout;
            lblStatus.Text = "Connecting...";
            lblStatus.Visible = true;
            // Lets the label repaint before the request blocks the UI thread.
            Application.DoEvents();
            string err = TrySetURL (logoutUrl);
            if (err != "") Fail (err);
         }

         /// <summary>
         /// Fetches the URL once first; only if that fetch throws nothing does it point the browser
         /// there. It returns "" on success, the WebExceptionStatus name for a web error, and the
         /// exception message for anything else.
         /// </summary>
         private string TrySetURL (string url)
         {
            try
            {
                WebAccessHelper.GetWebPage (url, true, false);
            }
            catch (System.Net.WebException ex)
            {
                return ex.Status.ToString ();
            }
            catch (Exception ex)
            {
                return ex.Message;
            }

            webBrowser1.Url = new Uri (url);
            return "";
         }

        private void webBrowser1_Navigating (object sender, WebBrowserNavigatingEventArgs e)
        {

        }

        /// <summary>
        /// While Idle, errors are ignored. In either active state, any navigation error ends the
        /// flow through Fail.
        /// </summary>
        private void webBrowser1_NavigateError (object sender, WebBrowserNavigateErrorEventArgs e)
        {
            switch (Status)
            {
            case AuthoriseFacebookStatus.RequestingLogout:
                Fail ("Logout error " + e.StatusCode.ToString ());
                break;
            case AuthoriseFacebookStatus.WaitingAuth:
                if (e.StatusCode == 400)
                {
                    // This seems to happen when the gateway is not available due to maintenance (see
                    // http://community.developers.facebook.com/t5/New-Developer-Features/Official-Maintenance-Announcement-13th-24th-October/td-p/96668
                    Fail ("Facebook error 400");
                    // Cancelling stops the browser from showing its own error page for this
                    // response.
                    e.Cancel = true;
                }
                else
                {
                    Fail ("Auth error " + e.StatusCode.ToString ());
                }
                break;
            }
        }

        private void webBrowser1_Navigated (object sender, WebBrowserNavigatedEventArgs e)
        {
            string remote = e.Url.DnsSafeHost;
            string domainName = remote.Substring (remote.IndexOf (".") + 1);

            // next condition is necessary since sometimes connects to top level domain name like "facebook" without last part like ".com"
            if (domainName != "facebook.com" && domainName != "authhost.example" && domainName != "")
            {
                Fail ("Authentication led off-site");
                return;
            }

            // A navigation while Idle, such as the about:blank load from stopBrowser, matches no
            // case and is ignored.
            switch (Status)
            {
            case AuthoriseFacebookStatus.RequestingLogout:
                // Once we are logged out of facebook we want to log in on a facebook start page
                // with no personalised stuff on it for security reasons.
                string loginUrl = "https://www.facebook.com/v2.8/dialog/oauth?client_id=" + 
                    facebookApiKey + 
                    "&redirect_uri=https://www.facebook.com/connect/login_success.html" 
                    + "&type=user_agent&display=popup&scope=" + string.Join (",", facebookScope);

                // Set before navigating, so the next Navigated event is treated as part of the
                // auth dialog and not as another logout.
                Status = AuthoriseFacebookStatus.WaitingAuth;
                webBrowser1.Stop ();
                // Hiding the label uncovers the browser so the user can see and use the login
                // dialog.
                lblStatus.Visible = false;
                string err = TrySetURL (loginUrl);
                if (err != "") Fail (err);
                break;
            case AuthoriseFacebookStatus.WaitingAuth:
                // The token is the lazy match between "access_token=" and "&expires_in". For
                // "login_success.html#access_token=ABC&expires_in=60" the token is "ABC".
                Regex findAccessToken = new Regex ("login_success.html#access_token=(\\S*?)&expires_in");
                // \S* is greedy and runs to the end of the URL, so the capture can hold later
                // parameters. That is why the check below uses StartsWith("user_denied").
                Regex findErrorReason = new Regex ("login_success.html\\?[\\S]*error_reason=(\\S*)");
                // Matches any URL that contains "http" twice, as when the login_success address
                // sits inside another URL's query string. Such a URL is not treated as the final
                // error redirect.
                Regex findCloneUrl = new Regex ("http\\S*http");
                if (findAccessToken.Match (e.Url.ToString ()).Success)
                {
                    string authKey = findAccessToken.Match (e.Url.ToString ()).Groups [1].Value;
                    Succeed (authKey);
                }

                if (!findCloneUrl.Match (e.Url.ToString ()).Success && findErrorReason.Match (e.Url.ToString ()).Success)
                {
                    string reason = findErrorReason.Match (e.Url.ToString ()).Groups [1].Value;
                    if (reason.StartsWith ("user_denied")) reason = "Authorisation Denied";
                    Fail (reason);
                }
                break;
            }
        }

        protected override void Dispose (bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose ();
            }
            base.Dispose (disposing);
        }

        private void InitializeComponent ()
        {
            this.webBrowser1 = new ExtendedWebBrowser ();
            this.lblStatus = new Label ();
            this.SuspendLayout ();
            // 
            // webBrowser1
            // 
            this.webBrowser1.AllowWebBrowserDrop = false;
            this.webBrowser1.Dock = DockStyle.Fill;
            this.webBrowser1.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser1.Location = new Point (0, 0);
            this.webBrowser1.MinimumSize = new Size (20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.ScriptErrorsSuppressed = true;
            this.webBrowser1.ScrollBarsEnabled = false;
            this.webBrowser1.Silent = true;
            this.webBrowser1.Size = new Size (150, 150);
            this.webBrowser1.TabIndex = 0;
            this.webBrowser1.WebBrowserShortcutsEnabled = false;
            this.webBrowser1.NavigateError += new WebBrowserNavigateErrorEventHandler (this.webBrowser1_NavigateError);
            this.webBrowser1.Navigated += new WebBrowserNavigatedEventHandler (this.webBrowser1_Navigated);
            this.webBrowser1.Navigating += new WebBrowserNavigatingEventHandler (this.webBrowser1_Navigating);
            // 
            // lblStatus
            // 
            this.lblStatus.BackColor = Color.Transparent;
            this.lblStatus.Dock = DockStyle.Fill;
            this.lblStatus.Location = new Point (0, 0);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new Size (150, 150);
            this.lblStatus.TabIndex = 1;
            this.lblStatus.Text = "Facebook Authorisation";
            this.lblStatus.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // AuthoriseFacebook
            // 
            this.AutoScaleDimensions = new SizeF (6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            // The label is added first, so it sits in front of the browser; both fill the control.
            this.Controls.Add (this.lblStatus);
            this.Controls.Add (this.webBrowser1);
            this.Name = "AuthoriseFacebook";
            this.ResumeLayout (false);
        }
    }
}
