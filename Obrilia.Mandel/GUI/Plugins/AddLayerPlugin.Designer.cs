namespace Obrilia.Mandel.GUI.Plugins
{
    partial class AddLayerPlugin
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
            this.cboChooseLayerType = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cmdAdd = new System.Windows.Forms.Button();
            this.layerDetailPanel = new System.Windows.Forms.Panel();
            this.cmdAddDraw = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.minDwellEditor = new Obrilia.Mandel.GUI.Controls.DwellEditor();
            this.maxDwellEditor = new Obrilia.Mandel.GUI.Controls.DwellEditor();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(10, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(158, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Add a Layer of Colour";
            this.toolTip1.SetToolTip(this.label1, "This plugin allows you to add one layer of colour at a time.");
            // 
            // cboChooseLayerType
            // 
            this.cboChooseLayerType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboChooseLayerType.FormattingEnabled = true;
            this.cboChooseLayerType.Location = new System.Drawing.Point(73, 35);
            this.cboChooseLayerType.Name = "cboChooseLayerType";
            this.cboChooseLayerType.Size = new System.Drawing.Size(126, 21);
            this.cboChooseLayerType.TabIndex = 2;
            this.toolTip1.SetToolTip(this.cboChooseLayerType, "Select the type of colour layer you wish to add from this list");
            this.cboChooseLayerType.SelectedIndexChanged += new System.EventHandler(this.cboChooseLayerType_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(-1, 38);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(68, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Kind of layer:";
            // 
            // cmdAdd
            // 
            this.cmdAdd.Location = new System.Drawing.Point(3, 374);
            this.cmdAdd.Name = "cmdAdd";
            this.cmdAdd.Size = new System.Drawing.Size(75, 23);
            this.cmdAdd.TabIndex = 9;
            this.cmdAdd.Text = "&Add Layer";
            this.toolTip1.SetToolTip(this.cmdAdd, "Add the layer detailed above, but do not redraw the image to reflect this change");
            this.cmdAdd.UseVisualStyleBackColor = true;
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            // 
            // layerDetailPanel
            // 
            this.layerDetailPanel.AutoScroll = true;
            this.layerDetailPanel.Location = new System.Drawing.Point(0, 220);
            this.layerDetailPanel.Name = "layerDetailPanel";
            this.layerDetailPanel.Size = new System.Drawing.Size(200, 151);
            this.layerDetailPanel.TabIndex = 8;
            this.toolTip1.SetToolTip(this.layerDetailPanel, "The details of the layer you are adding");
            // 
            // cmdAddDraw
            // 
            this.cmdAddDraw.Location = new System.Drawing.Point(94, 374);
            this.cmdAddDraw.Name = "cmdAddDraw";
            this.cmdAddDraw.Size = new System.Drawing.Size(103, 23);
            this.cmdAddDraw.TabIndex = 0;
            this.cmdAddDraw.Text = "Add and Redraw";
            this.toolTip1.SetToolTip(this.cmdAddDraw, "Add the layer detailed above, and redraw the image to reflect this change.");
            this.cmdAddDraw.UseVisualStyleBackColor = true;
            this.cmdAddDraw.Click += new System.EventHandler(this.cmdAddDraw_Click);
            // 
            // minDwellEditor
            // 
            this.minDwellEditor.Location = new System.Drawing.Point(2, 20);
            this.minDwellEditor.Name = "minDwellEditor";
            this.minDwellEditor.Size = new System.Drawing.Size(190, 52);
            this.minDwellEditor.TabIndex = 6;
            this.toolTip1.SetToolTip(this.minDwellEditor, "The minimum dwell value for the layer you are adding");
            // 
            // maxDwellEditor
            // 
            this.maxDwellEditor.Location = new System.Drawing.Point(2, 20);
            this.maxDwellEditor.Name = "maxDwellEditor";
            this.maxDwellEditor.Size = new System.Drawing.Size(190, 52);
            this.maxDwellEditor.TabIndex = 8;
            this.toolTip1.SetToolTip(this.maxDwellEditor, "The maximum dwell value for the layer you are adding");
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.minDwellEditor);
            this.groupBox1.Location = new System.Drawing.Point(2, 63);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(198, 75);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Minimum Dwell for Layer:";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.maxDwellEditor);
            this.groupBox2.Location = new System.Drawing.Point(2, 141);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(198, 75);
            this.groupBox2.TabIndex = 11;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Maximum Dwell for Layer:";
            // 
            // AddLayerPlugin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.cmdAddDraw);
            this.Controls.Add(this.layerDetailPanel);
            this.Controls.Add(this.cmdAdd);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cboChooseLayerType);
            this.Controls.Add(this.label1);
            this.MaximumSize = new System.Drawing.Size(200, 0);
            this.MinimumSize = new System.Drawing.Size(200, 400);
            this.Name = "AddLayerPlugin";
            this.Size = new System.Drawing.Size(200, 400);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cboChooseLayerType;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button cmdAdd;
        private System.Windows.Forms.Panel layerDetailPanel;
        private System.Windows.Forms.Button cmdAddDraw;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.GroupBox groupBox1;
        private Controls.DwellEditor minDwellEditor;
        private System.Windows.Forms.GroupBox groupBox2;
        private Controls.DwellEditor maxDwellEditor;
    }
}
