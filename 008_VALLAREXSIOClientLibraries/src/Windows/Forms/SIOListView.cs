using System.Windows.Forms;

namespace VALLAREX.SIO.Client.Libraries.Windows.Forms
{
	/// <summary>Lista degli aiuti a elenco.</summary>
	public class SIOListView : ListView
	{
	}

	/// <summary>Voce di una lista: testo mostrato e valore restituito.</summary>
	public class SIOListObject
	{
		public string DisplayStr;
		public string ValueStr;

		public SIOListObject(string pDisplayStr, string pValueStr)
		{
			DisplayStr = pDisplayStr;
			ValueStr = pValueStr;
		}

		public override string ToString()
		{
			return DisplayStr;
		}
	}

	/// <summary>Riga di un menu a scelta numerata: numero, descrizione, tipo ("M" menu, "-" separatore).</summary>
	public class SIOMenuRow
	{
		public string NumScelta = string.Empty;
		public string Descr = string.Empty;
		public string Tipo = string.Empty;
	}

	/// <summary>Stato di un quadro nella limbo: stato, numero a due caratteri, promemoria.</summary>
	public class StateQuadro
	{
		public int Id;
		public char State;
		public string Number;
		public char Memorandum;
	}

	/// <summary>Dove un programma della limbo è disabilitato.</summary>
	public enum SIOLimboEnabled { None, Character, Graphic, Both }

	/// <summary>Variazione di un programma della limbo.</summary>
	public class LimboChanges
	{
		public string Id;
		public SIOLimboEnabled Disabled = SIOLimboEnabled.None;
	}

	/// <summary>Fornitore di voci per il pannello dei preferiti.</summary>
	public interface IAddFavorites
	{
		string GetLabel();
		bool EnableNavButton();
		TreeNode[] GetNodes();
	}
}
