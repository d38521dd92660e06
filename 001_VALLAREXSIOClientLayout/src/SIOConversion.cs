using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using VALLAREX.SIO.Client.Libraries.Utilities;

namespace VALLAREX.SIO.Client.Layout
{
	/// <summary>
	/// Class to manage the conversion of SIO fields.
	/// </summary>
	public class SIOConversion {
		/// <summary>
		/// Convert an 'Comp3' field format into an Ascii number format
		/// </summary>
		/// <param name="pNumComp3">Comp3 field</param>
		/// <returns>return the Ascii format for the first pData.Lenght digits plus the sign (if it's present')</returns>
		public static byte[] ByteComp3ToAsciiNum(byte[] pNumComp3) {
			string nNum = "";
			for (int nIndex = 0; nIndex < pNumComp3.Length; nIndex++) {
				// Each packed byte holds two decimal digits, high nibble first; the low nibble may
				// instead be the sign, which ends the number. Example: bytes 0x12 0x3C give
				// "123+".
				nNum += (char) (48 + ((pNumComp3[nIndex] & 0xF0) >> 4));
                int nFirst = pNumComp3[nIndex] & 0x0F;
				if (nFirst >= 0 && nFirst <= 9)
					nNum += (char) (48 + nFirst);
				else if (nFirst == 12) {
					nNum += '+';
					break;
				} else if (nFirst == 13) {
					nNum += '-';
					break;
				} else {
					// Any low nibble other than 0-9, C (12) or D (13) is written as '=' and the
					// scan stops there, so trailing bytes after a sign nibble are never read.
					nNum += '=';
					break;
				}
			}
			return Utils.StringToBA(nNum,true);
		}

		/// <summary>
		/// convert an ascii 'numeric' field ( "0","1",...,"9") into an 'Comp3' field
		/// </summary>
		/// <param name="pNumByte">(ASCII - Numeric) field</param>
		/// <param name="pDim">array dimension</param>
		/// <returns>return the 'Comp3' </returns>
		public static byte[] ByteAsciiNumToComp3(byte[] pNumByte, int pDim) {
			byte[] nComp3 = new byte[pDim / 2];
			byte nTmp;
			bool nLower = true;
			// Digits are filled from the right, low nibble first, then high nibble before moving
			// one byte left. The result has pDim / 2 bytes, so an odd pDim drops one digit; extra
			// leading input digits are ignored once k goes below zero.
			for (int k = nComp3.Length - 1, i = pNumByte.Length - 1; i >= 0 && k >= 0; i--) {
				if (pNumByte[i] >= '0' && pNumByte[i] <= '9')
					nTmp = (byte)(pNumByte[i] - '0');
				else if (pNumByte[i] == '+')
					nTmp = (byte)12;
				else if (pNumByte[i] == '-')
					nTmp = (byte)13;
				else
					nTmp = (byte)15;

                if (nLower)
					nComp3[k] = nTmp;
				else
					nComp3[k--] |= (byte)(nTmp << 4);

				nLower = !nLower;
			}
			return nComp3;
		}

