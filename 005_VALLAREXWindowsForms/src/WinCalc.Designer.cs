using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
namespace VALLAREX.Windows.Forms {
    public class WinCalc : Form {
        private System.ComponentModel.IContainer components = null;
        private TextBox textBox1;
        private Button bt_c;
        private Button bt_ce;
        private Button bt_back;
        private Label lb_memory;
        private Button bt_sqrt;
        private Button bt_perc;
        private Button bt_inv;
        private Button bt_equ;
        private Button bt_div;
        private Button bt_mult;
        private Button bt_sub;
        private Button bt_add;
        private Button bt_9;
        private Button bt_6;
        private Button bt_3;
        private Button bt_comma;
        private Button bt_8;
        private Button bt_5;
        private Button bt_2;
        private Button bt_invSign;
        private Button bt_7;
        private Button bt_4;
        private Button bt_1;
        private Button bt_0;
        private Button bt_mc;
        private Button bt_mr;
        private Button bt_ms;
        private Button bt_mPlus;
        private Button bt_update;
        private double _dblAcc;
        private double _dblSec;
        private double _memory;

        private bool _blnClear;
        private bool _blnFrstOpen;
        private string _strOper;
        private int _decPlaces;
        /// <summary>
        /// This method hides the textbox caret.
        /// </summary>
        [DllImport("user32")]
        private static extern bool HideCaret(IntPtr hWnd);


