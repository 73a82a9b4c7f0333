/*
 * A wizard step where the user either types a four-part order ID or picks an existing license
 * file. On Next it checks whichever input is chosen and raises one of two events. The order route
 * raises AutomaticActivationRequested with no data, so a subscriber must read OrderID while the
 * fragment boxes still hold the input. The file route passes the path inside
 * ManualActivationRequestEventArgs, and the file itself is never read here.
 */
using System;
using System.IO;
using System.Windows.Forms;
using SelroVik.LicenseActivator.Logic;

namespace SelroVik.LicenseActivator.Controls
{
    /// <summary>
    /// Wizard step that takes an order ID for online activation, or an existing license file.
    /// </summary>
    public class Step1 : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private RadioButton rbtnOrderID;
        private TextBox txtOrderID1;
        private Label lblDash1;
        private TextBox txtOrderID2;
        private Label lblDash2;
        private TextBox txtOrderID3;
        private Label lblDash3;
        private TextBox txtOrderID4;
        private RadioButton rbtnLicenseFile;
        private TextBox txtLicenseFile;
        private Button btnBrowse;
        private Button btnNext;
        private OpenFileDialog openFileDialog;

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
            this.rbtnOrderID = new System.Windows.Forms.RadioButton();
            this.txtOrderID1 = new System.Windows.Forms.TextBox();
            this.lblDash1 = new System.Windows.Forms.Label();
            this.txtOrderID2 = new System.Windows.Forms.TextBox();
            this.lblDash2 = new System.Windows.Forms.Label();
            this.txtOrderID3 = new System.Windows.Forms.TextBox();
            this.lblDash3 = new System.Windows.Forms.Label();
            this.txtOrderID4 = new System.Windows.Forms.TextBox();
            this.rbtnLicenseFile = new System.Windows.Forms.RadioButton();
            this.txtLicenseFile = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // rbtnOrderID
            // 
            this.rbtnOrderID.AutoSize = true;
            this.rbtnOrderID.Checked = true;
            this.rbtnOrderID.Location = new System.Drawing.Point(16, 15);
            this.rbtnOrderID.Name = "rbtnOrderID";
            this.rbtnOrderID.Size = new System.Drawing.Size(186, 17);
            this.rbtnOrderID.TabIndex = 0;
            this.rbtnOrderID.TabStop = true;
            this.rbtnOrderID.Text = "Activate online with my order ID";
            this.rbtnOrderID.UseVisualStyleBackColor = true;
            // 
            // txtOrderID1
            // 
            this.txtOrderID1.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtOrderID1.Location = new System.Drawing.Point(35, 41);
            this.txtOrderID1.MaxLength = 5;
            this.txtOrderID1.Name = "txtOrderID1";
            this.txtOrderID1.Size = new System.Drawing.Size(50, 20);
            this.txtOrderID1.TabIndex = 1;
            // 
            // lblDash1
            // 
            this.lblDash1.AutoSize = true;
            this.lblDash1.Location = new System.Drawing.Point(88, 44);
            this.lblDash1.Name = "lblDash1";
            this.lblDash1.Size = new System.Drawing.Size(10, 13);
            this.lblDash1.Text = "-";
            // 
            // txtOrderID2
            // 
            this.txtOrderID2.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtOrderID2.Location = new System.Drawing.Point(101, 41);
            this.txtOrderID2.MaxLength = 5;
            this.txtOrderID2.Name = "txtOrderID2";
            this.txtOrderID2.Size = new System.Drawing.Size(50, 20);
            this.txtOrderID2.TabIndex = 2;
            // 
            // lblDash2
            // 
            this.lblDash2.AutoSize = true;
            this.lblDash2.Location = new System.Drawing.Point(154, 44);
            this.lblDash2.Name = "lblDash2";
            this.lblDash2.Size = new System.Drawing.Size(10, 13);
            this.lblDash2.Text = "-";
            // 
            // txtOrderID3
            // 
            this.txtOrderID3.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtOrderID3.Location = new System.Drawing.Point(167, 41);
            this.txtOrderID3.MaxLength = 5;
            this.txtOrderID3.Name = "txtOrderID3";
            this.txtOrderID3.Size = new System.Drawing.Size(50, 20);
            this.txtOrderID3.TabIndex = 3;
            // 
            // lblDash3
            // 
            this.lblDash3.AutoSize = true;
            this.lblDash3.Location = new System.Drawing.Point(220, 44);
            this.lblDash3.Name = "lblDash3";
            this.lblDash3.Size = new System.Drawing.Size(10, 13);
            this.lblDash3.Text = "-";
            // 
            // txtOrderID4
            // 
            this.txtOrderID4.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtOrderID4.Location = new System.Drawing.Point(233, 41);
            this.txtOrderID4.MaxLength = 5;
            this.txtOrderID4.Name = "txtOrderID4";
            this.txtOrderID4.Size = new System.Drawing.Size(50, 20);
            this.txtOrderID4.TabIndex = 4;
            // 
            // rbtnLicenseFile
            // 
            this.rbtnLicenseFile.AutoSize = true;
            this.rbtnLicenseFile.Location = new System.Drawing.Point(16, 80);
            this.rbtnLicenseFile.Name = "rbtnLicenseFile";
            this.rbtnLicenseFile.Size = new System.Drawing.Size(166, 17);
            this.rbtnLicenseFile.TabIndex = 5;
            this.rbtnLicenseFile.Text = "I already have a license file";
            this.rbtnLicenseFile.UseVisualStyleBackColor = true;
            // 
            // txtLicenseFile
            // 
            this.txtLicenseFile.Location = new System.Drawing.Point(35, 106);
            this.txtLicenseFile.Name = "txtLicenseFile";
            this.txtLicenseFile.Size = new System.Drawing.Size(400, 20);
            this.txtLicenseFile.TabIndex = 6;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(441, 103);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(74, 25);
            this.btnBrowse.TabIndex = 7;
            this.btnBrowse.Text = "Browse...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(471, 247);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(74, 25);
            this.btnNext.TabIndex = 8;
            this.btnNext.Text = "Next >";
            this.btnNext.UseVisualStyleBackColor = true;
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "License files (*.lic)|*.lic|All files (*.*)|*.*";
            // 
            // Step1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.txtLicenseFile);
            this.Controls.Add(this.rbtnLicenseFile);
            this.Controls.Add(this.txtOrderID4);
            this.Controls.Add(this.lblDash3);
            this.Controls.Add(this.txtOrderID3);
            this.Controls.Add(this.lblDash2);
            this.Controls.Add(this.txtOrderID2);
            this.Controls.Add(this.lblDash1);
            this.Controls.Add(this.txtOrderID1);
            this.Controls.Add(this.rbtnOrderID);
            this.Name = "Step1";
            this.Size = new System.Drawing.Size(555, 280);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Raised by Next when a complete order ID is given; OrderID holds it.
        /// </summary>
        public event EventHandler AutomaticActivationRequested;

