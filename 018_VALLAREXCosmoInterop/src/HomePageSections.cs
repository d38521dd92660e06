using System;
using System.ServiceModel ;
using VALLAREX.Utils.Trace ;
using VALLAREX.Utils ;
using System.Xml.Serialization;

namespace VALLAREX.Cosmo.Interop 
{
	/// <summary>
	/// The list of the HomePage sections as gotten from SelPlugged Server
	/// </summary>
	[Flags]
	public enum HomePageSections 
	{
		/// <summary>
		/// No <code>HomePage</code> section is available 
		/// </summary>
		None=0, 
		/// <summary>
		/// Il riquadro con informazioni anagrafiche interne di SelPlugged risulta fruibile
		/// </summary>
		SectionA=1, 
		/// <summary>
		/// Il riquadro con informaizoni anagrafiche interne dell'applicativo colleugato a SelPlugged
		/// risulta fruibile
		/// </summary>
		SectionB=1 << 1, 
		/// <summary>
		/// La zona destra di stato del richaim interno (calendario e notizie) risulta a rionde
		/// </summary>
		SectionC=1 << 2, 
		/// <summary>
		/// La zona di stato del richiamo con informazioni riguardanti l'insieme di starum riguardanti
		/// le spedizione (pacchi, inoltri e web) risulta tabilita
		/// </summary>
		SectionD=1 << 3, 
		/// <summary>
		/// Il riquadro con la lista delle TASK richieste a ARK per il cliente corrente di pulisca è operativo
		/// </summary>
		SectionE=1 << 4, 
		/// <summary>
		/// La zona di stato del richiamo con informazioni riguardanti l'insieme di ricerche web risulta tabilita
		/// </summary>
		SectionF=1 << 5
	};

}
