using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace VelvoBex
{
    /// <summary>
    /// Walks DER/BER bytes by offset without building a tree. Every method takes the offset of a
    /// tag byte and reads its length octets in place.
    /// </summary>
    internal static class ASN1DERHelper
    {
        #region GET Position

        /// <summary>
        /// Restituisce la posizione del valore (value) di un tag appartenente a data; il tag di tipo SEQUENCE NEL CUI valore ha posizione sequencePosition.
        /// </summary>
        /// <param name="data">Dati (-Array di byte) contenente il tag.</param>
        /// <param name="sequencePosition">Posizione del tag.</param>
        /// <returns>Posizione del valore del tag.</returns>
        internal static int SequenceFirstTagPosition(byte[] data, int sequencePosition)
        {
            // 0x30 is the universal SEQUENCE tag with the constructed bit set. Any other byte
            // means the caller's navigation is off, so this throws rather than returning -1.
            if (data[sequencePosition] != 0x30)
            {
                throw new ASN1DERException("Atteso un tag SEQUENCE alla posizione: " + sequencePosition + ".");
            }

            // The first child of a SEQUENCE starts where its value starts, so the value offset is
            // also the offset of the first inner tag.
            return TagValueStartPosition(data, sequencePosition);
        }

        /// <summary>
        /// Restituisce la posizione del valore (value) di un tag appartenente a data; il tag di tipo SET NEL CUI valore ha posizione setPosition.
        /// </summary>
        /// <param name="data">Dati (-Array di byte) contenente il tag.</param>
        /// <param name="setPosition">Posizione del tag.</param>
        /// <returns>Posizione del valore del tag.</returns>
        internal static int SetFirstTagPosition(byte[] data, int setPosition)
        {
            // 0x31 is the universal SET tag with the constructed bit set.
            if (data[setPosition] != 0x31)
            {
                throw new ASN1DERException("Atteso un tag SET alla posizione: " + setPosition + ".");
            }

            return TagValueStartPosition(data, setPosition);
        }

        /// <summary>
        /// Restituisce la posizione del valore (value) di un tag di tipo CONTEXT SPECIFIC contextSpecificNumber appartenente a data; il tag di tipo CONTEXT SPECIFIC NEL CUI valore ha posizione contextSpecificPosition.
        /// </summary>
        /// <param name="data">Dati (-Array di byte) contenente il tag.</param>
        /// <param name="contextSpecificPosition">Posizione del tag.</param>
        /// <param name="contextSpecificNumber">Numero del CONTEXT SPECIFIC.</param>
        /// <returns>Posizione del valore del tag.</returns>
        internal static int ContextSpecificFirstTagPosition(byte[] data, int contextSpecificPosition, int contextSpecificNumber)
        {
            // 0xA0 + n is a constructed context-specific tag [n] in low-tag-number form, so this
            // only holds for n up to 30.
            if (data[contextSpecificPosition] != 0xA0 + contextSpecificNumber)
            {
                // Unlike the SEQUENCE and SET variants, a mismatch returns -1 instead of throwing.
                // Callers use this to probe for optional [0] and [1] fields.
                return -1;
            }

            // On a match, the position returned is where the tagged content starts.
            return TagValueStartPosition(data, contextSpecificPosition);
        }

        /// <summary>
        /// Restituisce la posizione del valore (value) del tag appartenente a data collocato in tagPosition.
        /// </summary>
        /// <param name="data">Dati (-Array di byte) contenente il tag.</param>
        /// <param name="tagPosition">Posizione del tag.</param>
        /// <returns>Posizione del valore del tag.</returns>
        internal static int TagValueStartPosition(byte[] data, int tagPosition)
        {
            // One tag byte plus the length octets. For example, a tag at 0 with length bytes 0x82
            // 0x01 0x2C gives 0 + 3 + 1 = 4. Multi-byte tag numbers are not supported.
            return tagPosition + TagValueLenghtBytesCount(data, tagPosition) + 1;
        }

        /// <summary>
        /// Restituisce la posizione del tag successivo a currentTagPosition appartenente a data.
        /// </summary>
        /// <param name="data">Dati ( -Array di byte) contenente il tag</param>
        /// <param name="currentTagPosition">Posizione del tag</param>
        /// <returns>Posizione del tag seguente.</returns>
        internal static int NextTagPosition(byte[] data, int currentTagPosition)
        {
            // The result is only valid if TagLength includes the header and, for indefinite forms,
            // the end-of-contents octets.
            int result = currentTagPosition + TagLength(data, currentTagPosition);

            // -1 marks "no sibling left". Callers chain this call, so a -1 fed back in fails on
            // the next array access.
            if (result >= data.Length)
            {
                result = -1;
            }

            return result;
        }

        /// <summary>
        /// Restituisce la lunghezza del tag in data collocato in tagPosition.
        /// </summary>
        /// <param name="data">Dati ( -Array di byte) contenente il tag</param>
        /// <param name="tagPosition">Posizione del tag</param>
        /// <returns>Lunghezza del tag.</returns>
        internal static int TagLength(byte[] data, int tagPosition)
        {
            // Every tag occupies at least a tag byte and one length byte.
            int result = 2;
            int lengthBytes = TagValueLenghtBytesCount(data, tagPosition);

            // Long form: the first length byte is 0x80 + k, followed by k big-endian length bytes.
            // The count returned here is 1 + k.
            if (lengthBytes > 1) // Long form length
            {
                long valueLength = 0;

                for (int i = 1; i < lengthBytes; i++)
                {
                    // For example, with 0x82 0x01 0x2C, valueLength = 1 * 256 + 44 = 300.
                    valueLength = valueLength * 256 + data[tagPosition + 1 + i];

                    // Checking inside the loop stops a length that claims more than the whole
                    // buffer before the later int cast can overflow.
                    if (valueLength > data.Length)
                    {
                        throw new ASN1DERException("Lunghezza non valida per il tag alla posizione: " + tagPosition + ".");
                    }
                }

                // For 0x82 0x01 0x2C this adds the 2 extra length bytes, then the 300 value bytes,
                // for a total of 304.
                result += lengthBytes - 1;
                result += (int)valueLength;
            }
            else if (data[tagPosition + 1] != 0x80) // Definite-length primitive data value
            {
                // Short form: the byte itself is the value length, from 0 to 127.
                result += data[tagPosition + 1];
            }
            else if (data[tagPosition + 2] == 0x04) // Indefinite-length octet string constructed by the concatenation of primitive octet string data values. 
            {
                // Skips whole octet chunks until one starts with 00 00, so zero bytes inside a
                // chunk's content are not taken as the end-of-contents marker.
                int index = 2;

                try
                {
                    while ((data[tagPosition + index] != 0x00) || (data[tagPosition + index + 1] != 0x00))
                    {
                        int next = NextTagPosition(data, tagPosition + index);

                        if (next == -1)
                        {
                            throw new IndexOutOfRangeException();
                        }

                        index = next - tagPosition;
                    }
                }
                catch (IndexOutOfRangeException)
                {
                    // The scan ran off the array without finding the 00 00 end-of-contents marker.
                    throw new ASN1DERException("Fine dei dati inattesa per il tag Octet String alla posizione: " + tagPosition + ".");
                }

                // index ends on the first 00, so the two end-of-contents bytes are counted through
                // the initial result of 2.
                result += index;
            }
            else // Indefinite-form primitive data value
            {
                // Indefinite length for other content: skips whole child tags until one starts
                // with 00 00. This recurses through TagLength, so nested indefinite children are
                // handled.
                int index = tagPosition + 2;
                // il ciclo do non va bene perchè nel caso volessimo rimanere alla posizione del tag (tagPosition)
                // con il ciclo do-while dovremmo o inizializzare index uguale a tagPosition o fare una copia di 
                // tutto l'array in un'altro array e modificherebbe il tempo di esecuzione.
                try
                {
                    // Reading index + 1 can step past the end. The catch turns that into a parse
                    // error.
                    while ((data[index] != 0x00) || (data[index + 1] != 0x00))
                    {
                        index = NextTagPosition(data, index);

                        if (index == -1)
                        {
                            // Rethrown as an index error so that a missing end marker and a
                            // truncated child produce the same message.
                            throw new IndexOutOfRangeException();
                        }
                    }
                }
                catch (IndexOutOfRangeException)
                {
                    throw new ASN1DERException("Fine dei dati inattesa per il tag alla posizione: " + tagPosition + ".");
                }

                // index is absolute, so the header-relative size is index - tagPosition. The 2
                // already in result covers the end-of-contents bytes.
                result += index - tagPosition;
            }

            // Final bound: the tag must fit between tagPosition and the end of the data.
            if (result < 2 || result > data.Length - tagPosition)
            {
                throw new ASN1DERException("Lunghezza non valida per il tag alla posizione: " + tagPosition + ".");
            }

            return result;
        }

        /// <summary>
        /// Restituisce il Value del tag in data collocato in tagPosition.
        /// </summary>
        /// <param name="data">Dati ( -Array di byte) contenente il tag</param>
        /// <param name="tagPosition">Posizione del tag</param>
        /// <returns>Value del tag.</returns>
        internal static byte[] TagValue(byte[] data, int tagPosition)
        {
            int valueStart = TagValueStartPosition(data, tagPosition);
            // The value length is the total length minus the header. For indefinite tags, the 2
            // end-of-contents bytes are removed next.
            int valueLenght = TagLength(data, tagPosition) - (valueStart - tagPosition);

            // 0x80 as the length byte means indefinite length. The trailing 00 00 is not part of
            // the value.
            if (data[tagPosition + 1] == 0x80)
            {
                valueLenght -= 2;
            }

            // A zero-length value gives an empty array, not null.
            byte[] result = new byte[valueLenght];

            Array.Copy(data, valueStart, result, 0, valueLenght);

            return result;
        }

        /// <summary>
        /// Restituisce il numero di bytes usati dal tag per rappesentare il lenght
        /// </summary>
        /// <param name="data">Dati ( -Array di byte) contenente il tag</param>
        /// <param name="tagPosition">Posizione del tag</param>
        /// <returns>Numero di bytes del lenght del tag.</returns>
        internal static int TagValueLenghtBytesCount(byte[] data, int tagPosition)
        {
            int result = 1;
            // Bit 7 set marks long form. 0x80 itself gives 1 + 0 = 1, so indefinite tags have a
            // one-byte header length here.
            if (data[tagPosition + 1] > 127) // Long form length
            {
                // For example, 0x82 gives 1 + 2 = 3 bytes of length encoding.
                result += data[tagPosition + 1] - 128;
            }

            return result;
        }

        /// <summary>
        /// Restituisce il valore del lenght del tag in tagPosition sui dati data.
        /// </summary>
        /// <param name="data">Dati ( -Array di byte) contenente il tag</param>
        /// <param name="tagPosition">Posizione del tag</param>
        /// <returns>Lunghezza del value del tag.</returns>
        internal static int TagValueLenght(byte[] data, int tagPosition)
        {
            // Total tag length minus the tag byte and the length octets.
            int result = TagLength(data, tagPosition) - (1 + TagValueLenghtBytesCount(data, tagPosition));

            if (data[tagPosition + 1] == 0x80)
            {
                result -= 2;
            }

            return result;
        }

        /// <summary>
        /// Restituisce la lunghezza in byte che deve avere un tag (con value di lunghezza pari a valueLength) in DER.
        /// </summary>
        /// <param name="valueLength">Lunghezza del value del tag.</param>
        /// <returns>Array di Byte rapprestante la lunghezza.</returns>
        internal static byte[] DerValueLength(int valueLength)
        {
            // Short form for 0 to 127, for example 100 becomes the single byte 0x64.
            if (valueLength <= 127)
            {
                // Element [0] of BitConverter.GetBytes is the low byte on the little-endian
                // platforms .NET Framework runs on.
                return new byte[] { BitConverter.GetBytes(valueLength)[0] };
            }

            List<byte> derTagValueLenght = new List<byte>();

            int tmpLength = valueLength;

            // Builds big-endian bytes by inserting each low byte at the front. For example, 300
            // becomes 0x01 0x2C. A negative input would never reach here because it is 127 or
            // less.
            do
            {
                derTagValueLenght.Insert(0, BitConverter.GetBytes(tmpLength % 256)[0]);
                tmpLength /= 256;
            } while (tmpLength != 0);

            // Prefixes 0x80 + byte count, so 300 is encoded as 0x82 0x01 0x2C. This is minimal DER
            // as long as there are no leading zero bytes, and the loop never produces them.
            derTagValueLenght.Insert(0, BitConverter.GetBytes(128 + derTagValueLenght.Count)[0]);

            return derTagValueLenght.ToArray();
        }

        #endregion


        /// <summary>
        /// Restituisce true se il tag (al momento della chiamata alla funzione) è un oid.
        /// </summary>
        /// <param name="oidString">L'oidString rappresentativo dell'oid.</param>
        /// <param name="data">Dati ( -Array di byte) contenente il tag</param>
        /// <param name="oidTagPosition">Posizione del tag</param>
        /// <returns>True se il tag è un oid.</returns>
        internal static bool IsOID(string oidString, byte[] data, int oidTagPosition)
        {
            // CryptoConfig.EncodeOID returns the full DER OBJECT IDENTIFIER, including the 0x06
            // tag and length. oidTagPosition must therefore point at the tag byte, not at the
            // value.
            byte[] oidValue = CryptoConfig.EncodeOID(oidString);

            for (int i = 0; i < oidValue.Length; i++)
            {
                // Reads past the end of data if the OID would extend beyond it. An out-of-range
                // index throws instead of returning false.
                if (data[oidTagPosition + i] != oidValue[i])
                {
                    return false;
                }
            }

            return true;
        }


        /// <summary>
        /// Comparazione tra Array di Byte.
        /// </summary>
        /// <param name="data1">Array di Byte.</param>
        /// <param name="data2">Array di Byte.</param>
        /// <returns>True se gli array sono uguali, false altrimenti.</returns>
        internal static bool Equals(byte[] data1, byte[] data2)
        {
            // Arrays of different lengths differ, so no element loop is needed.
            if (data1.Length != data2.Length)
            {
                return false;
            }

            for (int i = 0; i < data1.Length; i++)
            {
                if (data1[i] != data2[i])
                {
                    return false;
                }
            }

            return true;
        }
    }
}
