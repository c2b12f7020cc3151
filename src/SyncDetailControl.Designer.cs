namespace gCalendarSync
{
    partial class SyncDetailControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SyncDetailControl));
            this.lblSyncWay = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.cmbSyncWay = new System.Windows.Forms.ComboBox();
            this.picWay = new System.Windows.Forms.PictureBox();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.chkAcceptedOnly = new System.Windows.Forms.CheckBox();
            this.numRangeFeture = new System.Windows.Forms.NumericUpDown();
            this.numRangePaste = new System.Windows.Forms.NumericUpDown();
            this.label11 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.cmbOutlookCalendarLabel = new System.Windows.Forms.ComboBox();
            this.cmbGoogleCalendarLabel = new System.Windows.Forms.ComboBox();
            this.label15 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnAddGoogleLabel = new System.Windows.Forms.Button();
            this.btnAddOutlookLabel = new System.Windows.Forms.Button();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.toolTip2 = new System.Windows.Forms.ToolTip(this.components);
            this.lblSyncCount = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.picWay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRangeFeture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRangePaste)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblSyncWay
            // 
            resources.ApplyResources(this.lblSyncWay, "lblSyncWay");
            this.lblSyncWay.Name = "lblSyncWay";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // cmbSyncWay
            // 
            resources.ApplyResources(this.cmbSyncWay, "cmbSyncWay");
            this.cmbSyncWay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSyncWay.FormattingEnabled = true;
            this.cmbSyncWay.Items.AddRange(new object[] {
            resources.GetString("cmbSyncWay.Items"),
            resources.GetString("cmbSyncWay.Items1"),
            resources.GetString("cmbSyncWay.Items2")});
            this.cmbSyncWay.Name = "cmbSyncWay";
            this.cmbSyncWay.SelectedIndexChanged += new System.EventHandler(this.cmbSyncWay_SelectedIndexChanged);
            // 
            // picWay
            // 
            resources.ApplyResources(this.picWay, "picWay");
            this.picWay.Name = "picWay";
            this.picWay.TabStop = false;
            // 
            // pictureBox5
            // 
            resources.ApplyResources(this.pictureBox5, "pictureBox5");
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.TabStop = false;
            // 
            // pictureBox4
            // 
            resources.ApplyResources(this.pictureBox4, "pictureBox4");
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.TabStop = false;
            // 
            // chkAcceptedOnly
            // 
            resources.ApplyResources(this.chkAcceptedOnly, "chkAcceptedOnly");
            this.chkAcceptedOnly.Name = "chkAcceptedOnly";
            this.chkAcceptedOnly.UseVisualStyleBackColor = true;
            // 
            // numRangeFeture
            // 
            resources.ApplyResources(this.numRangeFeture, "numRangeFeture");
            this.numRangeFeture.Maximum = new decimal(new int[] {
            12,
            0,
            0,
            0});
            this.numRangeFeture.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numRangeFeture.Name = "numRangeFeture";
            this.numRangeFeture.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // numRangePaste
            // 
            resources.ApplyResources(this.numRangePaste, "numRangePaste");
            this.numRangePaste.Maximum = new decimal(new int[] {
            12,
            0,
            0,
            0});
            this.numRangePaste.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numRangePaste.Name = "numRangePaste";
            this.numRangePaste.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // cmbOutlookCalendarLabel
            // 
            resources.ApplyResources(this.cmbOutlookCalendarLabel, "cmbOutlookCalendarLabel");
            this.cmbOutlookCalendarLabel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbOutlookCalendarLabel.FormattingEnabled = true;
            this.cmbOutlookCalendarLabel.Name = "cmbOutlookCalendarLabel";
            this.cmbOutlookCalendarLabel.TextChanged += new System.EventHandler(this.cmbOutlookCalendarLabel_TextChanged);
            // 
            // cmbGoogleCalendarLabel
            // 
            resources.ApplyResources(this.cmbGoogleCalendarLabel, "cmbGoogleCalendarLabel");
            this.cmbGoogleCalendarLabel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbGoogleCalendarLabel.FormattingEnabled = true;
            this.cmbGoogleCalendarLabel.Name = "cmbGoogleCalendarLabel";
            this.cmbGoogleCalendarLabel.TextChanged += new System.EventHandler(this.cmbGoogleCalendarLabel_TextChanged);
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // btnAddGoogleLabel
            // 
            resources.ApplyResources(this.btnAddGoogleLabel, "btnAddGoogleLabel");
            this.btnAddGoogleLabel.Name = "btnAddGoogleLabel";
            this.btnAddGoogleLabel.UseVisualStyleBackColor = true;
            this.btnAddGoogleLabel.Click += new System.EventHandler(this.btnAddGoogleLabel_Click);
            // 
            // btnAddOutlookLabel
            // 
            resources.ApplyResources(this.btnAddOutlookLabel, "btnAddOutlookLabel");
            this.btnAddOutlookLabel.Name = "btnAddOutlookLabel";
            this.btnAddOutlookLabel.UseVisualStyleBackColor = true;
            this.btnAddOutlookLabel.Click += new System.EventHandler(this.btnAddOutlookLabel_Click);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // lblSyncCount
            // 
            resources.ApplyResources(this.lblSyncCount, "lblSyncCount");
            this.lblSyncCount.Name = "lblSyncCount";
            // 
            // SyncDetailControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblSyncCount);
            this.Controls.Add(this.btnAddOutlookLabel);
            this.Controls.Add(this.btnAddGoogleLabel);
            this.Controls.Add(this.lblSyncWay);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.cmbSyncWay);
            this.Controls.Add(this.picWay);
            this.Controls.Add(this.pictureBox5);
            this.Controls.Add(this.pictureBox4);
            this.Controls.Add(this.chkAcceptedOnly);
            this.Controls.Add(this.numRangeFeture);
            this.Controls.Add(this.numRangePaste);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.cmbOutlookCalendarLabel);
            this.Controls.Add(this.cmbGoogleCalendarLabel);
            this.Controls.Add(this.label15);
            this.Name = "SyncDetailControl";
            ((System.ComponentModel.ISupportInitialize)(this.picWay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRangeFeture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRangePaste)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblSyncWay;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cmbSyncWay;
        private System.Windows.Forms.PictureBox picWay;
        private System.Windows.Forms.PictureBox pictureBox5;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.CheckBox chkAcceptedOnly;
        private System.Windows.Forms.NumericUpDown numRangeFeture;
        private System.Windows.Forms.NumericUpDown numRangePaste;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.ComboBox cmbOutlookCalendarLabel;
        private System.Windows.Forms.ComboBox cmbGoogleCalendarLabel;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.Button btnAddOutlookLabel;
        private System.Windows.Forms.Button btnAddGoogleLabel;
        private System.Windows.Forms.ToolTip toolTip2;
        private System.Windows.Forms.Label lblSyncCount;
    }
}
