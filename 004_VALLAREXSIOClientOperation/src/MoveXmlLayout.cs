/*
 * Moves an XML layout that is already loaded. It looks the layout up by the name in parameter 4.
 * It then sets the start column and line from one-based parameters 5 and 6, made zero-based, so a
 * column of "10" gives Startcol 9. Each coordinate that does not parse is skipped on its own, and
 * the old value is kept.
 */
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Libraries.Utilities;

namespace VALLAREX.SIO.Client.Operation
{
	public class MoveXmlLayout: Operation
	{
		protected const int LAYOUT_POS = 4;
		protected const int COL_POS = 5;
		protected const int ROW_POS = 6;

		protected IOperationResult _result;

		public MoveXmlLayout() : base() {}

		public override IOperationResult ExecuteCommand(IOperationMessage pMessage)
		{
			/*STRUTTURA BUILDER:
					* POSIZIONE 0,1,2 PARAMETRI DI SISTEMA SISPAC
					* 
					* 4 = NOME/ID LAYOUT
					* 5 = COLONNA
					* 6 = RIGA */
			System.Array parametri = (System.Array) pMessage.GetParameter("pParameter").Value;

			string layoutName= Utils.BAToString((byte[])parametri.GetValue(LAYOUT_POS));
			string col = Utils.BAToString((byte[])parametri.GetValue(COL_POS));
			string row = Utils.BAToString((byte[])parametri.GetValue(ROW_POS));

			// The named layout must exist and be a SispacXmlLayout, or the cast fails.
			SispacXmlLayout sl= (SispacXmlLayout) SispacLayoutManager.GetLayout(layoutName);

			// Nuova posizione del layout (base 1); i valori non numerici vengono ignorati
			try
			{
				sl.Startcol = int.Parse(col) - 1;
			}
			catch
			{
			}
			try
			{
				sl.Startlin = int.Parse(row) - 1;
			}
			catch
			{
			}

			// Always returns an empty result.
			return new OperationResult();
		}
	}
}
