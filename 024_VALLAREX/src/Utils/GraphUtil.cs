using System;
using System.IO;

using System.Drawing;
using System.Security.Cryptography;

namespace VALLAREX.Utils
{
    /// <summary>
    /// Classe di utilità per la gestione delle immagini
    /// </summary>
    public class GraphUtil
    {
        /// <summary>
        /// Accetta 2 immagini e verifica se esse coincidono (pixel x pixel)
        /// calcola l'hash delle 2 immagini, ed esegue il match sull'hash
        /// restituisce il response
        /// </summary>
        /// <param name="pBmp1"></param>
        /// <param name="pBmp2"></param>
        /// <returns>ImageCompareResult</returns>
        public static ImageCompareResult Compare(Bitmap pBmp1, Bitmap pBmp2)
        {
            // The images match unless the size check or the hash check below says otherwise.
            ImageCompareResult lResult = ImageCompareResult.CompareOk;

            // Images of different sizes are never hashed, so a size mismatch is reported before
            // any pixel comparison.
            if (pBmp1.Size != pBmp2.Size)
            {
                lResult = ImageCompareResult.SizeMismatch;
            }
            else
            {

                //-- conversion from images to binary array
                ImageConverter converter = new ImageConverter();
                Byte[] lBinary1 = new Byte[1];
                // ImageConverter serializes the bitmap in its own image format, so equal hashes
                // mean equal encoded bytes. Two images with the same pixels but a different format
                // or metadata can still count as a mismatch.
                lBinary1 = (Byte[])converter.ConvertTo(pBmp1, lBinary1.GetType());
                Byte[] lBinary2 = new Byte[1];
                lBinary2 = (Byte[])converter.ConvertTo(pBmp2, lBinary2.GetType());
                //-- hashing
                //-- build a sha256 object 
                System.Security.Cryptography.SHA256Managed lHashing = new SHA256Managed();
                Byte[] hash1 = lHashing.ComputeHash(lBinary1);
                Byte[] hash2 = lHashing.ComputeHash(lBinary2);
                //-- Match the two hash
                //-- if every element matches, both images are the same pixel x pixel
                for (int i = 0; (i < hash1.Length) && (i < hash2.Length); i++)
                {
                    if (hash1[i] != hash2[i])
                    {
                        lResult = ImageCompareResult.PixelMismatch;
                        break;
                    }
                }

            }
            return lResult;

        }

        /// <summary>
        /// converte un array di byte in una immagine
        /// </summary>
        /// <param name="pImgByteArray"></param>
        /// <returns></returns>
        public static Image ImageFromByteArray(byte[] pImgByteArray)
        {
            Image lreturnImage = null;
            // The stream wraps the array itself, and the Write below copies the same bytes over
            // themselves and leaves the position at the end. Image.FromStream reads from the start
            // anyway.
            MemoryStream lc = new MemoryStream(pImgByteArray, 0, pImgByteArray.Length);
            {
                lc.Write(pImgByteArray, 0, pImgByteArray.Length);
                // GDI+ expects the stream to stay open for the whole life of the image, so the
                // stream is left open here.
                lreturnImage = Image.FromStream(lc, false);
            }

            return lreturnImage;
        }

        /// <summary>
        /// Converte un'immagine in un array di byte
        /// </summary>
        /// <param name="pImage"></param>
        /// <param name="pFormat"></param>
        /// <returns></returns>
        public static byte[] ImageToByteArray(Image pImage, System.Drawing.Imaging.ImageFormat pFormat)
        {
            byte[] lreturnByte = null;
            using (MemoryStream lms = new MemoryStream())
            {
                // The result holds the bytes in the format the caller asks for, which can differ
                // from the format the image was loaded in.
                pImage.Save(lms, pFormat);
                lreturnByte = lms.ToArray();
            }
            return lreturnByte;
        }

        public static Image GetImagePart(Image pSourceImage, Rectangle pPartRectangle)
        {

            // The new bitmap has the size of the rectangle, and the source area is drawn at 0,0
            // pixel for pixel, without scaling.
            Image largeImage = new Bitmap(pPartRectangle.Width, pPartRectangle.Height);
            // The Graphics object is not disposed here and stays alive until finalization.
            Graphics _Graphics = Graphics.FromImage(largeImage);
            _Graphics.DrawImage(pSourceImage,
                new Rectangle(0, 0, pPartRectangle.Width, pPartRectangle.Height),
                pPartRectangle, GraphicsUnit.Pixel);
            return largeImage;
        }

    }
}
