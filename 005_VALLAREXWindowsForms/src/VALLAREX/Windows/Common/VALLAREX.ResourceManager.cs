/*
 * Loads cursors, icons and bitmaps embedded as manifest resources in the assembly that defines the
 * given type, looking each one up by its full manifest resource name. For bitmaps, every pixel
 * matching one chosen pixel's color can be made transparent, and a bitmap strip can be cut into an
 * ImageList.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Reflection;

namespace VALLAREX.Windows.Common
{
	/// <summary>
	/// Summary description for VALLAREX.ResourceManager.
	/// </summary>
	public class ResourceManager
	{
		public static Cursor LoadCursor( Type pType, string pCursorName )
		{
			Assembly thisExe = System.Reflection.Assembly.GetAssembly( pType ) ; 
			Stream file = thisExe.GetManifestResourceStream( pCursorName ) ; 
			return new Cursor( file );
		}
		public static Icon LoadIcon( Type pType, string pIconName )
		{
			Assembly thisExe = System.Reflection.Assembly.GetAssembly( pType ) ; 
			Stream file = thisExe.GetManifestResourceStream( pIconName ) ; 
			return new Icon( file );
		}
		public static Icon LoadIcon( Type pType, string pIconName , Size pIconSize )
		{
			Icon icon = LoadIcon( pType , pIconName );
			// Builds an icon of the requested size from the loaded icon.
			return new Icon( icon , pIconSize  );
		}
		public static ImageList LoadBitmapStrip( Type pType, string pImageName , Size pImageSize )
		{
			return LoadBitmapStrip( pType , pImageName , pImageSize , false , new Point( 0 , 0 ) );
		}
		public static ImageList LoadBitmapStrip( Type pType, string pImageName , Size pImageSize , Point pTransparentPixel )
		{
			return LoadBitmapStrip( pType , pImageName , pImageSize , true , pTransparentPixel );
		}
		/// <summary>
		/// The public overloads decide whether to apply transparency. Without a pixel they pass
		/// (0,0) with the flag off, so no pixel is read.
		/// </summary>
		private static ImageList LoadBitmapStrip( Type pType, string pImageName , Size pImageSize , bool pMakeTransparent , Point pTransparentPixel )
		{
			ImageList imageList = new ImageList() ;
			imageList.ImageSize = pImageSize;
			Assembly thisExe = System.Reflection.Assembly.GetAssembly( pType ) ; 
			Stream file = thisExe.GetManifestResourceStream( pImageName ) ; 
			Bitmap bitmap = new Bitmap( file );
			if ( pMakeTransparent == true )
			{
				// Every pixel with the same color as this one becomes transparent, not only a
				// connected region. The point must lie inside the bitmap.
				Color pixelColor = bitmap.GetPixel( pTransparentPixel.X , pTransparentPixel.Y );
				bitmap.MakeTransparent( pixelColor );
			}
			// The strip is cut from left to right into images of pImageSize; a 64x16 bitmap with a
			// 16x16 size yields four images.
			imageList.Images.AddStrip( bitmap );
			return imageList;
		}
		public static Bitmap LoadBitmap( Type pType , string pImageName )
		{
			return LoadBitmap( pType , pImageName , false , new Point( 0 , 0 ) );
		}
		public static Bitmap LoadBitmap( Type pType , string pImageName , Point pTransparentPixel )
		{
			return LoadBitmap( pType , pImageName , true , pTransparentPixel );
		}
		private static Bitmap LoadBitmap( Type pType, string pImageName , bool pMakeTransparent , Point pTransparentPixel )
		{
			Assembly thisExe = System.Reflection.Assembly.GetAssembly( pType ) ; 
			Stream file = thisExe.GetManifestResourceStream( pImageName ) ; 
			Bitmap bitmap = new Bitmap( file );
			if ( pMakeTransparent == true )
			{
				Color pixelColor = bitmap.GetPixel( pTransparentPixel.X , pTransparentPixel.Y );
				bitmap.MakeTransparent( pixelColor );
			}
			return bitmap;
		}
	}
}