        /// <summary>
        /// Raised by Next when an existing license file is chosen.
        /// </summary>
        public event EventHandler<ManualActivationRequestEventArgs> ManualActivationRequested;

        /// <summary>
        /// Judges the characters of a fragment; the length of five is checked separately in
        /// btnNext_Click.
        /// </summary>
        private Step1Controller controller = new Step1Controller();

        public Step1()
        {
            InitializeComponent();

            // Wired after InitializeComponent, since the buttons are created there.
            btnBrowse.Click += new EventHandler(btnBrowse_Click);
            btnNext.Click += new EventHandler(btnNext_Click);
        }

        /// <summary>
        /// Gets the order ID: the four fragments joined with "-".
        /// </summary>
        public string OrderID
        {
            get
            {
                // With fragments AB12C, DEF34, GH567 and JK89L this gives AB12C-DEF34-GH567-JK89L;
                // the boxes turn typed letters to upper case.
                return string.Join("-", txtOrderID1.Text, txtOrderID2.Text, txtOrderID3.Text, txtOrderID4.Text);
            }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // Cancelling the dialog leaves any path already in the box.
            if (openFileDialog.ShowDialog() == DialogResult.OK)
                txtLicenseFile.Text = openFileDialog.FileName;
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            // Both radio buttons share this control as parent, so exactly one is checked and the
            // else branch means the license file route.
            if (rbtnOrderID.Checked)
            {
                // Each fragment must be full: the controller alone accepts an empty one.
                foreach (TextBox fragment in new TextBox[] { txtOrderID1, txtOrderID2, txtOrderID3, txtOrderID4 })
                {
                    // A fragment shorter than five characters, such as ABC, fails here; the first
                    // failing fragment shows one message, and no event is raised.
                    if (fragment.Text.Length != 5 || !controller.IsValidOrderIDFragment(fragment.Text))
                    {
                        ShowError(Properties.Resources.ORDER_ID_INCOMPLETE);
                        return;
                    }
                }

                if (AutomaticActivationRequested != null)
                    AutomaticActivationRequested(this, EventArgs.Empty);
            }
            else
            {
                // File.Exists is false for an empty box or a folder path, so both show the
                // not-selected message.
                if (!File.Exists(txtLicenseFile.Text))
                {
                    ShowError(Properties.Resources.LICENSE_NOT_SELECTED);
                    return;
                }

                if (ManualActivationRequested != null)
                    ManualActivationRequested(this, new ManualActivationRequestEventArgs(txtLicenseFile.Text));
            }
        }

        private void ShowError(string message)
        {
            MessageBox.Show(message, Properties.Resources.MSGBOX_ERROR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
