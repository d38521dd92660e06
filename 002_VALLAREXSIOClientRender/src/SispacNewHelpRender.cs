/*
 * Shows a help text in a balloon popup placed next to a cell of the terminal form and sized to fit
 * the text. Initialize must run first: it stores the main render and creates the balloon.
 * SetHelpParameters then fills in the title and text, positions the balloon and measures it. Show
 * attaches it to the popup form when one is live, otherwise to the main form's owner, and displays
 * it. Refresh re-applies the current font and resizes from the widest line and line count saved
 * earlier, and Close disposes the balloon and drops the reference.
 */
using System;
using System.IO;
using System.Drawing;
using System.Collections;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Input;
using VALLAREX.SIO.Client.Libraries.Utilities;
using System.Windows.Forms;

namespace VALLAREX.SIO.Client.Render
{
	public class SispacNewHelpRender : SispacRender
	{
		#region Members
		protected SispacMainRender _sispacMainRender;

        protected VALLAREX.SIO.Client.Layout.ILayout _layout;
        protected VALLAREX.Windows.Forms.Baloon _form;

		/// <summary>
		/// _numRow first holds the number of text rows to read, then the total line count including
		/// the title, which UpdateHelp uses for the height. _numCol is the width of each text row
		/// in characters.
		/// </summary>
		protected int _numCol;
		protected int _numRow;
				
		protected int _width = 1;
		protected int _height = 1;

        protected string _title = "";
		protected string _text  = "";

		/// <summary>
		/// The widest body line, as measured with spaces replaced, kept so UpdateHelp can
		/// re-measure it with a new font. It is never taken from the title.
		/// </summary>
		protected string _maxLenStr = "";

		/// <summary>
		/// Padding in pixels added to the measured text width and height when sizing the balloon.
		/// </summary>
		protected const int HORIZONTAL_STRETCH = 40;
		protected const int VERTICAL_STRETCH   = 10;

		#endregion
		#region Costructors
		public SispacNewHelpRender()
		{
		}
		
