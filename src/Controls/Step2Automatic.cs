/*
 * Runs automatic license activation in the background as a wizard step and reports each stage to
 * the screen. OnLoad starts a BackgroundWorker whose DoWork initializes LMX, gathers host ids for
 * the types in Arguments.HostidTypes and sends them with the order id to LicServiceManager. It
 * then writes the returned license text to the license file. ProgressChanged advances the bar and
 * label. RunWorkerCompleted sets Program.exitCode and enables the buttons. A communication failure
 * also reveals the manual activation steps, filled with the first collected host id.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using SelroVik.LicenseActivator.LDSProxy;
using SelroVik.LicenseActivator.Logic;
using System.IO;
using System.Diagnostics;
using SelroVik.LicenseActivator.Exceptions;

namespace SelroVik.LicenseActivator.Controls
{
    public class Step2Automatic : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private ProgressBar progressBar;
        private Label lblCurrentInfo;
        private Button btnBack;
        private Button btnFinish;
        private BackgroundWorker backgroundWorker;
        private Label lblCommError1;
        private Label lblCommError2;
        private Label lblCommError3;
        private LinkLabel lbtnCommError;
        private Label lblCommError4;
        private Label lblCommError5;
        private Label lblCommError6;
        private TextBox txtCommErrorHostID;

        private string orderID;
        /// <summary>
        /// Filled on the worker thread by DoWork and read later on the UI thread by
        /// RunWorkerCompleted, so the completion handler sees every id that was collected before
        /// any failure.
        /// </summary>
        private List<Hostid> allHostIDs = new List<Hostid>();

        public event EventHandler BackRequested;

        public Step2Automatic(string orderID)
        {
            InitializeComponent();
            this.orderID = orderID;

            // Both buttons stay disabled until RunWorkerCompleted enables them, so the user cannot
            // leave or exit while the worker is still running.
            btnBack.Enabled = false;
            btnFinish.Enabled = false;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            btnBack.Click += new EventHandler(btnBack_Click);
            btnFinish.Click += new EventHandler(btnFinish_Click);
            backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker_ProgressChanged);
            backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);
            backgroundWorker.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork);

            // RunWorkerCompleted is raised through the UI thread's message loop, so it cannot run
            // before OnLoad returns. The hide call below therefore always comes before any
            // ShowCommErrorControls call.
            backgroundWorker.RunWorkerAsync();
            HideCommErrorControls();
        }

        private void HideCommErrorControls()
        {
            lbtnCommError.Visible = false;
            lblCommError1.Visible = false;
            lblCommError2.Visible = false;
            lblCommError3.Visible = false;
            lblCommError4.Visible = false;
            lblCommError5.Visible = false;
            lblCommError6.Visible = false;
            txtCommErrorHostID.Visible = false;
        }

        private void ShowCommErrorControls(string hostID)
        {
            lbtnCommError.Visible = true;
            lblCommError1.Visible = true;
            lblCommError2.Visible = true;
            lblCommError3.Visible = true;
            lblCommError4.Visible = true;
            lblCommError5.Visible = true;
            lblCommError6.Visible = true;
            txtCommErrorHostID.Visible = true;

            txtCommErrorHostID.Text = hostID;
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
        /// Runs on the UI thread. e.Error holds any exception thrown in DoWork. Only an
        /// LDSCommunicationException shows the manual steps, using the first host id or an empty
        /// string when none was gathered.
        /// </summary>
        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                lblCurrentInfo.Text = e.Error.Message;
                btnFinish.Text = Properties.Resources.CANCEL_BUTTON_TEXT;

                if (e.Error is LDSCommunicationException)
                    ShowCommErrorControls(allHostIDs.Count > 0 ? allHostIDs[0].Value : string.Empty);

                Program.exitCode = 1;
            }
            else
            {
                lblCurrentInfo.Text = Properties.Resources.LICENSE_ACTIVATION_SUCCESS;
                btnFinish.Text = Properties.Resources.FINISH_BUTTON_TEXT;
                Program.exitCode = 0;
            }

            btnBack.Enabled = true;
            btnFinish.Enabled = true;
        }

        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The bar's Step is overwritten with each reported amount and then applied, so the
            // amounts add up. 10 + 10 + 10 + 50 + 20 gives 100 on full success.
            progressBar.Step = e.ProgressPercentage;
            lblCurrentInfo.Text = e.UserState.ToString();
            progressBar.PerformStep();
        }

        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread, so it touches no control and reports only through
            // ReportProgress. Any exception thrown here ends the work and reaches
            // RunWorkerCompleted as e.Error.
            var lmx = new LMX();

            backgroundWorker.ReportProgress(10, Properties.Resources.PROGRESS_LMX_INIT);
            if (lmx.Init() != LMXDATA.LMX_SUCCESS)
                throw new ApplicationException(Properties.Resources.ERROR_LMX_INIT);

            //Getting all the hostids
            backgroundWorker.ReportProgress(10, Properties.Resources.PROGRESS_GETTING_HOSTIDS);

            int errorCode;

            // When HostidTypes is null, no host ids are gathered and an empty array is sent to the
            // service. Type names are matched case-sensitively; an unknown name is skipped without
            // error, and a repeated name adds its ids again.
            if (Arguments.HostidTypes != null)
            {
                LMX_HOSTID[] hostids;
                int hostidCount;
                foreach (var hostidType in Arguments.HostidTypes)
                {
                    if (hostidType == "ETHERNET")
                    {
                        lmx.Hostid(LMXDATA.LMX_HOSTID_ETHERNET, out hostids, out hostidCount);
                        allHostIDs.AddRange(TranslateHostIDs(hostids, hostidType));
                    }
                    else if (hostidType == "HARDDISK")
                    {
                        lmx.Hostid(LMXDATA.LMX_HOSTID_HARDDISK, out hostids, out hostidCount);
                        allHostIDs.AddRange(TranslateHostIDs(hostids, hostidType));
                    }
                    else if (hostidType == "IPADDRESS")
                    {
                        lmx.Hostid(LMXDATA.LMX_HOSTID_IPADDRESS, out hostids, out hostidCount);
                        allHostIDs.AddRange(TranslateHostIDs(hostids, hostidType));
                    }
                    else if (hostidType == "USERNAME")
                    {
                        lmx.Hostid(LMXDATA.LMX_HOSTID_USERNAME, out hostids, out hostidCount);
                        allHostIDs.AddRange(TranslateHostIDs(hostids, hostidType));
                    }
                    else if (hostidType == "HOSTNAME")
                    {
                        lmx.Hostid(LMXDATA.LMX_HOSTID_HOSTNAME, out hostids, out hostidCount);
                        allHostIDs.AddRange(TranslateHostIDs(hostids, hostidType));
                    }
                    else if (hostidType == "DONGLE")
                    {
                        lmx.Hostid(LMXDATA.LMX_HOSTID_DONGLE_HASPHL, out hostids, out hostidCount);
                        allHostIDs.AddRange(TranslateHostIDs(hostids, hostidType));
                    }
                }
            }
            backgroundWorker.ReportProgress(10, Properties.Resources.PROGRESS_GETTING_LICENSE);

            string licenseText;
            // Any failure of the service call is rewrapped as LDSCommunicationException with only
            // its message kept. This is the only path that leads to the manual-activation
            // controls.
            try
            {
                licenseText = new LicServiceManager().GetLicenseText(orderID, allHostIDs.ToArray(), out errorCode);
            }
            catch (Exception ex)
            {
                throw new LDSCommunicationException(ex.Message);
            }

            // ObjectNotFound gets its own message for an invalid order id. Any other non-success
            // code is shown as both its number and its enum name.
            if (errorCode != (int)LicServiceExceptionReason.Success)
            {
                if (errorCode == (int)LicServiceExceptionReason.ObjectNotFound)
                    throw new ApplicationException(Properties.Resources.ERROR_INVALID_ORDERID);
                else
                    throw new ApplicationException(string.Format(Properties.Resources.ERROR_UNEXPECTED_ERROR, errorCode, ((LicServiceExceptionReason)errorCode).ToString()));
            }

            backgroundWorker.ReportProgress(50, Properties.Resources.PROGRESS_SAVING_LICENSE);
            // Converts each bare line feed to the platform newline before saving.
            licenseText = licenseText.Replace("\n", Environment.NewLine);

            // No separator is inserted between the directory and the file name, so
            // Arguments.LicenseFilePath must already end with one. WriteAllText replaces any
            // existing file.
            File.WriteAllText(Arguments.LicenseFilePath + Properties.Resources.LICENSE_FILE_NAME, licenseText);

            backgroundWorker.ReportProgress(20, Properties.Resources.LICENSE_ACTIVATION_SUCCESS);
        }

        /// <summary>
        /// Builds one Hostid per LMX entry, in order. Each entry gets the caller's type name and
        /// its byte value turned into hex text.
        /// </summary>
        private Hostid[] TranslateHostIDs(LMX_HOSTID[] lmxHostIDs, string hostidType)
        {
            var hostidList = new List<Hostid>();
            Hostid hostID;
            foreach (var lmxHostID in lmxHostIDs)
            {
                hostID = new Hostid();
                hostID.Type = hostidType;
                hostID.Value = ConvertToString(lmxHostID.sValue);
                hostidList.Add(hostID);
            }
            return hostidList.ToArray();
        }

        private String ConvertToString(Byte[] array)
        {
            // BitConverter gives dash-separated hex pairs. For example, bytes 0x0A, 0x1B, 0x2C
            // become "0A-1B-2C", and removing the dashes leaves "0A1B2C".
            return BitConverter.ToString(array).Replace("-", String.Empty);
        }

        /// <summary>
        /// Opens the support page through the shell, which uses the default browser.
        /// </summary>
        private void lbtnCommError_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("http://support.x-formation.com");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// WorkerReportsProgress must stay true or every ReportProgress call in DoWork throws. The
        /// error labels are created visible here and are hidden in OnLoad.
        /// </summary>
        private void InitializeComponent()
        {
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.lblCurrentInfo = new System.Windows.Forms.Label();
            this.btnBack = new System.Windows.Forms.Button();
            this.btnFinish = new System.Windows.Forms.Button();
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.lblCommError1 = new System.Windows.Forms.Label();
            this.lblCommError2 = new System.Windows.Forms.Label();
            this.lblCommError3 = new System.Windows.Forms.Label();
            this.lbtnCommError = new System.Windows.Forms.LinkLabel();
            this.lblCommError4 = new System.Windows.Forms.Label();
            this.lblCommError5 = new System.Windows.Forms.Label();
            this.lblCommError6 = new System.Windows.Forms.Label();
            this.txtCommErrorHostID = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(16, 31);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(529, 17);
            this.progressBar.Step = 50;
            this.progressBar.TabIndex = 0;
            // 
            // lblCurrentInfo
            // 
            this.lblCurrentInfo.AutoSize = true;
            this.lblCurrentInfo.Location = new System.Drawing.Point(13, 15);
            this.lblCurrentInfo.Name = "lblCurrentInfo";
            this.lblCurrentInfo.Size = new System.Drawing.Size(61, 13);
            this.lblCurrentInfo.TabIndex = 1;
            this.lblCurrentInfo.Text = "Initializing...";
            // 
            // btnBack
            // 
            this.btnBack.Location = new System.Drawing.Point(391, 247);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(74, 25);
            this.btnBack.TabIndex = 2;
            this.btnBack.Text = "< Back";
            this.btnBack.UseVisualStyleBackColor = true;
            // 
            // btnFinish
            // 
            this.btnFinish.Location = new System.Drawing.Point(471, 247);
            this.btnFinish.Name = "btnFinish";
            this.btnFinish.Size = new System.Drawing.Size(74, 25);
            this.btnFinish.TabIndex = 2;
            this.btnFinish.Text = "Finish";
            this.btnFinish.UseVisualStyleBackColor = true;
            // 
            // backgroundWorker
            // 
            this.backgroundWorker.WorkerReportsProgress = true;
            // 
            // lblCommError1
            // 
            this.lblCommError1.AutoSize = true;
            this.lblCommError1.Location = new System.Drawing.Point(13, 76);
            this.lblCommError1.Name = "lblCommError1";
            this.lblCommError1.Size = new System.Drawing.Size(483, 13);
            this.lblCommError1.TabIndex = 3;
            this.lblCommError1.Text = "A problem occurred when trying to retrieve the license. The license cannot be retrieved automatically.";
            // 
            // lblCommError2
            // 
            this.lblCommError2.AutoSize = true;
            this.lblCommError2.Location = new System.Drawing.Point(13, 89);
            this.lblCommError2.Name = "lblCommError2";
            this.lblCommError2.Size = new System.Drawing.Size(248, 13);
            this.lblCommError2.TabIndex = 4;
            this.lblCommError2.Text = "Follow these steps to activate the license manually:";
            // 
            // lblCommError3
            // 
            this.lblCommError3.AutoSize = true;
            this.lblCommError3.Location = new System.Drawing.Point(13, 112);
            this.lblCommError3.Name = "lblCommError3";
            this.lblCommError3.Size = new System.Drawing.Size(82, 13);
            this.lblCommError3.TabIndex = 5;
            this.lblCommError3.Text = "1. Log on to the";
            // 
            // lbtnCommError
            // 
            this.lbtnCommError.AutoSize = true;
            this.lbtnCommError.Location = new System.Drawing.Point(92, 112);
            this.lbtnCommError.Name = "lbtnCommError";
            this.lbtnCommError.Size = new System.Drawing.Size(136, 13);
            this.lbtnCommError.TabIndex = 6;
            this.lbtnCommError.TabStop = true;
            this.lbtnCommError.Text = "X-Formation Support Portal.";
            this.lbtnCommError.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lbtnCommError_LinkClicked);
            // 
            // lblCommError4
            // 
            this.lblCommError4.AutoSize = true;
            this.lblCommError4.Location = new System.Drawing.Point(13, 125);
            this.lblCommError4.Name = "lblCommError4";
            this.lblCommError4.Size = new System.Drawing.Size(513, 13);
            this.lblCommError4.TabIndex = 7;
            this.lblCommError4.Text = "2. In the Licenses tab, find your order and activate the license using the following ETHERNET hostid value:";
            // 
            // lblCommError5
            // 
            this.lblCommError5.AutoSize = true;
            this.lblCommError5.Location = new System.Drawing.Point(13, 157);
            this.lblCommError5.Name = "lblCommError5";
            this.lblCommError5.Size = new System.Drawing.Size(189, 13);
            this.lblCommError5.TabIndex = 9;
            this.lblCommError5.Text = "3. Save the generated license to a file.";
            // 
            // lblCommError6
            // 
            this.lblCommError6.AutoSize = true;
            this.lblCommError6.Location = new System.Drawing.Point(13, 170);
            this.lblCommError6.Name = "lblCommError6";
            this.lblCommError6.Size = new System.Drawing.Size(499, 13);
            this.lblCommError6.TabIndex = 10;
            this.lblCommError6.Text = "4. Click \"Back\" and select \"I already have a license file\", then select the license file you saved in step 3.";
            // 
            // txtCommErrorHostID
            // 
            this.txtCommErrorHostID.BackColor = System.Drawing.SystemColors.Control;
            this.txtCommErrorHostID.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtCommErrorHostID.Location = new System.Drawing.Point(27, 141);
            this.txtCommErrorHostID.Name = "txtCommErrorHostID";
            this.txtCommErrorHostID.Size = new System.Drawing.Size(127, 13);
            this.txtCommErrorHostID.TabIndex = 11;
            // 
            // Step2Automatic
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtCommErrorHostID);
            this.Controls.Add(this.lblCommError6);
            this.Controls.Add(this.lblCommError5);
            this.Controls.Add(this.lblCommError4);
            this.Controls.Add(this.lbtnCommError);
            this.Controls.Add(this.lblCommError3);
            this.Controls.Add(this.lblCommError2);
            this.Controls.Add(this.lblCommError1);
            this.Controls.Add(this.btnFinish);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.lblCurrentInfo);
            this.Controls.Add(this.progressBar);
            this.Name = "Step2Automatic";
            this.Size = new System.Drawing.Size(555, 280);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
