namespace Shadow_Copy_Explorer
{
    public partial class Form1
    {
        private System.ComponentModel.IContainer components = null;

        internal System.Windows.Forms.ListView lvRestorePoints;
        internal System.Windows.Forms.Button btnListSystemRestore;
        internal System.Windows.Forms.Button btnMountSystemRestore;
        internal System.Windows.Forms.Button btnUnmountSystemRestore;
        internal System.Windows.Forms.Button btnDeleteSystemRestore;
        internal System.Windows.Forms.Button btnLaunchSystemProtection;
        private System.Windows.Forms.Label lblSystemRestoreEnabledDisabled;
        private System.Windows.Forms.Label lblSystemRestoreEnabledDisabledTitle;
        private System.Windows.Forms.Label lblDiskSpaceUsedBySystemRestore;
        private System.Windows.Forms.Label lblDiskSpaceTitle;
        internal System.Windows.Forms.PictureBox PictureBox1;
        internal System.Windows.Forms.Button btnCreateSystemRestore;
        internal System.Windows.Forms.Button btnEnableSystemRestore;
        internal System.Windows.Forms.Button btnDisableSystemRestore;
        internal System.Windows.Forms.Button btnRestoreSystemRestore;
        internal System.Windows.Forms.TextBox tbStatusSystemRestore;
        private System.Windows.Forms.Label Label2;
        private System.Windows.Forms.Label Label3;
        internal System.Windows.Forms.Button btnListShadowCopy;
        private System.Windows.Forms.Label lblMaxSpaceAvailableToSystemRestoreTitle;
        private System.Windows.Forms.Label lblMaxSpaceAvailableToSystemRestore;
        private System.Windows.Forms.Label lblOSName;

        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.lvRestorePoints = new System.Windows.Forms.ListView();
            this.btnListSystemRestore = new System.Windows.Forms.Button();
            this.btnMountSystemRestore = new System.Windows.Forms.Button();
            this.btnUnmountSystemRestore = new System.Windows.Forms.Button();
            this.btnDeleteSystemRestore = new System.Windows.Forms.Button();
            this.btnLaunchSystemProtection = new System.Windows.Forms.Button();
            this.lblSystemRestoreEnabledDisabled = new System.Windows.Forms.Label();
            this.lblSystemRestoreEnabledDisabledTitle = new System.Windows.Forms.Label();
            this.lblDiskSpaceUsedBySystemRestore = new System.Windows.Forms.Label();
            this.lblDiskSpaceTitle = new System.Windows.Forms.Label();
            this.PictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnCreateSystemRestore = new System.Windows.Forms.Button();
            this.btnEnableSystemRestore = new System.Windows.Forms.Button();
            this.btnDisableSystemRestore = new System.Windows.Forms.Button();
            this.btnRestoreSystemRestore = new System.Windows.Forms.Button();
            this.tbStatusSystemRestore = new System.Windows.Forms.TextBox();
            this.Label2 = new System.Windows.Forms.Label();
            this.Label3 = new System.Windows.Forms.Label();
            this.btnListShadowCopy = new System.Windows.Forms.Button();
            this.lblMaxSpaceAvailableToSystemRestoreTitle = new System.Windows.Forms.Label();
            this.lblMaxSpaceAvailableToSystemRestore = new System.Windows.Forms.Label();
            this.lblOSName = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // lvRestorePoints
            // 
            this.lvRestorePoints.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvRestorePoints.HideSelection = false;
            this.lvRestorePoints.Location = new System.Drawing.Point(12, 147);
            this.lvRestorePoints.Name = "lvRestorePoints";
            this.lvRestorePoints.Size = new System.Drawing.Size(746, 265);
            this.lvRestorePoints.TabIndex = 0;
            this.lvRestorePoints.UseCompatibleStateImageBehavior = false;
            this.lvRestorePoints.View = System.Windows.Forms.View.Details;
            // 
            // btnListSystemRestore
            // 
            this.btnListSystemRestore.Location = new System.Drawing.Point(12, 12);
            this.btnListSystemRestore.Name = "btnListSystemRestore";
            this.btnListSystemRestore.Size = new System.Drawing.Size(75, 23);
            this.btnListSystemRestore.TabIndex = 1;
            this.btnListSystemRestore.Text = "List";
            this.btnListSystemRestore.UseVisualStyleBackColor = true;
            this.btnListSystemRestore.Click += new System.EventHandler(this.btnListSystemRestore_Click);
            // 
            // btnMountSystemRestore
            // 
            this.btnMountSystemRestore.Location = new System.Drawing.Point(412, 12);
            this.btnMountSystemRestore.Name = "btnMountSystemRestore";
            this.btnMountSystemRestore.Size = new System.Drawing.Size(75, 23);
            this.btnMountSystemRestore.TabIndex = 2;
            this.btnMountSystemRestore.Text = "Mount";
            this.btnMountSystemRestore.UseVisualStyleBackColor = true;
            this.btnMountSystemRestore.Click += new System.EventHandler(this.btnMountSystemRestore_Click);
            // 
            // btnUnmountSystemRestore
            // 
            this.btnUnmountSystemRestore.Location = new System.Drawing.Point(412, 41);
            this.btnUnmountSystemRestore.Name = "btnUnmountSystemRestore";
            this.btnUnmountSystemRestore.Size = new System.Drawing.Size(75, 23);
            this.btnUnmountSystemRestore.TabIndex = 3;
            this.btnUnmountSystemRestore.Text = "Unmount";
            this.btnUnmountSystemRestore.UseVisualStyleBackColor = true;
            this.btnUnmountSystemRestore.Click += new System.EventHandler(this.btnUnmountSystemRestore_Click);
            // 
            // btnDeleteSystemRestore
            // 
            this.btnDeleteSystemRestore.Location = new System.Drawing.Point(512, 12);
            this.btnDeleteSystemRestore.Name = "btnDeleteSystemRestore";
            this.btnDeleteSystemRestore.Size = new System.Drawing.Size(75, 23);
            this.btnDeleteSystemRestore.TabIndex = 4;
            this.btnDeleteSystemRestore.Text = "Delete";
            this.btnDeleteSystemRestore.UseVisualStyleBackColor = true;
            this.btnDeleteSystemRestore.Click += new System.EventHandler(this.btnDeleteSystemRestore_Click);
            // 
            // btnLaunchSystemProtection
            // 
            this.btnLaunchSystemProtection.Location = new System.Drawing.Point(112, 12);
            this.btnLaunchSystemProtection.Name = "btnLaunchSystemProtection";
            this.btnLaunchSystemProtection.Size = new System.Drawing.Size(75, 58);
            this.btnLaunchSystemProtection.TabIndex = 5;
            this.btnLaunchSystemProtection.Text = "Launch System Protection";
            this.btnLaunchSystemProtection.UseVisualStyleBackColor = true;
            this.btnLaunchSystemProtection.Click += new System.EventHandler(this.btnLaunchSystemProtection_Click);
            // 
            // lblSystemRestoreEnabledDisabled
            // 
            this.lblSystemRestoreEnabledDisabled.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSystemRestoreEnabledDisabled.Location = new System.Drawing.Point(138, 118);
            this.lblSystemRestoreEnabledDisabled.Name = "lblSystemRestoreEnabledDisabled";
            this.lblSystemRestoreEnabledDisabled.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblSystemRestoreEnabledDisabled.Size = new System.Drawing.Size(68, 13);
            this.lblSystemRestoreEnabledDisabled.TabIndex = 33;
            // 
            // lblSystemRestoreEnabledDisabledTitle
            // 
            this.lblSystemRestoreEnabledDisabledTitle.AutoSize = true;
            this.lblSystemRestoreEnabledDisabledTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSystemRestoreEnabledDisabledTitle.Location = new System.Drawing.Point(12, 118);
            this.lblSystemRestoreEnabledDisabledTitle.Name = "lblSystemRestoreEnabledDisabledTitle";
            this.lblSystemRestoreEnabledDisabledTitle.Size = new System.Drawing.Size(101, 13);
            this.lblSystemRestoreEnabledDisabledTitle.TabIndex = 32;
            this.lblSystemRestoreEnabledDisabledTitle.Text = "System Restore:";
            // 
            // lblDiskSpaceUsedBySystemRestore
            // 
            this.lblDiskSpaceUsedBySystemRestore.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDiskSpaceUsedBySystemRestore.Location = new System.Drawing.Point(680, 94);
            this.lblDiskSpaceUsedBySystemRestore.Name = "lblDiskSpaceUsedBySystemRestore";
            this.lblDiskSpaceUsedBySystemRestore.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblDiskSpaceUsedBySystemRestore.Size = new System.Drawing.Size(65, 13);
            this.lblDiskSpaceUsedBySystemRestore.TabIndex = 31;
            this.lblDiskSpaceUsedBySystemRestore.Text = "-";
            // 
            // lblDiskSpaceTitle
            // 
            this.lblDiskSpaceTitle.AutoSize = true;
            this.lblDiskSpaceTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDiskSpaceTitle.Location = new System.Drawing.Point(410, 94);
            this.lblDiskSpaceTitle.Name = "lblDiskSpaceTitle";
            this.lblDiskSpaceTitle.Size = new System.Drawing.Size(195, 13);
            this.lblDiskSpaceTitle.TabIndex = 30;
            this.lblDiskSpaceTitle.Text = "Disk space used by Shadow Copy:";
            // 
            // PictureBox1
            // 
            this.PictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("PictureBox1.Image")));
            this.PictureBox1.Location = new System.Drawing.Point(701, 28);
            this.PictureBox1.Name = "PictureBox1";
            this.PictureBox1.Size = new System.Drawing.Size(57, 57);
            this.PictureBox1.TabIndex = 34;
            this.PictureBox1.TabStop = false;
            // 
            // btnCreateSystemRestore
            // 
            this.btnCreateSystemRestore.Location = new System.Drawing.Point(212, 12);
            this.btnCreateSystemRestore.Name = "btnCreateSystemRestore";
            this.btnCreateSystemRestore.Size = new System.Drawing.Size(75, 23);
            this.btnCreateSystemRestore.TabIndex = 35;
            this.btnCreateSystemRestore.Text = "Create";
            this.btnCreateSystemRestore.UseVisualStyleBackColor = true;
            this.btnCreateSystemRestore.Click += new System.EventHandler(this.btnCreateSystemRestore_Click);
            // 
            // btnEnableSystemRestore
            // 
            this.btnEnableSystemRestore.Location = new System.Drawing.Point(312, 12);
            this.btnEnableSystemRestore.Name = "btnEnableSystemRestore";
            this.btnEnableSystemRestore.Size = new System.Drawing.Size(75, 23);
            this.btnEnableSystemRestore.TabIndex = 36;
            this.btnEnableSystemRestore.Text = "Enable";
            this.btnEnableSystemRestore.UseVisualStyleBackColor = true;
            this.btnEnableSystemRestore.Click += new System.EventHandler(this.btnEnableSystemRestore_Click);
            // 
            // btnDisableSystemRestore
            // 
            this.btnDisableSystemRestore.Location = new System.Drawing.Point(312, 41);
            this.btnDisableSystemRestore.Name = "btnDisableSystemRestore";
            this.btnDisableSystemRestore.Size = new System.Drawing.Size(75, 23);
            this.btnDisableSystemRestore.TabIndex = 37;
            this.btnDisableSystemRestore.Text = "Disable";
            this.btnDisableSystemRestore.UseVisualStyleBackColor = true;
            this.btnDisableSystemRestore.Click += new System.EventHandler(this.btnDisableSystemRestore_Click);
            // 
            // btnRestoreSystemRestore
            // 
            this.btnRestoreSystemRestore.Location = new System.Drawing.Point(612, 12);
            this.btnRestoreSystemRestore.Name = "btnRestoreSystemRestore";
            this.btnRestoreSystemRestore.Size = new System.Drawing.Size(75, 23);
            this.btnRestoreSystemRestore.TabIndex = 38;
            this.btnRestoreSystemRestore.Text = "Restore";
            this.btnRestoreSystemRestore.UseVisualStyleBackColor = true;
            this.btnRestoreSystemRestore.Click += new System.EventHandler(this.btnRestoreSystemRestore_Click);
            // 
            // tbStatusSystemRestore
            // 
            this.tbStatusSystemRestore.Location = new System.Drawing.Point(60, 435);
            this.tbStatusSystemRestore.Name = "tbStatusSystemRestore";
            this.tbStatusSystemRestore.Size = new System.Drawing.Size(681, 20);
            this.tbStatusSystemRestore.TabIndex = 39;
            this.tbStatusSystemRestore.TabStop = false;
            // 
            // Label2
            // 
            this.Label2.AutoSize = true;
            this.Label2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label2.Location = new System.Drawing.Point(12, 438);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(42, 13);
            this.Label2.TabIndex = 40;
            this.Label2.Text = "Status:";
            // 
            // Label3
            // 
            this.Label3.AutoSize = true;
            this.Label3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label3.Location = new System.Drawing.Point(12, 94);
            this.Label3.Name = "Label3";
            this.Label3.Size = new System.Drawing.Size(112, 13);
            this.Label3.TabIndex = 41;
            this.Label3.Text = "Operating System:";
            // 
            // btnListShadowCopy
            // 
            this.btnListShadowCopy.Location = new System.Drawing.Point(12, 41);
            this.btnListShadowCopy.Name = "btnListShadowCopy";
            this.btnListShadowCopy.Size = new System.Drawing.Size(75, 23);
            this.btnListShadowCopy.TabIndex = 43;
            this.btnListShadowCopy.Text = "List";
            this.btnListShadowCopy.UseVisualStyleBackColor = true;
            this.btnListShadowCopy.Click += new System.EventHandler(this.btnListShadowCopy_Click);
            // 
            // lblMaxSpaceAvailableToSystemRestoreTitle
            // 
            this.lblMaxSpaceAvailableToSystemRestoreTitle.AutoSize = true;
            this.lblMaxSpaceAvailableToSystemRestoreTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMaxSpaceAvailableToSystemRestoreTitle.Location = new System.Drawing.Point(410, 118);
            this.lblMaxSpaceAvailableToSystemRestoreTitle.Name = "lblMaxSpaceAvailableToSystemRestoreTitle";
            this.lblMaxSpaceAvailableToSystemRestoreTitle.Size = new System.Drawing.Size(217, 13);
            this.lblMaxSpaceAvailableToSystemRestoreTitle.TabIndex = 44;
            this.lblMaxSpaceAvailableToSystemRestoreTitle.Text = "Max space available to Shadow Copy:";
            // 
            // lblMaxSpaceAvailableToSystemRestore
            // 
            this.lblMaxSpaceAvailableToSystemRestore.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMaxSpaceAvailableToSystemRestore.Location = new System.Drawing.Point(680, 118);
            this.lblMaxSpaceAvailableToSystemRestore.Name = "lblMaxSpaceAvailableToSystemRestore";
            this.lblMaxSpaceAvailableToSystemRestore.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblMaxSpaceAvailableToSystemRestore.Size = new System.Drawing.Size(65, 13);
            this.lblMaxSpaceAvailableToSystemRestore.TabIndex = 45;
            this.lblMaxSpaceAvailableToSystemRestore.Text = "-";
            // 
            // lblOSName
            // 
            this.lblOSName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOSName.Location = new System.Drawing.Point(138, 94);
            this.lblOSName.Name = "lblOSName";
            this.lblOSName.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblOSName.Size = new System.Drawing.Size(249, 13);
            this.lblOSName.TabIndex = 46;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(770, 471);
            this.Controls.Add(this.lblOSName);
            this.Controls.Add(this.lblMaxSpaceAvailableToSystemRestore);
            this.Controls.Add(this.lblMaxSpaceAvailableToSystemRestoreTitle);
            this.Controls.Add(this.btnListShadowCopy);
            this.Controls.Add(this.Label3);
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.tbStatusSystemRestore);
            this.Controls.Add(this.btnRestoreSystemRestore);
            this.Controls.Add(this.btnDisableSystemRestore);
            this.Controls.Add(this.btnEnableSystemRestore);
            this.Controls.Add(this.btnCreateSystemRestore);
            this.Controls.Add(this.PictureBox1);
            this.Controls.Add(this.lblSystemRestoreEnabledDisabled);
            this.Controls.Add(this.lblSystemRestoreEnabledDisabledTitle);
            this.Controls.Add(this.lblDiskSpaceUsedBySystemRestore);
            this.Controls.Add(this.lblDiskSpaceTitle);
            this.Controls.Add(this.btnLaunchSystemProtection);
            this.Controls.Add(this.btnDeleteSystemRestore);
            this.Controls.Add(this.btnUnmountSystemRestore);
            this.Controls.Add(this.btnMountSystemRestore);
            this.Controls.Add(this.btnListSystemRestore);
            this.Controls.Add(this.lvRestorePoints);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form1";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Shadow Copy Explorer - 23/10/23";
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
