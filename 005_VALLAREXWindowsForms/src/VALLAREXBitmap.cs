/*
 * Holds a Bitmap together with an X/Y position. The bitmap is loaded from a stream, wrapped as
 * given, or left null by the parameterless constructor. X and Y start at 0 and change only through
 * their setters. Width reads through to the bitmap.
 */
using System.IO;
using System.Drawing;

namespace VALLAREX.Windows.Forms
{	
	public class VALLAREXBitmap
        {
                #region Vars
                protected int x;
                protected int y;
                protected Bitmap bm;
                #endregion


                #region Constructors
                public VALLAREXBitmap()
                {
                }

                public VALLAREXBitmap(System.IO.Stream pStr)
                {
                        // GDI+ requires the source stream to stay open for as long as a bitmap
                        // loaded from it is in use.
                        bm = new Bitmap(pStr);
                }

                public VALLAREXBitmap(Bitmap pBm)
                {
                        // Keeps the reference, so the caller and this object share one bitmap.
                        bm = pBm;
                }

                #endregion

                #region Properties

                public int X
                {
                        get
                        {
                                return x;
                        }

                        set
                        {
                                x = value;
                        }
                }

                public int Y
                {
                        get
                        {
                                return y;
                        }

                        set
                        {
                                y = value;
                        }
                }

                /// <summary>
                /// Read-only here; the bitmap can be set only through a constructor.
                /// </summary>
                public Bitmap Bitmap
                {
                        get
                        {
                                return bm;
                        }
                }

                public int Width
                {
                        get
                        {
                                // After the parameterless constructor bm is null and this throws
                                // NullReferenceException.
                                return bm.Width;
                        }
                }
                #endregion
        }
}
