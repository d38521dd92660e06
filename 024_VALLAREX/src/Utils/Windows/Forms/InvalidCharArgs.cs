/*
 * Event data carrying the single character that a text box blocked from being typed.
 */
namespace VALLAREX.Utils.Windows.Forms
{
    using System.Windows.Forms;
    using System;

    public class InvalidCharArgs : EventArgs
    {
        char _invalidchar;

        public InvalidCharArgs(char pChar)
            : base()
        {
            _invalidchar = pChar;
        }
        public char InvalidChar
        {
            get
            {
                return _invalidchar;
            }
        }
    }
}