		/// <summary>
		/// Format a SispcField type 'Date' as a string.
		/// </summary>
        /// <param name="pField">Sispac field</param>
		/// <param name="pCobolField">ascii 'Year2000' formatted date </param>		
		/// <returns>the 'year2000' formatted cobol date</returns>
		private static byte[] Year2000DateDisplayFormat(SispacField pField, byte[] pCobolField) {
			string nCobolField = Utils.BAToStringRaw(pCobolField);
			// Blanks count as zeros, and a short value is right-padded with zeros to pField.Len
			// before the fixed-position edits below.
			nCobolField = nCobolField.Replace(' ', '0');
			while (nCobolField.Length < pField.Len) {
				nCobolField += "0";
			}

			switch (pField.Specie) {
				case 3: //Y2000DD			
					switch (pField.Len) {
						case 4:
							switch (pField.Decimali) {
								case 0:
									nCobolField = nCobolField.Insert(2, "/");
									break;
								case 1:
									// With one decimal the middle two digits are dropped before
									// the slash is placed. Example: "1203" with Len 4 becomes
									// "12/".
									nCobolField = nCobolField.Remove(2, 2);
									nCobolField = nCobolField.Insert(2, "/");
									break;
								case 2:
									// With two decimals the first and the third pair are dropped,
									// so positions shift after each Remove and the order of these
									// calls matters.
									nCobolField = nCobolField.Remove(0, 2);
									nCobolField = nCobolField.Remove(2, 2);
									nCobolField = nCobolField.Insert(2, "/");
									break;
								default:
									break;
							}
							break;
						case 6:
							nCobolField = nCobolField.Insert(2, "/");
							break;
						case 8:
							nCobolField = nCobolField.Insert(4, "/");
							break;
						default:
							break;
					}
					break;
				case 4: //YYMMDD
					switch (pField.Len) {
						case 6:
							if (pField.Decimali == 1){
								// The two characters at positions 4-5 are dropped first, so only
								// two slashes are added. Example: "241231" becomes "24/12".
								nCobolField = nCobolField.Remove(4, 2);
								nCobolField = nCobolField.Insert(2, "/");
								nCobolField = nCobolField.Insert(5, "/");
							} else {
								nCobolField = nCobolField.Insert(2, "/");
								nCobolField = nCobolField.Insert(5, "/");
							}
							break;
						case 8:
							nCobolField = nCobolField.Insert(2, "/");
							nCobolField = nCobolField.Insert(5, "/");
							break;
						default:
							break;
					}
					break;
				case 5: //YYDDD
					// Only the first two characters are dropped; no slash is inserted for this
					// kind.
					nCobolField = nCobolField.Remove(0, 2);
					break;
				default:
					break;
			}
			return Utils.StringToBA(nCobolField,false);
		}		

		/// <summary>
		/// This cut the year from first 2 ascii char and append a thwo digts string according with the value of first 2 digits 
		/// </summary>
		/// <param name="pData">is the ascii codo to analize </param>		
		/// <returns>the 'year2000' style modified date</returns>
		private static string ModifyYear(int nCar, string pData, int pos) {
			string nResult;

			// controllo che ci sia almeno un carattere diverso da 0
			bool nFound = false;
			// An all-zero value stands for "no date" and is returned as nCar zeros instead of
			// being expanded.
			for (int i = 0; i < pData.Length; i++)
				if (pData[i] != '0')
					nFound = true;

			if (!nFound) // i campi sono tutti zero-> data non a video
			{
				nResult = new string('0', nCar);
				return nResult;
			}

			nResult = pData.Substring(0, pos);
			// Int32.Parse throws if the two characters at pos are not digits.
			int tif = Int32.Parse(pData.Substring(pos, 2));
			// Two-digit years 00-48 get century 20, 49-99 get 19. Example: "481231" becomes
			// "20481231", "491231" becomes "19491231".
			if (tif < 49) {
				nResult += "20";
			} else {
				nResult += "19";
			}

			// Substring(pos) keeps the two year digits, so the result is two characters longer
			// than pData.
			nResult += pData.Substring(pos);
			return nResult;
		}

