/*
 * A text box that filters typed characters in OnKeyPress and raises InvalidChar for each one it
 * blocks. The filter is either a caller-supplied reject list or, when none is set, a rule allowing
 * only letters, digits and four listed control codes.
 */
namespace VALLAREX.Utils.Windows.Forms
{
    using System;
    using System.Windows.Forms;
    using System.Collections.Generic;

    public class PasswordBox : TextBox
    {
        public event InvalidCharHandler InvalidChar;
        private List<char> m_RejectedChars;

        public PasswordBox()
            : base()
        {
        }
        public void RejectedChars(List<char> pRejectedChars)
        {
            // Keeps the caller's list object itself, so later changes to it take effect; passing
            // null restores the letters-and-digits rule.
            this.m_RejectedChars = pRejectedChars;
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (this.m_RejectedChars != null)
            {
                if (m_RejectedChars.Contains(e.KeyChar))
                {
                    // Setting Handled stops the character reaching the text. With a list, only
                    // listed characters are blocked, so punctuation passes unless it is listed.
                    e.Handled = true;
                    if (this.InvalidChar != null)
                    {
                        this.InvalidChar(this, new InvalidCharArgs(e.KeyChar));
                    }
                }
            }
            else
                if (e.KeyChar != 8 && e.KeyChar != 3 && e.KeyChar != 22 && e.KeyChar != 24 && !Char.IsLetterOrDigit(e.KeyChar))
                {
                    // Without a list, '!' for example is blocked and reported, while 'a' and '7'
                    // pass.
                    e.Handled = true;
                    if (this.InvalidChar != null)
                    {
                        this.InvalidChar(this, new InvalidCharArgs(e.KeyChar));
                    }
                }
            base.OnKeyPress(e);
        }
    }
}
