/*
 * Movement query for a single draft that adds draft identity, contract and row filters,
 * read-detail switches and id lists to the filters inherited from BozzaMovQryBase. Nullable
 * numbers and dates are held in NullableInt and NullableDatetime wrappers and exposed as int? and
 * DateTime?. The list properties have no setter, so callers fill the instances created here. Clone
 * deep-copies everything by binary serialization.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable]
	public class BozzaMovQry:BozzaMovQryBase
	{
        /// <summary>
        /// Indica il livello di dettaglio da visualizzare per le spese linked che sono presenti in spese generiche
        /// </summary>
        public enum ReadLinkedExpMovStructReferenceEnum {no, hasReference, id, description}
        
        /// <summary>
        /// Indica che il tipo rigo
        /// movimento di spesa
        /// rata relativa al contratto
        /// rata relativa al rigo del contratto
        /// rata relativa alla pratica
        /// </summary>
        public enum TipoRigoEnum { movspesa, ratacontratto, ratarigocontratto, ratapratica, nondefinito }

		private NullableInt _bozzaid= new NullableInt();
		private NullableInt _bozzaanno= new NullableInt();
		private NullableInt _bozzanr= new NullableInt();
		private NullableDatetime _bozzadata= new NullableDatetime();
		private string _praticaPrestazione;
		private bool _praticaOnorarioCumulativo;
		/// <summary>
		/// ReadAnagInfo and ReadRateStructReference start true, while ReadLinkedMov starts false
		/// and the linked-structure detail level starts at its first member, no.
		/// </summary>
		private bool _readAnagInfo = true;//viene riempita di default
		private bool _readLinkedMov;
        private bool _readRateStructReference = true;//viene riempita di default
        private ReadLinkedExpMovStructReferenceEnum _readMovExpLinkedMovStructureReference;
		/// <summary>
		/// Starts at nondefinito, so a query that never sets TipoRigo holds a value outside the
		/// four concrete row kinds.
		/// </summary>
		private TipoRigoEnum _tiporigo = TipoRigoEnum.nondefinito;

		private System.Collections.ArrayList _praticeIdList = new System.Collections.ArrayList();
		/// <summary>
		/// This field is protected, unlike its neighbours, so subclasses can reach the contract id
		/// wrapper directly.
		/// </summary>
		protected NullableInt _contrattoId= new NullableInt();
		private NullableInt _rigocontrattoId= new NullableInt();
		private System.Collections.ArrayList _rigoIdList = new System.Collections.ArrayList();

		private System.Collections.ArrayList _customerSubjectTypeAndCodeList = new System.Collections.ArrayList();

		private StrutturaQry.TipoOnorarioEnum _tipoOnorario = StrutturaQry.TipoOnorarioEnum.tutti;
		/// <summary>
		/// It has no initializer, so it starts at tutti, the first member of TipoMovimentoEnum.
		/// </summary>
		private BozzaSelectionBase.TipoMovimentoEnum _tipoMovimento;
		#region ---
		public BozzaMovQry()
		{
		}
		public BozzaMovQry(BozzaMovQryBase pQry)
		{
			// Field initializers have already run, so Promote works on this query's fresh lists
			// and wrappers. Which values come over from pQry depends entirely on
			// PromoteClass.Promote.
			PromoteClass o = new PromoteClass();
			o.Promote(pQry, this);
		}
		#region Properties
		public  int? BozzaId 
		{
			get {return _bozzaid.Get();}
			set {_bozzaid.Set(value);}
		}
		public  int? BozzaAnno
		{
			get {return _bozzaanno.Get();}
			set {_bozzaanno.Set(value);}
		}
		public  int? BozzaNr
		{
			get {return _bozzanr.Get();}
			set {_bozzanr.Set(value);}
		} 
		public  DateTime? BozzaData
		{
			get {return _bozzadata.Get();}
			set {_bozzadata.Set(value);}
		}
		/// <summary>
		/// The property is get-only, so the list instance is fixed for the query's lifetime and
		/// Clone copies its contents. The list is untyped ArrayList, so nothing here checks what
		/// callers add to it.
		/// </summary>
		public System.Collections.ArrayList RigoIdList
		{
			get {return _rigoIdList;}
		}
		public TipoRigoEnum TipoRigo
		{
			get {return _tiporigo;}
			set { _tiporigo = value;}
		}
		public StrutturaQry.TipoOnorarioEnum TipoOnorario
		{
			get { return _tipoOnorario; }
			set { _tipoOnorario = value; }
		}
		public BozzaSelectionBase.TipoMovimentoEnum TipoMovimento
		{
			get {return _tipoMovimento;}
			set { _tipoMovimento=value;}
		}
		public System.Collections.ArrayList PracticeIdList
		{
			get {return _praticeIdList;}
		}

		public  int? ContrattoId
		{
			get {return _contrattoId.Get();}
			set {_contrattoId.Set(value);}
		}
		public  int? RigoContrattoId
		{
			get {return _rigocontrattoId.Get();}
			set {_rigocontrattoId.Set(value);}
		}
		public string PraticaPrestazione 
		{
			get { return _praticaPrestazione; }
			set { _praticaPrestazione = value; }
		} 
		public bool PraticaOnorarioCumulativo 
		{
			get { return _praticaOnorarioCumulativo; }
			set { _praticaOnorarioCumulativo = value; }
		} 
		public bool ReadAnagInfo 
		{
			get { return _readAnagInfo; }
			set { _readAnagInfo = value; }
		} 
		public bool ReadLinkedMov 
		{
			get { return _readLinkedMov; }
			set { _readLinkedMov = value; }
		}
        public ReadLinkedExpMovStructReferenceEnum ReadMovExpLinkedMovStructReference 
		{
			get { return _readMovExpLinkedMovStructureReference; }
			set { _readMovExpLinkedMovStructureReference = value; }
		} 
		public bool ReadRateStructReference 
		{
			get { return _readRateStructReference; }
			set { _readRateStructReference = value; }
		} 
		public System.Collections.ArrayList CustomerSubjectTypeAndCodeList
		{
			get {return _customerSubjectTypeAndCodeList;}
		}

		#endregion
		/// <summary>
		/// Clona l'istanza
		/// </summary>
		/// <returns></returns>
		public BozzaMovQry Clone()
		{
			// Every object reachable from this query, list items included, must be serializable,
			// or Serialize throws SerializationException.
			System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			System.IO.MemoryStream mStr = new System.IO.MemoryStream();

			bf.Serialize(mStr, this);
			mStr.Flush();

			// Rewinding is needed because Serialize leaves the stream position at the end, where
			// Deserialize would find no data.
			mStr.Position = 0;
			return (BozzaMovQry)bf.Deserialize(mStr);
		}
		#endregion
	}
}
