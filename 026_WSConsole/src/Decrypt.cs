/*
 * Reverses a position-dependent character substitution. Each input character is looked up in the
 * table row for its position and replaced by the character at the same index of a fixed reference
 * set. The rows are the same character set rotated by different amounts, so each position applies
 * its own shift. A character not found in its row logs an error and makes the whole result empty.
 */
using System;

internal class Decrypt
{
    /// <summary>
    /// Holds one row per input position: row i is used only for the character at index i, so an
    /// input can have at most as many characters as there are rows (20).
    /// </summary>
    string[] _TabDecrypt = new string[]
                        {@"ABCDEFGHIJKLMNOPQRSTUVWXYZ[\]^_`abcdefghijklmnopqrstuvwxyz{|}~!#$%()*+,-. /0123456789:;=?@"
                        ,@"FGHIJKLMNOPQRSTUVWXYZ[\]^_`abcdefghijklmnopqrstuvwxyz{|}~!#$%()*+,-. /0123456789:;=?@ABCDE"
                        ,@"MNOPQRSTUVWXYZ[\]^_`abcdefghijklmnopqrstuvwxyz{|}~!#$%()*+,-. /0123456789:;=?@ABCDEFGHIJKL"
                        ,@"RSTUVWXYZ[\]^_`abcdefghijklmnopqrstuvwxyz{|}~!#$%()*+,-. /0123456789:;=?@ABCDEFGHIJKLMNOPQ"
                        ,@"WXYZ[\]^_`abcdefghijklmnopqrstuvwxyz{|}~!#$%()*+,-. /0123456789:;=?@ABCDEFGHIJKLMNOPQRSTUV"
                        ,@"\]^_`abcdefghijklmnopqrstuvwxyz{|}~!#$%()*+,-. /0123456789:;=?@ABCDEFGHIJKLMNOPQRSTUVWXYZ["
                        ,@"abcdefghijklmnopqrstuvwxyz{|}~!#$%()*+,-. /0123456789:;=?@ABCDEFGHIJKLMNOPQRSTUVWXYZ[\]^_`"
                        ,@"fghijklmnopqrstuvwxyz{|}~!#$%()*+,-. /0123456789:;=?@ABCDEFGHIJKLMNOPQRSTUVWXYZ[\]^_`abcde"
                        ,@"klmnopqrstuvwxyz{|}~!#$%()*+,-. /0123456789:;=?@ABCDEFGHIJKLMNOPQRSTUVWXYZ[\]^_`abcdefghij"
                        ,@"pqrstuvwxyz{|}~!#$%()*+,-. /0123456789:;=?@ABCDEFGHIJKLMNOPQRSTUVWXYZ[\]^_`abcdefghijklmno"
                        ,@"uvwxyz{|}~!#$%()*+,-. /0123456789:;=?@ABCDEFGHIJKLMNOPQRSTUVWXYZ[\]^_`abcdefghijklmnopqrst"
                        ,@"z{|}~!#$%()*+,-. /0123456789:;=?@ABCDEFGHIJKLMNOPQRSTUVWXYZ[\]^_`abcdefghijklmnopqrstuvwxy"
                        ,@"!#$%()*+,-. /0123456789:;=?@ABCDEFGHIJKLMNOPQRSTUVWXYZ[\]^_`abcdefghijklmnopqrstuvwxyz{|}~"
                        ,@"()*+,-. /0123456789:;=?@ABCDEFGHIJKLMNOPQRSTUVWXYZ[\]^_`abcdefghijklmnopqrstuvwxyz{|}~!#$%"
                        ,@",-. /0123456789:;=?@ABCDEFGHIJKLMNOPQRSTUVWXYZ[\]^_`abcdefghijklmnopqrstuvwxyz{|}~!#$%()*+"
                        ,@"0123456789:;=?@ABCDEFGHIJKLMNOPQRSTUVWXYZ[\]^_`abcdefghijklmnopqrstuvwxyz{|}~!#$%()*+,-. /"
                        ,@"56789:;=?@ABCDEFGHIJKLMNOPQRSTUVWXYZ[\]^_`abcdefghijklmnopqrstuvwxyz{|}~!#$%()*+,-. /01234"
                        ,@":;=?@ABCDEFGHIJKLMNOPQRSTUVWXYZ[\]^_`abcdefghijklmnopqrstuvwxyz{|}~!#$%()*+,-. /0123456789"
                        ,@"?@ABCDEFGHIJKLMNOPQRSTUVWXYZ[\]^_`abcdefghijklmnopqrstuvwxyz{|}~!#$%()*+,-. /0123456789:;="
                        ,@"DEFGHIJKLMNOPQRSTUVWXYZ[\]^_`abcdefghijklmnopqrstuvwxyz{|}~!#$%()*+,-. /0123456789:;=?@ABC"
                        };
    /// <summary>
    /// This is the output alphabet: a character found at index k of a row decodes to the character
    /// at index k here. For example, 'A' at position 0 is at index 0 of row 0, so it decodes to
    /// '!'.
    /// </summary>
    string _TabSet = @"!#$%()*+,-. /0123456789:;=?@ABCDEFGHIJKLMNOPQRSTUVWXYZ[\]^_`abcdefghijklmnopqrstuvwxyz{|}~";
    public Decrypt()
    {}
    public string MakeDecrypt(string Stringa)
    {
        // Empty input returns empty at once, without logging.
        if (Stringa.Length == 0)
        {
            return string.Empty;
        }
        int _index;
        string _output = string.Empty;
        // Decrypt the string.
        for (int i = 0; i < Stringa.Length; i++)
        {
            // IndexOf returns -1 when the character is not in row i; the Substring below then
            // throws, and the catch turns that into an empty result.
            _index = _TabDecrypt[i].IndexOf(Stringa.Substring(i, 1) );
            try
            {
                _output += _TabSet.Substring(_index, 1);
            }
            catch (System.Exception) 
            {
                LogManager.WriteErrorMsg("Si è verificato un errore in decryptazione password");
                return string.Empty;
            }
        }
        // Trim removes whitespace at both ends of the decoded text, so decoded spaces in those
        // places are lost.
        return _output.Trim();
    }
}
