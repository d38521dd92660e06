/*
 * Carries a width and a height as two plain settable integers, both 0 until set; nothing here
 * applies them to any control.
 */
using System.Windows.Forms;

namespace VALLAREX.SIO.Client.Libraries.Windows.Forms
{
    public class SIOMenuPanelDisplayOptions
    {
        private int m_Width;
        private int m_Height;

        public int Width
        {
            get { return this.m_Width; }
            set { this.m_Width = value; }
        }

        public int Height
        {
            get { return this.m_Height; }
            set { this.m_Height = value; }
        }

        public SIOMenuPanelDisplayOptions()
        {
               
        }
    }
}