		/// <summary>
		/// Lays out the help text as fixed-width rows: row i is the slice of pText starting at i *
		/// pColsNum, and pRowsNum - 2 rows are read. For pRowsNum 5 and pColsNum 20 it reads
		/// characters 0-19, 20-39 and 40-59, so pText must hold at least 60 characters. Any
		/// exception, including one from a short text or from Initialize not having run, is caught
		/// and ignored, and the balloon keeps whatever was set before it.
		/// </summary>
		public void SetHelpParameters(string pTitle, int pStartRow, int pStartCol,  int pRowsNum, int pColsNum, string pText)
		{
			try
			{
				// A balloon closed by the user is disposed, so a fresh one is created with the
				// same settings as in Initialize.
				if(_form.IsDisposed)
				{
					_form = new VALLAREX.Windows.Forms.Baloon();
					_form.CloseButton = true;
					_form.ShowTail = false;
                    _form.TailOrientation = VALLAREX.Windows.Forms.Baloon.Orientation.Top;
					_form.VerticalTextAlignment = StringAlignment.Center;
					_form.TextAlignment = StringAlignment.Near;
					_form.Font = GetActualRenderingFont();
				}
				_title = pTitle;

				_numRow = pRowsNum - 2;
				_numCol = pColsNum;

				_startRow = pStartRow;
				_startCol = pStartCol;

                int holeX = 0;
                int holeY = 0;

                int mySpaceW = 0;
                int mySpaceH = 0;
                
                // When Framework is "8884", the balloon sits at the cell offset within the form's
                // parent chain. Otherwise it sits at the screen cell of column _startCol + 1,
                // shifted right by half a cell width plus 2, and of row _startRow + 3, raised by
                // half a cell height. Without a coordinate manager it goes to 0,0.
                if (_sispacCoordinateManager != null && _sispacForm != null)
                {
                    /*
                    * Posizione del help.
                    */

                    if (SIOParameter.Framework.Equals("8884"))
                    {
                        ManageRelativeHelpPosition(ref holeX, ref holeY);

                    }
                    else
                    {
                        mySpaceH = _sispacCoordinateManager.RcHeight(1) / 2;
                        mySpaceW = _sispacCoordinateManager.RcWidth(1) / 2 + 2;

                        holeX = _sispacForm.Left + (_sispacCoordinateManager.RcLeft(_startCol + 1)) + mySpaceW;
                        holeY = _sispacForm.Top + (_sispacCoordinateManager.RcTop(_startRow + 3)) - mySpaceH;
                    }
                }
                else
                {
                    mySpaceH = 0;
                    mySpaceW = 0;
                    holeX = 0;
                    holeY = 0;

                }
                _form.Location = new System.Drawing.Point(holeX, holeY); 
				_form.StartPosition = FormStartPosition.Manual;


				
				// Width starts at 1, so any line wider than 1 pixel becomes the widest. Height
				// counts lines here and is turned into pixels later.
				_width = 1;
				_height = 0;

				_text = pText;

                string line = "";
                string everything = "";

				
				
                // Text is measured with the main form's graphics and the current rendering font.
                System.Drawing.Graphics f = _sispacMainRender._mainForm.CreateGraphics();
                System.Drawing.SizeF sizeTemp;
				int sizeWTemp = 0;
				for(int i = 0; i < _numRow; i++)
				{
					line = _text.Substring(i *_numCol, _numCol);
                    if (everything.Equals(string.Empty))
                    {
                        everything = line;
                    }
                    else
                    {
                        everything = everything + "\n" + line;
                    }

					/* Sostituisce eventuali spazi nella riga con una "a", cosi'             */
					/* questi vengo considerati nel calcolo delle dimensioni delle stringhe. */
					/* Il risultato viene utilizzato per dimensionare la finestra, quindi va */
					/* effettuato prima del trim.                                            */
					if (!line.Trim().Equals(""))
					{
                        // Each space, including a leading one, becomes "a", so " ab " is measured
                        // as "aaba". An all-blank row is measured unchanged.
                        for (int j = 0; j < line.Length; j++)
						{
                            if (line[j] == ' ')
							{
                                /* Controlla se sia il primo carattere */

                                if (j > 0)
                                {
                                    line = line.Substring(0, j) + "a" + line.Substring(j + 1);
                                }
                                else
                                {
                                    line = "a" + line.Substring(j + 1);
                                }
                            }
						}
					}
                    
					sizeTemp = f.MeasureString(line, GetActualRenderingFont());
					sizeWTemp = Convert.ToInt32(sizeTemp.Width);

                    if (sizeWTemp > _width)
					{					
						_width = sizeWTemp;
                        _maxLenStr = line;
					}			

                    _height++;
				}
				// The title is always measured, even when blank, and widens the balloon if it is
				// wider than every row. It does not replace _maxLenStr.
				sizeTemp = f.MeasureString(_title, GetActualRenderingFont());
				sizeWTemp = Convert.ToInt32(sizeTemp.Width);
				_width = Math.Max(sizeWTemp, _width);
               
                // A non-blank title becomes the first line and adds one to the line count.
                if (!_title.Trim().Equals(string.Empty))
                {
                    everything = _title + "\n" + everything;
					_height++;
				}

                // Trailing whitespace is trimmed only from the shown text; the sizes above are
                // taken before trimming.
                _form.Text = everything.TrimEnd();
				_numRow = _height;
				// Pixel height is font height times line count. With 3 rows, a title and a
				// 15-pixel font, that is 4 × 15 = 60, so the balloon is 70 high and 40 pixels
				// wider than the widest line.
				_height = Convert.ToInt32(_form.Font.GetHeight()) * _height;


				Size size = new Size(_width + HORIZONTAL_STRETCH, _height + VERTICAL_STRETCH);
				_form.Size = size;

			}
			catch
			{
			}
		}

		#endregion
		#region Overrided Methods
		public override WinImage GetWinImage()
		{
			return _winImage;
		}

        /// <summary>
        /// Stores the main render and creates the balloon only if none exists yet; the layout and
        /// modality are not used. It must run before SetHelpParameters, and again after Close,
        /// which sets _form to null.
        /// </summary>
        public void Initialize(ILayout pLayout, SispacMainRender pSispacMainRender, int pModality)
		{
			_sispacMainRender = pSispacMainRender;

			if (_form == null)
			{
				_form = new VALLAREX.Windows.Forms.Baloon();
				_form.CloseButton = true;
				_form.ShowTail = false;
				_form.TailOrientation = VALLAREX.Windows.Forms.Baloon.Orientation.Top;
				_form.VerticalTextAlignment = StringAlignment.Center;
				_form.TextAlignment = StringAlignment.Near;
				_form.Font = GetActualRenderingFont();
			}
		}

		public override void Start()
		{

		}

		public override Stream ReadVideo()
		{
			return null;
		}

		public override void WriteVideo(Stream pStream)
		{

		}

		public override void End()
		{

		}

		/// <summary>
		/// Only a live balloon is closed and disposed. After this _form is null, so Show, Refresh
		/// or a second Close need Initialize first.
		/// </summary>
		public override void Close(ILayout pLayout)
		{
			if(!_form.IsDisposed)
			{
                _form.Close();
				_form.Dispose();
				_form = null;
			}
		}