        #region Dispose
        //Clean any resource in use
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(WinCalc));
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.bt_c = new System.Windows.Forms.Button();
            this.bt_ce = new System.Windows.Forms.Button();
            this.bt_back = new System.Windows.Forms.Button();
            this.lb_memory = new System.Windows.Forms.Label();
            this.bt_sqrt = new System.Windows.Forms.Button();
            this.bt_perc = new System.Windows.Forms.Button();
            this.bt_inv = new System.Windows.Forms.Button();
            this.bt_equ = new System.Windows.Forms.Button();
            this.bt_div = new System.Windows.Forms.Button();
            this.bt_mult = new System.Windows.Forms.Button();
            this.bt_sub = new System.Windows.Forms.Button();
            this.bt_add = new System.Windows.Forms.Button();
            this.bt_9 = new System.Windows.Forms.Button();
            this.bt_6 = new System.Windows.Forms.Button();
            this.bt_3 = new System.Windows.Forms.Button();
            this.bt_comma = new System.Windows.Forms.Button();
            this.bt_8 = new System.Windows.Forms.Button();
            this.bt_5 = new System.Windows.Forms.Button();
            this.bt_2 = new System.Windows.Forms.Button();
            this.bt_invSign = new System.Windows.Forms.Button();
            this.bt_7 = new System.Windows.Forms.Button();
            this.bt_4 = new System.Windows.Forms.Button();
            this.bt_1 = new System.Windows.Forms.Button();
            this.bt_0 = new System.Windows.Forms.Button();
            this.bt_mc = new System.Windows.Forms.Button();
            this.bt_mr = new System.Windows.Forms.Button();
            this.bt_ms = new System.Windows.Forms.Button();
            this.bt_mPlus = new System.Windows.Forms.Button();
            this.bt_update = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            //textBox1
            //
            this.textBox1.BackColor = System.Drawing.Color.White;
            this.textBox1.Location = new System.Drawing.Point(12, 7);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textBox1.Size = new System.Drawing.Size(231, 20);
            this.textBox1.TabIndex = 0;
            this.textBox1.Text = "0";
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            this.textBox1.ReadOnlyChanged += new System.EventHandler(this.textBox1_TextChanged);
            this.textBox1.Click += new System.EventHandler(this.textBox1_TextChanged);
            this.textBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox1_KeyDown);
            //
            //bt_c
            //
            this.bt_c.ForeColor = System.Drawing.Color.Red;
            this.bt_c.Location = new System.Drawing.Point(180, 36);
            this.bt_c.Name = "bt_c";
            this.bt_c.Size = new System.Drawing.Size(64, 27);
            this.bt_c.TabIndex = 1;
            this.bt_c.Text = "C";
            this.bt_c.UseVisualStyleBackColor = true;
            this.bt_c.Click += new System.EventHandler(this.bt_c_Click);
            //
            //bt_ce
            //
            this.bt_ce.ForeColor = System.Drawing.Color.Red;
            this.bt_ce.Location = new System.Drawing.Point(113, 36);
            this.bt_ce.Name = "bt_ce";
            this.bt_ce.Size = new System.Drawing.Size(64, 27);
            this.bt_ce.TabIndex = 1;
            this.bt_ce.Text = "CE";
            this.bt_ce.UseVisualStyleBackColor = true;
            this.bt_ce.Click += new System.EventHandler(this.bt_ce_Click);
            //
            //bt_back
            //
            this.bt_back.ForeColor = System.Drawing.Color.Red;
            this.bt_back.Location = new System.Drawing.Point(47, 36);
            this.bt_back.Name = "bt_back";
            this.bt_back.Size = new System.Drawing.Size(64, 27);
            this.bt_back.TabIndex = 1;
            this.bt_back.Text = "Back";
            this.bt_back.UseVisualStyleBackColor = true;
            this.bt_back.Click += new System.EventHandler(this.bt_back_Click);
            //
            //lb_memory
            //
            this.lb_memory.BorderStyle = BorderStyle.Fixed3D;
            this.lb_memory.Location = new System.Drawing.Point(12, 36);
            this.lb_memory.Name = "lb_memory";
            this.lb_memory.Size = new System.Drawing.Size(29, 27);
            this.lb_memory.TabIndex = 2;
            this.lb_memory.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            //bt_sqrt
            //
            this.bt_sqrt.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bt_sqrt.ForeColor = System.Drawing.Color.RoyalBlue;
            this.bt_sqrt.Location = new System.Drawing.Point(206, 69);
            this.bt_sqrt.Name = "bt_sqrt";
            this.bt_sqrt.Size = new System.Drawing.Size(37, 29);
            this.bt_sqrt.TabIndex = 3;
            this.bt_sqrt.Text = "sqrt";
            this.bt_sqrt.UseVisualStyleBackColor = true;
            this.bt_sqrt.Click += new System.EventHandler(this.bt_sqrt_Click);
            //
            //bt_perc
            //
            this.bt_perc.ForeColor = System.Drawing.Color.RoyalBlue;
            this.bt_perc.Location = new System.Drawing.Point(207, 104);
            this.bt_perc.Name = "bt_perc";
            this.bt_perc.Size = new System.Drawing.Size(37, 29);
            this.bt_perc.TabIndex = 3;
            this.bt_perc.Text = "%";
            this.bt_perc.UseVisualStyleBackColor = true;
            this.bt_perc.Click += new System.EventHandler(this.bt_perc_Click);
            //
            //bt_inv
            //
            this.bt_inv.ForeColor = System.Drawing.Color.RoyalBlue;
            this.bt_inv.Location = new System.Drawing.Point(207, 139);
            this.bt_inv.Name = "bt_inv";
            this.bt_inv.Size = new System.Drawing.Size(37, 29);
            this.bt_inv.TabIndex = 3;
            this.bt_inv.Text = "1/x";
            this.bt_inv.UseVisualStyleBackColor = true;
            this.bt_inv.Click += new System.EventHandler(this.bt_inv_Click);
            //
            //bt_equ
            //
            this.bt_equ.ForeColor = System.Drawing.Color.Red;
            this.bt_equ.Location = new System.Drawing.Point(207, 174);
            this.bt_equ.Name = "bt_equ";
            this.bt_equ.Size = new System.Drawing.Size(37, 29);
            this.bt_equ.TabIndex = 3;
            this.bt_equ.Text = "=";
            this.bt_equ.UseVisualStyleBackColor = true;
            this.bt_equ.Click += new System.EventHandler(this.btn_equ);
            //
            //bt_div
            //
            this.bt_div.ForeColor = System.Drawing.Color.Red;
            this.bt_div.Location = new System.Drawing.Point(167, 69);
            this.bt_div.Name = "bt_div";
            this.bt_div.Size = new System.Drawing.Size(37, 29);
            this.bt_div.TabIndex = 4;
            this.bt_div.Text = "/";
            this.bt_div.UseVisualStyleBackColor = true;
            this.bt_div.Click += new System.EventHandler(this.btn_Oper);
            //
            //bt_mult
            //
            this.bt_mult.ForeColor = System.Drawing.Color.Red;
            this.bt_mult.Location = new System.Drawing.Point(167, 104);
            this.bt_mult.Name = "bt_mult";
            this.bt_mult.Size = new System.Drawing.Size(37, 29);
            this.bt_mult.TabIndex = 4;
            this.bt_mult.Text = "*";
            this.bt_mult.UseVisualStyleBackColor = true;
            this.bt_mult.Click += new System.EventHandler(this.btn_Oper);
            //
            //bt_sub
            //
            this.bt_sub.ForeColor = System.Drawing.Color.Red;
            this.bt_sub.Location = new System.Drawing.Point(167, 139);
            this.bt_sub.Name = "bt_sub";
            this.bt_sub.Size = new System.Drawing.Size(37, 29);
            this.bt_sub.TabIndex = 4;
            this.bt_sub.Text = "-";
            this.bt_sub.UseVisualStyleBackColor = true;
            this.bt_sub.Click += new System.EventHandler(this.btn_Oper);
            //
            //bt_add
            //
            this.bt_add.ForeColor = System.Drawing.Color.Red;
            this.bt_add.Location = new System.Drawing.Point(167, 174);
            this.bt_add.Name = "bt_add";
            this.bt_add.Size = new System.Drawing.Size(37, 29);
            this.bt_add.TabIndex = 4;
            this.bt_add.Text = "+";
            this.bt_add.UseVisualStyleBackColor = true;
            this.bt_add.Click += new System.EventHandler(this.btn_Oper);
            //
            //bt_9
            //
            this.bt_9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bt_9.ForeColor = System.Drawing.Color.RoyalBlue;
            this.bt_9.Location = new System.Drawing.Point(128, 69);
            this.bt_9.Name = "bt_9";
            this.bt_9.Size = new System.Drawing.Size(37, 29);
            this.bt_9.TabIndex = 3;
            this.bt_9.Text = "9";
            this.bt_9.UseVisualStyleBackColor = true;
            this.bt_9.Click += new System.EventHandler(this.btn_clk);
            //
            //bt_6
            //
            this.bt_6.ForeColor = System.Drawing.Color.RoyalBlue;
            this.bt_6.Location = new System.Drawing.Point(129, 104);
            this.bt_6.Name = "bt_6";
            this.bt_6.Size = new System.Drawing.Size(37, 29);
            this.bt_6.TabIndex = 3;
            this.bt_6.Text = "6";
            this.bt_6.UseVisualStyleBackColor = true;
            this.bt_6.Click += new System.EventHandler(this.btn_clk);
            //
            //bt_3
            //
            this.bt_3.ForeColor = System.Drawing.Color.RoyalBlue;
            this.bt_3.Location = new System.Drawing.Point(129, 139);
            this.bt_3.Name = "bt_3";
            this.bt_3.Size = new System.Drawing.Size(37, 29);
            this.bt_3.TabIndex = 3;
            this.bt_3.Text = "3";
            this.bt_3.UseVisualStyleBackColor = true;
            this.bt_3.Click += new System.EventHandler(this.btn_clk);
            //
            //bt_comma
            //
            this.bt_comma.ForeColor = System.Drawing.Color.RoyalBlue;
            this.bt_comma.Location = new System.Drawing.Point(129, 174);
            this.bt_comma.Name = "bt_comma";
            this.bt_comma.Size = new System.Drawing.Size(37, 29);
            this.bt_comma.TabIndex = 3;
            this.bt_comma.Text = ",";
            this.bt_comma.UseVisualStyleBackColor = true;
            this.bt_comma.Click += new System.EventHandler(this.btn_clk);
            //
            //bt_8
            //
            this.bt_8.ForeColor = System.Drawing.Color.RoyalBlue;
            this.bt_8.Location = new System.Drawing.Point(90, 69);
            this.bt_8.Name = "bt_8";
            this.bt_8.Size = new System.Drawing.Size(37, 29);
            this.bt_8.TabIndex = 4;
            this.bt_8.Text = "8";
            this.bt_8.UseVisualStyleBackColor = true;
            this.bt_8.Click += new System.EventHandler(this.btn_clk);
            //
            //bt_5
            //
            this.bt_5.ForeColor = System.Drawing.Color.RoyalBlue;
            this.bt_5.Location = new System.Drawing.Point(90, 104);
            this.bt_5.Name = "bt_5";
            this.bt_5.Size = new System.Drawing.Size(37, 29);
            this.bt_5.TabIndex = 4;
            this.bt_5.Text = "5";
            this.bt_5.UseVisualStyleBackColor = true;
            this.bt_5.Click += new System.EventHandler(this.btn_clk);
            //
            //bt_2
            //
            this.bt_2.ForeColor = System.Drawing.Color.RoyalBlue;
            this.bt_2.Location = new System.Drawing.Point(90, 139);
            this.bt_2.Name = "bt_2";
            this.bt_2.Size = new System.Drawing.Size(37, 29);
            this.bt_2.TabIndex = 4;
            this.bt_2.Text = "2";
            this.bt_2.UseVisualStyleBackColor = true;
            this.bt_2.Click += new System.EventHandler(this.btn_clk);
            //
            //bt_invSign
            //
            this.bt_invSign.ForeColor = System.Drawing.Color.RoyalBlue;
            this.bt_invSign.Location = new System.Drawing.Point(90, 174);
            this.bt_invSign.Name = "bt_invSign";
            this.bt_invSign.Size = new System.Drawing.Size(37, 29);
            this.bt_invSign.TabIndex = 4;
            this.bt_invSign.Text = "+/-";
            this.bt_invSign.UseVisualStyleBackColor = true;
            this.bt_invSign.Click += new System.EventHandler(this.bt_invSign_Click);
            //
            //bt_7
            //
            this.bt_7.ForeColor = System.Drawing.Color.RoyalBlue;
            this.bt_7.Location = new System.Drawing.Point(51, 69);
            this.bt_7.Name = "bt_7";
            this.bt_7.Size = new System.Drawing.Size(37, 29);
            this.bt_7.TabIndex = 4;
            this.bt_7.Text = "7";
            this.bt_7.UseVisualStyleBackColor = true;
            this.bt_7.Click += new System.EventHandler(this.btn_clk);
            //
            //bt_4
            //
            this.bt_4.ForeColor = System.Drawing.Color.RoyalBlue;
            this.bt_4.Location = new System.Drawing.Point(51, 104);
            this.bt_4.Name = "bt_4";
            this.bt_4.Size = new System.Drawing.Size(37, 29);
            this.bt_4.TabIndex = 4;
            this.bt_4.Text = "4";
            this.bt_4.UseVisualStyleBackColor = true;
            this.bt_4.Click += new System.EventHandler(this.btn_clk);
            //
            //bt_1
            //
            this.bt_1.ForeColor = System.Drawing.Color.RoyalBlue;
            this.bt_1.Location = new System.Drawing.Point(51, 139);
            this.bt_1.Name = "bt_1";
            this.bt_1.Size = new System.Drawing.Size(37, 29);
            this.bt_1.TabIndex = 4;
            this.bt_1.Text = "1";
            this.bt_1.UseVisualStyleBackColor = true;
            this.bt_1.Click += new System.EventHandler(this.btn_clk);
            //
            //bt_0
            //
            this.bt_0.ForeColor = System.Drawing.Color.RoyalBlue;
            this.bt_0.Location = new System.Drawing.Point(51, 174);
            this.bt_0.Name = "bt_0";
            this.bt_0.Size = new System.Drawing.Size(37, 29);
            this.bt_0.TabIndex = 4;
            this.bt_0.Text = "0";
            this.bt_0.UseVisualStyleBackColor = true;
            this.bt_0.Click += new System.EventHandler(this.btn_clk);
            //
            //bt_mc
            //
            this.bt_mc.ForeColor = System.Drawing.Color.Red;
            this.bt_mc.Location = new System.Drawing.Point(12, 69);
            this.bt_mc.Name = "bt_mc";
            this.bt_mc.Size = new System.Drawing.Size(37, 29);
            this.bt_mc.TabIndex = 4;
            this.bt_mc.Text = "MC";
            this.bt_mc.UseVisualStyleBackColor = true;
            this.bt_mc.Click += new System.EventHandler(this.bt_mc_Click);
            //
            //bt_mr
            //
            this.bt_mr.ForeColor = System.Drawing.Color.Red;
            this.bt_mr.Location = new System.Drawing.Point(12, 104);
            this.bt_mr.Name = "bt_mr";
            this.bt_mr.Size = new System.Drawing.Size(37, 29);
            this.bt_mr.TabIndex = 4;
            this.bt_mr.Text = "MR";
            this.bt_mr.UseVisualStyleBackColor = true;
            this.bt_mr.Click += new System.EventHandler(this.bt_mr_Click);
            //
            //bt_ms
            //
            this.bt_ms.ForeColor = System.Drawing.Color.Red;
            this.bt_ms.Location = new System.Drawing.Point(12, 139);
            this.bt_ms.Name = "bt_ms";
            this.bt_ms.Size = new System.Drawing.Size(37, 29);
            this.bt_ms.TabIndex = 4;
            this.bt_ms.Text = "MS";
            this.bt_ms.UseVisualStyleBackColor = true;
            this.bt_ms.Click += new System.EventHandler(this.bt_ms_Click);
            //
            //bt_mPlus
            //
            this.bt_mPlus.ForeColor = System.Drawing.Color.Red;
            this.bt_mPlus.Location = new System.Drawing.Point(12, 174);
            this.bt_mPlus.Name = "bt_mPlus";
            this.bt_mPlus.Size = new System.Drawing.Size(37, 29);
            this.bt_mPlus.TabIndex = 4;
            this.bt_mPlus.Text = "M+";
            this.bt_mPlus.UseVisualStyleBackColor = true;
            this.bt_mPlus.Click += new System.EventHandler(this.bt_mPlus_Click);
            //
            //bt_update
            //
            this.bt_update.Image = global::VALLAREX.Windows.Properties.Resources.element_next;
            this.bt_update.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.bt_update.Location = new System.Drawing.Point(11, 209);
            this.bt_update.Name = "bt_update";
            this.bt_update.Size = new System.Drawing.Size(233, 38);
            this.bt_update.TabIndex = 5;
            this.bt_update.Text = "F6 = Riporta Valore";
            this.bt_update.UseVisualStyleBackColor = true;
            this.bt_update.Click += new System.EventHandler(this.bt_update_Click);
            //
            //WinCalc
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(256, 252);
            this.Controls.Add(this.bt_update);
            this.Controls.Add(this.bt_mPlus);
            this.Controls.Add(this.bt_0);
            this.Controls.Add(this.bt_invSign);
            this.Controls.Add(this.bt_add);
            this.Controls.Add(this.bt_ms);
            this.Controls.Add(this.bt_1);
            this.Controls.Add(this.bt_2);
            this.Controls.Add(this.bt_sub);
            this.Controls.Add(this.bt_mr);
            this.Controls.Add(this.bt_4);
            this.Controls.Add(this.bt_5);
            this.Controls.Add(this.bt_mult);
            this.Controls.Add(this.bt_mc);
            this.Controls.Add(this.bt_7);
            this.Controls.Add(this.bt_8);
            this.Controls.Add(this.bt_comma);
            this.Controls.Add(this.bt_div);
            this.Controls.Add(this.bt_3);
            this.Controls.Add(this.bt_equ);
            this.Controls.Add(this.bt_6);
            this.Controls.Add(this.bt_inv);
            this.Controls.Add(this.bt_9);
            this.Controls.Add(this.bt_perc);
            this.Controls.Add(this.bt_sqrt);
            this.Controls.Add(this.lb_memory);
            this.Controls.Add(this.bt_back);
            this.Controls.Add(this.bt_ce);
            this.Controls.Add(this.bt_c);
            this.Controls.Add(this.textBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "WinCalc";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Calcolatrice";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        protected string _contenutoDisplay;

        public string ContenutoDisplay {
            get {
                return _contenutoDisplay;
            }

            set {
                _contenutoDisplay = value;
            }
        }

        protected string _valoreCalc;

        public string ValoreCalc {
            get {
                return _valoreCalc;
            }

            set {
                _valoreCalc = value;
            }
        }

        protected short _tastoPremuto;

        public short TastoPremuto {
            get {
                return _tastoPremuto;
            }

            set {
                _tastoPremuto = value;
            }
        }

        public WinCalc() {
            this.InitializeComponent();
            textBox1.Text = "0";
            _dblAcc = 0;
            _dblSec = 0;
            _blnFrstOpen = true;
            _blnClear = true;
            _strOper = new String('=', 1);
        }

        public Boolean AttivaCalcolatrice() {
            Boolean ret = false;
            _valoreCalc = _contenutoDisplay;
            _valoreCalc = _valoreCalc.Replace(".", "");
            _valoreCalc = _valoreCalc.Replace("+", "");
            if (_valoreCalc.Contains(",")) {
                String[] strCalcArray = _valoreCalc.Split(new Char[] { ',' });
                String strDec = strCalcArray[1];
                _decPlaces = strDec.Length;
            }
            
            if (_valoreCalc.EndsWith("-")) {
                _valoreCalc = _valoreCalc.Substring(0, _valoreCalc.Length - 1);
                _valoreCalc = "-" + _valoreCalc;
            }
            textBox1.Text = _valoreCalc;
            if (_valoreCalc.Equals(String.Empty) || _valoreCalc.Equals("0")) {
                _blnClear = true;
            } else {
                _blnClear = false;
                _blnFrstOpen = true;
                try {
                    _dblSec = Convert.ToDouble(textBox1.Text);
                } catch {
                    _dblSec = 0;
                }
            }
            ShowDialog();
            switch (TastoPremuto) {
                case 0: {
                    _contenutoDisplay = "";
                    ret = false;
                    break;
                }
                case 1: {
                    _contenutoDisplay = _valoreCalc;
                    _contenutoDisplay.Replace(".", ",");
                    ret = true;
                    break;
                }
            }
            _contenutoDisplay = "";
            return ret;
        }

        /// <summary>
        /// Hides the textbox caret. Force usage.
        /// </summary>
        public void HideCaret() {
            HideCaret(textBox1.Handle);
        }

        /// <summary>
        /// Event focus on keypress to avoid the losing of focus even if you change between fields.
        /// This event has been rebuilded to allows the user type numbers with the keypad.
        /// </summary>
        private void textBox1_KeyDown(object sender, KeyEventArgs e) {
            if (_blnClear) {
                textBox1.Text = String.Empty;
            }
            if (e.KeyCode == Keys.NumPad1) {
                textBox1.Text += "1";
            } else if (e.KeyCode == Keys.NumPad2) {
                textBox1.Text += "2";
            } else if (e.KeyCode == Keys.NumPad3) {
                textBox1.Text += "3";
            } else if (e.KeyCode == Keys.NumPad4) {
                textBox1.Text += "4";
            } else if (e.KeyCode == Keys.NumPad5) {
                textBox1.Text += "5";
            } else if (e.KeyCode == Keys.NumPad6) {
                textBox1.Text += "6";
            } else if (e.KeyCode == Keys.NumPad7) {
                textBox1.Text += "7";
            } else if (e.KeyCode == Keys.NumPad8) {
                textBox1.Text += "8";
            } else if (e.KeyCode == Keys.NumPad9) {
                textBox1.Text += "9";
            } else if (e.KeyCode == Keys.NumPad0) {
                textBox1.Text += "0";
            } else if (e.KeyCode == Keys.Decimal || e.KeyValue == 188) {
                if (textBox1.Text.Contains(",")) {
                    textBox1.Focus();
                    return;
                }
                textBox1.Text += ",";
                if (textBox1.Text == ",") {
                    textBox1.Text = "0,";
                }
            } else if (e.KeyCode == Keys.Return) {
                calc();
            } else if (e.KeyCode == Keys.Divide) {
                _strOper = "/";
                if (_blnFrstOpen) {
                    _dblAcc = _dblSec;
                } else {
                    calc();
                }
                _blnFrstOpen = false;
                _blnClear = true;
                textBox1.Focus();
                return;
            } else if (e.KeyValue == (int)Keys.D7 && e.Shift) {
                _strOper = "/";
                if (_blnFrstOpen) {
                    _dblAcc = _dblSec;
                } else {
                    calc();
                }
                _blnFrstOpen = false;
                _blnClear = true;
                textBox1.Focus();
                return;
            } else if (e.KeyCode == Keys.Multiply) {
                _strOper = "*";
                if (_blnFrstOpen) {
                    _dblAcc = _dblSec;
                } else {
                    calc();
                }
                _blnFrstOpen = false;
                _blnClear = true;
                textBox1.Focus();
                return;
            } else if (e.KeyCode == Keys.Add) {
                _strOper = "+";
                if (_blnFrstOpen) {
                    _dblAcc = _dblSec;
                } else {
                    calc();
                }
                _blnFrstOpen = false;
                _blnClear = true;
                textBox1.Focus();
                return;
            } else if (e.KeyValue == (int)Keys.Oemplus) {
                if (e.Shift) {
                    _strOper = "*";
                    if (_blnFrstOpen) {
                        _dblAcc = _dblSec;
                    } else {
                        calc();
                    }
                } else {
                    _strOper = "+";
                    if (_blnFrstOpen) {
                        _dblAcc = _dblSec;
                    } else {
                        calc();
                    }
                }
                _blnFrstOpen = false;
                _blnClear = true;
                textBox1.Focus();
                return;
            } else if (e.KeyCode == Keys.Subtract) {
                _strOper = "-";
                if (_blnFrstOpen) {
                    _dblAcc = _dblSec;
                } else {
                    calc();
                }
                _blnFrstOpen = false;
                _blnClear = true;
                textBox1.Focus();
                return;
            } else if (e.KeyValue == (int)Keys.OemMinus) {
                _strOper = "-";
                if (_blnFrstOpen) {
                    _dblAcc = _dblSec;
                } else {
                    calc();
                }
                _blnFrstOpen = false;
                _blnClear = true;
                textBox1.Focus();
                return;
            } else if (e.KeyCode == Keys.Delete) {
                this.clear();
                textBox1.Focus();
                return;
            } else if (e.KeyCode == Keys.Back) {
                if (textBox1.Text.Length > 1) {
                    textBox1.Text = textBox1.Text.Substring(0, textBox1.Text.Length - 1);
                } else {
                    textBox1.Text = String.Empty;
                }
                textBox1.Focus();
            } else if (e.KeyCode == Keys.Escape) {
                _tastoPremuto = 0;
                DialogResult = DialogResult.Cancel;
                return;
            } else if (e.KeyCode == Keys.F6) {
                Export();
                return;
            } else if (Char.IsDigit((Char)e.KeyValue)) {
                textBox1.Text += (Char)e.KeyValue;
            } else if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down ||
                e.KeyCode == Keys.Right || e.KeyCode == Keys.Left) {
                e.Handled = true;
                return;
            }
            try {
                _dblSec = Convert.ToDouble(textBox1.Text);
            } catch {
                _dblSec = 0;
            }
            _blnClear = false;
        }

        private void Export() {
            _tastoPremuto = 1;
            _valoreCalc = textBox1.Text.Replace(".", ",");
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Function to manage with all numeral buttons.
        /// </summary>
        private void btn_clk(Object obj, System.EventArgs ea) {
            if (_blnClear) {
                textBox1.Text = "";
            }
            Button btn = (Button)obj;
            if (btn.Text.Equals(",") && textBox1.Text.Contains(",")) {
                textBox1.Focus();
                return;
            }
            textBox1.Text += btn.Text;
            if (textBox1.Text == "." || textBox1.Text == ",") {
                textBox1.Text = "0,";
            }
            _dblSec = Convert.ToDouble(textBox1.Text);
            _blnClear = false;
        }

        /// <summary>
        /// Function to manage with all the operation buttons on this form.
        /// </summary>
        private void btn_Oper(Object obj, System.EventArgs ea) {
            Button btn = (Button)obj;
            _strOper = btn.Text;
            if (_blnFrstOpen) {
                _dblAcc = _dblSec;
            } else {
                calc();
            }
            _blnFrstOpen = false;
            _blnClear = true;
            textBox1.Focus();
        }

        /// <summary>
        /// Function to manage clear button.
        /// </summary>
        private void btn_clr(Object obj, System.EventArgs ea) {
            clear();
        }

        /// <summary>
        /// Equal function.
        /// </summary>
        private void btn_equ(Object obj, System.EventArgs ea) {
            this.calc();
        }

        /// <summary>
        /// Calc function.
        /// </summary>
        private void calc() {
            switch (_strOper) {
                case "+":
                    #region addition
                    _dblAcc += _dblSec;
                    break;
                #endregion
                case "-":
                    #region subtraction
                    _dblAcc -= _dblSec;
                    break;
                #endregion
                case "*":
                    #region multiplication
                    _dblAcc *= _dblSec;
                    break;
                #endregion
                case "/":
                    #region division
                    _dblAcc /= _dblSec;
                    break;
                #endregion
            }
            _strOper = "=";
            _blnFrstOpen = true;
            string strFormat = new string('0', _decPlaces);
            textBox1.Text = String.Format("{0:0." + strFormat + "}", _dblAcc);
            _dblSec = _dblAcc;
        }

        private void perc() {
            switch (_strOper) {
                case "+":
                    _dblAcc += _dblAcc * _dblSec / 100;
                    break;
                case "-":
                    _dblAcc -= _dblAcc * _dblSec / 100;
                    break;
                case "*":
                    _dblAcc = _dblAcc * _dblSec / 100;
                    break;
                case "/":
                    _dblAcc = _dblAcc / _dblSec * 100;
                    break;
            }
            _strOper = "=";
            _blnFrstOpen = true;
            textBox1.Text = Convert.ToString(_dblAcc);
            _dblSec = _dblAcc;
        }

        /// <summary>
        /// A function to clear everything.
        /// </summary>
        private void clear() {
            _dblAcc = 0;
            _dblSec = 0;
            _blnFrstOpen = true;
            textBox1.Text = "";
            textBox1.Focus();
        }

        private void textBox1_TextChanged(object sender, EventArgs e) {
            this.HideCaret();
            textBox1.Focus();
        }

        private void bt_c_Click(object sender, EventArgs e) {
            clear();
            textBox1.Focus();
        }

        private void bt_ce_Click(object sender, EventArgs e) {
            textBox1.Text = String.Empty;
            textBox1.Focus();
        }

        private void bt_back_Click(object sender, EventArgs e) {
            if (textBox1.Text.Length > 1) {
                textBox1.Text = textBox1.Text.Substring(0, textBox1.Text.Length - 1);
            } else {
                textBox1.Text = String.Empty;
            }
            textBox1.Focus();
        }

        private void bt_mc_Click(object sender, EventArgs e) {
            _memory = 0;
                lb_memory.Text = String.Empty;
            _blnClear = true;
            textBox1.Focus();
        }

        private void bt_mr_Click(object sender, EventArgs e) {
            textBox1.Text = _memory.ToString();
            _dblSec = Convert.ToDouble(textBox1.Text);
            _blnClear = true;
            textBox1.Focus();
        }

        private void bt_ms_Click(object sender, EventArgs e) {
            _memory = textBox1.Text.Length == 0 ? 0 : Double.Parse(textBox1.Text);
            _dblSec = 0;
            lb_memory.Text = "M";
            textBox1.Focus();
            _blnClear = true;
        }

        private void bt_mPlus_Click(object sender, EventArgs e) {
            _memory += textBox1.Text.Length == 0 ? 0 : Double.Parse(textBox1.Text);
            _blnClear = true;
            lb_memory.Text = "M";
            textBox1.Focus();
        }

        private void bt_perc_Click(object sender, EventArgs e) {
            this.perc();
            textBox1.Focus();
        }

        private void bt_invSign_Click(object sender, EventArgs e) {
            double nValue = textBox1.Text.Length == 0 ? 0 : Double.Parse(textBox1.Text);
            nValue = 0 - nValue;
            _dblSec = nValue;
            textBox1.Text = nValue.ToString();
            textBox1.Focus();
        }

        private void bt_inv_Click(object sender, EventArgs e) {
            double nValue;
            try {
                nValue = Double.Parse(textBox1.Text);
                nValue = 1 / nValue;
                _dblSec = nValue;
                textBox1.Text = nValue.ToString();
                textBox1.Focus();
            } catch {
                textBox1.Focus();
            }
        }

        private void bt_sqrt_Click(object sender, EventArgs e) {
            double nValue = textBox1.Text.Length == 0 ? 0 : Double.Parse(textBox1.Text);
            if (nValue > 0) {
                nValue = Math.Sqrt(nValue);
                _dblSec = nValue;
                textBox1.Text = nValue.ToString();
            }
            textBox1.Focus();
        }

        private void bt_update_Click(object sender, EventArgs e) {
            Export();
        }
    }//end of class
}//end of namespace