		/// <summary>
		/// Convert ascii date formatted array into the specific SIO 'Specie'
		/// </summary>
        /// <param name="pField">is the File Infomation of the field  </param>
		/// <param name="pField2">is the ascii byte codec of the modified date </param>	
		/// <returns>Year2000 formatted cobol date</returns>
		private static byte[] Year2000DateAcceptFormat(SispacField pField, byte[] pField2) {			
			bool pack = false;
			if (pField.IsNumComp3())
				pack=true;

			string pData = Utils.BAToString(pField2);
			pData = pData.Replace("/", "");
			pData = pData.Replace(' ', '0');       //Questa e' la vecchia modifica della gestione tasto ERASE INPUT su normal SIO. La mantengo.

			while (pData.Length < pField.Len) {
				pData += "0";
			}
			
			switch (pField.Specie) {
				case 3: //Y2000DD			
					switch (pField.Len) {
						case 4:
							switch (pField.Decimali) {
								case 0:
									break;
								case 1:
									pData = ModifyYear(2*3, pData, 2);
									break;
								case 2:
                                    // The second call runs on the already expanded string, so
                                    // position 4 refers to the text after the first century was
                                    // inserted.
                                    pData = ModifyYear(2 * 4, pData, 0);
                                    pData = ModifyYear(2 * 4, pData, 4);
									break;
								default:
									break;
							}
							break;
						default:
							break;
					}
					break;
				case 4: //YYMMDD

					if (pField.Decimali==1) {
                        pData = ModifyYear(2 * 4, pData, 4);
					}

					break;
				case 5: //YYDDD
                    pData = ModifyYear(2 * 2, pData, 0);
					break;
				default:
					break;
			}
		

			// Se si tratta di campi compressi aggiungo sempre il segno
			if (pField.IsNumComp3()) {
				// Packed dates always get '=' as the sign character, and a leading zero pads to an
				// even length so the digits fill whole bytes.
				pData += '=';
				if (pData.Length %2 !=0)
					pData = pData.Insert(0, "0");
			}
			return Utils.StringToBA(pData, pack);
		}

		/// <summary>
		/// Convert Zoned Cobol Field Format in a Zoned Ascii display format
		/// </summary>
        /// <param name="pField">is the File Infomation of the field  </param>   
		/// <param name="pCobolField">is the Zoned Cobol Num Format</param>	
		/// <param name="pSioValuta">applies the currency conversion</param>
		/// <returns></returns>
		private static byte[] FormatNumberDisplay(SispacField pField, byte[] pCobolField, bool pSioValuta) {
			int length = pCobolField.Length;
			string result = "";
			string sign = "+";
			bool packed = false;
			if (pField.IsNumComp3())
				packed = true;

			// controllo segno 
			if (pField.IsSegnoVisibile() || pField.IsNumValutaSegnoNonVisibile()) {
				// For packed values the trailing sign character is excluded from the digits by
				// shortening length.
				if (pField.IsNumComp3()) {
					if (pCobolField[length - 1] == '-')
						sign = "-";
					length--;
				} else if (pCobolField[length - 1] > '9') { // 0xH e 0xI ma non 0xJ L R Segno negativo NN si instende che è contenuto
					// For zoned values a last byte above '9' carries a negative sign; subtracting
					// 64 turns 'A'..'I' back into '1'..'9'.
					pCobolField[length - 1] -= 64;  // 'A' to 'I' ma non 'J'
					sign = "-";
				}
			}

            if (pField.IsNumValuta() && SIOEndCall.GestioneCampiValuta()) {
                string pst = "";
                pst = Utils.BAToStringRaw(pCobolField, length);
                if (!pField.IsNumComp3())
                    pst = pst.Substring(1);

                if (pSioValuta)
                    SIOEndCall.SioValuta('1', ref pst);
                
                pCobolField = Utils.StringToBA(pst, packed);
                length = pCobolField.Length;
            }

			bool zeroIniziale = true;
            // Only the integer part is scanned here; the last Decimali characters are appended
            // after the comma below.
            for (int i = 0; i < length - pField.Decimali; i++) {
				char c = (char) pCobolField[i];

				// Leading zeros are dropped unless the field is of character type; an all-zero
				// integer part ends up as "0".
				if (!pField.IsNumCarattere()) {
					if (zeroIniziale) { //togliamo gli zeri iniziali
						if (c == '0')
							continue;
						zeroIniziale = false;
					}
				}

				// A dot is placed before each group of three integer digits counted from the
				// comma. Example: "1234567" with no decimals becomes "1.234.567".
				if (pField.IsNumPunti() && (length - pField.Decimali - i) % 3 == 0 && result != "") {
					result += '.';
				}
				result += c;
			}
			if (result.Length == 0) {
				result = "0";
			}
			
            if (pField.Decimali != 0) {
				result += ",";
				for (int i = length - pField.Decimali; i < length; i++) {
					result += (char) pCobolField[i];
				}
			}
			if (pField.IsSegnoVisibile()) {
				if (pField.IsSegnoDestra()) {
					result += sign;
				} else {
					result = result.Insert(0, sign);
				}
			}
			return Utils.StringToBA(result, packed);
		}