		/// <summary>
		/// The balloon is owned by the popup form when one is open and not disposed, otherwise by
		/// the main form's owner, so it stays above the window in use.
		/// </summary>
		public override void Show(ILayout pLayout)
		{
			if ( _sispacMainRender.PopupForm != null && !_sispacMainRender.PopupForm.IsDisposed)
			{
				_form.Owner = _sispacMainRender.PopupForm;
			}
			else
			{
				_form.Owner = _sispacMainRender._mainForm.Owner;
			}

            _mainForm = _sispacMainRender._mainForm;
			
            if (!_form.IsDisposed)
            {
                _form.Show();
            }
            
		}

		public override void Write(IField pField)
		{

		}

		public override void Accept(SispacLayout pLayout, SispacField pInputField,
			ref string pInputValue, ref int pSIOKeyCode, byte[] pGroupField)
		{
		
		}

        public override void EraseScreen()
        {

        }

        public override void RefreshScreen()
        {

        }

        public override void EraseLayout(ILayout pLayput)
        {
			
        }

        public override Rectangle GetInvalidateArea()
        {
            return _invalidateArea;
        }

        public override void SetInvalidateArea(Rectangle pInvalidateArea)
        {
            _invalidateArea = pInvalidateArea;
        }

        public override int GetStartRow()
        {
            return _startRow;
        }

        public override int GetStartCol()
        {
            return _startCol;
        }

		/// <summary>
		/// Builds a new Font from only the configured font's name and size, so its style is the
		/// default regular style. Each call creates a new Font.
		/// </summary>
		protected override Font GetActualRenderingFont()
		{
			Font font = SIOParameter.ActualRenderingFont;
			float size = font.Size;
			Font actualRenderingFont = new Font(font.Name, size);

			return actualRenderingFont;
		}

        /// <summary>
        /// Re-applies the current font, then repositions, resizes and shows the balloon.
        /// </summary>
        public override void Refresh()
        {
            _form.Font = this.GetActualRenderingFont();
            UpdateHelp();
        }

		/// <summary>
		/// Repeats the positioning in SetHelpParameters, then sizes the balloon from the saved
		/// _maxLenStr and line count instead of re-reading the text. Width is that line's measured
		/// width and height is font height times _numRow, each plus the stretch padding.
		/// </summary>
		protected void UpdateHelp()
        {
            int mySpaceH = 0;
            int mySpaceW = 0;

            int holeX = 0;
            int holeY = 0;

            if (_sispacCoordinateManager != null && _sispacForm != null)
            {
               /*
				* Posizione del help.
				*/
                if (SIOParameter.Framework.Equals("8884"))
                {
                    ManageRelativeHelpPosition(ref holeX, ref holeY);

                }
                else
                {
                    mySpaceH = _sispacCoordinateManager.RcHeight(1) / 2;
                    mySpaceW = _sispacCoordinateManager.RcWidth(1) / 2 + 2;

                    holeX = _sispacForm.Left + (_sispacCoordinateManager.RcLeft(_startCol + 1)) + mySpaceW;
                    holeY = _sispacForm.Top + (_sispacCoordinateManager.RcTop(_startRow + 3)) - mySpaceH;
                }
            }
            else
            {
                mySpaceH = 0;
                mySpaceW = 0;
                holeX = 0;
                holeY = 0;
            }

            _form.Location = new System.Drawing.Point(holeX, holeY);
            _form.StartPosition = FormStartPosition.Manual;

			System.Drawing.Graphics f = _sispacMainRender._mainForm.CreateGraphics();
            System.Drawing.SizeF size = f.MeasureString(_maxLenStr, GetActualRenderingFont());

			_width = Convert.ToInt32(size.Width);
			_height = Convert.ToInt32(_form.Font.GetHeight()) * _numRow;

			Size tmpSize = new Size(_width + HORIZONTAL_STRETCH, _height + VERTICAL_STRETCH);
			_form.Size = tmpSize;
            _form.Show();
		}

		public override void ComboValues(ArrayList pValues) { }

		public override void PrintField(ILayout pLayout, IField pField, byte[] pValue) { }

        /// <summary>
        /// Adds up the Location of every control from _sispacForm up its parent chain, then adds
        /// that to the cell of the start row and column.
        /// </summary>
        private void ManageRelativeHelpPosition(ref int pX, ref int pY)
        {
            /*Leggo posizione schermo relativa alla finestra */
            int totX = 0;
            int totY = 0;


            Control actualControl = _sispacForm as System.Windows.Forms.Control;

            while (actualControl != null)
            {
                totX = totX + actualControl.Location.X;
                totY = totY + actualControl.Location.Y;
                actualControl = actualControl.Parent;
            }

            // Unlike the other branch, this uses row _startRow + 1 and applies no half-cell
            // offsets.
            pX = (_sispacCoordinateManager.RcLeft(_startCol + 1)) + totX;
            pY = (_sispacCoordinateManager.RcTop(_startRow + 1)) + totY;
           
        }

        public override void InputFocus()
        {
           
        }

		#endregion
	}
}
