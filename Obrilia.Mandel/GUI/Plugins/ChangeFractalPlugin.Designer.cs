namespace Obrilia.Mandel.GUI.Plugins
{
    partial class ChangeFractalPlugin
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
            this.label1 = new System.Windows.Forms.Label();
            this.selectFractalControl1 = new Controls.UserFractals.SelectFractalControl();
            this.cmdStartEdit = new System.Windows.Forms.Button();
            this.lblQuadWarningHeading = new System.Windows.Forms.Label();
            this.lblQuadWarningDetail = new System.Windows.Forms.Label();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnCancelEdit = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.cmdSetToCurrent = new System.Windows.Forms.Button();
            this.btnDrawNext = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(10, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(113, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Change Fractal";
            this.toolTip1.SetToolTip(this.label1, "This plugin allows you to change which fractal will be displayed next");
            // 
            // selectFractalControl1
            // 
            this.selectFractalControl1.Location = new System.Drawing.Point(10, 50);
            this.selectFractalControl1.MaximumSize = new System.Drawing.Size(180, 240);
            this.selectFractalControl1.MinimumSize = new System.Drawing.Size(180, 240);
            this.selectFractalControl1.Name = "selectFractalControl1";
            this.selectFractalControl1.Size = new System.Drawing.Size(180, 240);
            this.selectFractalControl1.TabIndex = 4;
            this.toolTip1.SetToolTip(this.selectFractalControl1, "The details of which fractal to draw next can be viewed and set here");
            // 
            // cmdStartEdit
            // 
            this.cmdStartEdit.Location = new System.Drawing.Point(46, 295);
            this.cmdStartEdit.Name = "cmdStartEdit";
            this.cmdStartEdit.Size = new System.Drawing.Size(110, 23);
            this.cmdStartEdit.TabIndex = 5;
            this.cmdStartEdit.Text = "Edit these Values";
            this.toolTip1.SetToolTip(this.cmdStartEdit, "Click this button to edit which fractal is being displayed");
            this.cmdStartEdit.UseVisualStyleBackColor = true;
            this.cmdStartEdit.Click += new System.EventHandler(this.cmdStartEdit_Click);
            // 
            // lblQuadWarningHeading
            // 
            this.lblQuadWarningHeading.AutoSize = true;
            this.lblQuadWarningHeading.Location = new System.Drawing.Point(3, 304);
            this.lblQuadWarningHeading.Name = "lblQuadWarningHeading";
            this.lblQuadWarningHeading.Size = new System.Drawing.Size(197, 13);
            this.lblQuadWarningHeading.TabIndex = 6;
            this.lblQuadWarningHeading.Text = "Apply changes, the region drawn will be:";
            this.toolTip1.SetToolTip(this.lblQuadWarningHeading, "As you change the fractal, it may be necessary to change\r\nwhich region of the frac" +
        "tal is being viewed. Warnings about\r\nthis will appear here.");
            // 
            // lblQuadWarningDetail
            // 
            this.lblQuadWarningDetail.AutoSize = true;
            this.lblQuadWarningDetail.Location = new System.Drawing.Point(10, 317);
            this.lblQuadWarningDetail.Name = "lblQuadWarningDetail";
            this.lblQuadWarningDetail.Size = new System.Drawing.Size(24, 13);
            this.lblQuadWarningDetail.TabIndex = 15;
            this.lblQuadWarningDetail.Text = "n/a";
            this.toolTip1.SetToolTip(this.lblQuadWarningDetail, "As you change the fractal, it may be necessary to change\r\nwhich region of the frac" +
        "tal is being viewed. Warnings about\r\nthis will appear here.\r\n");
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(109, 335);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(88, 24);
            this.btnApply.TabIndex = 8;
            this.btnApply.Text = "Apply Changes";
            this.toolTip1.SetToolTip(this.btnApply, "Apply any pending changes");
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnCancelEdit
            // 
            this.btnCancelEdit.Location = new System.Drawing.Point(3, 335);
            this.btnCancelEdit.Name = "btnCancelEdit";
            this.btnCancelEdit.Size = new System.Drawing.Size(88, 24);
            this.btnCancelEdit.TabIndex = 7;
            this.btnCancelEdit.Text = "Cancel";
            this.toolTip1.SetToolTip(this.btnCancelEdit, "Cancel any pending changes");
            this.btnCancelEdit.UseVisualStyleBackColor = true;
            this.btnCancelEdit.Click += new System.EventHandler(this.btnCancelEdit_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(1, 29);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(199, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "This plugin changes the displayed fractal";
            // 
            // cmdSetToCurrent
            // 
            this.cmdSetToCurrent.Location = new System.Drawing.Point(3, 365);
            this.cmdSetToCurrent.Name = "cmdSetToCurrent";
            this.cmdSetToCurrent.Size = new System.Drawing.Size(86, 32);
            this.cmdSetToCurrent.TabIndex = 9;
            this.cmdSetToCurrent.Text = "Current Display";
            this.toolTip1.SetToolTip(this.cmdSetToCurrent, "Click to reset the next area to be drawn back to the currently displayed region o" +
        "f the fractal");
            this.cmdSetToCurrent.UseVisualStyleBackColor = true;
            this.cmdSetToCurrent.Click += new System.EventHandler(this.cmdSetToCurrent_Click);
            // 
            // btnDrawNext
            // 
            this.btnDrawNext.Image = global::Obrilia.Mandel.Properties.Resources.btn_Play;
            this.btnDrawNext.Location = new System.Drawing.Point(111, 365);
            this.btnDrawNext.Name = "btnDrawNext";
            this.btnDrawNext.Size = new System.Drawing.Size(86, 32);
            this.btnDrawNext.TabIndex = 10;
            this.btnDrawNext.Text = "Draw Next";
            this.toolTip1.SetToolTip(this.btnDrawNext, "Click this button to start rendering the next fractal");
            this.btnDrawNext.UseVisualStyleBackColor = true;
            this.btnDrawNext.Click += new System.EventHandler(this.btnDrawNext_Click);
            // 
            // ChangeFractalPlugin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cmdStartEdit);
            this.Controls.Add(this.btnDrawNext);
            this.Controls.Add(this.cmdSetToCurrent);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnCancelEdit);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.lblQuadWarningDetail);
            this.Controls.Add(this.lblQuadWarningHeading);
            this.Controls.Add(this.selectFractalControl1);
            this.Controls.Add(this.label1);
            this.MaximumSize = new System.Drawing.Size(200, 0);
            this.MinimumSize = new System.Drawing.Size(200, 400);
            this.Name = "ChangeFractalPlugin";
            this.Size = new System.Drawing.Size(200, 400);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private Controls.UserFractals.SelectFractalControl selectFractalControl1;
        private System.Windows.Forms.Button cmdStartEdit;
        private System.Windows.Forms.Label lblQuadWarningHeading;
        private System.Windows.Forms.Label lblQuadWarningDetail;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnCancelEdit;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button cmdSetToCurrent;
        private System.Windows.Forms.Button btnDrawNext;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
