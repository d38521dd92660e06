#region Using Directives

using System;
using System.Data.Common;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Collections;
#endregion

namespace VALLAREX.Cosmo.Interop {
	/// <summary>
	/// "Struttura dati" di riferimento per leggere lo status dei lavori: "iniziato/concluso/non iniziato"
	/// </summary> 
	[Serializable]
	public class PianificazioneBase : ICloneable {
		/// <summary>
		/// The value is not checked against a 0-100 range.
		/// </summary>
		private System.Int32 _percentualeAvanzamento;
		/// <summary>
		/// Percentuale avanzamento lavoro
		/// </summary>
		public System.Int32 PercentualeAvanzamento { get => _percentualeAvanzamento; set => _percentualeAvanzamento = value; }

		/// <summary>
		/// Enum per definire che tipo di asseganzione appuntamento
		/// </summary>
		public enum AppointmentScheduleTypeEnum {
			assegnatoAltriOp, 
			assegnatoAltri, 
			assegnatoOp, 
			nonPianificato
		}
		public enum StatoLavoroEnum { 
			dapianificare, 
			pianificato, 
			/// <summary>
			/// Quando è stata variata la data di fine del lavoro 
			/// e si vuole ripianificarla.
			/// </summary>
			concluso, 
			/// <summary>
			/// Per "*ignore: non valorizzato" quando si legge lo stato lavoro
			/// per i campi diversi da stato.
			/// </summary>
			undefined }

		/// <summary>
		/// Info operatori per la generazione della riunione e degli 
		/// appuntamenti personali associati ad ogni operatore partecipante
		/// </summary>
		[Serializable]
		public class Operatore {
			private string _username;
			public string Username { get { return this._username; } set { this._username = value; } }
			private string _descOperatore;
			public string DescOperatore { get { return this._descOperatore; } set { this._descOperatore = value; } }
			private bool _chiuso;
			/// <summary>
			/// True se impegno concluso
			/// </summary>
			public bool Chiuso { get { return this._chiuso; } set { this._chiuso = value; } }

			private long _dataInizio;
			public DateTime? DataInizio { get { return _Date.Get(this._dataInizio); } set { this._dataInizio = _Date.Set(value); } }
			
			private long _dataFine;
			public DateTime? DataFine { get { return _Date.Get(this._dataFine); } set { this._dataFine = _Date.Set(value); } }
		}

		/// <summary>
		/// May be null; FindOperatore checks for it, but PianificazioneOperatore reads Count
		/// directly on the assigned branch.
		/// </summary>
		private ArrayList _operatori;
		/// <summary>
		/// Lista operatori 
		/// </summary>
		public ArrayList Operatori { get => _operatori; set => _operatori = value; }
		
		private StatoLavoroEnum _stato;
		public StatoLavoroEnum Stato { get => _stato ; set => _stato = value; }

		/// <summary>
		/// Zero ticks stands for null in all four dates, so DateTime.MinValue cannot be stored.
		/// </summary>
		private long _dataInizio;
		public DateTime? DataInizio { get { if(_dataInizio > 0) return new DateTime(_dataInizio); else return null;} set { if (value != null) this._dataInizio = ((DateTime)value).Ticks; else _dataInizio = 0; } }

		private long _dataFine;
		public DateTime? DataFine { get { if (_dataFine > 0) return new DateTime(_dataFine); else return null; } set { if (value != null) this._dataFine = ((DateTime)value).Ticks; else _dataFine = 0; } }

		private long _scadenzaOperativa;
		public DateTime? ScadenzaOperativa {
			get { if(_scadenzaOperativa > 0) return new DateTime(_scadenzaOperativa); else return null; }
			set { if (value != null) this._scadenzaOperativa = ((DateTime)value).Ticks; else _scadenzaOperativa = 0; }
		}

		private long _scadenzaNormativa;
		public DateTime? ScadenzaNormativa {
			get { if (_scadenzaNormativa > 0) return new DateTime(_scadenzaNormativa); else return null; }
			set {if(value != null) this._scadenzaNormativa = ((DateTime)value).Ticks; else _scadenzaNormativa = 0; }
		}

		#region ICloneable Members
		/// <summary>
		/// Deep copy by binary round-trip, which requires every referenced object, including the
		/// Operatori entries, to be [Serializable].
		/// </summary>
		public virtual object Clone() {
			// Per dereferenziare copia profonda degli oggetti da pianificare / aggiornare ecc.ecc.
			BinaryFormatter bf = new BinaryFormatter();
			MemoryStream ms = new MemoryStream();
			bf.Serialize(ms, this);
			ms.Flush();
			// The stream is rewound before Deserialize reads from it.
			ms.Position = 0;
			return (bf.Deserialize(ms));
		}
		#endregion
        /// <summary>
        /// Restituisce True se l'operatore passato è assegnato all'impegno.
        /// </summary>
        /// <param name="pIdOperatore">Operatore da controllare.</param>
        /// <returns></returns>
        public bool OperatoreAssegnato(string pIdOperatore) { return (this.FindOperatore(pIdOperatore) != null); }
        /// <summary>
        /// Restituisce l'oggetto se l'operatore passato è assegnato all'impegno.
        /// </summary>
        /// <param name="pIdOperatore">Operatore da controllare.</param>
        /// <returns></returns>
        public Operatore FindOperatore(string pIdOperatore) {
			// Returns the first operator whose Username matches exactly (case-sensitive), or null
			// when the list is null, empty or has no match.
			Operatore oret = null;
			if (this._operatori != null && this._operatori.Count > 0) {
				int i = 0;
				bool found = false;
				while (i < this._operatori.Count && !found) {
					if (((Operatore)this._operatori[i]).Username == pIdOperatore)
						found = true;
					else
						i++;
				}
				if (found)
					oret = (Operatore)this._operatori[i];
			}
			return oret;
		}
        /// <summary>
        /// Restituisce l'enum relativo al tipo di assegnazione rispetto all'operatore.
        /// </summary>
        /// <param name="pIdOperatore">Operatore da controllare.</param>
        /// <returns></returns>
        public AppointmentScheduleTypeEnum PianificazioneOperatore(string pIdOperatore) {
			// assegnatoAltriOp means this operator plus others; assegnatoOp means only this
			// operator; assegnatoAltri means only others; nonPianificato means no operators at
			// all.
			if (OperatoreAssegnato(pIdOperatore)) {
				if (this.Operatori.Count > 1)
					return AppointmentScheduleTypeEnum.assegnatoAltriOp;
				else
					return AppointmentScheduleTypeEnum.assegnatoOp;
			}
			else {
				if (this.Operatori != null && this.Operatori.Count > 0)
					return AppointmentScheduleTypeEnum.assegnatoAltri;
				else
					return AppointmentScheduleTypeEnum.nonPianificato;
			}
		}
	}
}
