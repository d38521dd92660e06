using System;
using System.Drawing;
using System.Windows.Forms;

namespace VALLAREX.Cosmo.Components
{
    /// <summary>
    /// Asks for a new contact of the support ticket; nuovocontatto holds it as the ticket reads it: name, main phone,
    /// office phone 1, office phone 2, mobile, e-mail, joined by commas ("" when cancelled).
    /// </summary>
    public class webticketcontact : Form
    {
        private static readonly string[] ms_Labels = { "Nome", "Telefono principale", "Telefono ufficio 1", "Telefono ufficio 2", "Cellulare", "E-mail" };
        private readonly TextBox[] m_Fields = new TextBox[ms_Labels.Length];

        public string nuovocontatto = "";

        public webticketcontact()
        {
            Text = "Nuovo contatto";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(380, 40 + 28 * ms_Labels.Length);
            for (int i = 0; i < ms_Labels.Length; i++)
            {
                Controls.Add(new Label { Text = ms_Labels[i], Location = new Point(12, 15 + 28 * i), AutoSize = true });
                m_Fields[i] = new TextBox { Location = new Point(140, 12 + 28 * i), Size = new Size(225, 20) };
                Controls.Add(m_Fields[i]);
            }
            Button lOk = new Button { Text = "Ok", Location = new Point(209, 12 + 28 * ms_Labels.Length), Size = new Size(75, 23) };
            Button lCancel = new Button { Text = "Annulla", Location = new Point(290, 12 + 28 * ms_Labels.Length), Size = new Size(75, 23), DialogResult = DialogResult.Cancel };
            lOk.Click += okClick;
            Controls.Add(lOk);
            Controls.Add(lCancel);
            AcceptButton = lOk;
            CancelButton = lCancel;
        }

        private void okClick(object sender, EventArgs e)
        {
            if (m_Fields[0].Text.Trim().Length == 0)
            {
                VALLAREXMessageBox.ShowWarning("Indicare il nome del contatto.");
                return;
            }
            string[] lValues = new string[m_Fields.Length];
            for (int i = 0; i < m_Fields.Length; i++)
                lValues[i] = m_Fields[i].Text.Replace(",", " ").Trim();
            nuovocontatto = string.Join(",", lValues);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
