using System;
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Utilizzato insieme al servizio <code>OperationIntf.GetStudioOperationsList</code>, 
	/// restituisce tutti gli operatori di studio nel caso in cui la proprietĂ  
	/// <code>Id</code>  rappresenti la pratica e value=null.
	/// </summary>
	[Serializable()]
	public class StudioOperationQry
	{
		/// <summary>
		/// Id and UsedInWKTemplate go through nullable wrappers so that unset reads back as null.
		/// </summary>
		NullableInt _id = new NullableInt();
		string _nome;
		string _tipo;
		string _idStudio;
		string _rifModVallarex;
		string _rifModStudio;
		string _rifPratiche;
		string _subtype;
		NullableBool _usedInWkTemplate = new NullableBool();
		/// <summary>
		/// IdList has no setter and is never null. Callers fill it in place, and per its
		/// description it applies only when Id is null.
		/// </summary>
		ArrayList _idList = new ArrayList();
		/// <summary>
		/// id della pratica, ID dell'operazione di studio.
		/// </summary>
		public Int32? Id { get { return _id.Get(); } set { _id.Set(value); } }
		/// <summary>
		/// etichetta associata ad un OperazioneStudio da filtrare, cercando questo valore all'interno 
		///	la proprietĂ  TCROPERATIONS.NOME. Come di norma, utilizzare "%" come carattere jolly.
		/// </summary>
		public string Nome { get { return _nome; } set { _nome = value; } }
		/// <summary>
		/// tipologia di OperazioneStudio, vedi TCROPERATION.TYPE 
		/// </summary>
		public string Tipo { get { return _tipo; } set { _tipo = value; } }
		/// <summary>
		/// codice interno dello studio, vedi TCROPERATOR.REFTCROPERATOR 
		///	(null se non definito)
		/// </summary>
		public string IdStudio { get { return _idStudio; } set { _idStudio = value; } }
		/// <summary>
		/// se specificato, restituisce tutte le operazioni di studio che trattano 
		/// riferimenti interni a VALLAREX (in quanto TCROPERATIONREF.REFWKPRATICA="1")
		/// </summary>
		public bool? RifModVallarex { get { return _Bool.Get(_rifModVallarex); } set { _rifModVallarex = _Bool.Set(value); } }
		/// <summary>
		/// se specificato, restituisce tutte le operazioni di studio che trattano 
		/// riferimenti interni a LOGICA o altro studio (in quanto TCROPERATIONREF.REFWKPRATICA="0")
		/// </summary>
		public bool? RifModStudio { get { return _Bool.Get(_rifModStudio); } set { _rifModStudio = _Bool.Set(value); } }
		/// <summary>
		/// se specificato, restituisce tutte le operazioni che trattano pratiche
		/// </summary>
		public bool? RifPratiche { get { return _Bool.Get(_rifPratiche); } set { _rifPratiche = _Bool.Set(value); } }
		/// <summary>
		/// soggetto applicativo
		/// </summary>
		public string SubType { get { return _subtype; } set { _subtype = value; } }
		/// <summary>
		/// Ricerca la lista di un insieme di id correlati alla pratica, si utilizza solo con id impostato a null.
		/// </summary>
		public ArrayList IdList { get { return this._idList; } }
		/// <summary>
		/// TRUE se utilizzato questo particolare Template nei WKTemplates, FALSE altrimenti.
		/// </summary>
		public bool? UsedInWKTemplate { get { return _usedInWkTemplate.Get(); } set { _usedInWkTemplate.Set(value); } }
	}
}
