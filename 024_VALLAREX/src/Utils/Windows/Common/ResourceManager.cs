using System;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing;
using System.IO;

namespace VALLAREX.Utils.Windows.Common
{
	/// <summary>
	/// Extracting Windows resources from an asssembly
	/// </summary>
	public class ResourceManager
	{
		/// <summary>
		/// Create a cursor from an embedded resource.
		/// </summary>
		/// <param name="pType">This is is a type of an object within the same namespace                                                                                                       as the resources</param>
		/// <param name="pCursorName">This is the full name of the resource. For example:                                                                                                        EmbedResLib.Cursor1.cur</param>
		/// <returns>A Cursor object</returns>
		public static Cursor LoadCursor(Type pType, string pCursorName)
		{
			// The resource is looked up in the assembly that defines pType. The name must be the
			// full manifest name, including namespace and folder path, with exact case. If no
			// resource matches, GetManifestResourceStream returns null and the Cursor constructor
			// fails instead of this method returning null.
			Assembly l_assem = Assembly.GetAssembly(pType);
			Stream l_stream = l_assem.GetManifestResourceStream(pCursorName);
			Cursor l_cursor = new Cursor(l_stream);
			return l_cursor;
		}

		/// <summary>
		/// Create an icon from an embedded resource.
		/// </summary>
		/// <param name="pType">This is is a type of an object within the same namespace                                                                                                       as the resources</param>
		/// <param name="pIconName">This is the full name of the resource. For example:                                                                                                        EmbedResLib.MyIcon.ico</param>
		/// <returns>An Icon object</returns>
		public static Icon LoadIcon(Type pType, string pIconName)
		{
			Assembly l_assem = Assembly.GetAssembly(pType);
			Stream l_stream = l_assem.GetManifestResourceStream(pIconName);
			// Same lookup rules as LoadCursor. A wrong name fails in the Icon constructor.
			Icon l_icon = new Icon(l_stream);
			return l_icon;
		}

		/// <summary>
		/// Create an icon from an embedded resource.
		/// </summary>
		/// <param name="pType">This is is a type of an object within the same namespace                                                                                                       as the resources</param>
		/// <param name="pIconName">This is the full name of the resource. For example:                                                                                                        EmbedResLib.MyIcon.ico</param>
		/// <param name="pIconSize">Size of the icon to return.</param>
		/// <returns>An Icon object</returns>
		public static Icon LoadIcon(Type pType, string pIconName, Size pIconSize)
		{
			Icon l_unsizedIcon = LoadIcon(pType, pIconName);
			// The Icon(Icon, Size) constructor picks the image inside the icon resource that best
			// matches pIconSize.
			Icon l_icon = new Icon(l_unsizedIcon, pIconSize);
			return l_icon;
		}

		/// <summary>
		/// Load a bitmap from an embedded resource
		/// </summary>
		/// <param name="pType">This is is a type of an object within the same namespace                                                                                                       as the resources</param>
		/// <param name="pImageName">This is the full name of the resource. For example:                                                                                                        EmbedResLib.Toolbar.bmp</param>
		/// <param name="pImageSize">Size of the bitmap to return.</param>
		/// <returns>An ImageList.</returns>
		/// <remarks>This function loads a bitmap based on an array.</remarks>
		/// <example>This example demostrates how to use the function:
		/// <code>
		/// LoadBitmapStrip(this.GetType(), 
		/// @"EmbedResLib.Toolbar.bmp", new Size(64,64));
		/// </code>
		/// </example>
		public static ImageList LoadBitmapStrip(Type pType, string pImageName, Size pImageSize)
		{
			// No transparency is applied, so the Point(0, 0) passed here is never read.
			return LoadBitmapStrip(pType, pImageName, pImageSize, false, new Point(0, 0));
		}

		/// <summary>
		/// Load a bitmap from an embedded resource
		/// </summary>
		/// <param name="pType">This is is a type of an object within the same namespace                                                                                                       as the resources</param>
		/// <param name="pImageName">This is the full name of the resource. For example:                                                                                                        
		/// EmbedResLib.Toolbar.bmp</param>
		/// <param name="pImageSize">Size of the bitmap to return.</param>
		/// <param name="pTransparentPixel">Pixel who's color defines the transparent area</param>
		/// <returns>An ImageList.</returns>
		/// <remarks>This function loads a bitmap based on an array.</remarks>
		/// <example>This example demostrates how to use the function:
		/// <code>
		/// LoadBitmapStrip(this.GetType(), @"
		/// EmbedResLib.Toolbar.bmp", new Size(64,64), new Point (0,0));
		/// </code>
		/// </example>
		public static ImageList LoadBitmapStrip(Type pType, string pImageName, Size pImageSize, Point pTransparentPixel)
		{
			// The color at pTransparentPixel becomes transparent in every image of the strip.
			return LoadBitmapStrip(pType, pImageName, pImageSize, true, pTransparentPixel);
		}

