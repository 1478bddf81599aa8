/*
 * Shows a Quadrilateral as read-only labels and lets the user edit a working copy through numeric
 * boxes, a resolution dialog and undo/redo, then apply or cancel it. Two values are kept:
 * lastInputQuad is the committed one returned by the Quadrilateral property, and
 * currentEditingQuad is the working copy. Each user edit goes through touchCurrentEditingQuad,
 * which records the new value in the undo manager, and then SetControlValues, which rewrites boxes
 * and labels while the redrawing flag keeps the change handlers from treating that rewrite as
 * input. Apply and Cancel both assign through the Quadrilateral setter, which restarts the undo
 * history, leaves edit mode and raises QuadrilateralChanged when the value differs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Obrilia.Mandel.Engine;
using Obrilia.Basics;
using Obrilia.Basics.ExtensionMethods;
using Obrilia.Basics.Controls;

namespace Obrilia.Mandel.GUI.Controls
{
    public partial class QuadrilateralControl : UserControl
    {

        /// <summary>
        /// Editable shows every button; ControlsDisabled keeps the buttons visible but disables
        /// Start Edit; ControlsHidden hides Undo, Redo, Cancel, Apply and Start Edit.
        /// </summary>
        public enum EditingModes { Editable =  0, ControlsHidden = 1, ControlsDisabled = 2 };

        public event EventHandler QuadrilateralChanged;


        /// <summary>
        /// Raised by SetControlValues while it writes into the text boxes, so the
        /// NumericValueChanged handlers ignore those writes.
        /// </summary>
        bool redrawing;

        EditingModes editingMode;
        /// <summary>
        /// Committed value: what the property getter returns and what Cancel reverts to.
        /// </summary>
        Quadrilateral lastInputQuad;
        /// <summary>
        /// Working copy changed by edits, undo and redo; it becomes committed only through Apply.
        /// </summary>
        Quadrilateral currentEditingQuad;

        /// <summary>
        /// Guards both quadrilaterals, the undo history and the redrawing flag. C# locks are
        /// reentrant on one thread, so nested paths such as Apply into the setter or a handler into
        /// SetControlValues do not block.
        /// </summary>
        object lockObject = new Object();
        /// <summary>
        /// History of working copies; Undo and Redo move its Current entry.
        /// </summary>
        UndoManager<Quadrilateral> undo = new UndoManager<Quadrilateral>();
        
        #region Constructors

        public QuadrilateralControl()
        {
            InitializeComponent();
        }



        #endregion

        #region Properties

        internal Quadrilateral Quadrilateral
        {
            get {
                lock (lockObject)
                {
                    // Returns the committed value, never the in-progress working copy.
                    return lastInputQuad;
                }
            }
            set {
                lock (lockObject)
                {
                    // Compared before assignment, because afterwards both sides hold the same
                    // value.
                    bool different = !(lastInputQuad == value);//do this before setting things

                    // Any pending edit is discarded: the working copy restarts from the new
                    // committed value.
                    currentEditingQuad = lastInputQuad = value;
                    // History restarts with the new value as its base entry, so earlier edits
                    // cannot be undone into this value.
                    undo.ClearAll();
                    undo.AddNewObject(currentEditingQuad);
                    this.SuspendLayout();
                    SetControlValues();
                    // Leaves edit mode: editors hidden, labels shown, Apply disabled.
                    SetControlEditability(false);
                    this.ResumeLayout();

                    if (different)
                    {
                        OnQuadrilateralChanged(new EventArgs());
                    }
                }
            }
        }

        public EditingModes EditingMode
        {
            get { return editingMode; }
            set {
                lock (lockObject)
                {
                    if (editingMode != value)
                    {
                        editingMode = value;

                        // Leaving Editable reverts pending edits through the setter, so no
                        // half-edited state survives in a mode without the Apply/Cancel buttons.
                        if (value != EditingModes.Editable)
                        {
                            cancelEdits();
                        }

                        // Runs after cancelEdits, so these assignments override the Start Edit
                        // state that SetControlEditability set.
                        if (value == EditingModes.Editable)
                        {
                            this.btnStartEdit.Enabled = true;

                            this.btnUndo.Visible = this.btnRedo.Visible = this.btnCancel.Visible = this.btnApply.Visible = this.btnStartEdit.Visible = true;
                        }
                        if (value == EditingModes.ControlsDisabled)
                        {
                            this.btnStartEdit.Enabled = false;

                            this.btnUndo.Visible = this.btnRedo.Visible = this.btnCancel.Visible = this.btnApply.Visible = this.btnStartEdit.Visible = true;
                        }
                        if (value == EditingModes.ControlsHidden)
                        {
                            this.btnStartEdit.Enabled = true;

                            this.btnUndo.Visible = this.btnRedo.Visible = this.btnCancel.Visible = this.btnApply.Visible = this.btnStartEdit.Visible = false;
                        }
                    }
                }
            }
        }

        #endregion

        #region GUIChecks

        private void SetControlValues()
        {
            lock (lockObject)
            {
                // With a null working copy only the labels are cleared; the text boxes keep their
                // previous values.
                redrawing = true;

                if (currentEditingQuad == null)
                {
                    lblMinX.Text = lblMaxX.Text = lblMinY.Text = lblMaxY.Text = lblRes.Text = lblMagn.Text = "";
                    return;
                }
                else
                {
                    tbxMinX.NumericValue = currentEditingQuad.XMin;
                    // Labels copy the text boxes' formatted text, so read-only and edit views show
                    // identical strings.
                    lblMinX.Text = tbxMinX.Text;

                    tbxMaxX.NumericValue = currentEditingQuad.XMax;
                    lblMaxX.Text = tbxMaxX.Text;

                    tbxMinY.NumericValue = currentEditingQuad.YMin;
                    lblMinY.Text = tbxMinY.Text;

                    tbxMaxY.NumericValue = currentEditingQuad.YMax;
                    lblMaxY.Text = tbxMaxY.Text;

                    // Resolution is shown as width × height, e.g. XRes 800 and YRes 600 give "800
                    // × 600".
                    lblRes.Text = currentEditingQuad.XRes.ToString() + " " + "×" + " " + currentEditingQuad.YRes.ToString();//need the &times; lit...

                    // The box gets the value after RoundToSigFigs(2); since redrawing is set, the
                    // working copy keeps its unrounded magnification until the user edits this
                    // box.
                    tbxMagn.NumericValue = currentEditingQuad.Magnification.RoundToSigFigs(2);
                    lblMagn.Text = tbxMagn.Text;


                    btnUndo.Enabled = undo.UndoAvailable > 0;
                    btnRedo.Enabled = undo.RedoAvailable > 0;
                    // Counts available undo steps: 3 gives "Apply 3 Changes", 1 gives "Apply 1
                    // Change", 0 gives "Apply Changes".
                    btnApply.Text = "Apply " + (undo.UndoAvailable > 0 ? (undo.UndoAvailable + " ") : "") + "Change" + (undo.UndoAvailable == 1 ? "" : "s");
                }

                redrawing = false;
            }
        }

        private void SetControlEditability(bool editable)
        {

            #region Each Control

            // Editing shows the numeric boxes, link checkboxes, braces and resolution button and
            // enables Cancel; the resolution label stays visible in both states.
            tbxMinX.Visible = tbxMaxX.Visible = tbxMinY.Visible = tbxMaxY.Visible =
            tbxMagn.Visible =
            chkXLinked.Visible = chkYLinked.Visible =
            lblXBrace.Visible = lblYBrace.Visible =
            btnEditRes.Visible =
            btnCancel.Enabled = editable;
            #endregion

            #region The Rest

            lblMinX.Visible = lblMaxX.Visible = lblMinY.Visible = lblMaxY.Visible =
            lblMagn.Visible =
            !editable;

            #endregion

            // Start Edit is usable only outside edit mode and only in Editable mode.
            btnStartEdit.Enabled = !editable && this.EditingMode == QuadrilateralControl.EditingModes.Editable;
            // Apply starts disabled in both states; touchCurrentEditingQuad enables it, so it
            // becomes clickable only after a change.
            btnApply.Enabled = false;
        }

        #endregion

        #region Actions

        //used for the undo manager
        private void touchCurrentEditingQuad(Quadrilateral newValue, bool causedByUndo)
        {

            lock (lockObject)
            {

                this.SuspendLayout();

                // Single entry point for working-copy changes. Undo and redo pass causedByUndo so
                // moving through history does not push another entry.
                currentEditingQuad = newValue;

                if (!causedByUndo)
                {
                    undo.AddNewObject(currentEditingQuad);
                }
                btnApply.Enabled = true;

                this.ResumeLayout();
            }
        }

        #region ControlEvents

        #region NumericTextBoxEvents

        private void tbxMinX_NumericValueChanged(object sender, EventArgs e)
        {

            lock (lockObject)
            {
                if (!redrawing)
                {
                    // Comparing with the working copy makes the handler do nothing when the box
                    // already matches.
                    if (tbxMinX.NumericValue != currentEditingQuad.XMin)
                    {
                        // Linked: the X centre moves by the same delta through FromNewMid, e.g.
                        // XMin going from -2 to -1 moves XMid by +1. Unlinked: only XMin changes,
                        // with the same Res.
                        if (chkXLinked.Checked)
                        {
                            touchCurrentEditingQuad(currentEditingQuad.FromNewMid(currentEditingQuad.XMid + (tbxMinX.NumericValue - currentEditingQuad.XMin), currentEditingQuad.YMid), false);
                        }
                        else
                        {
                            touchCurrentEditingQuad(new Quadrilateral(tbxMinX.NumericValue, currentEditingQuad.XMax, currentEditingQuad.YMin, currentEditingQuad.YMax, currentEditingQuad.Res), false);
                        }

                        // Refreshes all boxes, so a linked move also shows the new XMax.
                        SetControlValues();
                    }
                }
            }
        }

         private void tbxMaxX_NumericValueChanged(object sender, EventArgs e)
        {
             lock (lockObject)
             {
                 if (!redrawing)
                 {
                     if (tbxMaxX.NumericValue != currentEditingQuad.XMax)
                     {
                         // Same scheme as min X: linked moves the X centre by the change in XMax.
                         if (chkXLinked.Checked)
                         {
                             touchCurrentEditingQuad(currentEditingQuad.FromNewMid(currentEditingQuad.XMid + (tbxMaxX.NumericValue - currentEditingQuad.XMax), currentEditingQuad.YMid), false);
                         }
                         else
                         {
                             touchCurrentEditingQuad(new Quadrilateral(currentEditingQuad.XMin, tbxMaxX.NumericValue, currentEditingQuad.YMin, currentEditingQuad.YMax, currentEditingQuad.Res), false);
                         }


                         SetControlValues();
                     }
                 }
             }
        }

         private void tbxMinY_NumericValueChanged(object sender, EventArgs e)
         {
             lock (lockObject)
             {
                 if (!redrawing)
                 {
                     if (tbxMinY.NumericValue != currentEditingQuad.YMin)
                     {
                         // Linked Y edits shift YMid by the delta and leave the X centre
                         // unchanged.
                         if (chkYLinked.Checked)
                         {
                             touchCurrentEditingQuad(currentEditingQuad.FromNewMid(currentEditingQuad.XMid, currentEditingQuad.YMid + (tbxMinY.NumericValue - currentEditingQuad.YMin)), false);
                         }
                         else
                         {
                             touchCurrentEditingQuad(new Quadrilateral(currentEditingQuad.XMin, currentEditingQuad.XMax, tbxMinY.NumericValue, currentEditingQuad.YMax, currentEditingQuad.Res), false);
                         }


                         SetControlValues();
                     }
                 }
             }
         }

         private void tbxMaxY_NumericValueChanged(object sender, EventArgs e)
         {
             lock (lockObject)
             {
                 if (!redrawing)
                 {
                     if (tbxMaxY.NumericValue != currentEditingQuad.YMax)
                     {
                         // Linked: YMid moves by the change in YMax; unlinked: only YMax changes.
                         if (chkYLinked.Checked)
                         {
                             touchCurrentEditingQuad(currentEditingQuad.FromNewMid(currentEditingQuad.XMid, currentEditingQuad.YMid + (tbxMaxY.NumericValue - currentEditingQuad.YMax)), false);
                         }
                         else
                         {
                             touchCurrentEditingQuad(new Quadrilateral(currentEditingQuad.XMin, currentEditingQuad.XMax, currentEditingQuad.YMin, tbxMaxY.NumericValue, currentEditingQuad.Res), false);
                         }


                         SetControlValues();
                     }
                 }
             }
         }

        private void tbxMagn_NumericValueChanged(object sender, EventArgs e)
         {

             lock (lockObject)
             {
                 if (!redrawing)
                 {
                     // No equality check here, so every non-redrawing change of the magnification
                     // box records a new history entry.
                     touchCurrentEditingQuad(currentEditingQuad.FromNewMag(tbxMagn.NumericValue),
                                                                false);

                     SetControlValues();
                 }
             }
        }

        #endregion

        private void btnEdit_Click(object sender, EventArgs e)
        {
            lock (lockObject)
            {
                // Built at runtime; the label and box sit below each other, the box offset by the
                // label height (16 * 5 + 11) plus margins.
                OKCancelDialog dialog = new OKCancelDialog();
                dialog.Text = "Enter Resolution";

                Label lbl = new Label();
                lbl.Location = new Point(12, 12);
                lbl.Size = new Size(257, 16 * 5 + 11);
                lbl.Text = "Please enter the length of the LONGEST side of the fractal " +
                    "(at least 8)." + "\r\n" +
                    "The shortest side will be set automatically to preserve the " +
                    "aspect ratio.";

                NumericTextBox ntbx = new NumericTextBox();
                ntbx.Size = new Size(327, 20);
                ntbx.Location = new Point(12, 12 + 16 * 5 + 11 + 12);
                ntbx.TextBoxType = NumericTextBox.NumericTextBoxType.WholeNumber;

                dialog.Controls.Add(lbl);
                dialog.Controls.Add(ntbx);

                dialog.ActiveControl = ntbx;

                
                // Reopens the dialog until it is cancelled or the value reaches 8, e.g. OK with 7
                // shows it again.
                while(dialog.DialogResult != DialogResult.Cancel && ntbx.NumericValue < 8)
                {
                    dialog.ShowDialog();
                }

                if (dialog.DialogResult == DialogResult.OK)
                {
                    // The cast drops any fraction; FromNewRes receives the longest-side length.
                    touchCurrentEditingQuad(currentEditingQuad.FromNewRes((int)ntbx.NumericValue), false);

                    SetControlValues();
                }
                // A form shown with ShowDialog is not disposed when closed, so it is disposed
                // here.
                dialog.Dispose();
            }
        }


        #endregion

        #region ButtonEvents

        #region Cancel/Apply/Start
        

        private void btnCancel_Click(object sender, EventArgs e)
        {
            lock (lockObject)
            {
                cancelEdits();
            }
        }

        private void cancelEdits()
        {
            // Reassigning the committed value resets the working copy, the history and the display
            // through the setter.
            this.Quadrilateral = lastInputQuad;
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            lock (lockObject)
            {
                // Commits the working copy; the setter raises QuadrilateralChanged when it differs
                // and restarts the history with it as base.
                this.Quadrilateral = currentEditingQuad;
            }
        }

        private void btnStartEdit_Click(object sender, EventArgs e)
        {
            lock (lockObject)
            {
                // Only switches visibility; the working copy already equals the committed value
                // from the last setter call.
                this.SetControlEditability(true);
            }
        }

        #endregion

        #region Undo/Redo

        private void btnUndo_Click(object sender, EventArgs e)
        {
            lock (lockObject)
            {
                // Steps back one entry, then adopts Current without recording it;
                // touchCurrentEditingQuad also enables Apply.
                undo.Undo(1);
                touchCurrentEditingQuad(undo.Current, true);
                // Refreshes Undo/Redo enabled states and the Apply count after the move.
                SetControlValues();
            }
        }

        private void btnRedo_Click(object sender, EventArgs e)
        {
            lock (lockObject)
            {
                // Mirror of undo: one step forward, then Current is adopted without a new entry.
                undo.Redo(1);
                touchCurrentEditingQuad(undo.Current, true);
                SetControlValues();
            }
        }

        #endregion

        #endregion

        #endregion

        #region Event Calls

        protected void OnQuadrilateralChanged(EventArgs args)
        {
            // Raised only when subscribers exist; with none the call does nothing.
            if(QuadrilateralChanged != null)
                QuadrilateralChanged(this,args);
        }

        #endregion


    }
}
