namespace Obrilia.Mandel.GUI.Controls.Layers
{
    partial class ViewLayerSlim
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblLayerNumber = new System.Windows.Forms.Label();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmMoveUp = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmMoveDown = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.lblMinDwell = new System.Windows.Forms.Label();
            this.lblMaxDwell = new System.Windows.Forms.Label();
            this.pbxPreview = new System.Windows.Forms.PictureBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnHiddenHandleFocus = new System.Windows.Forms.Button();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxPreview)).BeginInit();
            this.SuspendLayout();
            // 
            // lblLayerNumber
            // 
            this.lblLayerNumber.AutoSize = true;
            this.lblLayerNumber.ContextMenuStrip = this.contextMenuStrip1;
            this.lblLayerNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLayerNumber.Location = new System.Drawing.Point(0, 2);
            this.lblLayerNumber.MaximumSize = new System.Drawing.Size(36, 16);
            this.lblLayerNumber.MinimumSize = new System.Drawing.Size(36, 16);
            this.lblLayerNumber.Name = "lblLayerNumber";
            this.lblLayerNumber.Size = new System.Drawing.Size(36, 16);
            this.lblLayerNumber.TabIndex = 1;
            this.lblLayerNumber.Text = "#999";
            this.toolTip1.SetToolTip(this.lblLayerNumber, "The layer number. Right-click here to edit this layer");
            this.lblLayerNumber.Click += new System.EventHandler(this.lblLayerNumber_Click);
            this.lblLayerNumber.Leave += new System.EventHandler(this.btnHiddenHandleFocus_Leave);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmMoveUp,
            this.tsmMoveDown,
            this.tsmDelete,
            this.tsmEdit});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(170, 92);
            // 
            // tsmMoveUp
            // 
            this.tsmMoveUp.Name = "tsmMoveUp";
            this.tsmMoveUp.Size = new System.Drawing.Size(169, 22);
            this.tsmMoveUp.Text = "Move Layer &Up";
            this.tsmMoveUp.Click += new System.EventHandler(this.tsmMoveUp_Click);
            // 
            // tsmMoveDown
            // 
            this.tsmMoveDown.Name = "tsmMoveDown";
            this.tsmMoveDown.Size = new System.Drawing.Size(169, 22);
            this.tsmMoveDown.Text = "Move Layer Do&wn";
            this.tsmMoveDown.Click += new System.EventHandler(this.tsmMoveDown_Click);
            // 
            // tsmDelete
            // 
            this.tsmDelete.Name = "tsmDelete";
            this.tsmDelete.Size = new System.Drawing.Size(169, 22);
            this.tsmDelete.Text = "&Delete Layer";
            this.tsmDelete.Click += new System.EventHandler(this.tsmDelete_Click);
            // 
            // tsmEdit
            // 
            this.tsmEdit.Name = "tsmEdit";
            this.tsmEdit.Size = new System.Drawing.Size(169, 22);
            this.tsmEdit.Text = "&Edit Layer";
            this.tsmEdit.Click += new System.EventHandler(this.tsmEdit_Click);
            // 
            // lblMinDwell
            // 
            this.lblMinDwell.AutoSize = true;
            this.lblMinDwell.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMinDwell.Location = new System.Drawing.Point(36, 0);
            this.lblMinDwell.MaximumSize = new System.Drawing.Size(0, 10);
            this.lblMinDwell.Name = "lblMinDwell";
            this.lblMinDwell.Size = new System.Drawing.Size(65, 9);
            this.lblMinDwell.TabIndex = 1;
            this.lblMinDwell.Text = "1,000,000,000,000";
            this.toolTip1.SetToolTip(this.lblMinDwell, "The lowest dwell value affected by this layer.\r\nRight-click on the layer number (to the left) to edit this layer.");
            // 
            // lblMaxDwell
            // 
            this.lblMaxDwell.AutoSize = true;
            this.lblMaxDwell.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMaxDwell.Location = new System.Drawing.Point(36, 10);
            this.lblMaxDwell.MaximumSize = new System.Drawing.Size(0, 10);
            this.lblMaxDwell.Name = "lblMaxDwell";
            this.lblMaxDwell.Size = new System.Drawing.Size(65, 9);
            this.lblMaxDwell.TabIndex = 2;
            this.lblMaxDwell.Text = "1,000,000,000,000";
            this.toolTip1.SetToolTip(this.lblMaxDwell, "The highest dwell value affected by this layer.\r\nRight-click on the layer number (to the left) to edit this layer.");
            // 
            // pbxPreview
            // 
            this.pbxPreview.Location = new System.Drawing.Point(105, 0);
            this.pbxPreview.Name = "pbxPreview";
            this.pbxPreview.Size = new System.Drawing.Size(77, 20);
            this.pbxPreview.TabIndex = 3;
            this.pbxPreview.TabStop = false;
            this.toolTip1.SetToolTip(this.pbxPreview, "A preview of the colours that this layer contributes to the picture\r\nRight-click on the layer number (to the left) to edit this layer.\r\n");
            // 
            // btnHiddenHandleFocus
            // 
            this.btnHiddenHandleFocus.ContextMenuStrip = this.contextMenuStrip1;
            this.btnHiddenHandleFocus.Location = new System.Drawing.Point(1, 1);
            this.btnHiddenHandleFocus.Name = "btnHiddenHandleFocus";
            this.btnHiddenHandleFocus.Size = new System.Drawing.Size(5, 10);
            this.btnHiddenHandleFocus.TabIndex = 0;
            this.btnHiddenHandleFocus.Text = "button1";
            this.btnHiddenHandleFocus.UseVisualStyleBackColor = true;
            this.btnHiddenHandleFocus.Leave += new System.EventHandler(this.btnHiddenHandleFocus_Leave);
            this.btnHiddenHandleFocus.Enter += new System.EventHandler(this.btnHiddenHandleFocus_Enter);
            // 
            // ViewLayerSlim
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pbxPreview);
            this.Controls.Add(this.lblMaxDwell);
            this.Controls.Add(this.lblMinDwell);
            this.Controls.Add(this.lblLayerNumber);
            this.Controls.Add(this.btnHiddenHandleFocus);
            this.MaximumSize = new System.Drawing.Size(182, 80);
            this.MinimumSize = new System.Drawing.Size(182, 20);
            this.Name = "ViewLayerSlim";
            this.Size = new System.Drawing.Size(182, 20);
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbxPreview)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblLayerNumber;
        private System.Windows.Forms.Label lblMinDwell;
        private System.Windows.Forms.Label lblMaxDwell;
        private System.Windows.Forms.PictureBox pbxPreview;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem tsmMoveUp;
        private System.Windows.Forms.ToolStripMenuItem tsmMoveDown;
        private System.Windows.Forms.ToolStripMenuItem tsmDelete;
        private System.Windows.Forms.ToolStripMenuItem tsmEdit;
        private System.Windows.Forms.Button btnHiddenHandleFocus;
    }
}
