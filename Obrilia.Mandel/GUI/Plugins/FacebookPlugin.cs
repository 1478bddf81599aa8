/*
 * Keeps a settings-panel page in step with the stored auth key, fetches the signed-in user's email
 * and picture in the background, and uploads the current image with a caption. The lblAuthToken
 * label is bound to the stored key. Its TextChanged event is the one trigger that starts a details
 * fetch and recomputes upload availability. A fetch runs on a BackgroundWorker that fills two
 * tuple fields, and the completion handler either shows them or reruns the fetch if a newer key
 * was queued. Engine state changes and the plugin becoming current also recompute availability,
 * which rebuilds the caption from settings and engine values.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Obrilia.Mandel.Engine.Application;
using System.Text.RegularExpressions;
using Obrilia.Basics.ExtensionMethods;
using Obrilia.Mandel.Engine;
using System.ComponentModel;
using Obrilia.SocNetLib.Facebook;
using System.Drawing;

namespace Obrilia.Mandel.GUI.Plugins
{
	/// <summary>
	/// Settings-panel plugin that shows the signed-in account and uploads the current image when
	/// the engine is idle.
	/// </summary>
	public class FacebookPlugin : ControlPanelPlugin
	{
		/// <summary>
		/// One worker is reused for every fetch. Its IsBusy flag decides whether
		/// retrieveFacebookDetails starts a run or queues one.
		/// </summary>
		private BackgroundWorker facebookDetailsWorker = new BackgroundWorker();
		/// <summary>
		/// Success flag plus text. On success the text is shown after "as: "; on failure it is
		/// shown as it is, in red.
		/// </summary>
		private Tuple<bool, string> facebookEmailEnquiry;
		/// <summary>
		/// Success flag and picture; when the flag is false the completion handler shows the NoUser
		/// resource instead.
		/// </summary>
		private Tuple<bool, Image, string> facebookPictureEnquiry;
		/// <summary>
		/// Only emptiness is tested. Any non-empty value, including the "empty" marker, makes the
		/// completion handler start one more fetch.
		/// </summary>
		private string queuedAuthKey = "";
		/// <summary>
		/// Caption that deriveMessage produced at the last idle, signed-in refresh. A fresh
		/// derivation is compared with it to decide whether the text box may be overwritten.
		/// </summary>
		private string lastAutoCaption = "";

		internal FacebookPlugin(ApplicationEngine engine, ControlPanel panel)
			: base(engine, panel)
		{
			InitializeComponent();

			// The worker is set up first, as the binding below may fill the label at once.
			facebookDetailsWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(facebookDetailsWorker_RunWorkerCompleted);
			facebookDetailsWorker.DoWork += new DoWorkEventHandler(facebookDetailsWorker_DoWork);

			// The label mirrors the stored auth key and updates as the setting changes. Its
			// TextChanged event drives the details refresh and the upload availability.
			lblAuthToken.DataBindings.Add("Text", App.Settings.Preferences.Default, "FacebookAuthKey", true, DataSourceUpdateMode.OnPropertyChanged);
			// Mono's binding does not follow the settings' PropertyChanged, so it is read again here.
			App.Settings.Preferences.Default.PropertyChanged += (o, args) => { if (args.PropertyName == "FacebookAuthKey") lblAuthToken.DataBindings[0].ReadValue(); };
			// btnUpload_Click takes the resize limit from the digits in this text, and "never"
			// yields 0.
			cboResize.Text = "never";
		}

		/// <summary>
		/// Runs off the UI thread, so it only fills the two result fields and touches no controls.
		/// The completion handler reads those fields after this returns.
		/// </summary>
		private void facebookDetailsWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			// The key comes from settings rather than lblAuthToken, because controls must not be
			// read from this thread.
			string authToken = Obrilia.Mandel.App.Settings.Preferences.Default.FacebookAuthKey;
			facebookEmailEnquiry = ReadProfileData.GetProfileField(authToken, "email");
			facebookPictureEnquiry = ReadProfileData.GetProfilePicture(authToken);
		}

		/// <summary>
		/// The worker is started from the UI thread, so this handler runs there and may update
		/// controls directly.
		/// </summary>
		private void facebookDetailsWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// if some more recent new auth token came along whilst we were busy, redo
			if (queuedAuthKey != "")
			{
				// The field is cleared before restarting so that the next completion shows results
				// instead of looping again. The restart reads whatever key is current then, and if
				// the label is empty by that time it shows the signed-out view instead of
				// fetching.
				queuedAuthKey = "";
				retrieveFacebookDetails();
				return;
			}

			// otherwise get email address and display
			if (facebookEmailEnquiry.Item1)
			{
				lblCurrentUserLabel.Text = "as: " + facebookEmailEnquiry.Item2;
				lblCurrentUserLabel.ForeColor = System.Drawing.Color.Black;
			}
			else
			{
				lblCurrentUserLabel.Text = facebookEmailEnquiry.Item2;
				lblCurrentUserLabel.ForeColor = System.Drawing.Color.Red;
			}

			// display user picture
			if (facebookPictureEnquiry.Item1)
			{
				lblUserPicture.Image = facebookPictureEnquiry.Item2;
			}
			else
			{
				lblUserPicture.Image = Properties.Resources.NoUser;
			}
			lblCurrentUserLabel.Visible = true;
		}

		internal override string DisplayName
		{
			get { return "Share Image on Facebook"; }
		}

		internal override Image Icon
		{
			get { return Properties.Resources.plugin_facebook; }
		}

		internal override string HelpURL
		{
			get
			{
				return "/help/3.0/advfeat/tools/facebook.htm";
			}
		}

		private void lblAuthToken_TextChanged(object sender, EventArgs e)
		{
			// The fetch is started or queued first, then availability is recomputed. Both read
			// lblAuthToken.Text, which already holds the new value.
			retrieveFacebookDetails();
			setUploadAvailability();
		}

		/// <summary>
		/// Starts a details fetch, or queues one if a fetch is already running. Locking on the
		/// worker keeps the busy check and the start together.
		/// </summary>
		private void retrieveFacebookDetails()
		{
			lock (facebookDetailsWorker)
			{
				if (facebookDetailsWorker.IsBusy)
				{
					if (lblAuthToken.Text == "")
					{
						// A literal marker is stored because an empty string here means nothing is
						// queued. A sign-out that happens during a fetch must still force a redo.
						queuedAuthKey = "empty";
					}
					else
					{
						queuedAuthKey = App.Settings.Preferences.Default.FacebookAuthKey;
					}
				}
				else
				{
					if (lblAuthToken.Text != "")
					{
						// The placeholder view is shown before the worker starts and is replaced
						// by the completion handler.
						displayRetrievingDetails();
						facebookDetailsWorker.RunWorkerAsync();
					}
					else
					{
						// With no key no fetch runs, so the signed-out view is shown at once.
						displayNoUser();
					}
				}
			}
		}

		private void displayNoUser()
		{
			lblStatusValue.Text = "Not Logged in";
			lblStatusValue.ForeColor = Color.Firebrick;
			// The Tag holds the menu path text that both instruction messages share.
			lblLoginInstructions.Text = "To log in, " + lblLoginInstructions.Tag.ToString();
			lblCurrentUserLabel.Text = "";
			lblUserPicture.Image = Properties.Resources.NoUser;
		}

		private void displayRetrievingDetails()
		{
			lblStatusValue.Text = "Logged in to Facebook";
			lblStatusValue.ForeColor = Color.ForestGreen;
			lblLoginInstructions.Text = "To change account, " + lblLoginInstructions.Tag.ToString();
			// The picture stays blank until the fetch completes.
			lblUserPicture.Image = null;
			lblCurrentUserLabel.Text = "(Retrieving details of logged-in user)";
		}

		/// <summary>
		/// Any engine state change can enable or disable upload, so availability and caption are
		/// recomputed.
		/// </summary>
		internal override void EngineApplicationStateChanged(ApplicationStateChangedArgs args)
		{
			setUploadAvailability();
		}

		/// <summary>
		/// Availability and caption are refreshed whenever the base class reports this plugin as
		/// current.
		/// </summary>
		internal override void PluginNowCurrent()
		{
			setUploadAvailability();
		}

		/// <summary>
		/// Upload needs both an idle engine and a non-empty auth key. Each branch sets the button,
		/// the reason label and the caption together.
		/// </summary>
		private void setUploadAvailability()
		{
			// For example, if the last refresh derived "A at 1,000" and the user then typed
			// "mine", a later refresh that still derives "A at 1,000" keeps "mine". Once the
			// magnification changes the derivation, "mine" is replaced.
			if (engine.State == ApplicationState.Idle)
			{
				if (lblAuthToken.Text != "")
				{
					btnUpload.Enabled = true;
					lblNotUploadWhy.Text = "";
					tbxCaption.Enabled = true;

					// The caption is overwritten only when the derived text has changed since the
					// last refresh, or when it shows "n/a" from a time when upload was not possible.
					// Without this check, any user edit would be lost on every state change.
					if (deriveMessage() != lastAutoCaption || tbxCaption.Text == "n/a")
					{
						tbxCaption.Text = deriveMessage();
					}
					// This is recorded on every idle, signed-in refresh, whether or not the box
					// was overwritten.
					lastAutoCaption = deriveMessage();
				}
				else
				{
					btnUpload.Enabled = false;
					lblNotUploadWhy.Text = "You can upload once you've logged in";
					tbxCaption.Enabled = false;
					// The "n/a" text acts as a marker, so the check above forces the derived
					// caption back in once upload becomes possible.
					tbxCaption.Text = "n/a";
				}
			}
			else
			{
				btnUpload.Enabled = false;
				lblNotUploadWhy.Text = "You can upload when application is idle";
				tbxCaption.Enabled = false;
				// While an upload is running, the caption is left as typed, so the text being
				// posted stays visible.
				if (engine.State.Category != ApplicationStateCategory.SocNetUpload)
					tbxCaption.Text = "n/a";
			}
		}

		private string deriveMessage()
		{
			// When captions are turned off the template is empty, so the result is empty and
			// btnUpload_Click later substitutes its default caption.
			string caption = App.Settings.Preferences.Default.FacebookUseCaption ? App.Settings.Preferences.Default.FacebookUploadCaption : "";

			string calcTime;
			// Each unit is used only when the time is strictly above one of that unit. For
			// example, 90 minutes gives "1.5 hours", but exactly one hour gives "60 minutes".
			if (engine.CurrentCalculateTime > TimeSpan.FromHours(1)) calcTime = Math.Round(engine.CurrentCalculateTime.TotalHours, 1).ToString() + " hours";
			else if (engine.CurrentCalculateTime > TimeSpan.FromMinutes(1)) calcTime = Math.Round(engine.CurrentCalculateTime.TotalMinutes, 1).ToString() + " minutes";
			else if (engine.CurrentCalculateTime > TimeSpan.FromSeconds(1)) calcTime = Math.Round(engine.CurrentCalculateTime.TotalSeconds, 1).ToString() + " seconds";
			else calcTime = "<1 seconds";
			string fractalName = engine.CurrentFractal.ToString();
			// The "#,###" format adds group separators and no decimals. A magnification that
			// rounds to 0 prints as an empty string.
			string magn = engine.CurrentQuad.Magnification.RoundToSigFigs(3).ToString("#,###");
			// Each placeholder is replaced everywhere it occurs, and a template with no
			// placeholders passes through unchanged.
			string final = caption.Replace("{Magn}", magn).Replace("{CalcTime}", calcTime).Replace("{FractalName}", fractalName);

			// 97 characters plus "..." gives 100, which matches the caption box's MaxLength.
			if (final.Length > 97)
			{
				// A result of 98 characters is also cut, to 97 plus "...", so it grows to 100. A
				// result of exactly 97 characters is left as it is.
				final = final.Substring(0, 97) + "...";
			}

			return final;
		}

		private void btnUpload_Click(object sender, EventArgs e)
		{
			// The button state can be stale by the time the click is handled, so the idle check is
			// repeated here.
			if (engine.State != ApplicationState.Idle)
			{
				MessageBox.Show("You can only upload to Facebook whilst Mandelbrot Explorer is idle; a fresh calculation is underway");
				return;
			}
			Regex reg = new Regex(@"(\d+)");
			Match match = reg.Match(cboResize.Text);

			// The first run of digits in the chosen item is the size limit, so "if > 240 px" gives
			// 240. "never" has no digits and gives 0.
			int resize = (!match.Success ? 0 : (match.Groups[1].Value == "" ? 0 : int.Parse(match.Groups[1].Value)));
			try
			{
				// An empty caption is replaced with a fixed default, so the upload never carries a
				// blank caption.
				engine.UploadToFacebook(resize, tbxCaption.Text == "" ? "A fractal image from Mandelbrot Explorer" : tbxCaption.Text);
			}
			catch (ApplicationEngineStateException ex)
			{
				// Each known reason gets its own message, and unknown reasons fall to the generic
				// one. Only ApplicationEngineStateException is caught here; other exception types
				// propagate out of the handler.
				switch (ex.Reason)
				{
					case ApplicationEngineStateExceptionReason.NotAuth_PermissionsFailed:
						MessageBox.Show("An error occurred whilst checking permissions for a Facebook upload");
						break;
					case ApplicationEngineStateExceptionReason.NotAuth_UploadedRequested:
						MessageBox.Show("You do not have permissions for a Facebook Upload. Please use the Options screen to log out and then back in to Facebook.");
						break;
					case ApplicationEngineStateExceptionReason.NotAuth_Revoked:
						MessageBox.Show("It seems your Facebook account no longer authorises Mandelbrot Explorer to use it; please use the Options screen to log out and then back in to Facebook.");
						break;
					case ApplicationEngineStateExceptionReason.NotAuth_NoUploadPermission:
						MessageBox.Show("Your Facebook account authorises Mandelbrot Explorer to connect to it, but has not authorised posting to your wall;" +
							"please use the Options screen to log out and then back in to Facebook.");
						break;
					default:
						MessageBox.Show("An unexpected error occurred whilst uploading to Facebook.");
						break;
				}
				return;
			}
		}

		#region Windows Form Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Child controls are released by the base Dispose call that follows.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// This creates and lays out the two group boxes and wires lblAuthToken.TextChanged and
		/// btnUpload.Click. The constructor's data binding needs lblAuthToken to exist, so this
		/// must run before it.
		/// </summary>
		private void InitializeComponent()
		{
            this.lblAuthToken = new System.Windows.Forms.Label();
            this.lblHeading = new System.Windows.Forms.Label();
            this.gpboxStatus = new System.Windows.Forms.GroupBox();
            this.lblCurrentUserLabel = new System.Windows.Forms.Label();
            this.lblUserPicture = new System.Windows.Forms.Label();
            this.lblLoginInstructions = new System.Windows.Forms.Label();
            this.lblStatusValue = new System.Windows.Forms.Label();
            this.lblStatusHeading = new System.Windows.Forms.Label();
            this.lblError = new System.Windows.Forms.Label();
            this.gpboxUpload = new System.Windows.Forms.GroupBox();
            this.tbxCaption = new System.Windows.Forms.TextBox();
            this.lblCaption = new System.Windows.Forms.Label();
            this.btnUpload = new System.Windows.Forms.Button();
            this.cboResize = new System.Windows.Forms.ComboBox();
            this.lblResizeIf = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lblNotUploadWhy = new System.Windows.Forms.Label();
            this.gpboxStatus.SuspendLayout();
            this.gpboxUpload.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblAuthToken
            // 
            this.lblAuthToken.AutoSize = true;
            this.lblAuthToken.Location = new System.Drawing.Point(300, 100);
            this.lblAuthToken.Name = "lblAuthToken";
            this.lblAuthToken.Size = new System.Drawing.Size(89, 13);
            this.lblAuthToken.TabIndex = 0;
            this.lblAuthToken.Text = "Auth Token Here";
            this.lblAuthToken.TextChanged += new System.EventHandler(this.lblAuthToken_TextChanged);
            // 
            // lblHeading
            // 
            this.lblHeading.AutoSize = true;
            this.lblHeading.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeading.Location = new System.Drawing.Point(10, 8);
            this.lblHeading.Name = "lblHeading";
            this.lblHeading.Size = new System.Drawing.Size(144, 16);
            this.lblHeading.TabIndex = 2;
            this.lblHeading.Text = "Share on Facebook";
            // 
            // gpboxStatus
            // 
            this.gpboxStatus.Controls.Add(this.lblCurrentUserLabel);
            this.gpboxStatus.Controls.Add(this.lblUserPicture);
            this.gpboxStatus.Controls.Add(this.lblLoginInstructions);
            this.gpboxStatus.Controls.Add(this.lblStatusValue);
            this.gpboxStatus.Controls.Add(this.lblStatusHeading);
            this.gpboxStatus.Controls.Add(this.lblError);
            this.gpboxStatus.Location = new System.Drawing.Point(2, 37);
            this.gpboxStatus.Name = "gpboxStatus";
            this.gpboxStatus.Size = new System.Drawing.Size(196, 176);
            this.gpboxStatus.TabIndex = 8;
            this.gpboxStatus.TabStop = false;
            this.gpboxStatus.Text = "Login Status";
            // 
            // lblCurrentUserLabel
            // 
            this.lblCurrentUserLabel.AutoEllipsis = true;
            this.lblCurrentUserLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCurrentUserLabel.Location = new System.Drawing.Point(11, 39);
            this.lblCurrentUserLabel.Name = "lblCurrentUserLabel";
            this.lblCurrentUserLabel.Size = new System.Drawing.Size(179, 13);
            this.lblCurrentUserLabel.TabIndex = 2;
            this.lblCurrentUserLabel.Text = "label1";
            this.lblCurrentUserLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblUserPicture
            // 
            this.lblUserPicture.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblUserPicture.Location = new System.Drawing.Point(73, 66);
            this.lblUserPicture.Name = "lblUserPicture";
            this.lblUserPicture.Size = new System.Drawing.Size(50, 50);
            this.lblUserPicture.TabIndex = 3;
            // 
            // lblLoginInstructions
            // 
            this.lblLoginInstructions.AutoSize = true;
            this.lblLoginInstructions.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLoginInstructions.Location = new System.Drawing.Point(8, 126);
            this.lblLoginInstructions.MaximumSize = new System.Drawing.Size(172, 0);
            this.lblLoginInstructions.Name = "lblLoginInstructions";
            this.lblLoginInstructions.Size = new System.Drawing.Size(164, 39);
            this.lblLoginInstructions.TabIndex = 4;
            this.lblLoginInstructions.Tag = "go to Tools > Options > \"Tools Settings\" > \"Facebook\"";
            this.lblLoginInstructions.Text = "Instructions about logging in go here, either how to log in, or how to change acco" +
                "unt";
            // 
            // lblStatusValue
            // 
            this.lblStatusValue.AutoSize = true;
            this.lblStatusValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatusValue.Location = new System.Drawing.Point(52, 20);
            this.lblStatusValue.Name = "lblStatusValue";
            this.lblStatusValue.Size = new System.Drawing.Size(107, 13);
            this.lblStatusValue.TabIndex = 1;
            this.lblStatusValue.Text = "Status Goes Here";
            // 
            // lblStatusHeading
            // 
            this.lblStatusHeading.AutoSize = true;
            this.lblStatusHeading.Location = new System.Drawing.Point(6, 20);
            this.lblStatusHeading.Name = "lblStatusHeading";
            this.lblStatusHeading.Size = new System.Drawing.Size(47, 13);
            this.lblStatusHeading.TabIndex = 1;
            this.lblStatusHeading.Text = "You are:";
            // 
            // lblError
            // 
            this.lblError.AutoSize = true;
            this.lblError.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblError.ForeColor = System.Drawing.Color.Red;
            this.lblError.Location = new System.Drawing.Point(8, 20);
            this.lblError.MaximumSize = new System.Drawing.Size(180, 40);
            this.lblError.MinimumSize = new System.Drawing.Size(50, 0);
            this.lblError.Name = "lblError";
            this.lblError.Size = new System.Drawing.Size(50, 12);
            this.lblError.TabIndex = 0;
            // 
            // gpboxUpload
            // 
            this.gpboxUpload.Controls.Add(this.tbxCaption);
            this.gpboxUpload.Controls.Add(this.lblCaption);
            this.gpboxUpload.Controls.Add(this.btnUpload);
            this.gpboxUpload.Controls.Add(this.cboResize);
            this.gpboxUpload.Controls.Add(this.lblResizeIf);
            this.gpboxUpload.Controls.Add(this.label4);
            this.gpboxUpload.Controls.Add(this.lblNotUploadWhy);
            this.gpboxUpload.Location = new System.Drawing.Point(2, 219);
            this.gpboxUpload.Name = "gpboxUpload";
            this.gpboxUpload.Size = new System.Drawing.Size(196, 178);
            this.gpboxUpload.TabIndex = 9;
            this.gpboxUpload.TabStop = false;
            this.gpboxUpload.Text = "Upload";
            // 
            // tbxCaption
            // 
            this.tbxCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbxCaption.Location = new System.Drawing.Point(54, 46);
            this.tbxCaption.MaxLength = 100;
            this.tbxCaption.Multiline = true;
            this.tbxCaption.Name = "tbxCaption";
            this.tbxCaption.Size = new System.Drawing.Size(136, 61);
            this.tbxCaption.TabIndex = 3;
            this.tbxCaption.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblCaption
            // 
            this.lblCaption.AutoSize = true;
            this.lblCaption.Location = new System.Drawing.Point(8, 46);
            this.lblCaption.Name = "lblCaption";
            this.lblCaption.Size = new System.Drawing.Size(46, 13);
            this.lblCaption.TabIndex = 2;
            this.lblCaption.Text = "Caption:";
            // 
            // btnUpload
            // 
            this.btnUpload.Image = global::Obrilia.Mandel.Properties.Resources.plugin_facebook;
            this.btnUpload.Location = new System.Drawing.Point(58, 129);
            this.btnUpload.Name = "btnUpload";
            this.btnUpload.Size = new System.Drawing.Size(80, 40);
            this.btnUpload.TabIndex = 5;
            this.btnUpload.Text = "Upload!";
            this.btnUpload.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnUpload.UseVisualStyleBackColor = true;
            this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
            // 
            // cboResize
            // 
            this.cboResize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboResize.FormattingEnabled = true;
            this.cboResize.Items.AddRange(new object[] {
            "never",
            "if > 50 px",
            "if > 100 px",
            "if > 200 px",
            "if > 240 px",
            "if > 360 px",
            "if > 600 px",
            "if > 1024 px"});
            this.cboResize.Location = new System.Drawing.Point(54, 16);
            this.cboResize.Name = "cboResize";
            this.cboResize.Size = new System.Drawing.Size(136, 21);
            this.cboResize.TabIndex = 1;
            // 
            // lblResizeIf
            // 
            this.lblResizeIf.AutoSize = true;
            this.lblResizeIf.Location = new System.Drawing.Point(6, 20);
            this.lblResizeIf.Name = "lblResizeIf";
            this.lblResizeIf.Size = new System.Drawing.Size(42, 13);
            this.lblResizeIf.TabIndex = 0;
            this.lblResizeIf.Text = "Resize:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.Red;
            this.label4.Location = new System.Drawing.Point(8, 20);
            this.label4.MaximumSize = new System.Drawing.Size(180, 40);
            this.label4.MinimumSize = new System.Drawing.Size(50, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(50, 12);
            this.label4.TabIndex = 0;
            // 
            // lblNotUploadWhy
            // 
            this.lblNotUploadWhy.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNotUploadWhy.Location = new System.Drawing.Point(2, 110);
            this.lblNotUploadWhy.Name = "lblNotUploadWhy";
            this.lblNotUploadWhy.Size = new System.Drawing.Size(194, 14);
            this.lblNotUploadWhy.TabIndex = 4;
            this.lblNotUploadWhy.Text = "status";
            this.lblNotUploadWhy.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // FacebookPlugin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gpboxUpload);
            this.Controls.Add(this.gpboxStatus);
            this.Controls.Add(this.lblHeading);
            this.Controls.Add(this.lblAuthToken);
            this.MaximumSize = new System.Drawing.Size(200, 0);
            this.MinimumSize = new System.Drawing.Size(200, 400);
            this.Name = "FacebookPlugin";
            this.Size = new System.Drawing.Size(200, 400);
            this.gpboxStatus.ResumeLayout(false);
            this.gpboxStatus.PerformLayout();
            this.gpboxUpload.ResumeLayout(false);
            this.gpboxUpload.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Its Text, bound to the stored auth key, is the state that decides signed-in or
		/// signed-out across the class. Its text is never shown as the account name.
		/// </summary>
		private System.Windows.Forms.Label lblAuthToken;
		private System.Windows.Forms.Label lblHeading;
		private System.Windows.Forms.GroupBox gpboxStatus;
		private System.Windows.Forms.Label lblError;
		private System.Windows.Forms.Label lblStatusValue;
		private System.Windows.Forms.Label lblStatusHeading;
		private System.Windows.Forms.Label lblLoginInstructions;
		private System.Windows.Forms.GroupBox gpboxUpload;
		private System.Windows.Forms.Label label4;
		/// <summary>
		/// The drop-down list style limits Text to the listed items, each of which contains at most
		/// one number.
		/// </summary>
		private System.Windows.Forms.ComboBox cboResize;
		private System.Windows.Forms.Label lblResizeIf;
		private System.Windows.Forms.Button btnUpload;
		private System.Windows.Forms.Label lblNotUploadWhy;
		/// <summary>
		/// A label used only to display an image through its Image property.
		/// </summary>
		private System.Windows.Forms.Label lblUserPicture;
		private System.Windows.Forms.Label lblCurrentUserLabel;
		private System.Windows.Forms.TextBox tbxCaption;
		private System.Windows.Forms.Label lblCaption;

		#endregion
	}
}