		private static byte[] FormatNumberDisplay(SispacField pField, byte[] pCobolField) {
			return FormatNumberDisplay(pField, pCobolField, true);
		}

		/// <summary>
        /// Format a a field in a 'Zoned Ascii Format' into a Zoned Ascii display format
		/// </summary>
        /// <param name="pField">is the File Infomation of the field  </param> 
		/// <param name="pField2">is the 'Ascii Display' string </param>	
		/// <param name="pSioValuta">applies the currency conversion</param>
		/// <returns></returns>
		private static byte[] FormatNumberAccept(SispacField pField, byte[] pField2, bool pSioValuta) {
			byte[] pConvertedByte;
			char pSegno = '+';
			int pTmp;
			bool pack = false;
			if (pField.IsNumComp3())
				pack = true;

			string pData = Utils.BAToString(pField2);
			// Dots are removed as thousands separators; the comma position sets how many zeros are
			// appended to reach Decimali decimals.
			pData = pData.TrimStart(' ');
			
			// la virgola non viene mai considerata a video se c'e', viene compensata aggiungendo degli zeri finali
			if (pData.Length > 0 && pField.IsSegnoVisibile()) {
				// trovo posizione segno
				if (pField.IsSegnoDestra()) {
					pTmp = pData.Length - 1;
				} else {
					pTmp = 0;
				}

				// The sign is only taken from the side the field shows it on; otherwise it stays
				// '+'.
				if (pData[pTmp] == '-' || pData[pTmp] == '+') {
					pSegno = pData[pTmp];
					pData = pData.Remove(pTmp, 1);
				}
			}
			pData = pData.Replace(".", "");

			if (pField.Decimali > 0) {
				if ((pTmp = pData.IndexOf(',')) != -1) {
					pData = pData.Replace(",", "");
					// Missing decimal digits are added as trailing zeros. Example: "12,5" with
					// Decimali 2 gives "125" then "1250".
					pTmp = pField.Decimali - (pData.Length - pTmp);
				} else {
					pTmp = pField.Decimali;
				}
				for (int i = 0; i < pTmp; i++) {
					pData += "0";
				}
			}
			if (pData.Length < pField.Len) {
				bool aeditato = true;
				if (pField.IsAlfaNumericoEditato()) {
					int k = 0;
					// fino a quando incontro solo spazi  scorro avanti
					for (; k < pData.Length; k++) {
						if (pData[k] != ' ')
							break;
					}
					// controllo se i caratteri rimanenti sono numeri
					for (; k < pData.Length; k++) {
						if (pData[k] < '0' || pData[k] > '9') {
							aeditato = false;
							break;
						}
					}
				}

				int olf = pData.Length;
				for (int i = 0; i < pField.Len - olf; i++) { // completiamo la stringa con gli zeri a sinistra
					// An edited alphanumeric field whose text is not only leading spaces then
					// digits is padded with spaces; all other fields are padded with zeros on the
					// left.
					if (pField.IsAlfaNumericoEditato() && !aeditato) {
						pData = pData.Insert(0, " ");
					} else {
						pData = pData.Insert(0, "0");
					}
				}
			}

            if (pField.IsNumValuta() && SIOEndCall.UnitaInputEuro()) {
                pData = pData.Insert(0, "0");
            }

            if (pSioValuta && pField.IsNumValuta() && SIOEndCall.GestioneCampiValuta()) {
                SIOEndCall.SioValuta('2', ref pData);
            }

			if (pField.IsNumComp3()) {
				if (pField.IsSegno()) {
					pData += pSegno;
				} else {
					pData += '=';
				}
				// A leading zero keeps the packed length even once the sign character is added.
				if (pData.Length % 2 != 0)
					pData = pData.Insert(0, "0");
				pConvertedByte = Utils.StringToBA(pData, pack);
			} else {
				pConvertedByte = Utils.StringToBA(pData, pack);
				if (pField.IsSegnoVisibile() && pSegno == '-')
					pConvertedByte[pConvertedByte.Length - 1] += 64;
			}
			return pConvertedByte;
		}

