using System;
using System.Security.Cryptography.X509Certificates;
using VALLAREX.Cosmo.Interop;
using VALLAREX.Utils;

namespace VALLAREX.Cosmo.Interop 
{
	/// <summary>
	/// Classe di interscambio dell'abstract della fattura (draft)
	/// </summary>
	[Serializable()]  
	public class BillingSyncRowState
	{
		public string XmlData;
		public string XmlFileName;
	}

}
