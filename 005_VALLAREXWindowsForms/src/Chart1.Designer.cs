namespace VALLAREX.Windows.Forms
{
    partial class Chart1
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.cmbPathFile = new System.Windows.Forms.ComboBox();
            this.lblGrafico = new System.Windows.Forms.Label();
            this.cmbGrafico = new System.Windows.Forms.ComboBox();
            this.btnStampaGrafico = new System.Windows.Forms.Button();
            this._tChart = new Steema.TeeChart.TChart();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.cmbPathFile);
            this.panel1.Controls.Add(this.lblGrafico);
            this.panel1.Controls.Add(this.cmbGrafico);
            this.panel1.Controls.Add(this.btnStampaGrafico);
            this.panel1.Controls.Add(this._tChart);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(898, 563);
            this.panel1.TabIndex = 0;
            // 
            // cmbPathFile
            // 
            this.cmbPathFile.FormattingEnabled = true;
            this.cmbPathFile.Location = new System.Drawing.Point(207, 6);
            this.cmbPathFile.Name = "cmbPathFile";
            this.cmbPathFile.Size = new System.Drawing.Size(152, 21);
            this.cmbPathFile.TabIndex = 9;
            this.cmbPathFile.Visible = false;
            // 
            // lblGrafico
            // 
            this.lblGrafico.AutoSize = true;
            this.lblGrafico.Location = new System.Drawing.Point(2, 9);
            this.lblGrafico.Name = "lblGrafico";
            this.lblGrafico.Size = new System.Drawing.Size(41, 13);
            this.lblGrafico.TabIndex = 8;
            this.lblGrafico.Text = "Grafico";
            // 
            // cmbGrafico
            // 
            this.cmbGrafico.FormattingEnabled = true;
            this.cmbGrafico.Location = new System.Drawing.Point(49, 6);
            this.cmbGrafico.Name = "cmbGrafico";
            this.cmbGrafico.Size = new System.Drawing.Size(152, 21);
            this.cmbGrafico.TabIndex = 7;
            this.cmbGrafico.SelectedIndexChanged += new System.EventHandler(this.cmbGrafico_SelectedIndexChanged);
            // 
            // btnStampaGrafico
            // 
            this.btnStampaGrafico.Location = new System.Drawing.Point(715, 527);
            this.btnStampaGrafico.Name = "btnStampaGrafico";
            this.btnStampaGrafico.Size = new System.Drawing.Size(181, 32);
            this.btnStampaGrafico.TabIndex = 6;
            this.btnStampaGrafico.Text = "Stampa Grafico";
            this.btnStampaGrafico.UseVisualStyleBackColor = true;
            this.btnStampaGrafico.Click += new System.EventHandler(this.btnStampaGrafico_Click);
            // 
            // _tChart
            // 
            this._tChart.Aspect.ZOffset = 0D;
            this._tChart.Axes.Bottom.MaximumOffset = 72;
            this._tChart.Axes.Bottom.MinimumOffset = 72;
            this._tChart.Axes.Left.MaximumOffset = 37;
            this._tChart.Location = new System.Drawing.Point(-1, 33);
            this._tChart.Name = "_tChart";
            this._tChart.Size = new System.Drawing.Size(898, 488);
            this._tChart.TabIndex = 5;
            // 
            // Chart1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(898, 563);
            this.Controls.Add(this.panel1);
            this.KeyPreview = true;
            this.Name = "Chart1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Grafici";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Chart1_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Chart1_KeyDown);
            this.Resize += new System.EventHandler(this.Chart1_Resize);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblGrafico;
        private System.Windows.Forms.ComboBox cmbGrafico;
        private System.Windows.Forms.Button btnStampaGrafico;
        public Steema.TeeChart.TChart _tChart;
        private System.Windows.Forms.ComboBox cmbPathFile;
    }
}