		private static byte[] FormatNumberAccept(SispacField pField, byte[] pField2) {
			return FormatNumberAccept(pField, pField2, true);
		}

		/// <remarks>
		///Utilizzata per la conversione di dati da forma cobol a Ascii display
		/// </remarks>
		/// <param name="field">is the File Infomation of the field  </param> 
		/// <param name="pCobolField2">specifies the COBOL data to be trasformed</param>	
		/// <param name="pSioValuta">applies the currency conversion</param>
		/// <returns>the display formatted data</returns>
		public static byte[] CobolToDisplayFormat(SispacField field, byte[] pCobolField2, bool pSioValuta) {
			byte[] nWrk = (byte[]) pCobolField2.Clone();
			if (!field.IsNum())
				return nWrk;
			if (field.IsNumComp3()) {
				nWrk = ByteComp3ToAsciiNum(nWrk);
				// For an even Len the packed form holds one extra leading digit, which is dropped
				// here.
				if (field.Len % 2 == 0)
					nWrk = Utils.BASub(nWrk, 1, nWrk.Length - 1);
				// When the sign is not shown, a trailing sign character is dropped from the
				// digits.
				if (!field.IsSegnoVisibile() && !Char.IsDigit((char) nWrk[nWrk.Length - 1]))
					nWrk = Utils.BASub(nWrk, 0, nWrk.Length - 1);
			}
			if (field.IsNumData())
				return Year2000DateDisplayFormat(field, nWrk);
			return FormatNumberDisplay(field, nWrk, pSioValuta);
		}

		public static byte[] CobolToDisplayFormat(SispacField field, byte[] pCobolField2) {
			return CobolToDisplayFormat(field, pCobolField2, true);
		}

        /// <remarks>
        ///Utilizzata per la conversione di dati da Accept a forma cobol
        /// </remarks>
        /// <param name="field">is the File Infomation of the field  </param> 
		/// <param name="pField">specifies the data in Accept form to be trasformed</param>	
		/// <param name="pSioValuta">applies the currency conversion</param>
		/// <returns>the COBOL formatted data</returns>
		public static byte[] AcceptToCobolFormat(SispacField field, byte[] pField, bool pSioValuta) {
			// i campi alfanumerici servono per ripulire l'eventuale entrata di spazi bianchi
			if (!field.IsNum() && !field.IsAlfaNumericoEditato()) {
				// Non-numeric fields are only right-padded with blanks to Len; longer input is
				// returned as it is.
				if (pField.Length < field.Len) {
					byte[] nPack = new byte[field.Len];
					pField.CopyTo(nPack, 0);
					for (int i = pField.Length; i < field.Len; i++) {
						nPack[i] = (byte) ' ';
					}
					return nPack;
				}
				return pField;
			}
			byte[] pWrk;
			if (field.IsNumData()) {
				pWrk = Year2000DateAcceptFormat(field, pField);
			} else {
				pWrk = FormatNumberAccept(field, pField, pSioValuta);                
			}
			if (field.IsNumComp3())
				return ByteAsciiNumToComp3(pWrk, pWrk.Length);
			return pWrk;		
		}

		public static byte[] AcceptToCobolFormat(SispacField field, byte[] pField) {
			return AcceptToCobolFormat(field, pField, true);
		}

		/// <remarks>
		///Utilizzata per la conversione di dati da Ascii display a forma cobol
		/// </remarks>
		/// <param name="pField">specifies the data in Accept form to be trasformed</param>	
		/// <returns>the COBOL formatted data </returns>
		public static byte[] AcceptToDisplayFormat(SispacField field, byte[] pField) {
			// Currency conversion is turned off in both directions so the round trip only
			// normalizes the typed text.
			byte[] nAcceptDisp = AcceptToCobolFormat(field, pField, false);
			byte[] nDispAscii = CobolToDisplayFormat(field, nAcceptDisp, false);
			return nDispAscii;			
		}
	}
}
