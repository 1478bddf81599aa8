/*
 * Lets the user search for colour themes, browse up to 20 hits and pick one, which callers read
 * through SelectedTheme and Result. Each search starts in searchForResults, which locks the search
 * inputs and clears the old results and slots. The searcher's SearchFinished event then runs
 * showResults, which unlocks the inputs and fills the summary slots or shows a message. Loading
 * results or clicking a slot calls setActiveResultId, which highlights that slot, fills the detail
 * panel and enables OK. results, activeResultId and summaryControls are shared across these steps,
 * and the slots must exist before the first search because searchForResults hides all 20.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Obrilia.Kuler;
using Obrilia.Kuler.Search;
using Obrilia.Mandel.GUI.Controls;
using Obrilia.Mandel.App.Enum;
using System.Drawing;
using Obrilia.Mandel.Properties;

namespace Obrilia.Mandel.GUI {
    public class KulerForm : Form {
        /// <summary>
        /// Runs the searches; its SearchFinished event drives showResults, which then reads
        /// LastSearchSucceeded, LastSearchResults and LastErrorMessage from it.
        /// </summary>
        private KulerSearch searcher = new KulerSearch( );
        /// <summary>
        /// Set only by showResults after a successful search and set back to null at the start of
        /// each search, so null means there are no usable results.
        /// </summary>
        private SearchResults results = null;
        /// <summary>
        /// Fixed array of 20 slots built once in addThemeSummaryControls; slot i shows
        /// results.Themes[i] and carries i as its ControlIndex.
        /// </summary>
        private KulerThemeSummary[ ] summaryControls = null;
        /// <summary>
        /// Index into both results.Themes and summaryControls. It is null until a result is
        /// selected.
        /// </summary>
        private int? activeResultId = null;
        /// <summary>
        /// Tag links built for the current selection; this form adds them to panelDetails and
        /// disposes them when the selection changes.
        /// </summary>
        private List<LinkLabel> tagLabels = new List<LinkLabel>();

        public KulerForm( ) {
            InitializeComponent( );
            // Subscribed before the first search starts so that its completion is not missed.
            this.searcher.SearchFinished += new EventHandler(searcher_SearchFinished);

            // Must run before searchForResults, which hides all 20 slots and would fail on a null
            // array.
            this.addThemeSummaryControls( );
            // The colour picker uses the dialog held in SharedObjects rather than one of its own.
            this.cpanelSearchFor.DialogBox = SharedObjects.ColorDialog;
            // The first item is the default "search by". Item 1 is the default "days back", so the
            // opening search is limited to recent days.
            if ( this.cboSearchBy.Text == string.Empty ) {
                this.cboSearchBy.Text = this.cboSearchBy.Items[ 0 ].ToString( );
            }
            if ( this.cboDaysBack.Text == string.Empty ) {
                this.cboDaysBack.Text = this.cboDaysBack.Items[ 1 ].ToString( );
            }
            // Runs after the defaults are set so that the input group matching the default search
            // type is the one shown.
            this.setSearchBoxVisibility( );
            // The search is only started here. Results are shown by the SearchFinished handler, so
            // nothing after this call may assume results exist.
            this.searchForResults( );
        }

        #region Properties
        /// <summary>
        /// The theme the user picked, read together with Result once the form has closed.
        /// </summary>
        internal ColourTheme SelectedTheme {
            get {
                // Returns null before any search completes and while a search is running, because
                // searchForResults clears results.
                if ( this.results == null || ! this.activeResultId.HasValue ) {
                    return null;
                }
                return this.results.Themes[ this.activeResultId.Value ];
            }
        }

        /// <summary>
        /// OK when the form is closed with the OK button, and Cancel for every other way of
        /// closing.
        /// </summary>
        internal DialogResult Result { get; private set; }
        #endregion

        #region Search Creation
        /// <summary>
        /// Runs when the searcher reports completion, whether the search succeeded or failed;
        /// showResults decides which case applies.
        /// </summary>
        private void searcher_SearchFinished(object sender, EventArgs e) {
            this.showResults( );
        }
        #endregion

        #region Result Display
        /// <summary>
        /// Builds a fixed grid of 20 summary slots, 4 across and 5 down. Each step is the 160x40
        /// control plus a 4px gap. For example, slot 5 is column 1, row 1, at (4 + 164, 20 + 44) =
        /// (168, 64). The last row sits at y = 196, inside the 243px results box.
        /// </summary>
        private void addThemeSummaryControls( ) {
            this.summaryControls = new KulerThemeSummary[ 20 ];
            int numberAcross = 4;
            int controlWidth = 164;
            int controlHeight = 44;

            for ( int i = 0; i < 20; i++ ) {
                int spotAcross = i % numberAcross;
                int rowNum = i / numberAcross;

                KulerThemeSummary kts = new KulerThemeSummary( );
                kts.Size = new Size( 160, 40 );
                kts.Location = new Point( 4 + spotAcross * controlWidth, 20 + rowNum * controlHeight );
                // ControlIndex lets kts_Click map a clicked slot back to its index in
                // results.Themes.
                kts.ControlIndex = i;
                kts.Click += new EventHandler( kts_Click );
                this.summaryControls[ i ] = kts;

                this.gpboxSearchResults.Controls.Add( kts );
            }
        }

        /// <summary>
        /// Selects result newValue and shows its details. results must be set, and the index must
        /// be below 20 and below results.Themes.Length, because both arrays are indexed directly.
        /// </summary>
        private void setActiveResultId(int newValue) {
            // Clears the border of the previous selection so that only one summary is highlighted
            // at a time.
            if ( this.activeResultId.HasValue ) {
                this.summaryControls[ this.activeResultId.Value ].BorderStyle = BorderStyle.None;
            }

            this.activeResultId = newValue;
            this.summaryControls[ newValue ].BorderStyle = BorderStyle.FixedSingle;
            // Moving focus out of the search group fires its Leave handler, which makes Enter mean
            // OK again.
            this.ActiveControl = this.summaryControls[ newValue ];

            // The panel was hidden by searchForResults and is shown again only once a theme is
            // chosen.
            this.panelDetails.Visible = true;

            ColourTheme thisTheme = this.results.Themes[newValue];

            this.kulerSwatchPreview1.SetTheme( thisTheme );
            this.lblName.Text = "Theme: " + thisTheme.Name;
            this.lblCreatedOn.Text = "Created On: " + thisTheme.Created.ToShortDateString( );
            this.lblDownloadCount.Text = "Downloads: " + thisTheme.DownloadCount;
            string rating = string.Empty;
            if ( thisTheme.Rating > 0 ) {
                // One " *" per rating point. A rating of 3 gives "Rating:  * * *".
                for ( int i = 0; i < thisTheme.Rating; i++ ) {
                    rating += " *";
                }
            }
            // A rating of 0 shows "(not rated)"; a negative rating leaves the star string empty
            // and shows just "Rating: ".
            this.lblRating.Text = "Rating: " + ( thisTheme.Rating == 0 ? "(not rated)" : rating );
            this.lblThemeId.Text = "Theme ID: " + thisTheme.ID;
            // Tag labels from the previous selection are removed and disposed before new ones are
            // built. Otherwise they would pile up in panelDetails.
            for ( int i = 0; i < this.tagLabels.Count; i++ ) {
                this.panelDetails.Controls.Remove( this.tagLabels[ i ] );
                this.tagLabels[ i ].Dispose( );
            }
            this.tagLabels.Clear( );
            // Tags flow left to right after the "Tags:" label with a 3px gap. A tag that would
            // pass the detail box's right edge is skipped, but a later, shorter tag may still fit.
            int nextX = this.lblTags.Left + this.lblTags.Width + 3;
            // Fixed row matching the y of 110 that the designer gives the "Tags:" label, so all
            // tags sit on one line.
            int tagY = 110;
            for ( int i = 0; i < thisTheme.Tags.Length; i++ ) {
                LinkLabel newLabel = new LinkLabel( );
                newLabel.AutoSize = true;
                newLabel.Font = new Font( newLabel.Font.FontFamily, 6.5f );
                newLabel.Text = thisTheme.Tags[ i ];
                // With the designer's sizes the limit is 659, the detail box width. For example, a
                // tag 60 wide at nextX 600 is skipped because 660 is not below 659.
                if ( nextX + newLabel.Width < this.gpboxDetail.Width ) {
                    newLabel.Location = new Point( nextX, tagY );
                    newLabel.LinkClicked += new LinkLabelLinkClickedEventHandler( ll_LinkClicked );
                    this.panelDetails.Controls.Add( newLabel );
                    this.tagLabels.Add( newLabel );
                    // Moves past this tag plus the 3px gap; a tag 50 wide placed at 42 moves nextX
                    // to 95.
                    nextX = newLabel.Width + nextX + 3;
                }
            }
            
            // OK stays disabled from the start of a search until a theme is selected.
            this.btnOK.Enabled = true;
        }
        
        /// <summary>
        /// Clicking a tag starts a new Tag search for that tag's text.
        /// </summary>
        private void ll_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            // The tag text becomes the search term, and the search type switches to Tag before the
            // search starts.
            this.tbxSearchFor.Text = ( ( LinkLabel ) sender ).Text;
            this.cboSearchBy.Text = "Tag";
            this.searchForResults( );
        }

        private void kts_Click(object sender, EventArgs e) {
            // ControlIndex was set when the slot was built, so it equals the index of the theme
            // the slot shows.
            this.setActiveResultId( ( ( KulerThemeSummary ) sender ).ControlIndex );
        }
        #endregion



        #region Searching
        /// <summary>
        /// Keeps the visible input group in step with the chosen search type.
        /// </summary>
        private void cboSearchBy_SelectedIndexChanged(object sender, EventArgs e) {
            setSearchBoxVisibility( );
        }

        /// <summary>
        /// The colour panel, the text box and the days-back combo share the same spot, so only one
        /// group should be visible at a time. These strings must match the cboSearchBy items
        /// exactly.
        /// </summary>
        private void setSearchBoxVisibility( ) {
            string criteriaType = this.cboSearchBy.Text;

            List<string> colourOptions = new List<string>( ) { "Colour" };
            List<string> daysBackOptions = new List<string>( ) { "Most Popular", "Highest Rated", "Most Recent", "Most Recent", "Random" };
            List<string> textOptions = new List<string>( ) { "Tag", "Theme Title", "Theme ID" };

            // The chained assignment gives the label and the control the same visibility.
            this.lblSearchForChooseColour.Visible = this.cpanelSearchFor.Visible = colourOptions.Contains( criteriaType );
            this.lblDaysBack.Visible = this.cboDaysBack.Visible = daysBackOptions.Contains( criteriaType );
            this.tbxSearchFor.Visible = textOptions.Contains( criteriaType );
            // Days-back searches hide this label because lblDaysBack takes its place.
            this.lblSearchFor.Visible = textOptions.Contains( criteriaType ) || colourOptions.Contains( criteriaType );
        }

        private void btnSearch_Click(object sender, EventArgs e) {
            this.searchForResults( );
        }

        /// <summary>
        /// Starts a search from the current inputs. Results arrive later through
        /// searcher_SearchFinished, so this method only puts the form into its searching state.
        /// </summary>
        private void searchForResults( ) {
            // Search inputs stay disabled until showResults re-enables them.
            this.cboDaysBack.Enabled = this.cboSearchBy.Enabled = this.btnSearch.Enabled = this.tbxSearchFor.Enabled = this.cpanelSearchFor.Enabled = false;

            this.lblMessage.Visible = true;
            this.lblMessage.Text = "Searching...";
            this.lblMessage.ForeColor = Color.Black;
            this.panelDetails.Visible = false;
            // Keeps OK from confirming a theme from the old results while a new search runs.
            this.btnOK.Enabled = false;
            // The old results and all 20 slots are cleared, so a failed or shorter search shows
            // nothing stale.
            this.results = null;
            for ( int i = 0; i < 20; i++ ) {
                this.summaryControls[i].Visible = false;
            }

            string criteriaType = this.cboSearchBy.Text;
            // "(All)" maps to 0. Every other item is a day count.
            int daysBack = this.cboDaysBack.Text == "(All)" ? 0 : int.Parse( this.cboDaysBack.Text );

            // These names must match the cboSearchBy item text, or no search is started.
            if ( criteriaType == "Most Popular" ) { this.searcher.SearchPopular( daysBack ); }
            if ( criteriaType == "Highest Rated" ) { this.searcher.SearchHighestRated( daysBack ); }
            if ( criteriaType == "Most Recent" ) { this.searcher.SearchMostRecent( daysBack ); }
            if ( criteriaType == "Random" ) { this.searcher.SearchRandom( daysBack ); }
            if ( criteriaType == "Tag" ) { this.searcher.GetTag( this.tbxSearchFor.Text ); }
            if ( criteriaType == "Theme Title" ) { this.searcher.GetThemeName( this.tbxSearchFor.Text ); }
            if ( criteriaType == "Theme ID" ) { this.searcher.GetThemeId( this.tbxSearchFor.Text ); }
            // Colour searches use the picked colour instead of the text box.
            if ( criteriaType == "Colour" ) { this.searcher.GetColour( this.cpanelSearchFor.ColorValue ); }
        }

        /// <summary>
        /// Unlocks the inputs and then shows the outcome: the hits, a "No themes found" message, or
        /// the searcher's error text in red.
        /// </summary>
        private void showResults( ) {
            this.cboDaysBack.Enabled = this.cboSearchBy.Enabled = this.btnSearch.Enabled = this.tbxSearchFor.Enabled = this.cpanelSearchFor.Enabled = true;

            // Re-applied after re-enabling so that the inputs for other search types stay hidden.
            this.setSearchBoxVisibility( );
            if ( this.searcher.LastSearchSucceeded.Value ) {
                // Stored so that SelectedTheme and setActiveResultId can index into these themes.
                this.results = this.searcher.LastSearchResults;
                if ( this.results.Themes.Length > 0 ) {
                    // Hides the message so it does not sit over the summary slots.
                    this.lblMessage.Visible = false;
                    // At most 20 themes are shown, one per slot. Any further themes are not
                    // displayed.
                    for ( int i = 0; i < this.results.Themes.Length && i < 20; i++ ) {
                        this.summaryControls[ i ].SetKulerTheme( this.results.Themes[ i ] );
                        this.summaryControls[ i ].Visible = true;
                        this.setActiveResultId( 0 );
                    }
                } else {
                    // The message label is still visible and black from searchForResults, so only
                    // its text changes.
                    this.lblMessage.Text = "No themes found";
                }
            } else {
                this.lblMessage.Text = this.searcher.LastErrorMessage;
                // The red colour stays until the next search, which sets it back to black.
                this.lblMessage.ForeColor = Color.Red;
            }
        }
        #endregion


        #region Form Events and Buttons
        /// <summary>
        /// None marks "still open", so FormClosing can tell that neither OK nor Cancel was pressed.
        /// </summary>
        private void KulerForm_Shown(object sender, EventArgs e) {
            this.Result = DialogResult.None;
        }

        private void KulerForm_FormClosing(object sender, FormClosingEventArgs e) {
            // Closing by any other route, such as the title bar, counts as Cancel.
            if ( this.Result == DialogResult.None ) {
                this.Result = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Result is set before Close so that FormClosing sees a value other than None and keeps
        /// it.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e) {
            this.Result = DialogResult.Cancel;
            this.Close( );
        }

        /// <summary>
        /// Same order as Cancel: Result becomes OK before Close runs FormClosing.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e) {
            this.Result = DialogResult.OK;
            this.Close( );
        }

        /// <summary>
        /// While focus is in the search group, Enter runs a search. Everywhere else it presses OK.
        /// </summary>
        private void gpboxSearch_Enter(object sender, EventArgs e) {
            this.AcceptButton = this.btnSearch;
        }

        private void gpboxSearch_Leave(object sender, EventArgs e) {
            this.AcceptButton = this.btnOK;
        }
        #endregion

        #region Component Designer Stuff
        #region Component Designer stuff
        /// <summary>
        /// Disposes the designer components when there are any, then lets the base form dispose its
        /// controls.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            if ( disposing && ( components != null ) ) {
                components.Dispose( );
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent( ) {
            this.pictureBox1 = new System.Windows.Forms.PictureBox( );
            this.gpboxSearch = new System.Windows.Forms.GroupBox( );
            this.cboDaysBack = new System.Windows.Forms.ComboBox( );
            this.lblSearchForChooseColour = new System.Windows.Forms.Label( );
            this.cpanelSearchFor = new Obrilia.Basics.Controls.ColorPanel( );
            this.btnSearch = new System.Windows.Forms.Button( );
            this.tbxSearchFor = new System.Windows.Forms.TextBox( );
            this.lblSearchFor = new System.Windows.Forms.Label( );
            this.cboSearchBy = new System.Windows.Forms.ComboBox( );
            this.lblSearchBy = new System.Windows.Forms.Label( );
            this.lblDaysBack = new System.Windows.Forms.Label( );
            this.gpboxSearchResults = new System.Windows.Forms.GroupBox( );
            this.lblMessage = new System.Windows.Forms.Label( );
            this.gpboxDetail = new System.Windows.Forms.GroupBox( );
            this.panelDetails = new System.Windows.Forms.Panel( );
            this.lblTags = new System.Windows.Forms.Label( );
            this.lblThemeId = new System.Windows.Forms.Label( );
            this.lblCreatedOn = new System.Windows.Forms.Label( );
            this.lblRating = new System.Windows.Forms.Label( );
            this.lblDownloadCount = new System.Windows.Forms.Label( );
            this.lblName = new System.Windows.Forms.Label( );
            this.kulerSwatchPreview1 = new Obrilia.Mandel.GUI.Controls.KulerSwatchPreview( );
            this.btnCancel = new System.Windows.Forms.Button( );
            this.btnOK = new System.Windows.Forms.Button( );
            ( (System.ComponentModel.ISupportInitialize)( this.pictureBox1 ) ).BeginInit( );
            this.gpboxSearch.SuspendLayout( );
            this.gpboxSearchResults.SuspendLayout( );
            this.gpboxDetail.SuspendLayout( );
            this.panelDetails.SuspendLayout( );
            this.SuspendLayout( );
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImage = global::Obrilia.Mandel.Properties.Resources.KulerLogo;
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pictureBox1.Location = new System.Drawing.Point( 523, 19 );
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size( 131, 36 );
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // gpboxSearch
            // 
            this.gpboxSearch.Controls.Add( this.cboDaysBack );
            this.gpboxSearch.Controls.Add( this.lblSearchForChooseColour );
            this.gpboxSearch.Controls.Add( this.cpanelSearchFor );
            this.gpboxSearch.Controls.Add( this.btnSearch );
            this.gpboxSearch.Controls.Add( this.pictureBox1 );
            this.gpboxSearch.Controls.Add( this.tbxSearchFor );
            this.gpboxSearch.Controls.Add( this.lblSearchFor );
            this.gpboxSearch.Controls.Add( this.cboSearchBy );
            this.gpboxSearch.Controls.Add( this.lblSearchBy );
            this.gpboxSearch.Controls.Add( this.lblDaysBack );
            this.gpboxSearch.Location = new System.Drawing.Point( 12, 12 );
            this.gpboxSearch.Name = "gpboxSearch";
            this.gpboxSearch.Size = new System.Drawing.Size( 660, 77 );
            this.gpboxSearch.TabIndex = 1;
            this.gpboxSearch.TabStop = false;
            this.gpboxSearch.Text = "Stage 1: Enter Search Criteria";
            this.gpboxSearch.Enter += new System.EventHandler( this.gpboxSearch_Enter );
            this.gpboxSearch.Leave += new System.EventHandler( this.gpboxSearch_Leave );
            // 
            // cboDaysBack
            // 
            this.cboDaysBack.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDaysBack.FormattingEnabled = true;
            this.cboDaysBack.Items.AddRange( new object[ ] {
            "(All)",
            "7",
            "30",
            "60",
            "90",
            "365"} );
            this.cboDaysBack.Location = new System.Drawing.Point( 70, 46 );
            this.cboDaysBack.Name = "cboDaysBack";
            this.cboDaysBack.Size = new System.Drawing.Size( 121, 21 );
            this.cboDaysBack.TabIndex = 6;
            // 
            // lblSearchForChooseColour
            // 
            this.lblSearchForChooseColour.AutoSize = true;
            this.lblSearchForChooseColour.Location = new System.Drawing.Point( 116, 50 );
            this.lblSearchForChooseColour.Name = "lblSearchForChooseColour";
            this.lblSearchForChooseColour.Size = new System.Drawing.Size( 138, 13 );
            this.lblSearchForChooseColour.TabIndex = 4;
            this.lblSearchForChooseColour.Text = "(Click box to choose colour)";
            // 
            // cpanelSearchFor
            // 
            this.cpanelSearchFor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.cpanelSearchFor.ColorValue = System.Drawing.Color.Empty;
            this.cpanelSearchFor.DialogBox = null;
            this.cpanelSearchFor.IsReadOnly = false;
            this.cpanelSearchFor.Location = new System.Drawing.Point( 70, 47 );
            this.cpanelSearchFor.Name = "cpanelSearchFor";
            this.cpanelSearchFor.Size = new System.Drawing.Size( 40, 20 );
            this.cpanelSearchFor.TabIndex = 3;
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point( 274, 20 );
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size( 83, 47 );
            this.btnSearch.TabIndex = 5;
            this.btnSearch.Text = "Search";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler( this.btnSearch_Click );
            // 
            // tbxSearchFor
            // 
            this.tbxSearchFor.Location = new System.Drawing.Point( 70, 47 );
            this.tbxSearchFor.Name = "tbxSearchFor";
            this.tbxSearchFor.Size = new System.Drawing.Size( 168, 20 );
            this.tbxSearchFor.TabIndex = 3;
            // 
            // lblSearchFor
            // 
            this.lblSearchFor.AutoSize = true;
            this.lblSearchFor.Location = new System.Drawing.Point( 5, 50 );
            this.lblSearchFor.Name = "lblSearchFor";
            this.lblSearchFor.Size = new System.Drawing.Size( 59, 13 );
            this.lblSearchFor.TabIndex = 2;
            this.lblSearchFor.Text = "Search for:";
            // 
            // cboSearchBy
            // 
            this.cboSearchBy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSearchBy.FormattingEnabled = true;
            this.cboSearchBy.Items.AddRange( new object[ ] {
            "Most Popular",
            "Highest Rated",
            "Most Recent",
            "Random",
            "Tag",
            "Theme Title",
            "Theme ID",
            "Colour"} );
            this.cboSearchBy.Location = new System.Drawing.Point( 70, 20 );
            this.cboSearchBy.Name = "cboSearchBy";
            this.cboSearchBy.Size = new System.Drawing.Size( 168, 21 );
            this.cboSearchBy.TabIndex = 1;
            this.cboSearchBy.SelectedIndexChanged += new System.EventHandler( this.cboSearchBy_SelectedIndexChanged );
            // 
            // lblSearchBy
            // 
            this.lblSearchBy.AutoSize = true;
            this.lblSearchBy.Location = new System.Drawing.Point( 6, 23 );
            this.lblSearchBy.Name = "lblSearchBy";
            this.lblSearchBy.Size = new System.Drawing.Size( 58, 13 );
            this.lblSearchBy.TabIndex = 0;
            this.lblSearchBy.Text = "Search by:";
            // 
            // lblDaysBack
            // 
            this.lblDaysBack.AutoSize = true;
            this.lblDaysBack.Location = new System.Drawing.Point( 5, 50 );
            this.lblDaysBack.Name = "lblDaysBack";
            this.lblDaysBack.Size = new System.Drawing.Size( 61, 13 );
            this.lblDaysBack.TabIndex = 7;
            this.lblDaysBack.Text = "Days back:";
            // 
            // gpboxSearchResults
            // 
            this.gpboxSearchResults.Controls.Add( this.lblMessage );
            this.gpboxSearchResults.Location = new System.Drawing.Point( 12, 95 );
            this.gpboxSearchResults.Name = "gpboxSearchResults";
            this.gpboxSearchResults.Size = new System.Drawing.Size( 660, 243 );
            this.gpboxSearchResults.TabIndex = 3;
            this.gpboxSearchResults.TabStop = false;
            this.gpboxSearchResults.Text = "Stage 2: The results of your search";
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Location = new System.Drawing.Point( 48, 76 );
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size( 98, 13 );
            this.lblMessage.TabIndex = 0;
            this.lblMessage.Text = "(System Messages)";
            // 
            // gpboxDetail
            // 
            this.gpboxDetail.Controls.Add( this.panelDetails );
            this.gpboxDetail.Location = new System.Drawing.Point( 12, 344 );
            this.gpboxDetail.Name = "gpboxDetail";
            this.gpboxDetail.Size = new System.Drawing.Size( 659, 156 );
            this.gpboxDetail.TabIndex = 4;
            this.gpboxDetail.TabStop = false;
            this.gpboxDetail.Text = "Stage 3: Click on one of the results above, to view further details";
            // 
            // panelDetails
            // 
            this.panelDetails.Controls.Add( this.lblTags );
            this.panelDetails.Controls.Add( this.lblThemeId );
            this.panelDetails.Controls.Add( this.lblCreatedOn );
            this.panelDetails.Controls.Add( this.lblRating );
            this.panelDetails.Controls.Add( this.lblDownloadCount );
            this.panelDetails.Controls.Add( this.lblName );
            this.panelDetails.Controls.Add( this.kulerSwatchPreview1 );
            this.panelDetails.Location = new System.Drawing.Point( 6, 19 );
            this.panelDetails.Name = "panelDetails";
            this.panelDetails.Size = new System.Drawing.Size( 652, 131 );
            this.panelDetails.TabIndex = 0;
            // 
            // lblTags
            // 
            this.lblTags.AutoSize = true;
            this.lblTags.Location = new System.Drawing.Point( 5, 110 );
            this.lblTags.Name = "lblTags";
            this.lblTags.Size = new System.Drawing.Size( 34, 13 );
            this.lblTags.TabIndex = 6;
            this.lblTags.Text = "Tags:";
            // 
            // lblThemeId
            // 
            this.lblThemeId.AutoSize = true;
            this.lblThemeId.Location = new System.Drawing.Point( 5, 22 );
            this.lblThemeId.Name = "lblThemeId";
            this.lblThemeId.Size = new System.Drawing.Size( 58, 13 );
            this.lblThemeId.TabIndex = 5;
            this.lblThemeId.Text = "(Theme Id)";
            // 
            // lblCreatedOn
            // 
            this.lblCreatedOn.AutoSize = true;
            this.lblCreatedOn.Location = new System.Drawing.Point( 5, 44 );
            this.lblCreatedOn.Name = "lblCreatedOn";
            this.lblCreatedOn.Size = new System.Drawing.Size( 67, 13 );
            this.lblCreatedOn.TabIndex = 4;
            this.lblCreatedOn.Text = "(Created On)";
            // 
            // lblRating
            // 
            this.lblRating.AutoSize = true;
            this.lblRating.Location = new System.Drawing.Point( 5, 88 );
            this.lblRating.Name = "lblRating";
            this.lblRating.Size = new System.Drawing.Size( 44, 13 );
            this.lblRating.TabIndex = 3;
            this.lblRating.Text = "(Rating)";
            // 
            // lblDownloadCount
            // 
            this.lblDownloadCount.AutoSize = true;
            this.lblDownloadCount.Location = new System.Drawing.Point( 5, 66 );
            this.lblDownloadCount.Name = "lblDownloadCount";
            this.lblDownloadCount.Size = new System.Drawing.Size( 92, 13 );
            this.lblDownloadCount.TabIndex = 2;
            this.lblDownloadCount.Text = "(Download Count)";
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
            this.lblName.Location = new System.Drawing.Point( 5, 0 );
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size( 47, 13 );
            this.lblName.TabIndex = 1;
            this.lblName.Text = "(Name)";
            // 
            // kulerSwatchPreview1
            // 
            this.kulerSwatchPreview1.BackColor = System.Drawing.SystemColors.Control;
            this.kulerSwatchPreview1.Location = new System.Drawing.Point( 188, 22 );
            this.kulerSwatchPreview1.Name = "kulerSwatchPreview1";
            this.kulerSwatchPreview1.Size = new System.Drawing.Size( 441, 79 );
            this.kulerSwatchPreview1.TabIndex = 0;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point( 370, 506 );
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size( 75, 40 );
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler( this.btnCancel_Click );
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point( 245, 506 );
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size( 75, 40 );
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler( this.btnOK_Click );
            // 
            // KulerForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size( 684, 557 );
            this.Controls.Add( this.btnOK );
            this.Controls.Add( this.btnCancel );
            this.Controls.Add( this.gpboxDetail );
            this.Controls.Add( this.gpboxSearchResults );
            this.Controls.Add( this.gpboxSearch );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "KulerForm";
            this.ShowInTaskbar = false;
            this.Text = "Choose a kuler Colour Theme";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.KulerForm_FormClosing );
            this.Shown += new System.EventHandler( this.KulerForm_Shown );
            ( (System.ComponentModel.ISupportInitialize)( this.pictureBox1 ) ).EndInit( );
            this.gpboxSearch.ResumeLayout( false );
            this.gpboxSearch.PerformLayout( );
            this.gpboxSearchResults.ResumeLayout( false );
            this.gpboxSearchResults.PerformLayout( );
            this.gpboxDetail.ResumeLayout( false );
            this.panelDetails.ResumeLayout( false );
            this.panelDetails.PerformLayout( );
            this.ResumeLayout( false );

        }
        #endregion

        /// <summary>
        /// Stays null in the shown code, so Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.GroupBox gpboxSearch;
        private System.Windows.Forms.Label lblSearchFor;
        private System.Windows.Forms.ComboBox cboSearchBy;
        private System.Windows.Forms.Label lblSearchBy;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.TextBox tbxSearchFor;
        /// <summary>
        /// Colour picker for Colour searches; it shares its spot with tbxSearchFor and cboDaysBack.
        /// </summary>
        private Obrilia.Basics.Controls.ColorPanel cpanelSearchFor;
        private System.Windows.Forms.Label lblSearchForChooseColour;
        private System.Windows.Forms.GroupBox gpboxSearchResults;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.GroupBox gpboxDetail;
        private System.Windows.Forms.Panel panelDetails;
        private System.Windows.Forms.Label lblThemeId;
        private System.Windows.Forms.Label lblCreatedOn;
        private System.Windows.Forms.Label lblRating;
        private System.Windows.Forms.Label lblDownloadCount;
        private System.Windows.Forms.Label lblName;
        private Obrilia.Mandel.GUI.Controls.KulerSwatchPreview kulerSwatchPreview1;
        private System.Windows.Forms.Label lblTags;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        /// <summary>
        /// Days-back choice for the Most Popular, Highest Rated, Most Recent and Random searches,
        /// where "(All)" means 0.
        /// </summary>
        private System.Windows.Forms.ComboBox cboDaysBack;
        private System.Windows.Forms.Label lblDaysBack;
        #endregion
        #endregion
    }
}
