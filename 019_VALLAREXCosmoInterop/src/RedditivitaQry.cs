using System;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Contiene filtri applicabili dalle query varie ai dati raccolti
	/// </summary>
	[Serializable()]
	public class RedditivitaQry
	{
		/// <summary>
		/// Properties are read-only; an instance is filled only by the Create factory methods
		/// below.
		/// </summary>
		private QrueryStudioEnum _qrystudio = QrueryStudioEnum.all;
		private NullableInt _nr = new NullableInt();
		private NullableInt _anno = new NullableInt();

		/// <summary>
		/// Dati di tipo "Cliente" vengono raggruppati per codici cliente
		/// Dati di tipo "Lavoro" vengono raggruppati per numeri lavoro
		/// Dati di tipo "Modello" vengono raggruppati per modelli lavoro
		/// </summary>
		public QrueryStudioEnum QueryStudio
		{
			get { return _qrystudio; }
		}

		/// <summary>
		/// Identità soggetto fatturante caratterizzato dal campo IdStudio
		/// </summary>
		private string _IdSoggettoFatturante;

		public String IdSoggettoFatturante
		{
			get { return _IdSoggettoFatturante; }
		}

		/// <summary>
		/// Identità titolare costi e ricavi caratterizzata dal campo IdStudio
		/// </summary>
		private string _IdTitolareCostiRicavi;

		public String IdTitolareCostiRicavi
		{
			get { return _IdTitolareCostiRicavi; }
		}

		/// <summary>
		/// Se l'Anno è accompagnato da Nr l'applicazione restituisce dati per quel lavoro
		/// Se l'Anno non è accompagnato da Nr l'applicativo ritorna:
		/// - oggetti di tipo "RedditivitaCliente" in caso di "QrueryStudioEnum.cliente
		/// - oggetti di tipo "RedditivitaPratica" in caso di "QrueryStudioEnum.pratica
		/// </summary>
		public Int32? Nr
		{
			get { return _nr.Get(); }
		}

		public Int32? Anno
		{
			get { return _anno.Get(); }
		}

		private string _IdCliente;

		public String CustomerSubjectTypeandCode
		{
			get { return _IdCliente; }
		}

		private string[] _idClienti;

		public String[] CustomerSubjectTypeandCodeList
		{
			get { return _idClienti; }
		}

		private NullableInt _IdModello = new NullableInt();

		public Int32? IdModello
		{
			get { return _IdModello.Get(); }
		}

		private string _IdResponsabile;

		public String IdResponsabile
		{
			get { return _IdResponsabile; }
		}

		/// <summary>
		/// The private constructor forces creation through the factories, so each query type sets
		/// only the fields that belong to it.
		/// </summary>
		private RedditivitaQry()
		{
		}

		/// <summary>
		/// Sets the client, year and number. Client list, model and manager stay unset.
		/// </summary>
		public static RedditivitaQry CreateCliente(QrueryStudioEnum qrystudio, string soggettoFatturante, string titolareCostiRicavi, 
			String IdCliente, Int32? anno, Int32? nr)
		{
			RedditivitaQry instance = new RedditivitaQry();
			instance._IdCliente = IdCliente;
			instance._qrystudio = qrystudio;

			instance._anno.Set(anno);
			instance._nr.Set(nr);

			instance._IdSoggettoFatturante = soggettoFatturante;
			instance._IdTitolareCostiRicavi = titolareCostiRicavi;

			return instance;
		}

		/// <summary>
		/// Same as CreateCliente but with no client, so CustomerSubjectTypeandCode stays null.
		/// </summary>
		public static RedditivitaQry CreatePratica(QrueryStudioEnum qrystudio, string soggettoFatturante, string titolareCostiRicavi, Int32? anno, Int32? nr)
		{
			RedditivitaQry instance = new RedditivitaQry();
			instance._qrystudio = qrystudio;
			instance._anno.Set(anno);
			instance._nr.Set(nr);

			instance._IdSoggettoFatturante = soggettoFatturante;
			instance._IdTitolareCostiRicavi = titolareCostiRicavi;

			return instance;
		}

		/// <summary>
		/// Ritorna dati di tipo <see cref="RedditivitaModello"/>
		/// </summary>
		public static RedditivitaQry CreateModello(QrueryStudioEnum qrystudio, string soggettoFatturante, string titolareCostiRicavi,
			String[] _cl, Int32? IdModello, Int32? anno)
		{
			RedditivitaQry instance = new RedditivitaQry();
			// The array is stored as given, not copied; later changes by the caller show through
			// the query.
			instance._idClienti = _cl;
			instance._qrystudio = qrystudio;
			instance._IdModello.Set(IdModello);
			instance._IdSoggettoFatturante = soggettoFatturante;
			instance._IdTitolareCostiRicavi = titolareCostiRicavi;
			instance._anno.Set(anno);
			return instance;
		}

		/// <summary>
		/// Filters by manager with optional model and year. Client and Nr stay unset.
		/// </summary>
		public static RedditivitaQry CreateResponsabile(QrueryStudioEnum qrystudio, string soggettoFatturante, string titolareCostiRicavi,
			String IdResponsabile, Int32? IdModello, Int32? anno)
		{
			RedditivitaQry instance = new RedditivitaQry();
			instance._IdModello.Set(IdModello);
			instance._anno.Set(anno);
			instance._IdSoggettoFatturante = soggettoFatturante;
			instance._IdTitolareCostiRicavi = titolareCostiRicavi;
			instance._IdResponsabile = IdResponsabile;
			instance._qrystudio = qrystudio;
			return instance;
		}
	}
}
