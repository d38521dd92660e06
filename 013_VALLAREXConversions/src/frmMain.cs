/*
 * Shows a centred fixed dialog with a status message beside a logo that cycles through three
 * images from the embedded Logo resources. Its timer is synchronized to the form, so image changes
 * run on the UI thread. UpdateMessage and CloseForm re-invoke themselves on the UI thread when
 * called from elsewhere, so background work can drive the form through IMessageForm.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;
using System.Timers;

using System.Threading;

namespace VALLAREX.Conversions
{
    public partial class frmMain : Form, IMessageForm
    {
        private Label label1;
        private PictureBox pblogo;

        #region gestione immagini
        private Image[] _imgs;
        private Int32 imgindex;
        #endregion

        #region timer grafico
        /// <summary>
        /// Its SynchronizingObject is the form, so Elapsed runs on the UI thread and may set pblogo
        /// directly.
        /// </summary>
        private System.Timers.Timer timer;
        #endregion

        #region costruttori
        public frmMain()
        {
            InitializeComponent();

            _imgs = new Image[3];
            // The base name is the namespace plus ".Logo", e.g. VALLAREX.Conversions.Logo, which
            // holds images elab0 to elab2.
            string resname = string.Concat(this.GetType().Namespace, ".Logo");
            ResourceManager resmng = new ResourceManager(resname, System.Reflection.Assembly.GetExecutingAssembly());
            _imgs[0] = (Image)resmng.GetObject("elab0");
            _imgs[1] = (Image)resmng.GetObject("elab1");
            _imgs[2] = (Image)resmng.GetObject("elab2");
        }
        #endregion

        #region GUI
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
            this.label1 = new System.Windows.Forms.Label();
            this.pblogo = new System.Windows.Forms.PictureBox();
            this.timer = new System.Timers.Timer();
            ((System.ComponentModel.ISupportInitialize)(this.timer)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(80, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(296, 32);
            this.label1.TabIndex = 0;
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pblogo
            // 
            this.pblogo.Location = new System.Drawing.Point(32, 24);
            this.pblogo.Name = "pblogo";
            this.pblogo.Size = new System.Drawing.Size(32, 32);
            this.pblogo.TabIndex = 1;
            this.pblogo.TabStop = false;
            // 
            // timer
            // 
            this.timer.Enabled = true;
            this.timer.SynchronizingObject = this;
            this.timer.Elapsed += new System.Timers.ElapsedEventHandler(this.timer_Elapsed);
            // 
            // frmMain
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(402, 82);
            this.ControlBox = false;
            this.Controls.Add(this.pblogo);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMain";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            ((System.ComponentModel.ISupportInitialize)(this.timer)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #region IMessageForm Members
        public void UpdateMessage(string pMessage)
        {
            if (this.InvokeRequired)
            {
                UpdateMessageDelegate _del = new UpdateMessageDelegate(this.UpdateMessage);
                // Invoke blocks the calling thread until the label has been set on the UI thread.
                this.Invoke(_del, new object[] { pMessage });
                return;
            }
            #region gestione saas
            var ext = "";
            if (CosmoDB.MakeConvDriver.ConfigDriver.IsSaasEnvironment)
            {
                ext = CosmoDB.MakeConvDriver.ConfigDriver.ActiveConfig.ConfigName;
                // The suffix is added only when a config name is set: name A at position 2 of 5
                // gives " ( A 2/5 )".
                if (!string.IsNullOrEmpty(ext)) ext = " ( " + ext + " " + CosmoDB.MakeConvDriver.ConfigDriver.ActiveConfig.Position + "/" + CosmoDB.MakeConvDriver.ConfigDriver.ConfigItems.Count + " )";
            }
            #endregion
            label1.Text = pMessage + ext;
        }
        public void CloseForm()
        {
            if (this.InvokeRequired)
            {
                CloseformDelegate _del = new CloseformDelegate(this.CloseForm);
                this.Invoke(_del);
                return;
            }
            Close();
        }
        #endregion

        #region private methods

		
        private void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Wraps after the last image, so the logo loops 1, 2, 0, 1 and so on; the first tick
            // shows image 1.
            imgindex++;
            if (imgindex >= _imgs.Length) imgindex = 0;
            pblogo.Image = _imgs[imgindex];
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.timer.Start();
        }
        
        #endregion

        #region delegati
        private delegate void UpdateMessageDelegate(string pMessage);
        private delegate void CloseformDelegate();
        #endregion
     
    }
}
