/*
 * Shows a dialog that edits the shared Preferences object directly, through a property grid and a
 * ticked list of control panel plugins, and that runs the Facebook log-in. Because the edits are
 * made live on Preferences.Default, OnFormClosed calls Reload for any close except OK, and this
 * rolls the unsaved values back. btnOK_Click writes the favourites and then saves. The Facebook
 * key goes through setFacebookKey, which saves straight away, so a later Reload keeps it. Log-in
 * is carried out by the AuthoriseFacebook control, and its completion event either stores the new
 * key or shows the error.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Obrilia.Mandel.App.Enum;
using Obrilia.Mandel.App.Settings;
using Obrilia.SocNetLib.Facebook;

namespace Obrilia.Mandel.GUI
{
    /// <summary>
    /// Tools > Options: the user's preferences, the favourite plugins that have buttons on the
    /// control panel, and the settings of the tools ("Tools Settings" > "Facebook" to log in to
    /// Facebook and out). OK keeps the changes and any other close drops them, but logging in or
    /// out is kept at once.
    /// </summary>
    internal class OptionsForm : Form
    {
        /// <summary>
        /// What Mandelbrot Explorer asks Facebook for: the user's e-mail, and posting to the wall
        /// </summary>
        private static readonly string[] facebookScope = { "email", "publish_actions" };

        private TabControl tabOptions;
        private TabPage tabPreferences;
        private TabPage tabFavourites;
        private TabPage tabToolsSettings;
        private TabControl tabTools;
        private TabPage tabFacebook;
        private PropertyGrid gridPreferences;
        private ListView lvwFavourites;
        private ImageList imlFavourites;
        private AuthoriseFacebook authoriseFacebook1;
        private Label lblFacebookStatus;
        private Button btnFacebookLogIn;
        private Button btnFacebookLogOut;
        private Button btnOK;
        private Button btnCancel;

        internal OptionsForm()
        {
            InitializeComponent();
            gridPreferences.SelectedObject = Preferences.Default;
            foreach (ControlPanelPluginInfo info in ControlPanelPluginInfo.AllPlugins)
            {
                imlFavourites.Images.Add(info.Icon);
                // The image index is the last one added, which pairs each icon with its own
                // plugin. Tag holds the class name that btnOK_Click collects later.
                lvwFavourites.Items.Add(new ListViewItem(info.DisplayName, imlFavourites.Images.Count - 1)
                {
                    Tag = info.ClassName,
                    Checked = ControlPanelPluginInfo.PluginIsFavourite(info.ClassName)
                });
            }
            showFacebookStatus();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The ticked class names are joined with dots, in list order. For example, ticking A
            // and C gives "A.C", and ticking none gives an empty string.
            Preferences.Default.PluginFavourites = string.Join(".",
                lvwFavourites.Items.Cast<ListViewItem>().Where(item => item.Checked).Select(item => (string)item.Tag).ToArray());
            Preferences.Default.Save();
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Escape (through CancelButton) and the close box land here as well, so every one of
            // these closes discards the grid edits and the favourites.
            if (DialogResult != DialogResult.OK) Preferences.Default.Reload();
            base.OnFormClosed(e);
        }

        private void btnFacebookLogIn_Click(object sender, EventArgs e)
        {
            // Both buttons stay disabled while authorising is under way. showFacebookStatus turns
            // them back on whether the attempt succeeds or fails.
            btnFacebookLogIn.Enabled = btnFacebookLogOut.Enabled = false;
            // The stored key is passed in alongside the application id and the scope.
            authoriseFacebook1.Authorise(Properties.Settings.Default.FacebookApplicationId, facebookScope, Preferences.Default.FacebookAuthKey);
        }

        private void authoriseFacebook1_AuthoriseCompleted(object source, AuthoriseEventArgs args)
        {
            if (args.Succeeded)
            {
                setFacebookKey(args.AuthKey);
            }
            else
            {
                // The status is reset first so that the buttons come back on, and then the label
                // text is replaced with the error message.
                showFacebookStatus();
                lblFacebookStatus.Text = "Could not log in: " + args.ErrorMessage;
            }
        }

        private void btnFacebookLogOut_Click(object sender, EventArgs e)
        {
            // Logging out is just storing an empty key, which showFacebookStatus treats as not
            // logged in.
            setFacebookKey("");
        }

        private void setFacebookKey(string key)
        {
            Preferences.Default.FacebookAuthKey = key;
            Preferences.Default.Save();
            showFacebookStatus();
        }

        private void showFacebookStatus()
        {
            bool loggedIn = Preferences.Default.FacebookAuthKey != "";
            lblFacebookStatus.Text = loggedIn ? "Logged in to Facebook" : "Not logged in";
            // Log In is on whenever no attempt is running, and Log Out is on only while a key is
            // held.
            btnFacebookLogIn.Enabled = true;
            btnFacebookLogOut.Enabled = loggedIn;
        }

        /// <summary>
        /// Builds every control in code. The Facebook page sits inside its own tab control on the
        /// Tools Settings page, and AcceptButton and CancelButton bind OK to Enter and Cancel to
        /// Escape.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabOptions = new TabControl();
            this.tabPreferences = new TabPage("Preferences");
            this.tabFavourites = new TabPage("Favourites");
            this.tabToolsSettings = new TabPage("Tools Settings");
            this.tabTools = new TabControl();
            this.tabFacebook = new TabPage("Facebook");
            this.gridPreferences = new PropertyGrid();
            this.lvwFavourites = new ListView();
            this.imlFavourites = new ImageList();
            this.authoriseFacebook1 = new AuthoriseFacebook();
            this.lblFacebookStatus = new Label();
            this.btnFacebookLogIn = new Button();
            this.btnFacebookLogOut = new Button();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // tabOptions
            // 
            this.tabOptions.Location = new Point(8, 8);
            this.tabOptions.Size = new Size(464, 400);
            this.tabOptions.TabPages.AddRange(new TabPage[] { this.tabPreferences, this.tabFavourites, this.tabToolsSettings });
            this.gridPreferences.Dock = DockStyle.Fill;
            this.gridPreferences.ToolbarVisible = false;
            this.tabPreferences.Controls.Add(this.gridPreferences);
            // 
            // tabFavourites
            // 
            this.lvwFavourites.CheckBoxes = true;
            this.lvwFavourites.Dock = DockStyle.Fill;
            this.lvwFavourites.SmallImageList = this.imlFavourites;
            this.lvwFavourites.View = View.List;
            this.tabFavourites.Controls.Add(new Label { Dock = DockStyle.Top, Height = 30, Text = "The plugins ticked have a button at the top of the control panel (the first eight of them)." });
            this.tabFavourites.Controls.Add(this.lvwFavourites);
            this.lvwFavourites.BringToFront();
            // 
            // tabToolsSettings
            // 
            this.tabTools.Dock = DockStyle.Fill;
            this.tabTools.TabPages.Add(this.tabFacebook);
            this.tabToolsSettings.Controls.Add(this.tabTools);
            this.lblFacebookStatus.Location = new Point(6, 10);
            this.lblFacebookStatus.Size = new Size(240, 20);
            this.btnFacebookLogIn.Location = new Point(256, 6);
            this.btnFacebookLogIn.Size = new Size(80, 24);
            this.btnFacebookLogIn.Text = "Log In";
            this.btnFacebookLogIn.Click += new EventHandler(this.btnFacebookLogIn_Click);
            this.btnFacebookLogOut.Location = new Point(342, 6);
            this.btnFacebookLogOut.Size = new Size(80, 24);
            this.btnFacebookLogOut.Text = "Log Out";
            this.btnFacebookLogOut.Click += new EventHandler(this.btnFacebookLogOut_Click);
            this.authoriseFacebook1.Location = new Point(6, 36);
            this.authoriseFacebook1.Size = new Size(420, 300);
            this.authoriseFacebook1.AuthoriseCompleted += new AuthoriseEventHandler(this.authoriseFacebook1_AuthoriseCompleted);
            this.tabFacebook.Controls.AddRange(new Control[] { this.lblFacebookStatus, this.btnFacebookLogIn, this.btnFacebookLogOut, this.authoriseFacebook1 });
            // 
            // buttons
            // 
            this.btnOK.Location = new Point(316, 416);
            this.btnOK.Size = new Size(75, 25);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Location = new Point(397, 416);
            this.btnCancel.Size = new Size(75, 25);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // OptionsForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(480, 450);
            this.Controls.AddRange(new Control[] { this.tabOptions, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Options";
            this.ResumeLayout(false);
        }
    }
}
