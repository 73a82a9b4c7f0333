/*
 * The window shows one wizard step at a time in its client area. Step 1 is built once and kept in
 * a field. Every Next creates a fresh step 2 from the order ID or license path, and Back re-adds
 * the kept step 1 object, so its boxes still hold what was typed.
 */
using System;
using System.Windows.Forms;
using SelroVik.LicenseActivator.Controls;

namespace SelroVik.LicenseActivator
{
    /// <summary>
    /// The wizard's window. It shows step 1 first, then the step 2 that step 1 asks for; Back
    /// brings back the same step 1 with its input.
    /// </summary>
    public class MainForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Step1 step1;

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
            this.step1 = new SelroVik.LicenseActivator.Controls.Step1();
            this.SuspendLayout();
            // 
            // step1
            // 
            this.step1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.step1.Location = new System.Drawing.Point(0, 0);
            this.step1.Name = "step1";
            this.step1.Size = new System.Drawing.Size(555, 280);
            this.step1.TabIndex = 0;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(555, 280);
            this.Controls.Add(this.step1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = Properties.Resources.x_formation;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "License Activator";
            this.ResumeLayout(false);

        }

        public MainForm()
        {
            InitializeComponent();

            step1.AutomaticActivationRequested += new EventHandler(step1_AutomaticActivationRequested);
            step1.ManualActivationRequested += new EventHandler<ManualActivationRequestEventArgs>(step1_ManualActivationRequested);
        }

        private void step1_AutomaticActivationRequested(object sender, EventArgs e)
        {
            // OrderID is read at the moment of the event, after step 1 has checked all four
            // fragments.
            var step2 = new Step2Automatic(step1.OrderID);
            step2.BackRequested += new EventHandler(step2_BackRequested);
            ShowStep(step2);
        }

        private void step1_ManualActivationRequested(object sender, ManualActivationRequestEventArgs e)
        {
            var step2 = new Step2Manual(e.LicenseFilePath);
            step2.BackRequested += new EventHandler(step2_BackRequested);
            ShowStep(step2);
        }

        private void step2_BackRequested(object sender, EventArgs e)
        {
            ShowStep(step1);
        }

        private void ShowStep(UserControl step)
        {
            step.Dock = DockStyle.Fill;
            // Clear removes whichever step is showing before the new one is added. The step1
            // object survives removal because the field still refers to it.
            Controls.Clear();
            Controls.Add(step);
        }
    }
}
