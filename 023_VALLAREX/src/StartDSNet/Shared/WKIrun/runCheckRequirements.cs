/*
 * Dialog window that fills itself with a requirements-check control built for a given server and
 * port.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VALLAREX.Utils.Trace;

namespace VALLAREX.StartDSNet.Shared.WKIrun
{
    /// <summary>
    /// Set Server and Port before the form is shown, because the Load handler builds the control
    /// from the field values at that moment.
    /// </summary>
    public class runCheckRequirements : Form
    {
        protected string _server;
        protected string _port;

        public string Server
        {
            get { return _server; }
            set { _server = value; }
        }

        public string Port
        {
            get { return _port; }
            set { _port = value; }
        }

        private System.ComponentModel.IContainer components;

        public runCheckRequirements()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The control is created only in Load, not in the constructor, so values assigned between
        /// construction and showing are the ones used.
        /// </summary>
        private void runCheckRequirements_Load(object sender, EventArgs e)
        {
            VALLAREX.Cosmo.VALLAREXRun.SpeedTest.ctrlCheckRequirements ctrl = new 
				VALLAREX.Cosmo.VALLAREXRun.SpeedTest.ctrlCheckRequirements(_server, _port);
            this.Controls.Add(ctrl);
            ctrl.Dock = DockStyle.Fill;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Codice generato da Progettazione Windows Form

        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.Name = "runCheckRequirements";
            this.Text = "runCheckRequirements";
            this.Load += new System.EventHandler(this.runCheckRequirements_Load);
            this.ResumeLayout(false);
        }


        #endregion
    }
}