		/// <summary>
		/// Load a bitmap from an embedded resource
		/// </summary>
		/// <param name="pType">This is is a type of an object within 
		/// the same namespace as the resources</param>
		/// <param name="pImageName">This is the full name of the resource. 
		/// For example: EmbedResLib.Toolbar.bmp</param>
		/// <param name="pImageSize">Size of the bitmap to return.</param>
		/// <param name="pMakeTransparent">True if the bitmap will be transparent</param>
		/// <param name="pTransparentPixel">Pixel who's color defines the transparent area</param>
		/// <returns>An ImageList.</returns>
		private static ImageList LoadBitmapStrip(Type pType, string pImageName, 
			Size pImageSize, bool pMakeTransparent, Point pTransparentPixel)
		{
			ImageList l_imageList = new ImageList();
			// ImageSize must be set before AddStrip, because AddStrip cuts the bitmap into pieces
			// of this size. The bitmap width must be a multiple of ImageSize.Width or AddStrip
			// throws. Example: a 160x16 bitmap with a 16x16 size yields 10 images.
			l_imageList.ImageSize = pImageSize;
			Assembly l_assem = Assembly.GetAssembly(pType);
			Stream l_stream = l_assem.GetManifestResourceStream(pImageName);
			Bitmap l_unstrippedBitmaps = new Bitmap(l_stream);
			if (pMakeTransparent)
			{
				// Every pixel with the same color as the one at pTransparentPixel turns
				// transparent. The point must lie inside the bitmap or GetPixel throws.
				Color l_transparentColor = 
					l_unstrippedBitmaps.GetPixel(pTransparentPixel.X, pTransparentPixel.Y);
				l_unstrippedBitmaps.MakeTransparent(l_transparentColor);
			}
			l_imageList.Images.AddStrip(l_unstrippedBitmaps);
			return l_imageList;
		}

		/// <summary>
		/// Load a bitmap from an embedded resource
		/// </summary>
		/// <param name="pType">This is is a type of an object within 
		/// the same namespace as the resources</param>
		/// <param name="pImageName">This is the full name of the resource. 
		/// For example: EmbedResLib.Toolbar.bmp</param>
		/// <returns>A Bitmap</returns>
		public static Bitmap LoadBitmap(Type pType, string pImageName)
		{
			// No transparency is applied, and the point passed here is ignored.
			return LoadBitmap(pType, pImageName, false, new Point(0, 0));
		}

		/// <summary>
		/// Load a bitmap from an embedded resource
		/// </summary>
		/// <param name="pType">This is is a type of an object within
		/// the same namespace as the resources</param>
		/// <param name="pImageName">This is the full name of the resource. 
		/// For example: EmbedResLib.Toolbar.bmp</param>
		/// <param name="pTransparentPixel">Pixel who's color defines the 
		/// transparent area</param>
		/// <returns>A Bitmap</returns>
		public static Bitmap LoadBitmap(Type pType, string pImageName, Point pTransparentPixel)
		{
			return LoadBitmap(pType, pImageName,true, pTransparentPixel);
		}

		/// <summary>
		/// Load a bitmap from an embedded resource
		/// </summary>
		/// <param name="pType">This is is a type of an object within 
		/// the same namespace as the resources</param>
		/// <param name="pImageName">This is the full name of the resource.
		/// For example: EmbedResLib.Toolbar.bmp</param>
		/// <param name="pMakeTransparent">True if the bitmap will be transparent</param>
		/// <param name="pTransparentPixel">Pixel who's color defines the transparent area</param>
		/// <returns>A Bitmap</returns>
		private static Bitmap LoadBitmap(Type pType, string pImageName, bool pMakeTransparent, 
			Point pTransparentPixel)
		{
			Assembly l_assem = Assembly.GetAssembly(pType);
			Stream l_stream = l_assem.GetManifestResourceStream(pImageName);
			// GDI+ needs the source stream to stay open for as long as a Bitmap created from it is
			// in use. The stream is not closed here.
			Bitmap l_bitmap = new Bitmap(l_stream);
			if (pMakeTransparent)
			{
				Color l_transparentColor = 
					l_bitmap.GetPixel(pTransparentPixel.X, pTransparentPixel.Y);
				// Every pixel matching the sampled color becomes transparent, not only the
				// connected area around the point.
				l_bitmap.MakeTransparent(l_transparentColor);
			}
			return l_bitmap;
		}
	}

}
