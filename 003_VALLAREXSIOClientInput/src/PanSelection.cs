/*
 * Builds a one-row panel holding a caption label, a text box, an OK button and a stop button, lays
 * them out from right to left whenever the panel resizes, and paints a vertical gradient of its
 * back colour. Callers read the input and hook button clicks through the properties, and Destroy
 * drops the references to the text box and buttons.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing;

namespace VALLAREX.SIO.Client.Input
{
	public class PanSelection : Panel
	{
		protected TextBox _text;
		protected OverButton _btnOk;
		protected OverButton _btnCancel;
		protected Label _labelDesc;

		protected int _maxLen;
		protected HorizontalAlignment _allineamento;



		public int MaxLen 
		{
			// Read write property for MaxLen
			get{return(_maxLen);}
			// The value is always kept in the field but is passed on to TextBox.MaxLength only
			// while _text is set, so after Destroy only the stored value changes.
			set
			{
				_maxLen = value;
				if (_text != null)
				{
					_text.MaxLength = value;
				}
			}
		}


		public HorizontalAlignment Allineamento
		{
			get{return(_allineamento);}
			set
			{
				_allineamento = value;
			}
		}



		public PanSelection(string pCaption, ref int pTabIndex, Color pButtonForeColor, Color pButtonBackColor, Size _goToButtonSize)
		{
			BorderStyle = BorderStyle.None;

			Height = 30;

			_labelDesc = new Label();
			_labelDesc.Text = pCaption;
			_labelDesc.AutoSize = true;
			_labelDesc.BorderStyle = BorderStyle.None;
			_labelDesc.ForeColor = pButtonForeColor;
			_labelDesc.BackColor = System.Drawing.Color.Transparent;

			_text = new TextBox();
			_text.Text = "";
			// Tab order is text box, then OK, then stop, and the caller's counter ends three
			// higher.
			_text.TabIndex = pTabIndex++;
			_text.ForeColor = pButtonForeColor;

			_btnOk = new OverButton();
			// Both buttons load bitmaps, so their size comes from the image rather than
			// _goToButtonSize.
			_btnOk.Init("", pButtonForeColor, pButtonBackColor, _goToButtonSize, ref pTabIndex, "BhOk.bmp");

			_btnCancel = new OverButton();
			_btnCancel.Init("", pButtonForeColor, pButtonBackColor, _goToButtonSize, ref pTabIndex, "BhStop.bmp");


			Controls.Add(_labelDesc);
			Controls.Add(_text);
			Controls.Add(_btnOk);
			Controls.Add(_btnCancel);

			// Controls are positioned only when Resize fires, because the constructor itself does
			// not call ResizeControls.
			Resize += new EventHandler(PanSelection_Resize);
		}



		/// <summary>
		/// Text box field
		/// </summary>
		public TextBox Txt
		{
			get{return _text;}
		}
	
	
		/// <summary>
		/// Ok button
		/// </summary>
		public OverButton BtnOk
		{
			get{return _btnOk;}
		}
	
	
		/// <summary>
		/// Cancel button
		/// </summary>
		public OverButton BtnCancel
		{
			get{return _btnCancel;}
		}



		protected void PanSelection_Resize(Object sender, System.EventArgs e)
		{
			ResizeControls();
		}




		protected void ResizeControls ()
		{
			// Cancel is centred vertically and placed against the right edge with a 2-pixel
			// margin; OK sits just left of it, and the label and text box use the same top.
			_btnCancel.Top = (this.ClientSize.Height - _btnCancel.Height) / 2;
			_btnCancel.Left = this.ClientSize.Width - _btnCancel.Width - 2;

			_btnOk.Top = _btnCancel.Top;
			_btnOk.Left = _btnCancel.Left - _btnOk.Width ;

			_labelDesc.Left = 2;
			_labelDesc.Top = _btnCancel.Top;

			_text.Left = _labelDesc.Left + _labelDesc.Width + 2;
			_text.Top = _btnCancel.Top;
			// The expression reduces to _btnOk.Left - _text.Left - 2; e.g. with no border, width
			// 300, 26-pixel buttons and a 60-pixel label, cancel is at 272, OK at 246, the text
			// box Left is 64 and its width 180.
			_text.Width = this.Width - (this.Width - _btnOk.Left) - _text.Left - 2;
		
		}


		public void Destroy()
		{
			_text = null;
			_btnOk = null;
			_btnCancel = null;
		}



		protected override void OnPaint(System.Windows.Forms.PaintEventArgs pArgs)
		{

			Graphics aGrapichs = pArgs.Graphics;
			Pen aPenBorders = new Pen(this.BackColor, 1);

			Rectangle rectBrush = new Rectangle(0, 0, this.Width, this.Height);
			Rectangle rectPanel = new Rectangle(0, 0, this.Width, this.Height);

			Color bkColor = this.BackColor;
			Color c2 = ControlPaint.LightLight(this.BackColor);

			// An angle of 90 runs the gradient from top to bottom, going from BackColor to its
			// lightened form, and the 1-pixel border is then drawn in BackColor.
			System.Drawing.Drawing2D.LinearGradientBrush aBrush = new System.Drawing.Drawing2D.LinearGradientBrush(rectBrush, bkColor, c2, 90, true);
			aGrapichs.FillRectangle(aBrush, rectBrush);
			aGrapichs.DrawRectangle(aPenBorders, rectPanel);
			
		}
	}
}
