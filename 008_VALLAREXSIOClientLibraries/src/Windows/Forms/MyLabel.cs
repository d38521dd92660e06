/*
 * Draws a label with a vertical gradient background, bold text and an optional image placed by
 * hand. Everything is painted inside the OnPaint override. The base paint runs first, then the
 * gradient covers the whole client area. The text and then the image are drawn over it. The
 * label's TextAlign and ImageAlign settings are turned into text flags and pixel offsets in the
 * same pass.
 */
using System.Drawing;
using System.Windows.Forms;

namespace VALLAREX.SIO.Client.Libraries.Windows.Forms
{
    public class MyLabel : System.Windows.Forms.Label
    {
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            // Base painting runs first, but the full-size fill below paints over whatever it drew,
            // so only the custom drawing stays visible.
            base.OnPaint(e);

            System.Drawing.Brush myBrush = null;
            System.Drawing.Rectangle r = new System.Drawing.Rectangle(0, 0, Width,
                                                                      Height);
            // An angle of 90 degrees runs the blend from top to bottom, light at the top edge and
            // dark at the bottom.
            myBrush = new System.Drawing.Drawing2D.LinearGradientBrush(r, VALLAREX.SIO.Client.Libraries.Windows.Forms.Colors.SPLITTER_NORMAL_LIGHT, VALLAREX.SIO.Client.Libraries.Windows.Forms.Colors.SPLITTER_NORMAL_DARK, 90F);
            e.Graphics.FillRectangle(myBrush, r);
            myBrush.Dispose();

            // Assigned on every paint, so any ForeColor set from outside is replaced before the
            // text is drawn.
            this.ForeColor = Colors.GRADIENT_NORMAL_LIGHT;

            System.Drawing.Font myFont = new System.Drawing.Font(this.Font.FontFamily, this.Font.Size, System.Drawing.FontStyle.Bold);
            System.Windows.Forms.TextFormatFlags flags = System.Windows.Forms.TextFormatFlags.Default;

            // Maps each ContentAlignment to TextFormatFlags. TopLeft and any unmatched value keep
            // Default, which places the text at the top left.
            switch (this.TextAlign)
            {
                case System.Drawing.ContentAlignment.BottomCenter:
                    flags = TextFormatFlags.Bottom | TextFormatFlags.HorizontalCenter;
                    break;
                case System.Drawing.ContentAlignment.BottomLeft:
                    flags = TextFormatFlags.Bottom;
                    break;
                case System.Drawing.ContentAlignment.BottomRight:
                    flags = TextFormatFlags.Bottom | TextFormatFlags.Right;
                    break;
                case System.Drawing.ContentAlignment.MiddleCenter:
                    flags = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter;
                    break;
                case System.Drawing.ContentAlignment.MiddleLeft:
                    flags = TextFormatFlags.VerticalCenter;
                    break;
                case System.Drawing.ContentAlignment.MiddleRight:
                    flags = TextFormatFlags.Right | TextFormatFlags.VerticalCenter;
                    break;
                case System.Drawing.ContentAlignment.TopCenter:
                    flags = TextFormatFlags.HorizontalCenter;
                    break;
                case System.Drawing.ContentAlignment.TopLeft:
                    flags = TextFormatFlags.Default;
                    break;
                case System.Drawing.ContentAlignment.TopRight:
                    flags = TextFormatFlags.Right;
                    break;
                default:
                    flags = TextFormatFlags.Default;
                    break;
            }
            // A transparent background keeps the gradient visible behind the text.
            TextRenderer.DrawText(e.Graphics, Text, myFont, r, ForeColor, Color.Transparent, flags);

            // The image is drawn after the text, so it sits on top where they overlap.
            if (Image != null)
            {
                int x = 0;
                int y = 0;
                // TopLeft has no case and keeps x = y = 0. Integer division centres the image:
                // Width 100 and image width 16 give x = 42. An image larger than the label gives
                // negative offsets, and the overflow is clipped.
                switch (ImageAlign)
                {
                    case System.Drawing.ContentAlignment.BottomCenter:
                        x = (Width - Image.Width) / 2;
                        y = Height - Image.Height;
                        break;
                    case System.Drawing.ContentAlignment.BottomLeft:
                        y = Height - Image.Height;
                        break;
                    case System.Drawing.ContentAlignment.BottomRight:
                        x = Width - Image.Width;
                        y = Height - Image.Height;
                        break;
                    case System.Drawing.ContentAlignment.MiddleCenter:
                        x = (Width - Image.Width) / 2;
                        y = (Height - Image.Height) / 2;
                        break;
                    case System.Drawing.ContentAlignment.MiddleLeft:
                        y = (Height - Image.Height) / 2;
                        break;
                    case System.Drawing.ContentAlignment.MiddleRight:
                        // With equal margins of 3, Width 100 and image width 16, x = 100 - 3 + 3 -
                        // 16 = 84, which flushes the image to the right edge.
                        x = ((Width - Margin.Right) + Margin.All) - Image.Width;
                        y = (Height - Image.Height) / 2;
                        break;
                    case System.Drawing.ContentAlignment.TopCenter:
                        x = (Width - Image.Width) / 2;
                        break;
                    case System.Drawing.ContentAlignment.TopRight:
                        x = Width - Image.Width;
                        break;
                }
                e.Graphics.DrawImage(Image, x, y);
            }
        }
    }
}
