using System;

namespace VALLAREX.Configuration
{
		#region Enum NavigationModality
		/// <summary>
		/// Definisce le varie modalit di navigazione disponibili per lo 
		/// storage utilizzato.
		/// </summary>
		public enum NavigationModality
		{
			/// <summary>
			///  esclusivamente lettura.
			/// </summary>
			nmRead = 1,
			/// <summary>
			///  lettura/scrittura.
			/// </summary>
			nmWrite = 2
		}
		#endregion

		#region Enum ErrorCodes
		/// <summary>
		/// tipologie degli errori.
		/// </summary>
		public enum ErrorCodes
		{
			/// <summary>
			///  nessun errore.
			/// </summary>
			ecNoError					= 1,
			/// <summary>
			///  documento non allocato.
			/// </summary>
			ecDocumentEmpty				= -1000,
			/// <summary>
			///  non  stato trovato il nodo.
			/// </summary>
			ecNodeNotFound				= -1010,
			/// <summary>
			///  fine della ricerca dei nodi alla stessa profondit.
			/// </summary>
			ecEndOfNodeReached			= -1020,
			/// <summary>
			///  nessun nodo di livello inferiore.
			/// </summary>
			ecChildNodeNotFound			= -1030,
			/// <summary>
			///  nessun attributo nel nodo selezionato.
			/// </summary>
			ecNodeAttributeNotFound		= -1040,
			/// <summary>
			///  impossibile aggiungere il nodo.
			/// </summary>
			ecInsertNodeFailed			= -2000,
			/// <summary>
			///  errore generico durante la navigazione.
			/// </summary>
			ecNavigateGenericError		= -3000,
			/// <summary>
			///  prodotto non presente.
			/// </summary>
			ecProductNotFound			= -3001,
			/// <summary>
			///  sezione non presente.
			/// </summary>
			ecSectionNotFound			= -3002,
			/// <summary>
			///  chiave non presente.
			/// </summary>
			ecKeyNotFound				= -3003,
			/// <summary>
			///  non trovato l'attributo.
			/// </summary>
			ecAttributeNotFound			= -3004,
			/// <summary>
			///  valore attributo non trovato.
			/// </summary>
			ecAttributeValueNotFound	= -3005,
			/// <summary>
			///  chiave di registro non trovata.
			/// </summary>
			ecRegistryKeyNotFound		= -4000,
			/// <summary>
			///  errore sconosociuto.
			/// </summary>
			ecUnknownError				= -9999
		}
		#endregion

		#region Interfaccia IConfigStorage
		/// <summary>
		/// definisce un oggetto capace di gestire le informazioni 
		/// contenute nel mezzo di configurazione selezionato
		/// </summary>
		public interface IConfigStorage: IDisposable
		{
			/// <summary>
			/// Permette di creare una nuova sezione all'interno del documento XML
			/// di configurazione.
			/// </summary>
			/// <param name="pSectionName">nome della sezione da creare</param>
			/// <param name="pRootSectionName">
			///  nome della sezione radice sotto la quale creare la sezione
			/// </param>
			void	CreateSection(string pSectionName, string pRootSectionName);
			/// <summary>
			/// Permette di rimuovere una sezione all'interno del documento XML
			/// di configurazione.
			/// </summary>
			/// <param name="pSectionName">nome della sezione da rimuovere.</param>
			void	DeleteSection(string pSectionName);
			/// <summary>
			/// Permette di rimuovere l'intero ramo a partire dalla sezione
			/// indicata.
			/// </summary>
			/// <param name="pSectionName">nome della sezione da rimuovere assieme ai suoi discendenti</param>
			void	DeleteSectionTree(string pSectionName);
			/// <summary>
			/// Permette di ottenere i valore di una chiave contenuta in configurazione.
			/// </summary>
			/// <param name="pSectionName">nome della sezione in cui ricercare la chiave desiderata.</param>
			/// <param name="pKeyName">nome della chiave da ricercare.</param>
			/// <param name="pDefaultValue">
			///  valore di default da ritornare in caso di errori
			/// </param>
			/// <returns>l'oggetto che rappresenta il valore della chiave ricercata oppure pDefaultValue</returns>
			object	GetKey(string pSectionName, string pKeyName, object pDefaultValue);
			/// <summary>
			/// Permette di settare i valori di una chiave all'interno del documento XML
			/// di configurazione.
			/// </summary>
			/// <param name="pSectionName">nome della sezione in cui inserire la chiave</param>
			/// <param name="pKeyName">nome della chiave</param>
			/// <param name="pValue">valore da assegnare alla chiave ricercata.</param>
			void	SetKey(string pSectionName, string pKeyName, object pValue);
		}
		#endregion
}
