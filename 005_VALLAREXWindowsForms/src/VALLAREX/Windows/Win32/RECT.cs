using System.Drawing;

namespace VALLAREX.Windows.Win32
{
    public struct RECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
        public RECT(int left, int top, int right, int bottom)
        {
            this.left = left;
            this.top = top;
            this.right = right;
            this.bottom = bottom;
        }
        /// <summary>
        /// Right and bottom are the origin plus the size: (10,20) with size 30x40 gives right 40
        /// and bottom 60.
        /// </summary>
        public RECT(Point topLeft, Size size)
        {
            this.left = topLeft.X;
            this.top = topLeft.Y;
            this.right = topLeft.X + size.Width;
            this.bottom = topLeft.Y + size.Height;
        }
    }
}
