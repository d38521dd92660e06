using System;
using System.Windows.Forms;

namespace VelveDex
{
	static class Program
	{
		const int NUM_PARAMETRI_MIN = 5;

		/// <summary>
		/// VelveDex server prodotto pathprodotto pathpaccoaggio LIVE_PATCH|AGGIO|COMPLEMENTARI [S|N] [titolo] [porta]
		/// Senza porta vale quella di pathprodotto\prg\etc\srvagg.cfg. Ritorna il codice di FrmProgScomp.
		/// </summary>
		[STAThread]
		static int Main(string[] args)
		{
			if (args.Length < NUM_PARAMETRI_MIN)
			{
				MessageBox.Show("Formato VelveDex <server> <prodotto> <path prodotto> <path pacco aggiornamento> <LIVE_PATCH|AGGIO|COMPLEMENTARI> [S|N messaggio di fine] [titolo] [porta]",
					"VelveDex", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return -1;
			}

			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			Log registratore = new Log();
			registratore.Init("VelveDex.log");
			registratore.Write("-------------- INIZIO LOG --------------");
			for (int i = 0; i < args.Length; i++)
			{
				registratore.Write("Parametro " + i + "  " + args[i]);
			}

			FrmProgScomp frmProgScomp = new FrmProgScomp();
			frmProgScomp.SetLog(registratore);
			frmProgScomp.SetNomeDelServer(args[0]);
			frmProgScomp.SetNomeProdotto(args[1]);
			frmProgScomp.SetPathProdotto(args[2]);
			frmProgScomp.SetPathPaccoAggio(args[3]);
			frmProgScomp.SetTipoAggio(args[4]);
			frmProgScomp.SetMostraMessFineAgg(args.Length > 5 && args[5].ToUpper() == "S");
			frmProgScomp.SetCaption(args.Length > 6 ? args[6] : "Aggiornamento " + args[1]);
			if (args.Length > 7)
			{
				frmProgScomp.SetPortNumber(args[7]);
			}

			Application.Run(frmProgScomp);

			int iRetValue = frmProgScomp.GetCodiceDiRitorno();
			registratore.Close();
			return iRetValue;
		}
	}
}
