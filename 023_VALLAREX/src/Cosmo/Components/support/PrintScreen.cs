using System.Drawing;
using System.Windows.Forms;

namespace VALLAREX.Cosmo.Components.support
{
    /// <summary>
    /// The picture of the primary screen, attached to the support files.
    /// </summary>
    public static class PrintScreen
    {
        public static Bitmap CaptureScreen()
        {
            Rectangle lBounds = Screen.PrimaryScreen.Bounds;
            Bitmap lImage = new Bitmap(lBounds.Width, lBounds.Height);
            using (Graphics lGraphics = Graphics.FromImage(lImage))
                lGraphics.CopyFromScreen(lBounds.Location, Point.Empty, lBounds.Size);
            return lImage;
        }
    }
}
