/*
 * Three utilities share this file. PerformanceTimer is a static stopwatch keyed by token: when
 * turned on through client settings, it logs elapsed wall time together with network counters read
 * from the SmartContext. Encryptor offers static helpers, either a byte-shift transform or
 * Rijndael encryption with an explicit key and IV or with a key and IV derived from a password.
 * XDS encrypts text with TripleDES under a random key made for each call, wraps that key with a
 * master key, and hex-encodes the whole. For timing, call StartClock before WriteElapsed or
 * StopClock with the same token.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Resources;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Diagnostics;
using VALLAREX.Utils.Trace;


#region VALLAREX.Utils namespace

namespace VALLAREX.Utils
{
    /// <summary>
    /// Keeps two start times per token: one for the whole run, one for the last intermediate mark.
    /// The three flags, loaded by ResetConfigValues or set through the properties, control whether
    /// anything is measured, whether START lines are logged, and whether results also go to the
    /// clipboard and a message box.
    /// </summary>
    public static class PerformanceTimer
    {
        #region network performance

        /// <summary>
        /// Each flag is set by the static constructor before first use and can only be assigned a
        /// bool afterwards, so the .Value reads below never see null.
        /// </summary>
        static bool? ms_Showmsgbox = false;
        static bool? ms_IsActivated = false;
        static bool? ms_WriteDetailsOnLog = false;
        /// <summary>
        /// Every START, INTERMEDIATE and END line is written through this one trace context.
        /// </summary>
        static TraceContext ms_tc = new TraceContext("netperfclock");


        /// <summary>
        /// Loads the three flags from configuration as soon as the type is first used.
        /// </summary>
        static PerformanceTimer()
        {
            ResetConfigValues();
        }

        /// <summary>
        /// Re-reads all three switches from the client settings. It can be called again at run time
        /// to pick up changed configuration.
        /// </summary>
        public static void ResetConfigValues()
        {
            string lValue = "";
            VALLAREX.Configuration.VALLAREXConfigStorage.GetParameter("SYSTEM", "Client", "Settings", "netperfrem", "FALSE",
                    VALLAREX.Configuration.VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref lValue);

            // Only the text TRUE, in any letter case, turns the flag on; any other value in lValue
            // turns it off. The same test is repeated for each setting below.
            if (lValue.ToUpper() == "TRUE")
                ms_IsActivated = true;
            else
                ms_IsActivated = false;

            VALLAREX.Configuration.VALLAREXConfigStorage.GetParameter("SYSTEM", "Client", "Settings", "perftimershowmsgbox", "FALSE",
                VALLAREX.Configuration.VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref lValue);

            if (lValue.ToUpper() == "TRUE")
                ms_Showmsgbox = true;
            else
                ms_Showmsgbox = false;

            VALLAREX.Configuration.VALLAREXConfigStorage.GetParameter("SYSTEM", "Client", "Settings", "WriteDetailsOnLog", "FALSE",
                VALLAREX.Configuration.VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref lValue);

            if (lValue.ToUpper() == "TRUE")
                ms_WriteDetailsOnLog = true;
            else
                ms_WriteDetailsOnLog = false;
        }

        /// <summary>
        /// Assigning false makes StartClock, StopClock and WriteElapsed return at once without
        /// touching any state.
        /// </summary>
        public static bool IsActivated
        {
            set
            {
                ms_IsActivated = value;
            }

            get
            {
                return ms_IsActivated.Value;
            }
        }

        public static bool WriteDetailsOnLog
        {
            set
            {
                ms_WriteDetailsOnLog = value;
            }

            get
            {
                return ms_WriteDetailsOnLog.Value;
            }
        }

        public static bool Showmsgbox
        {
            set
            {
                ms_Showmsgbox = value;
            }

            get
            {
                return ms_Showmsgbox.Value;
            }
        }

        /// <summary>
        /// Token to the time of the last intermediate mark. WriteElapsed moves this forward, so
        /// each partial reading covers only the time since the previous mark.
        /// </summary>
        static Hashtable m_PtimerHt = new Hashtable();
        /// <summary>
        /// Token to the time StartClock was called. It is read only when the clock is stopped, so
        /// the END line covers the whole run.
        /// </summary>
        static Hashtable m_TtimerHt = new Hashtable();

        /// <summary>
        /// Calling this again with a token already in use restarts both of its marks.
        /// </summary>
        public static void StartClock(string token)
        {
            if (!ms_IsActivated.Value)
                return;

            // Clears the SmartContext network counters. This method is the only place they are
            // reset, so every later reading for any token includes traffic since the most recent
            // StartClock.
            SmartContext.GetSmartContext().ResetNetPerfCounters();

            // Both tables get a DateTime value. pfGetStatsData relies on this when it casts the
            // stored object back to DateTime.
            m_PtimerHt[token] = DateTime.Now;
            m_TtimerHt[token] = DateTime.Now;

            if (WriteDetailsOnLog)
                ms_tc.TraceMessage("START" + "\t" + token, TraceEventType.Information);
        }

        /// <summary>
        /// Logs the END line and forgets the token. A second StopClock, or a WriteElapsed with the
        /// same token, does nothing until StartClock is called again.
        /// </summary>
        public static void StopClock(string token)
        {
            if (!ms_IsActivated.Value)
                return;

            pfWriteElapsed(token, false, "");
        }

        /// <summary>
        /// Logs an INTERMEDIATE line for the token and leaves the clock running; comment is
        /// appended after the token in the output.
        /// </summary>
        public static void WriteElapsed(string token, string comment)
        {
            if (!ms_IsActivated.Value)
                return;

            pfWriteElapsed(token, true, comment);
        }

        /// <summary>
        /// pPartial picks which start table is read: true uses the last intermediate mark, false
        /// uses the run start and then removes the token. A token that was never started, or was
        /// already stopped, yields no output.
        /// </summary>
        private static void pfWriteElapsed(string token, bool pPartial, string comment)
        {
            if (pPartial)
            {
                // Hashtable returns null for a missing key rather than throwing, which is what the
                // null check below relies on.
                object ot = m_PtimerHt[token];

                if (ot != null)
                {
                    long lTotalBytesSent;
                    long lTotalBytesReceived;
                    TimeSpan lTotalServerTime;
                    int lTotalRemoteCallsNumber;
                    TimeSpan lTotatalTime;
                    TimeSpan lClientTotalTime;
                    TimeSpan lNetworkTotalTime;
                    double lNetworkTotalTimePercent;

                    // The time span is measured from this mark, but the byte, call and server-time
                    // figures are the SmartContext totals as they stand now.
                    pfGetStatsData(ot, out lTotalBytesSent, out lTotalBytesReceived, out lTotalServerTime, out lTotalRemoteCallsNumber, out lTotatalTime, out lClientTotalTime, out lNetworkTotalTime, out lNetworkTotalTimePercent);

                    string result =
                                token + " " + comment +
                                "\t" + lTotatalTime.TotalSeconds +
                                "\t" + lClientTotalTime.TotalSeconds +
                                "\t" + lNetworkTotalTime.TotalSeconds +
                                "\t" + lNetworkTotalTimePercent +
                                "\t" + lTotalServerTime.TotalSeconds +
                                "\t" + lTotalRemoteCallsNumber +
                                "\t" + lTotalBytesSent +
                                "\t" + lTotalBytesReceived;

                    ms_tc.TraceMessage("INTERMEDIATE\t" + result, TraceEventType.Information);

                    // Moves the intermediate mark forward so that the next WriteElapsed measures
                    // only from here.
                    m_PtimerHt[token] = DateTime.Now;

                    // The clipboard receives the tab-separated line, ready to paste into a
                    // spreadsheet, while the dialog shows the same figures with labels.
                    if (ms_Showmsgbox.Value)
                    {
                        System.Windows.Forms.Clipboard.Clear();

                        string msg =
                            token + " " + comment +
                            "\r\n" + "TotalTIme= " + lTotatalTime.TotalSeconds +
                            "\r\n" + "ClientIntermediateTotalTIme= " + lClientTotalTime.TotalSeconds +
                            "\r\n" + "NetworkIntermediateTIme= " + lNetworkTotalTime.TotalSeconds +
                            "\r\n" + "NetworkIntermediateTIme%= " + lNetworkTotalTimePercent +
                            "\r\n" + "ServerTotalTIme= " + lTotalServerTime.TotalSeconds +
                            "\r\n" + "IntermediateRemoteCallsNumber= " + lTotalRemoteCallsNumber +
                            "\r\n" + "IntermediateBytesSent= " + lTotalBytesSent +
                            "\r\n" + "IntermediateBytesReecived= " + lTotalBytesReceived;

                        // result is the tab-separated line; msg is used only for the dialog.
                        System.Windows.Forms.Clipboard.SetText(result);
                        System.Windows.Forms.MessageBox.Show(msg);
                    }
                }
            }
            else
            {
                // The END line always measures from the StartClock time, however many intermediate
                // marks were written in between.
                object ot = m_TtimerHt[token];

                if (ot != null)
                {
                    long lTotalBytesSent;
                    long lTotalBytesReceived;
                    TimeSpan lTotalServerTime;
                    int lTotalRemoteCallsNumber;
                    TimeSpan lTotatalTime;
                    TimeSpan lClientTotalTime;
                    TimeSpan lNetworkTotalTime;
                    double lNetworkTotalTimePercent;

                    pfGetStatsData(ot, out lTotalBytesSent, out lTotalBytesReceived, out lTotalServerTime, out lTotalRemoteCallsNumber, out lTotatalTime, out lClientTotalTime, out lNetworkTotalTime, out lNetworkTotalTimePercent);

                    string result =
                                token + " " + comment +
                                "\t" + lTotatalTime.TotalSeconds +
                                "\t" + lClientTotalTime.TotalSeconds +
                                "\t" + lNetworkTotalTime.TotalSeconds +
                                "\t" + lNetworkTotalTimePercent +
                                "\t" + lTotalServerTime.TotalSeconds +
                                "\t" + lTotalRemoteCallsNumber +
                                "\t" + lTotalBytesSent +
                                "\t" + lTotalBytesReceived;

                    ms_tc.TraceMessage("END\t" + result, TraceEventType.Information);

                    // Removing both entries ends the token's run, so a stray WriteElapsed
                    // afterwards finds nothing.
                    m_TtimerHt.Remove(token);
                    m_PtimerHt.Remove(token);

                    if (ms_Showmsgbox.Value)
                    {
                        System.Windows.Forms.Clipboard.Clear();

                        string msg =
                            token + " " + comment +
                            "\r\n" + "TotalTIme= " + lTotatalTime.TotalSeconds +
                            "\r\n" + "ClientTotalTIme= " + lClientTotalTime.TotalSeconds +
                            "\r\n" + "NetworkTotalTIme= " + lNetworkTotalTime.TotalSeconds +
                            "\r\n" + "NetworkTotalTIme%= " + lNetworkTotalTimePercent +
                            "\r\n" + "ServerTotalTIme= " + lTotalServerTime.TotalSeconds +
                            "\r\n" + "TotalRemoteCallsNumber= " + lTotalRemoteCallsNumber +
                            "\r\n" + "TotalBytesSent= " + lTotalBytesSent +
                            "\r\n" + "TotalBytesReecived= " + lTotalBytesReceived;

                        System.Windows.Forms.Clipboard.SetText(result);
                        System.Windows.Forms.MessageBox.Show(msg);
                    }

                }
            }

        }

        /// <summary>
        /// Every output starts at zero, so a missing or wrongly typed ExtendedInfo entry, or an
        /// exception while reading the context, simply leaves that figure at zero.
        /// </summary>
        private static void pfGetStatsData(object o, out long lTotalBytesSent, out long lTotalBytesReceived, out TimeSpan lTotalServerTime,
            out int lTotalRemoteCallsNumber, out TimeSpan lTotatalTime, out TimeSpan lClientTotalTime, out TimeSpan lNetworkTotalTime,
            out double lNetworkTotalTimePercent)
        {
            lTotalServerTime = TimeSpan.Zero;
            lTotalBytesSent = 0;
            lTotalBytesReceived = 0;
            lNetworkTotalTimePercent = 0;
            lClientTotalTime = TimeSpan.Zero;
            lNetworkTotalTime = TimeSpan.Zero;
            TimeSpan lTotalServerTimeForClient = TimeSpan.Zero;
            lTotalRemoteCallsNumber = 0;

            // Each value is accepted only when its boxed type matches exactly. For example, an int
            // stored under TotalBytesSent fails the Int64 test and the figure stays 0.
            try
            {
                SmartContext lContext = SmartContext.GetSmartContext();
                object obj;

                obj = lContext.ExtendedInfo["TotalBytesSent"];
                if (obj is Int64)
                    lTotalBytesSent = (Int64)obj;

                obj = lContext.ExtendedInfo["TotalBytesReceived"];
                if (obj is Int64)
                    lTotalBytesReceived = (Int64)obj;

                obj = lContext.ExtendedInfo["TotalServerElabTime"];
                if (obj is TimeSpan)
                    lTotalServerTime = (TimeSpan)obj;

                obj = lContext.ExtendedInfo["TotalServerElabTimeForClient"];
                if (obj is TimeSpan)
                    lTotalServerTimeForClient = (TimeSpan)obj;

                obj = lContext.ExtendedInfo["TotalRemoteCallsNumber"];
                if (obj is int)
                    lTotalRemoteCallsNumber = (int)obj;
            }
            catch
            {
            }

            // Wall time since the given mark; o is always one of the DateTime values stored by
            // StartClock or WriteElapsed.
            lTotatalTime = DateTime.Now - ((DateTime)o);

            // The client, network and percentage figures are computed only when a client-side
            // server time was reported; otherwise they stay zero. Worked example: total 10 s,
            // TotalServerElabTimeForClient 4 s and TotalServerElabTime 3 s give client 6 s,
            // network 1 s and 10 percent.
            if (lTotalServerTimeForClient != TimeSpan.Zero)
            {
                lClientTotalTime = lTotatalTime - lTotalServerTimeForClient;
                lNetworkTotalTime = lTotalServerTimeForClient - lTotalServerTime;
                // This is double division, so a total of zero seconds gives infinity or NaN rather
                // than an exception.
                lNetworkTotalTimePercent = (lNetworkTotalTime.TotalSeconds / lTotatalTime.TotalSeconds) * 100;
            }
        }

        #endregion

    }
}

namespace VALLAREX.Utils
{
	/// <summary>
	/// Every member is static; the class holds no state apart from the fixed salt.
	/// </summary>
	public class Encryptor
	{
		#region methods

		/// <summary>
		/// Converts the text to UTF-16 bytes, drops each zero byte and adds 10 to each remaining
		/// byte, giving one output character per byte. For example, "A" becomes bytes 0x41, 0x00,
		/// and the output is the single character 0x4B, "K".
		/// </summary>
		public static string Encrypt(string clearText)
		{
			byte[] clearTextBytes = System.Text.Encoding.Unicode.GetBytes(clearText);
			string encryptedText = string.Empty;

			for (int i = 0; i < clearTextBytes.Length; i++)
			{
				// A character whose UTF-16 code unit has two non-zero bytes produces two output
				// characters.
				if (clearTextBytes[i] != 0) encryptedText += (char)(clearTextBytes[i] + 10);
			}

			return encryptedText;
        }

        /// <summary>
        /// Uses the algorithm's default mode and padding. pKey must be a length Rijndael accepts,
        /// and pIV must match its block size, or the assignments below throw.
        /// </summary>
        public static byte[] Encrypt(byte[] pClearData,
                                                        byte[] pKey, byte[] pIV)
        {
 
            // Create a MemoryStream that is going to accept the
            // encrypted bytes 
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
 
            // Create a symmetric algorithm.
            System.Security.Cryptography.Rijndael alg = System.Security.Cryptography.Rijndael.Create();
 
            // Now set the key and the IV
            alg.Key = pKey;
            // The output is padded up to whole blocks, so it is never shorter than the input.
            alg.IV = pIV;
 
            // Create a CryptoStream through which we are going to be
            // pumping our data. 
            // CryptoStreamMode.Write means that we are going to be
            //writing data to the stream and the output will be written
            // in the MemoryStream we have provided.
             System.Security.Cryptography.CryptoStream cs = new System.Security.Cryptography.CryptoStream(ms,alg.CreateEncryptor(), System.Security.Cryptography.CryptoStreamMode.Write);
 
            // Write the data and make it do the encryption 
            cs.Write(pClearData, 0, pClearData.Length);
 
            // Close the crypto stream (or do FlushFinalBlock). 
            // This will tell it that we have done our encryption and
            // there is no more data coming in, 
            // and it is now a good time to apply the padding and
            // finalize the encryption process.
            cs.Close();
 
            // Now get the encrypted data from the MemoryStream.
            byte[] encryptedData = ms.ToArray();
            // ToArray still works after the CryptoStream has closed the MemoryStream.
            return encryptedData;
        }

        /// <summary>
        /// Provides default mechanism for password data encryption.
        /// </summary>
        /// <param name="pClearData">Clear data to be encrypted.</param>
        /// <param name="pPassword">Password to be used as encryption key seed.</param>
        /// <returns>Encrypted array of bytes with cipher text.</returns>
        public static byte[] Encrypt(byte[] pClearData, string pPassword)
        {
            // Every password-based overload uses the same fixed salt, so the same password always
            // derives the same key and IV.
            System.Security.Cryptography.PasswordDeriveBytes pdb = new System.Security.Cryptography.PasswordDeriveBytes(pPassword, _dicAttack);

            // Successive GetBytes calls continue a single derived stream: the first 32 bytes
            // become the key and the next 16 the IV. The Decrypt overloads must ask for the same
            // sizes in the same order to recover them.
            return Encrypt(pClearData, pdb.GetBytes(32), pdb.GetBytes(16));
        }

        /// <summary>
        /// The text is encrypted as UTF-16, which is the encoding the string Decrypt overload uses
        /// to turn the bytes back into text.
        /// </summary>
        public static string Encrypt(string clearText, string pPassword)
        {
            byte[] clearBytes = System.Text.Encoding.Unicode.GetBytes(clearText);
            System.Security.Cryptography.PasswordDeriveBytes pdb = new System.Security.Cryptography.PasswordDeriveBytes(pPassword, _dicAttack);
            
            byte[] encryptedData = Encrypt(clearBytes ,pdb.GetBytes(32), pdb.GetBytes(16));

            // Base64 lets the ciphertext travel as plain text; Decrypt(string, string) reverses it
            // with FromBase64String.
            return Convert.ToBase64String(encryptedData);
 
        }

        /// <summary>
        /// Subtracts 10 from each character and skips zero characters, mapping every input
        /// character to exactly one output character. For example, "K" (0x4B) becomes "A".
        /// </summary>
        public static string Decrypt(string blackText)
        {
            string decryptedText = string.Empty;

            for (int i = 0; i < blackText.Length; i++)
            {
                if (blackText[i] != 0) decryptedText += (char)(blackText[i] - 10);
            }

            return decryptedText;
        }

        /// <summary>
        /// Mirror of the key-and-IV Encrypt: the same key, IV, mode and padding must be used, and
        /// the padding is stripped when the stream closes.
        /// </summary>
        public static byte[] Decrypt(
                          byte[] pCipherData,
                          byte[] pKey,
                          byte[] pIV)
        {
 
          // Create a MemoryStream that is going to accept the
          // decrypted bytes 
          System.IO.MemoryStream ms = new System.IO.MemoryStream();
 
          // Create a symmetric algorithm. 
          System.Security.Cryptography.Rijndael alg = System.Security.Cryptography.Rijndael.Create();
 
          // Now set the key and the IV.
          alg.Key = pKey;
          // Uses the same defaults that the key-and-IV Encrypt relies on.
          alg.IV = pIV;
 
          // Create a CryptoStream through which we are going to be writing
          // our data.
          // CryptoStreamMode.Write means that we are going to be writing
          // data to the stream and the output will be written in the
          // MemoryStream we have provided.
          System.Security.Cryptography.CryptoStream cs = new System.Security.Cryptography.CryptoStream(ms, alg.CreateDecryptor(), System.Security.Cryptography.CryptoStreamMode.Write);
 
          // Write the data and make it do the decryption.
          cs.Write(pCipherData, 0, pCipherData.Length);
 
          // Close the crypto stream.
          // This will tell it that we have done our decryption and there
          // is no more data coming in, and it is now a good time to remove
          // the padding and finalize the decryption process.
          cs.Close();
 
          // Now get the decrypted data from the MemoryStream.
          byte[] decryptedData = ms.ToArray();
          return decryptedData;
        }

        /// <summary>
        /// Derives the key and then the IV in the same order and sizes as the password-based
        /// Encrypt, so a matching password reproduces both.
        /// </summary>
        public static byte[] Decrypt(byte[] pCipherData, string pPassword)
        {
            System.Security.Cryptography.PasswordDeriveBytes pdb = new System.Security.Cryptography.PasswordDeriveBytes(pPassword, _dicAttack);

            return Decrypt(pCipherData, pdb.GetBytes(32), pdb.GetBytes(16));
        }

        /// <summary>
        /// Accepts only what Encrypt(string, string) produces: Base64 text over UTF-16 plaintext.
        /// </summary>
        public static string Decrypt(string pCipherText, string pPassword)
        {
            byte[] cipherData = Convert.FromBase64String(pCipherText);
            System.Security.Cryptography.PasswordDeriveBytes pdb = new System.Security.Cryptography.PasswordDeriveBytes(pPassword, _dicAttack);
            byte[] plainData = Decrypt(cipherData, pdb.GetBytes(32), pdb.GetBytes(16));
            // Decodes as UTF-16 to match the encoding used by the string Encrypt.
            return System.Text.Encoding.Unicode.GetString(plainData);
        }


        /// <summary>
        /// Salt for PasswordDeriveBytes, shared by every password-based overload. Changing it
        /// changes every derived key and IV, so data encrypted before the change can no longer be
        /// decrypted.
        /// </summary>
        private static byte[] _dicAttack = new byte[] {
                0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0A, 0x0B, 0x0C, 0x0D
            };
		#endregion

    }
}

namespace VALLAREX.Utils
{
    /// <summary>
    /// Crypt and Decrypt work as a pair under the master key given to the constructor. The DES and
    /// Hash instances are fields, and each ENC or DEC call re-keys DES before it creates a
    /// transform.
    /// </summary>
    public  class XDS: IDisposable
    {
        #region public function

        /// <summary>
        /// Runs the virtual Dispose(bool) hook, then stops the finalizer for this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
           System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Hook for derived classes; in this class the body is empty.
        /// </summary>
        public virtual void Dispose(bool disposing)
        {

        }
        #endregion
        #region private function

        /// <summary>
        /// Encrypts t2 with a key derived from t1 and returns Base64 text.
        /// </summary>
        private string ENC(string t1, string t2)
        {
            // The MD5 digest of t1 is 16 bytes, which TripleDES takes as a two-part key; any
            // string t1 therefore gives a key of valid length.
            DES.Key = Hash.ComputeHash(System.Text.Encoding.ASCII.GetBytes(t1));
            // ECB needs no IV, so the key alone decides the output. Key and mode must be set
            // before CreateEncryptor, because the transform takes the settings current at that
            // moment.
            DES.Mode = System.Security.Cryptography.CipherMode.ECB;

            System.Security.Cryptography.ICryptoTransform DESEncrypt = DES.CreateEncryptor();

            byte[] Buffer = System.Text.Encoding.UTF8.GetBytes(t2);
            // The plaintext is encoded as UTF-8, and DEC decodes with UTF-8 too.
            return Convert.ToBase64String(DESEncrypt.TransformFinalBlock(Buffer, 0, Buffer.Length));
        }

        /// <summary>
        /// Reverses ENC with the same key derivation and mode.
        /// </summary>
        private string DEC(string t1, string t2)
        {
            DES.Key = Hash.ComputeHash(System.Text.Encoding.ASCII.GetBytes(t1));
            DES.Mode = System.Security.Cryptography.CipherMode.ECB;

            System.Security.Cryptography.ICryptoTransform DESDecrypt = DES.CreateDecryptor();

            try
            {
                byte[] Buffer = Convert.FromBase64String(t2);
                byte[] Buffer2 = DESDecrypt.TransformFinalBlock(Buffer, 0, Buffer.Length);
                return System.Text.Encoding.UTF8.GetString(Buffer2, 0, Buffer2.Length);
            }
            catch (Exception)
            {
                // Any failure, such as malformed Base64, bad padding or a wrong key, becomes an
                // empty string instead of an exception.
                return "";
            }

        }

        /// <summary>
        /// Turns each character into its code in uppercase hex, padded to two digits. Crypt only
        /// passes Base64 text and the separator, all below 0x80, so each character gives exactly
        /// two digits; for example, ";" becomes "3B".
        /// </summary>
        static private string EnHex(string data)
        {
            System.Text.StringBuilder r = new System.Text.StringBuilder();
            for (int i = 1; i <= data.Length; i++)
            {
                string h = Hex(Asc(Mid(data, i, 1)));
                if (h.Length < 2) h = "0" + h;
                r.Append(h);
            }
            return r.ToString();
        }

        /// <summary>
        /// Reads the text two hex digits at a time and turns each pair back into one character. An
        /// odd length makes the last Mid call throw, because Substring runs past the end.
        /// </summary>
        static private string DeHex(string data)
        {
            System.Text.StringBuilder r = new System.Text.StringBuilder();
            for (int i = 1; i <= data.Length; i=i+2)
            {
                // Mid is 1-based, so i = 1, 3, 5 reads the pairs at offsets 0, 2, 4.
                r.Append(Chr(ValHex(Mid(data, i, 2))));
            }
            return r.ToString();
        }

        static public int ValHex(string value)
        {
            return Convert.ToInt32(value, 16);
        }

        static public string Hex(int value)
        {
            return value.ToString("X");
        }

        /// <summary>
        /// Mid treats startIndex as 1-based: Mid("abcd", 2, 2) returns "bc". Substring throws when
        /// the range runs past the end.
        /// </summary>
        static public string Mid(string param, int startIndex, int length)
        {
            //start at the specified index in the string ang get N number of
            //characters depending on the lenght and assign it to a variable
            string result = param.Substring(startIndex - 1, length);
            //return the result of the operation
            return result;
        }

        static public string Mid(string param, int startIndex)
        {
            //start at the specified index and return all characters after it
            //and assign it to a variable
            string result = param.Substring(startIndex - 1);
            //return the result of the operation
            return result;
        }

        /// <summary>
        /// Returns the code of the first character, or 0 for an empty string.
        /// </summary>
        static public int Asc(string MyString)
        {
            int ReturnVal = 0;
            if (MyString.Length == 0)
                return 0;
            // Convert.ToChar(string) accepts only a single character, so longer input is cut down
            // to its first character first.
            if (MyString.Length > 1)
                MyString = MyString[0].ToString();
            ReturnVal = Convert.ToChar(MyString);
            System.Text.Encoding.ASCII.GetBytes(MyString);
            return ReturnVal;
        }

        static public char Chr(int code)
        {
            return Convert.ToChar(code);
        }

        static public string Chrs(int code)
        {
            return Convert.ToChar(code).ToString();
        }
        #endregion
        #region public methods
        /// <summary>
        /// Each call builds its own random key string, encrypts the data under it, encrypts that
        /// key string under the master key, and joins the two Base64 results with the separator
        /// before hex-encoding. The same input therefore normally gives a different output each
        /// time.
        /// </summary>
        public string Crypt(string StringData)
        {

            byte[] rndBytes = new byte[4];
            using (System.Security.Cryptography.RNGCryptoServiceProvider rng = new System.Security.Cryptography.RNGCryptoServiceProvider())
                rng.GetBytes(rndBytes);
            // The modulo and +1 keep the value between 1 and 65534. Its decimal text, for example
            // "4821", is the key that ENC hashes.
            string RndString = (BitConverter.ToUInt32(rndBytes, 0) % 65534 + 1).ToString();


            // Base64 output never contains ";", so the first separator in the decoded text always
            // marks the boundary between the two parts.
            return EnHex(ENC(RndString, StringData) + pSeparator + ENC(pMaster, RndString));


        }

        /// <summary>
        /// Undoes Crypt: it recovers the random key string with the master key, then decrypts the
        /// data with it. Because DEC swallows errors, a wrong master key or corrupted input gives
        /// an empty or wrong result instead of an exception.
        /// </summary>
        public string Decrypt(string StringData)
        {
            if (StringData.Length > 0)
            {
                string temp = DeHex(StringData);
                // Turns the 0-based IndexOf into the 1-based position that Mid expects. For
                // "AB;CD", IndexOf gives 2 and i is 3, so Mid(temp, 4) is "CD" and Mid(temp, 1, 2)
                // is "AB". With no separator, i is 0 and Mid(temp, 1, -1) throws.
                int i = (temp.IndexOf(pSeparator) + 1);
                // The part after the separator holds the random key string, encrypted under the
                // master key.
                string temp2 = DEC(pMaster, Mid(temp, i + 1));
                return DEC(temp2, Mid(temp, 1, i - 1));

            }

            return "";

        }

        /// <summary>
        /// Decodes as UTF-8. StringToBytes encodes as ASCII, so the two agree only for ASCII text.
        /// </summary>
        public static string BytesToString(byte[] b)
        {
            return System.Text.Encoding.UTF8.GetString(b, 0, b.Length);
        }

        public static byte[] StringToBytes(string s)
        {
            return System.Text.Encoding.ASCII.GetBytes(s);
        }
        #endregion
        #region fields

        /// <summary>
        /// One TripleDES instance for the whole object; ENC and DEC change its Key and Mode on
        /// every call.
        /// </summary>
        System.Security.Cryptography.TripleDESCryptoServiceProvider DES = new System.Security.Cryptography.TripleDESCryptoServiceProvider();
        System.Security.Cryptography.MD5CryptoServiceProvider Hash = new System.Security.Cryptography.MD5CryptoServiceProvider();

        /// <summary>
        /// Master key used to wrap the random key in Crypt and to unwrap it in Decrypt; both sides
        /// must use the same value.
        /// </summary>
        private string pMaster = "";
        /// <summary>
        /// Placed between the two Base64 parts in Crypt and searched for in Decrypt.
        /// </summary>
        private char pSeparator = ';';

        #endregion


        #region Inizializzatori e distruttori
        /// <summary>
        /// Leaves the master key empty; supply one through the other constructor.
        /// </summary>
        public XDS()
        {
            pMaster="";
        }

        /// <summary>
        /// The given key wraps the random key string of every Crypt call made on this instance.
        /// </summary>
        public XDS(string MasterKey)
        {
            pMaster =MasterKey;
        }
        #endregion


    }
}

#endregion
