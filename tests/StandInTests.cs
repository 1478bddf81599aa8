/*
 * Drives the Kuler theme search and its layer editor, the Facebook plugin, library and sign-in,
 * and the version check against local stub servers, whose Url is written into the shared settings
 * before any call is made. Each test builds the real forms or classes and reaches their controls
 * and handlers by name through Get, Click and Invoke. Modal dialogs are answered by registering a
 * handler with Modal.Answer before the click that opens them. The settings are static and shared
 * by the whole process, so each test sets the URL it needs first, and withFacebook puts back the
 * stored Facebook key afterwards.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Obrilia.Basics;
using Obrilia.Basics.Controls;
using Obrilia.Kuler;
using Obrilia.Kuler.Search;
using Obrilia.Mandel.App.Settings;
using Obrilia.Mandel.Engine.Application;
using Obrilia.Mandel.Engine.ColourMaps;
using Obrilia.Mandel.Engine.ColourMaps.Layers;
using Obrilia.Mandel.GUI;
using Obrilia.Mandel.GUI.Controls;
using Obrilia.Mandel.GUI.Controls.Layers;
using Obrilia.SocNetLib.Facebook;
using Obrilia.Stubs;
using Xunit;
using static Obrilia.Tests.EngineTests;
using static Obrilia.Tests.Peek;
using FacebookSettings = Obrilia.SocNetLib.Facebook.Properties.Settings;
using KulerSettings = Obrilia.Kuler.Properties.Settings;

namespace Obrilia.Tests
{
    /// <summary>
    /// The jobs that talk to outside servers, against their stand-ins
    /// </summary>
    public class StandInTests
    {
        /// <summary>
        /// Names of the themes whose summary controls are visible, in control order; only visible
        /// ones count, so the result lists what the last search put on screen.
        /// </summary>
        private static string[] shownThemes(Form kulerForm)
        {
            return Get<KulerThemeSummary[]>(kulerForm, "summaryControls").Where(s => s.Visible)
                .Select(s => Get<ColourTheme>(s, "theme").Name).ToArray();
        }

        /// <summary>
        /// Sets the search kind and, when given, the day range and search text, then presses
        /// Search; a null argument leaves that field as it was, so a Colour search passes no text
        /// at all. The condition that btnSearch is Enabled again is what every caller takes as the
        /// end of a search.
        /// </summary>
        private static void search(Form kulerForm, string by, string days = null, string text = null)
        {
            Get<ComboBox>(kulerForm, "cboSearchBy").Text = by;
            if (days != null) Get<ComboBox>(kulerForm, "cboDaysBack").Text = days;
            if (text != null) Get<TextBox>(kulerForm, "tbxSearchFor").Text = text;
            Click(kulerForm, "btnSearch");
            Ui.Until(() => Get<Button>(kulerForm, "btnSearch").Enabled);
        }

        [Fact]
        public void KulerFormSearchesEachWayAndItsChoiceColoursTheLayer()
        {
            // The stub is disposed only after the UI work ends, so every request the form makes in
            // between goes to it.
            using (var kuler = new KulerStub(0))
            {
                // The settings object is shared, so this URL must be in place before the form runs
                // its first search.
                KulerSettings.Default.KulerBaseUrl = kuler.Url + "/rss";
                Ui.Run(() =>
                {
                    var layer = new KulerLayer();
                    var editor = new KulerLayerControl { BoundLayer = layer };
                    var window = new Form();
                    window.Controls.Add(editor);
                    window.Show();
                    ColourTheme chosen = null;
                    // The answer is registered before btnEdit is clicked, because the dialog that
                    // click opens is modal; the handler ends that dialog itself with btnOK.
                    Modal.Answer(DialogResult.None, form =>
                    {
                        // The form's own first search: the most popular of the last 7 days
                        Ui.Until(() => Get<Button>(form, "btnSearch").Enabled);
                        // Only one theme in the stub's data is in the form's own default search.
                        Assert.Equal(new[] { "Ocean Sunset" }, shownThemes(form));
                        search(form, "Highest Rated", "(All)");
                        // With (All) no day limit applies, so all nine themes come back.
                        Assert.Equal(new[] { "Midnight Blue", "Ocean Sunset", "Arctic Ice", "Autumn Leaves", "Forest Floor", "Desert Sand", "Sea Glass", "Neon Nights", "Sea & Sun" }, shownThemes(form));
                        search(form, "Most Popular", "90");
                        Assert.Equal(new[] { "Desert Sand", "Ocean Sunset", "Forest Floor", "Sea Glass", "Arctic Ice" }, shownThemes(form));
                        search(form, "Most Recent", "30");
                        Assert.Equal(new[] { "Ocean Sunset", "Sea Glass", "Forest Floor" }, shownThemes(form));
                        search(form, "Random", "(All)");
                        // Random gives no fixed order, so only the count of distinct names is
                        // checked: all nine themes, each once.
                        Assert.Equal(9, shownThemes(form).Distinct().Count());
                        // Terms go as they are typed, spaces and ampersands too
                        search(form, "Tag", text: "sun & sea");
                        Assert.Equal(new[] { "Ocean Sunset", "Sea & Sun" }, shownThemes(form));
                        search(form, "Theme Title", text: "sea & sun");
                        Assert.Equal(new[] { "Sea & Sun" }, shownThemes(form));
                        // An id search returns the single theme with that id.
                        search(form, "Theme ID", text: "1004");
                        Assert.Equal(new[] { "Arctic Ice" }, shownThemes(form));
                        // A Colour search takes its value from cpanelSearchFor rather than the
                        // text box, so no text is passed to search.
                        Get<ColorPanel>(form, "cpanelSearchFor").ColorValue = Color.FromArgb(0, 255, 255);
                        search(form, "Colour");
                        Assert.Equal(new[] { "Neon Nights" }, shownThemes(form));

                        // Details, and a tag of them leading to a search of that tag
                        Invoke(Get<KulerThemeSummary[]>(form, "summaryControls")[0], "OnClick", EventArgs.Empty);
                        // After the colour search, the first summary is Neon Nights, and clicking
                        // it fills the detail labels.
                        Assert.Equal("Theme: Neon Nights", Get<Label>(form, "lblName").Text);
                        // Single fails if no tag label, or more than one, reads night.
                        LinkLabel tag = Get<System.Collections.Generic.List<LinkLabel>>(form, "tagLabels").Single(l => l.Text == "night");
                        Invoke(tag, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(tag.Links[0]));
                        Ui.Until(() => Get<Button>(form, "btnSearch").Enabled);
                        // The order of the tag search is not what is tested, so the names are
                        // sorted before comparing.
                        Assert.Equal(new[] { "Neon Nights", "Midnight Blue" }, shownThemes(form).OrderByDescending(n => n).ToArray());

                        Invoke(Get<KulerThemeSummary[]>(form, "summaryControls")[1], "OnClick", EventArgs.Empty);
                        // Clicking the second summary selects Themes[1] of the results, the theme
                        // that OK should hand back to the editor.
                        chosen = Get<SearchResults>(form, "results").Themes[1];
                        Click(form, "btnOK");
                    });
                    // The layer is checked once the dialog has returned: OK must copy the chosen
                    // theme's name and swatch colours into it.
                    Click(editor, "btnEdit");
                    Assert.NotNull(chosen);
                    Assert.Equal(chosen.Name, layer.ThemeName);
                    Assert.Equal(chosen.Swatches.Select(s => s.Colour), layer.Colours);

                    // This dialog picks another theme but is cancelled, so the layer must keep the
                    // theme chosen before.
                    Modal.Answer(DialogResult.None, form =>
                    {
                        Invoke(Get<KulerThemeSummary[]>(form, "summaryControls")[0], "OnClick", EventArgs.Empty);
                        Click(form, "btnCancel");
                    });
                    Click(editor, "btnEdit");
                    Assert.Equal(chosen.Name, layer.ThemeName);
                    window.Close();
                });
            }
        }

        [Fact]
        public void AKulerServerThatCannotBeReachedIsReported()
        {
            // A server that takes the request and never answers, then goes away
            var silent = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            // Port 0 lets the system pick a free port, which is read back from LocalEndpoint to
            // build the URL; the listener takes connections but never reads or answers them.
            silent.Start();
            KulerSettings.Default.KulerBaseUrl = "http://127.0.0.1:" + ((System.Net.IPEndPoint)silent.LocalEndpoint).Port + "/rss";
            Ui.Run(() =>
            {
                var searcher = new KulerSearch();
                bool finished = false;
                searcher.SearchFinished += (s, e) => finished = true;
                // GetTag returns without waiting, and its request hangs, since nothing answers it.
                searcher.GetTag("sea");
                // The pause lets the first request reach the listener before the second call is
                // made.
                System.Threading.Thread.Sleep(500);
                // A second start is refused at once, not after the first download
                var watch = System.Diagnostics.Stopwatch.StartNew();
                Assert.Throws<ApplicationException>(() => searcher.GetTag("sea"));
                // The five-second bound fails the test if the refusal had waited for the first
                // download.
                Assert.True(watch.Elapsed.TotalSeconds < 5);
                // Stopping the listener drops the hung connection so that the first search can end
                // and raise SearchFinished.
                silent.Stop();
                Ui.Until(() => finished, 10);
                // LastSearchSucceeded is nullable; after this failed search it holds false, and an
                // error text is set.
                Assert.False(searcher.LastSearchSucceeded.Value);
                Assert.NotEmpty(searcher.LastErrorMessage);
            });
        }

        /// <summary>
        /// Runs a test against a fresh Graph stub whose Url is written into the Facebook settings;
        /// the stored auth key is restored in finally, even when the test fails, because the tests
        /// below overwrite it.
        /// </summary>
        private static void withFacebook(Action<GraphStub> test)
        {
            string key = Preferences.Default.FacebookAuthKey;
            using (var graph = new GraphStub(0))
            {
                FacebookSettings.Default.GraphUrl = graph.Url;
                try { test(graph); }
                finally { Preferences.Default.FacebookAuthKey = key; }
            }
        }

        [Fact]
        public void FacebookPluginShowsTheUserAndUploadsTheImageWithItsCaption()
        {
            withFacebook(graph => Ui.Run(() =>
            {
                // With this key the plugin shows alice's email once the profile has been read.
                Preferences.Default.FacebookAuthKey = "TESTTOKEN-ALICE";
                ApplicationEngine engine = Small();
                ControlPanel panel = ControlPanelTests.Panel(engine);
                // Choosing the plugin by its display name makes it the ActivePlugin whose controls
                // are read below.
                panel.CurrentPluginDisplayName = "Share Image on Facebook";
                var plugin = panel.ActivePlugin;
                Label user = Get<Label>(plugin, "lblCurrentUserLabel");
                Ui.Until(() => user.Text.StartsWith("as: "));
                Assert.Equal("as: alice@example.com", user.Text);
                var picture = (Bitmap)Get<Label>(plugin, "lblUserPicture").Image;
                // One pixel of the shown picture must be #3366CC, tying the image to the one the
                // Graph stub served.
                Assert.Equal(ColorTranslator.FromHtml("#3366CC").ToArgb(), picture.GetPixel(10, 10).ToArgb());

                // A repaint in new colours keeps the caption made for the image before it
                TextBox caption = Get<TextBox>(plugin, "tbxCaption");
                string derived = caption.Text;
                // The caption must already be derived, not n/a, or the check after the repaint
                // would prove nothing.
                Assert.NotEqual("n/a", derived);
                ((LayeredColourMap)engine.NextColourMap).AddLayer(new SingleColourLayer());
                engine.DrawNext();
                Idle(engine);
                Assert.Equal(derived, caption.Text);

                // Non-ASCII letters and an en dash check that the caption reaches the Graph
                // unchanged.
                caption.Text = "Café fractal – über";
                string states = "";
                // Every state is collected as it changes, so a state passed through only during
                // the upload can still be checked afterwards.
                engine.ApplicationStateChanged += (s, a) => states += engine.State + ";";
                Click(plugin, "btnUpload");
                Idle(engine);
                Assert.Contains(ApplicationState.FacebookUpload + ";", states);
                GraphStub.Photo photo = graph.Photos.Single();
                Assert.Equal("Café fractal – über", photo.Message);
                // The posted image is decoded from the stub's bytes, and its size must equal the
                // engine's current image.
                using (var posted = new Bitmap(new MemoryStream(photo.Image))) Assert.Equal(engine.CurrentImage.Size, posted.Size);

                // Keys the Graph refuses, or that may not post, are reported as the plugin says
                foreach (var refused in new[] { Tuple.Create("NOT-A-TOKEN", "no longer authorises"), Tuple.Create("TESTTOKEN-BOB", "has not authorised posting") })
                {
                    Preferences.Default.FacebookAuthKey = refused.Item1;
                    string message = null;
                    Modal.Answer(DialogResult.OK, box => message = Modal.Message(box));
                    Click(plugin, "btnUpload");
                    Ui.Until(() => message != null);
                    Assert.Contains(refused.Item2, message);
                }
                // Changing the key makes the plugin read the user again: bob's name shows, and the
                // bad key then shows the Graph's error text.
                Ui.Until(() => user.Text.StartsWith("as: bob"));
                Preferences.Default.FacebookAuthKey = "NOT-A-TOKEN";
                Ui.Until(() => user.Text == "Facebook error: Invalid OAuth access token.");
                // Neither refused upload adds a photo, so only alice's remains.
                Assert.Single(graph.Photos);
                panel.FindForm().Close();
            }));
        }

        [Fact]
        public void FacebookLibraryReadsPostsAndReportsFailures()
        {
            withFacebook(graph =>
            {
                // Each call returns a success flag with either the field's value or an error text;
                // bob's key may read email but not birthday.
                Assert.Equal(Tuple.Create(true, "bob.müller@example.com"), ReadProfileData.GetProfileField("TESTTOKEN-BOB", "email"));
                Assert.Equal(Tuple.Create(false, "Not authorised to retrieve birthday"), ReadProfileData.GetProfileField("TESTTOKEN-BOB", "birthday"));
                Assert.Equal(Tuple.Create(false, "Facebook error: Invalid OAuth access token."), ReadProfileData.GetProfileField("NOT-A-TOKEN", "email"));
                Assert.True(ReadProfileData.GetProfilePicture("TESTTOKEN-BOB").Item1);
                Assert.False(ReadProfileData.GetProfilePicture("NOT-A-TOKEN").Item1);

                // PostLink returns an empty string on success and Error on failure; the stored
                // post carries the link but no caption.
                Assert.Equal("", PostText.PostLink("TESTTOKEN-ALICE", "http://fractals.example/1", "", "A fractal", "", "", "Look"));
                Assert.Equal("http://fractals.example/1", graph.FeedPosts.Single()["link"]);
                Assert.Null(graph.FeedPosts.Single()["caption"]);
                Assert.Equal("Error", PostText.PostLink("NOT-A-TOKEN", "http://fractals.example/2", "", "", "", "", ""));

                var poster = new PostImage();
                bool done = false;
                poster.PostImageCompleted += (s, e) => done = true;
                // The 100 limit turns the 400 by 200 image into 100 by 50, keeping its ratio, as
                // the size check below shows.
                poster.PostToWall("TESTTOKEN-ALICE", new Bitmap(400, 200), 100, "Shrunk");
                // A second post while the first is still running is refused at once with
                // ApplicationException.
                Assert.Throws<ApplicationException>(() => poster.PostToWall("TESTTOKEN-ALICE", new Bitmap(4, 4), 0, "Second"));
                // Polls up to 200 times at 50 ms, ten seconds in all, for PostImageCompleted.
                for (int i = 0; i < 200 && !done; i++) System.Threading.Thread.Sleep(50);
                Assert.True(poster.LastUploadSuccess);
                using (var posted = new Bitmap(new MemoryStream(graph.Photos.Single().Image))) Assert.Equal(new Size(100, 50), posted.Size);
                // The flag is reset so the next wait sees only the second upload's completion.
                done = false;
                poster.PostToWall("TESTTOKEN-BOB", new Bitmap(4, 4), 0, "Not allowed");
                for (int i = 0; i < 200 && !done; i++) System.Threading.Thread.Sleep(50);
                Assert.False(poster.LastUploadSuccess);
                // Bob's key may not post, so the upload fails and the message begins with the
                // plugin's fixed apology.
                Assert.StartsWith("Sorry, the Facebook upload was unsucessful.", poster.LastErrorMessage);
            });
        }

        /// <summary>
        /// The sign-in page reached the stage where Facebook sends the browser back to the program
        /// (the browser itself has no engine here, and the sign-in service no stand-in)
        /// </summary>
        private static void returnFromFacebook(AuthoriseFacebook signIn, string url)
        {
            // Status has a non-public setter, so reflection sets it to WaitingAuth, the state the
            // navigation handler expects when the return URL arrives.
            typeof(AuthoriseFacebook).GetProperty("Status").GetSetMethod(true).Invoke(signIn, new object[] { AuthoriseFacebook.AuthoriseFacebookStatus.WaitingAuth });
            // The Navigated handler is called directly with the URL, as the browser would call it
            // after a redirect.
            Invoke(signIn, "webBrowser1_Navigated", signIn, new WebBrowserNavigatedEventArgs(new Uri(url)));
        }

        [Fact]
        public void OptionsKeepTheKeyOfASignInAndLogOut()
        {
            withFacebook(graph => Ui.Run(() =>
            {
                // An empty key makes the options open as Not logged in.
                Preferences.Default.FacebookAuthKey = "";
                Modal.Answer(DialogResult.None, form =>
                {
                    Get<TabControl>(form, "tabOptions").SelectedTab = Get<TabPage>(form, "tabToolsSettings");
                    var signIn = Get<AuthoriseFacebook>(form, "authoriseFacebook1");
                    Label status = Get<Label>(form, "lblFacebookStatus");
                    Assert.Equal("Not logged in", status.Text);
                    // A denial comes back as error query parameters on the success page, and no
                    // key is stored.
                    returnFromFacebook(signIn, "https://www.facebook.com/connect/login_success.html?error_reason=user_denied&error=access_denied");
                    Assert.Equal("Could not log in: Authorisation Denied", status.Text);
                    // The same path on another host is refused even though it carries a token.
                    returnFromFacebook(signIn, "https://elsewhere.example/connect/login_success.html#access_token=STOLEN&expires_in=5183");
                    Assert.Equal("Could not log in: Authentication led off-site", status.Text);
                    // A token in the fragment on the Facebook host is accepted: it is stored as
                    // the key, and the sign-in goes back to Idle.
                    returnFromFacebook(signIn, "https://www.facebook.com/connect/login_success.html#access_token=TESTTOKEN-ALICE&expires_in=5183");
                    Assert.Equal("Logged in to Facebook", status.Text);
                    Assert.Equal(AuthoriseFacebook.AuthoriseFacebookStatus.Idle, signIn.Status);
                    Assert.Equal("TESTTOKEN-ALICE", Preferences.Default.FacebookAuthKey);
                    Click(form, "btnFacebookLogOut");
                    Assert.Equal("Not logged in", status.Text);
                    Click(form, "btnCancel");
                });
                // ShowDialog runs the handler registered above; the key is checked only after
                // Cancel has closed the form.
                new OptionsForm().ShowDialog();
                // Logging out is kept, whether or not the rest of the options are
                Assert.Equal("", Preferences.Default.FacebookAuthKey);
            }));
        }

        /// <summary>
        /// A plain holder for ManageVersionCheck's settings; the check writes UserId and
        /// LastSuccessfulCheck back into it.
        /// </summary>
        private class VersionSettings : IVersionCheckSettings
        {
            public string UserId { get; set; }
            public string VersionCheckURL { get; set; }
            public DateTime LastSuccessfulCheck { get; set; }
            public string LastVersionString { get; set; }
        }

        [Fact]
        public void VersionCheckTellsOfANewerVersionOnly()
        {
            // The checked program is the one running: here, the test host
            Assembly entry = Assembly.GetEntryAssembly();
            // The product name and version come from the entry assembly, so the listed versions
            // are built relative to whatever host runs the tests.
            string product = ((AssemblyProductAttribute)entry.GetCustomAttributes(typeof(AssemblyProductAttribute), false)[0]).Product;
            Version running = entry.GetName().Version;
            // The stub serves this file, which each check rewrites before asking.
            string list = Path.Combine(TempFolder(), "versions.txt");
            using (var server = new VersionStub(0, list))
            {
                Func<Version, string, bool> check = (listed, lastTold) =>
                {
                    // One line per program as name=version; the other program's line checks that
                    // only the product's own line counts.
                    File.WriteAllText(list, "Other Program=99.0.0.0\r\n" + product + "=" + listed + "\r\n");
                    var settings = new VersionSettings { UserId = "", VersionCheckURL = server.Url + "/", LastVersionString = lastTold };
                    // LastSuccessfulCheck starts unset, DateTime.MinValue, so with a seven-day
                    // interval a check is due every time.
                    bool newer = new ManageVersionCheck(settings).CheckIfNecessary(TimeSpan.FromDays(7));
                    Assert.True(settings.LastSuccessfulCheck > DateTime.Now.AddMinutes(-1));
                    // An empty UserId is replaced by a 20-character one.
                    Assert.Equal(20, settings.UserId.Length);
                    return newer;
                };
                // One revision above the running version is the smallest newer version.
                var later = new Version(running.Major, running.Minor, running.Build, running.Revision + 1);
                // A newer version is reported once: not again when LastVersionString already names
                // it, nor for the same or an older version.
                Assert.True(check(later, ""));
                Assert.False(check(later, later.ToString()));
                Assert.False(check(running, ""));
                Assert.False(check(new Version(running.Major - 1, 0, 0, 0), ""));
                // The product id goes in the pid query with its spaces removed.
                Assert.Equal(product.Replace(" ", ""), server.Queries.Last()["pid"]);
            }

            // With no server answering, the check returns false, leaves LastSuccessfulCheck at
            // MinValue and gives an empty status message.
            var unreachable = new VersionSettings { UserId = "ABC", VersionCheckURL = "http://127.0.0.1:9/", LastVersionString = "" };
            var manager = new ManageVersionCheck(unreachable);
            Assert.False(manager.CheckIfNecessary(TimeSpan.FromDays(7)));
            Assert.Equal(DateTime.MinValue, unreachable.LastSuccessfulCheck);
            Assert.Equal("", manager.GetStatusMessage());
        }
    }
}
