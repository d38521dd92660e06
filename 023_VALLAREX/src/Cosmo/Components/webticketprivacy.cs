using System;
using System.Drawing;
using System.Windows.Forms;

namespace VALLAREX.Cosmo.Components
{
    /// <summary>
    /// The privacy notice of the support tickets; acceptedprivacy tells whether the user accepted it.
    /// </summary>
    public class webticketprivacy : Form
    {
        public bool acceptedprivacy;

        public webticketprivacy()
        {
            Text = "Informativa sulla privacy";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(420, 150);
            Controls.Add(new Label
            {
                Text = "I dati della segnalazione (contatti, descrizione, allegati e file di log) sono inviati al supporto di " +
                       "assistenza e trattati al solo fine della gestione della segnalazione.\n\nSi accetta il trattamento dei dati?",
                Location = new Point(12, 12),
                Size = new Size(396, 90)
            });
            Button lAccept = new Button { Text = "Accetto", Location = new Point(252, 115), Size = new Size(75, 23) };
            Button lRefuse = new Button { Text = "Non accetto", Location = new Point(333, 115), Size = new Size(75, 23), DialogResult = DialogResult.Cancel };
            lAccept.Click += delegate
            {
                acceptedprivacy = true;
                DialogResult = DialogResult.OK;
                Close();
            };
            Controls.Add(lAccept);
            Controls.Add(lRefuse);
            CancelButton = lRefuse;
        }
    }
}
