using System;


namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Dettaglio della classe BozzaMovQryEx che rappresenta una query per movimenti delle bozze
	/// Questa classe racchiude elementi specifici per Bozza-Default Manager
	/// </summary>
	[Serializable]
	public class BozzaMovQryBaseDM
	{
		/// <summary>
		/// Questa propietà ha significato per il Bozza-Default Manager
		/// 
		/// Usa gruppi di tipi di prestazioni per la selezione dei movimenti
		/// ogni lista di TipoPrestazioniList rappresenta un gruppo e ogno tipo di prestazione
		/// della lista è una condizione In-OR della query
		/// </summary>
		private ServiceCodeTypeGroupList _servCodeTypeGroupList = new ServiceCodeTypeGroupList();
		public ServiceCodeTypeGroupList ServCodeTypeGroupList 
		{
			get { return _servCodeTypeGroupList; }
		}
		
			
		/// <summary>
		/// Questa propietà ha significato per il Bozza-Default Manager
		/// 
		/// Specifica semplicemente una lista gruppi di codici prestazione di cui bisogna rispettivamente 
		/// modificare il valore nella stomp di gestione
		/// 
		/// </summary>
		private ServiceCodeKeyGroupList _gruppiPrestazione = new ServiceCodeKeyGroupList();
		public ServiceCodeKeyGroupList GruppiPrestazione 
		{
			get { return _gruppiPrestazione; }
			
		}
		/// <summary>
		/// Returns an empty group, never null, when no service-code groups exist. Otherwise it
		/// returns the groups flattened by GetAsList.
		/// </summary>
		public ServiceCodeKeyGroup GetListaPrestazioni()
		{	
			ServiceCodeKeyGroup l = new ServiceCodeKeyGroup();
			if (_gruppiPrestazione != null )
			{
				l = _gruppiPrestazione.GetAsList();
			}
			return l;
		}
		/// <summary>
		/// This is true only when at least one group exists and the flattened list holds at least
		/// one code. A list made only of empty groups counts as unused.
		/// </summary>
		public bool UsaListaPrestazioni
		{
			get
			{
				bool ret = false; 
				if (_gruppiPrestazione != null && _gruppiPrestazione.Count>0)
				{
					ret = GetListaPrestazioni().Count > 0;
				}
				return ret;
			}
		}
		/// <summary>
		/// This is true as soon as any group has one or more types. Empty groups alone leave it
		/// false.
		/// </summary>
		public bool UseServiceCodeTypeGroups
		{
			get 
			{
				bool ret = false; 
				if (this._servCodeTypeGroupList!=null && this._servCodeTypeGroupList.Count>0)
				{
					foreach(TipoPrestazioneList l in this._servCodeTypeGroupList)
					{
						if (l.Count>0)
						{
							ret=true;
							break;
						}
					}
				}
				return ret;
			}
		}
		/// <summary>
		/// Clona l'istanza
		/// </summary>
		/// <returns></returns>
		public BozzaMovQryBaseDM Clone()
		{	
			System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			System.IO.MemoryStream mStr = new System.IO.MemoryStream();

			bf.Serialize(mStr, this);
			mStr.Flush();

			mStr.Position = 0;
			return (BozzaMovQryBaseDM)bf.Deserialize(mStr);
		}
	}
}
