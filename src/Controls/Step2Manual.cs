/*
 * Installs a license from a file the user already has. On load, the chosen file is read and
 * written to the configured license location. The outcome goes to the label and to
 * Program.exitCode. Back stays available throughout, while Finish is enabled only after the copy
 * succeeds.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using SelroVik.LicenseActivator.Logic;

namespace SelroVik.LicenseActivator.Controls
{
    public class Step2Manual : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private Button btnFinish;
        private Button btnBack;
        private Label lblInfo;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnFinish = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.lblInfo = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnFinish
            // 
            this.btnFinish.Location = new System.Drawing.Point(471, 247);
            this.btnFinish.Name = "btnFinish";
            this.btnFinish.Size = new System.Drawing.Size(74, 25);
            this.btnFinish.TabIndex = 4;
            this.btnFinish.Text = "Finish";
            this.btnFinish.UseVisualStyleBackColor = true;
            // 
            // btnBack
            // 
            this.btnBack.Location = new System.Drawing.Point(391, 247);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(74, 25);
            this.btnBack.TabIndex = 3;
            this.btnBack.Text = "< Back";
            this.btnBack.UseVisualStyleBackColor = true;
            // 
            // lblInfo
            // 
            this.lblInfo.AutoSize = true;
            this.lblInfo.Location = new System.Drawing.Point(17, 22);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(61, 13);
            this.lblInfo.TabIndex = 5;
            this.lblInfo.Text = "Initializing...";
            // 
            // Step2Manual
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.btnFinish);
            this.Controls.Add(this.btnBack);
            this.Name = "Step2Manual";
            this.Size = new System.Drawing.Size(555, 280);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public event EventHandler BackRequested;
        private string licFilePath;

        /// <summary>
        /// The button handlers are attached here, once per instance. Finish starts disabled so
        /// exiting is possible only after a successful copy.
        /// </summary>
        public Step2Manual(string licenseFilePath)
        {
            InitializeComponent();
            this.licFilePath = licenseFilePath;

            btnFinish.Enabled = false;
            btnBack.Enabled = true;

            btnBack.Click += new EventHandler(btnBack_Click);
            btnFinish.Click += new EventHandler(btnFinish_Click);
        }

        private void btnFinish_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            if (BackRequested != null)
                BackRequested(this, null);
        }

        /// <summary>
        /// The copy runs once when the control loads. The whole file is read into memory and then
        /// written over any existing license file. Any read or write exception, such as a missing
        /// source or a denied destination, is caught. Its message is shown and the exit code is set
        /// to 1.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            try
            {
                string licenseText = File.ReadAllText(licFilePath);

                File.WriteAllText(Arguments.LicenseFilePath + Properties.Resources.LICENSE_FILE_NAME, licenseText);

                lblInfo.Text = Properties.Resources.LICENSE_ACTIVATION_SUCCESS;
                btnFinish.Enabled = true;
                Program.exitCode = 0;
            }
            catch (Exception ex)
            {
                lblInfo.Text = string.Format(Properties.Resources.ERROR_COPYING, ex.Message);
                btnBack.Enabled = true;
                Program.exitCode = 1;
            }
        }
    }
}
