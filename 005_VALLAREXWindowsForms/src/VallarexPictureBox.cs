/*
 * Extends PictureBox with the same shared hover effect as the field label: when the parent's Tag
 * reads onhover, entering darkens the back colour by 5% and spreads it to the parent and all
 * siblings, and leaving restores the chosen colour to all of them. The original colour is captured
 * at the first paint, and Black marks an unset caller colour or saved colour. Unlike the label,
 * the leave check maps the picture box's client rectangle through its own screen coordinates. The
 * layout container string is only stored and returned.
 */
using System;
using System.Drawing;
using System.Windows.Forms;



namespace VALLAREX.Windows.Forms
{
    public class VallarexPictureBox : PictureBox, IWKIControl
    {

        /// <summary>
        /// Stays at its default until the first paint stores the real back colour.
        /// </summary>
        protected Color _backColorOrigine;
        protected string _layoutContainer = "";
        /// <summary>
        /// Public caller colour; Black means unset, and a non-black value replaces the original as
        /// the restore target.
        /// </summary>
        public Color _backColorImpostato = Color.Black;
        /// <summary>
        /// Saved when hover darkens; Black means nothing is saved, and it is cleared back to Black
        /// after each restore.
        /// </summary>
        protected Color _backColorDaRipristinare = Color.Black;
        protected bool _bFirstPaint = true;
        public VallarexPictureBox() { }
        public string GetLayoutContainer()
        {
            return _layoutContainer;
        }
        public void SetLayoutContainer(string pValue)
        {
            _layoutContainer = pValue;
        }
        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
        }
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            // The control must have a parent here; any Tag other than onhover in any letter case
            // disables the effect.
            if (this.Parent.Tag != null)
            {
                if (this.Parent.Tag.ToString().ToLower().Equals("onhover"))
                {
                    OnHover(true);
                }
            }
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            //Check current mouse cursor position and set new value only if mouse is out of the picture box
            if (this.Parent.Tag != null)
            {
                if (this.Parent.Tag.ToString().ToLower().Equals("onhover"))
                {

                    // your bound area (here, the size of the PictureBox)
                    Rectangle bounds = this.RectangleToScreen(this.ClientRectangle);

                    // mouse position
                    Point mousePosition = Cursor.Position;

                    // The cursor can still be inside the box when leave fires, for example over an
                    // overlapping child; the colours are restored only once it is outside.
                    if (!bounds.Contains(mousePosition))
                    {
                        OnHover(false);
                    }
                }
            }
        }
        protected override void OnPaint(PaintEventArgs e)
        {

            base.OnPaint(e);
            if (_bFirstPaint)
            {
                _bFirstPaint = false;
                _backColorOrigine = this.BackColor;
            }
        }

        protected void OnHover(bool active)
        {
            this.Invalidate();
            if (active)
            {
                // Darkening starts only from the original or an unsaved caller colour, which stops
                // repeated enters from stacking; 100,150,200 becomes 95,142,190.
                if (
                        (this.BackColor == _backColorOrigine)
                        || ((this.BackColor == _backColorImpostato) && (_backColorImpostato != Color.Black) && (_backColorDaRipristinare == Color.Black))
                    )
                {
                    _backColorDaRipristinare = this.BackColor;
                    this.BackColor = DarkenBy(this.BackColor, 5);
                    this.Parent.BackColor = this.BackColor;
                    foreach (Control v in this.Parent.Controls)
                    {
                        v.Invalidate();
                        v.BackColor = this.BackColor;
                        v.Refresh();
                    }
                }
            }
            else
            {
                // A saved colour that differs from the original beats a non-black caller colour,
                // which beats the original.
                Color backToSet = _backColorOrigine;

                if (_backColorImpostato != Color.Black)
                {
                    backToSet = _backColorImpostato;
                }
                if (
                        (_backColorDaRipristinare != Color.Black)
                        && (_backColorDaRipristinare != _backColorOrigine)
                    )
                {
                    backToSet = _backColorDaRipristinare;
                }
                this.Parent.Invalidate();
                this.Parent.BackColor = backToSet;
                this.Parent.Refresh();


                this.BackColor = backToSet;
                // The loop also covers this picture box, since it is one of the parent's controls.
                foreach (Control v in this.Parent.Controls)
                {
                    v.Invalidate();
                    v.BackColor = backToSet;
                    v.Refresh();
                }

                _backColorDaRipristinare = Color.Black;
            }
            this.Refresh();
            // Pumps pending messages so the new colours are drawn at once; other queued handlers
            // may run inside this call.
            Application.DoEvents();

        }
        /// <summary>
        /// Channels scale toward 0 for negative factors and toward 255 for positive ones; -0.05
        /// maps 150 to 142.5, truncated to 142. Factors outside -1 to 1 give channels outside 0 to
        /// 255, which FromArgb rejects.
        /// </summary>
        private Color ChangeColorBrightness(Color color, float correctionFactor)
        {
            float red = (float)color.R;
            float green = (float)color.G;
            float blue = (float)color.B;

            if (correctionFactor < 0)
            {
                correctionFactor = 1 + correctionFactor;
                red *= correctionFactor;
                green *= correctionFactor;
                blue *= correctionFactor;
            }
            else
            {
                red = (255 - red) * correctionFactor + red;
                green = (255 - green) * correctionFactor + green;
                blue = (255 - blue) * correctionFactor + blue;
            }

            return Color.FromArgb(color.A, (int)red, (int)green, (int)blue);
        }
        private Color LightenBy(Color color, int percent)
        {
            return ChangeColorBrightness(color, (float)percent / 100);
        }

        private Color DarkenBy(Color color, int percent)
        {
            return ChangeColorBrightness(color, (float)-1 * percent / 100);
        }
    }
}
