using System.Windows.Forms;

namespace VALLAREX.Cosmo.Components
{
    /// <summary>
    /// The product's message boxes: its caption and the icon of each kind of message.
    /// </summary>
    public static class VALLAREXMessageBox
    {
        private const string C_Caption = "Direzione Studio";

        public static DialogResult Show(string pMessage)
        {
            return MessageBox.Show(pMessage, C_Caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static DialogResult ShowError(string pMessage)
        {
            return MessageBox.Show(pMessage, C_Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static DialogResult ShowWarning(string pMessage)
        {
            return MessageBox.Show(pMessage, C_Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public static DialogResult ShowExclamation(string pMessage)
        {
            return MessageBox.Show(pMessage, C_Caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        public static DialogResult ShowYesNo(string pMessage)
        {
            return MessageBox.Show(pMessage, C_Caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }
    }
}
