using System;
using System.Drawing;
using System.Windows.Forms;

namespace VALLAREX.Utils.Windows.Common
{
	public class ResourceManager
	{
		/// <summary>
		/// Loads a bitmap from the Windows assembly as a strip of bitmaps and returns it as an ImageList.
		/// </summary>
		public static ImageList LoadBitmapStrip(Type pType, string pResourceName, Size pImageSize, Point pMaskPoint)
		{
			// Transparency is on by default, and each cell is enlarged by 16x15.
			return LoadBitmapStrip(pType, pResourceName, pImageSize, true, pMaskPoint, new Size(16, 15));
		}

		/// <summary>
		/// Loads a bitmap from the Windows assembly as a strip of bitmaps and returns it as an ImageList.
		/// </summary>
		public static ImageList LoadBitmapStrip(Type pType, string pResourceName, Size pImageSize, bool pTransparency, Point pMaskPoint, Size pGrowSize)
		{
			System.Drawing.Bitmap		bitmap;
			System.Drawing.Graphics	g;

			// Load the bitmap strip
			System.IO.Stream colouredImageStrip = pType.Module.Assembly.GetManifestResourceStream(pResourceName);
			// Names are manifest resource names in pType's assembly; a missing one throws instead
			// of returning an empty list.
			if (colouredImageStrip == null)
				throw new ArgumentException("Failed to load the specified resource '" + pResourceName + "'.");
			else
				bitmap = new Bitmap(colouredImageStrip);

			// Create the ImageList on which the Bitmap is drawn
			ImageList imageList = new ImageList();

			imageList.ColorDepth = ColorDepth.Depth24Bit;

			// With Size.Empty and transparency, cells are square with side equal to the strip
			// height.
			if( pImageSize != Size.Empty )
				imageList.ImageSize = pImageSize;
			else
				if( pTransparency )
					imageList.ImageSize = new Size(bitmap.Size.Height, bitmap.Size.Height);
				else
					imageList.ImageSize = new Size(bitmap.Size.Width, bitmap.Size.Height);

			int x = 0;

			if( pTransparency )
			{
				// Adjust the size of the image list so that it can hold all the bitmaps
				imageList.ImageSize = new Size( imageList.ImageSize.Width + pGrowSize.Width, imageList.ImageSize.Height + pGrowSize.Height );

				// In order to accommodate transparent bitmaps a Graphics Device context is used to draw the Bitmap
				// and a matte used to remove the background 
				for(x = 0; x < (bitmap.Size.Width / (imageList.ImageSize.Width - pGrowSize.Width)); x++)
				{
					// Creating the Bitmap used to store each button bitmap in the imagelist
					Bitmap Mask = new Bitmap(imageList.ImageSize.Width, imageList.ImageSize.Height);
					
					g = Graphics.FromImage( Mask );
					
					// Fill the background with the window frame colour; this will act as a 'mask' or 'matte'
					g.FillRectangle(SystemBrushes.WindowFrame, 0, 0, imageList.ImageSize.Width, imageList.ImageSize.Height);

					// Copy one of the buttons from the bitmap strip onto the new bitmap
					g.DrawImage( bitmap, new Rectangle(0, 0, imageList.ImageSize.Width, imageList.ImageSize.Height), ((imageList.ImageSize.Width - pGrowSize.Width) * x), 0, (imageList.ImageSize.Width - pGrowSize.Width), (imageList.ImageSize.Height - pGrowSize.Height), GraphicsUnit.Pixel);
					
					// Add the bitmap to the ImageList
					imageList.Images.Add( Mask, SystemColors.WindowFrame );
				}
			}
			else
			// If transparency isnt needed then just quickly copy the bitmaps into the ImageList
			{
				// AddStrip splits the strip by ImageSize width, so the strip width must be a
				// multiple of it.
				imageList.Images.AddStrip(bitmap);
			}
				
			// release all resources used by this object
			bitmap.Dispose();

			// return the ImageList
			return imageList;
		}
	}
}
