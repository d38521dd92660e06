/*
 * Computes MD5 digests of a file, a string or a byte array and returns each as 32 lowercase hex
 * characters; the string form goes through the byte-array form's memory stream, and all three
 * share the same hex formatting.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace VALLAREX.Utils
{
    public class Hash
    {
        /// <summary>
        /// Calcul le hash MD5 d'un fichier
        /// </summary>
        /// <param name="filepath">chemin du fichier</param>
        /// <returns>hash MD5</returns>
        public static string MD5CalcFile(string filepath)
        {
            // A missing file is reported with a plain Exception naming the path, before any stream
            // is opened.
            if (!File.Exists(filepath))
            {
                throw new Exception("file " + filepath + " does not exists");
            }
            try
            {
                // FileShare.ReadWrite lets the hash be taken while another process still has the
                // file open for writing.
                using (FileStream fs = new FileStream(filepath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    using (MD5CryptoServiceProvider md5Provider = new MD5CryptoServiceProvider())
                    {
                        byte[] fileData = md5Provider.ComputeHash(fs);
                        return ByteArrayToString(fileData);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static string MD5CalcString(string pContent)
        {
            // Text is encoded as UTF-8 before hashing, so equal strings always give equal digests.
            return MD5CalcBytesArray(UTF8Encoding.UTF8.GetBytes(pContent));
        }

        public static string MD5CalcBytesArray(byte[] pContent)
        {
            try
            {
                using (MemoryStream stream = new MemoryStream(pContent))
                {
                    using (MD5CryptoServiceProvider md5Provider = new MD5CryptoServiceProvider())
                    {
                        byte[] fileData = md5Provider.ComputeHash(stream);
                        return ByteArrayToString(fileData);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Each byte becomes two uppercase hex digits and the whole result is then lowercased, e.g.
        /// byte 0x0A gives 0A, then 0a.
        /// </summary>
        private static string ByteArrayToString(byte[] arrInput)
        {
            StringBuilder sOutput = new StringBuilder(arrInput.Length * 2);
            for (int i = 0; i < arrInput.Length; i++)
            {
                sOutput.Append(arrInput[i].ToString("X2"));
            }
            return sOutput.ToString().ToLower();
      }
    }
}
