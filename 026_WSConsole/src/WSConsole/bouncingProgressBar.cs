namespace WSConsole
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;
	using VALLAREX.Windows.Common;

	/// <summary>
	/// Risorsa common a tutti i progetti.
	/// Barra di progresso in stile Windows Update
	/// </summary>
    #region bouncingProgressBar
    public class bouncingProgressBar : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
        private int _min		        =   0;          //Valore minimo	(sempre 0)
        private int _max		        =   100;        //Valore massimo
        private int _val		        =   0;          //Valore
        private int _blockNr	        =   3;          //Numero di blocchi
        private int _blockSpace	        =   2;          //Distanza tra i blocchi
        private int _blockWidth	        =   10;         //Ampiezza blocchi
        private bool _increasing	    =   true;       //Direzione :)
        private Color _barColor	        =   Color.DarkBlue;
        private System.Windows.Forms.Timer bounceTimer;

        #region costructor and dispose
        //--costruttori

		public bouncingProgressBar()
		{
			this.InitializeComponent();
            // The timer repaints the whole control on every tick. User painting with double
            // buffering inside WM_PAINT avoids a separate background erase between frames.
            this.SetStyle(ControlStyles.UserPaint | 
                ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
		}
		
        //--fine costruttori


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.bounceTimer = new System.Windows.Forms.Timer(this.components);
            // 
            // bounceTimer
            // 
            this.bounceTimer.Interval = 10;
            this.bounceTimer.Tick += new System.EventHandler(this.bounceTimer_Tick);
            // 
            // BouncingProgressBar
            // 
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Name = "BouncingProgressBar";
            this.Size = new System.Drawing.Size(256, 16);
        }
        #endregion

        #region public properties
  
        public int BlockWidth
        {
			get { return this._blockWidth; }

			set 
			{ 
				this._blockWidth = value;
				// Widths below 1 become 1, and widths above _max (the client width after a
				// resize) are cut down to it.
				if ( value < 1 )
					this._blockWidth = 1;
				if ( value > this._max )
					this._blockWidth = this._max;
				this.Invalidate(); 
			}
		}
        
        public int BlockNr
        {
			get { return this._blockNr; }
			set { this._blockNr = value; }		
        }

        public Color ProgressBarColor
        {
            get { return this._barColor; }
            set 
            {
                this._barColor = value;
                this.Invalidate();
            }
        }
        
        public int Speed
        {
			get { return this.bounceTimer.Interval; }

			set 
			{
				// Timer.Interval rejects values below 1, so smaller speeds are raised to 1
				// millisecond.
				if ( value < 1 )
					this.bounceTimer.Interval = 1;
				else
					this.bounceTimer.Interval = value;
			}
		}

        public bool Started
        {
			get { return this.bounceTimer.Enabled; }
		}
        #endregion

        #region public methodts
		/// <summary>
		/// Avvia la progress bar
		/// </summary>
		public void Start()
		{   
			this.bounceTimer.Enabled = true;
		}

        /// <summary>
        /// Ferma la progress bar
        /// </summary>
        public void Stop()
		{
			this.bounceTimer.Enabled = false;
		}

        /// <summary>
        /// Resetta la barra
        /// </summary>
        public void Reset()
        {
			// This does not stop the timer or repaint. The new position shows on the next tick or
			// paint.
			this._val		    =   0;
            this._increasing    =   true;
        }
        #endregion

        #region protected methodts

        protected override void OnResize(EventArgs e)
        {
            // The bar bounces across the full client width: a width of 360 makes _max 360.
            this._max = this.ClientRectangle.Width;
            this.Invalidate();
        }
        
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
 			Graphics g	    =	e.Graphics;
            
            //Calcolare il valore corretto per i blocchi
            Rectangle blockRect     =   new Rectangle(
            		new Point(0,0), new System.Drawing.Size(this._blockWidth, this.Height/2));

            for(int i=0; i<this._blockNr; i++)
            {
                //Colore sfumato per i blocchi in modo da creare un effetto
                Color c     =   ColorManager.CalculateColor(this._barColor, this.BackColor, 255 - i*200/this._blockNr);
                Rectangle top;
                // Blocks trail behind _val in the direction of travel, one block plus one gap
                // apart. With _val 100, width 10 and gap 2 while increasing, the blocks start at
                // 102, 90, 78 and so on. Block 0 sits one gap ahead of _val because (i - 1) is -1.
                if( this._increasing )
                    top     =   new Rectangle( this._val - (i*this._blockWidth + (i - 1) * this._blockSpace), 
                                                0, this._blockWidth, this.Height/2);
                else
                    top     =   new Rectangle( this._val + (i*this._blockWidth + (i - 1) * this._blockSpace), 
                                    0, this._blockWidth, this.Height/2);

                Rectangle bottom    =   new Rectangle(top.X, top.Bottom, this._blockWidth, this.Height/2);

                //Primo semi rettangolo 
                using(LinearGradientBrush brsh = new LinearGradientBrush(blockRect, c, this.BackColor, -90))
                    g.FillRectangle(brsh, top);

                //Secondo semi rettangolo 
                using(LinearGradientBrush brsh = new LinearGradientBrush(blockRect, c, this.BackColor, 90))
                    g.FillRectangle(brsh, bottom);
            }
            //disegna un bordo 3d
  			this.Draw3DBorder(g);
        }
        #endregion

        #region private methodts

        private void Draw3DBorder(Graphics g)
        {
           	// The pen width is 1, so the far lines land on the last pixel column and row.
           	int PenWidth  =   (int)Pens.White.Width;
			// Dark top and left edges with white bottom and right edges give the bar a sunken
			// look.
			g.DrawLine(Pens.DarkGray, new Point(this.ClientRectangle.Left, this.ClientRectangle.Top), 
                                      new Point(this.ClientRectangle.Width-PenWidth, this.ClientRectangle.Top));
                                      
			g.DrawLine(Pens.DarkGray, new Point(this.ClientRectangle.Left, this.ClientRectangle.Top), 
                                      new Point(this.ClientRectangle.Left, this.ClientRectangle.Height-PenWidth));
                                      
			g.DrawLine(Pens.White, new Point(this.ClientRectangle.Left, this.ClientRectangle.Height-PenWidth), 
                                      new Point(this.ClientRectangle.Width-PenWidth, this.ClientRectangle.Height-PenWidth));
                                      
			g.DrawLine(Pens.White, new Point(this.ClientRectangle.Width-PenWidth, this.ClientRectangle.Top), 
                                      new Point(this.ClientRectangle.Width-PenWidth, this.ClientRectangle.Height-PenWidth));
        }

		private void bounceTimer_Tick(object sender, System.EventArgs e)
		{
			this.UpdateValue();
            this.Invalidate();
		}
        
        private void UpdateValue()
        {
			//Valore dipendente anche da numero blocchi e spazio tra loro
			//Moto crescente o decrescente della barra
            if(this._increasing)this._val++;
            else this._val--;

            // The limits let the trailing blocks fully leave the bar before the direction flips.
            // With width 360, 7 blocks of 10 and gap 2, upper is 360 + (60 + 10) = 430 and lower
            // is 0 - (80 + 12) = -92.
            int upper_limit	=   this._max + ((this._blockNr-1)*this._blockWidth + (this._blockNr-2)*this._blockSpace);
            int lower_limit	=   this._min - ((this._blockNr+1)*this._blockWidth + (this._blockNr-1)*this._blockSpace);

			//raggiunto il limite la barra inverte la direzione
			if( this._val < lower_limit )
			{
				// The new run starts at minus one block width, for example -10 for a width of 10,
				// so the lead block is already partly on screen at the next paint.
				this._val         =   this._min - this._blockWidth;
                this._increasing  =   true;
            }
            else 
                //se raggiunto il limite massimo la barra ricomincia da capo
                if( this._val > upper_limit )
                {
                    // Past the upper limit the bar jumps back to the right edge and then runs
                    // leftward.
                    this._val            =   this._max;
                    this._increasing     =   false;
                }
        }
        #endregion

    }
    #endregion bouncingProgressBar
}
