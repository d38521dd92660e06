/*
 * Holds the descriptive fields of one document and, for every field, a flag that records whether
 * it was changed since the last reset. Setters compare the incoming value with the stored one and
 * raise the flag only on a difference. Several string setters first cut the value to a fixed
 * length, and two of them treat null specially. Reset lowers the flags listed in it while keeping
 * the values. Clone copies every value together with its flag, so the copy reports the same
 * pending changes as the source.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable()]
    public class CStorm : ICloneable
    {
		#region Istanze

		#region Lunghezze dei campi

		/// <summary>
		/// These limits are applied by the setters with Substring(0, limit), so longer input is
		/// silently cut rather than rejected.
		/// </summary>
		private const Int32 L_Anno = 4;
		private const Int32 L_Modello = 6;
		private const Int32 L_SottoModello = 6;
		private const Int32 L_GruppoWindows = 6;
		private const Int32 L_GruppoSispac = 6;
		private const Int32 L_LicenzaSispac = 6;
		private const Int32 L_NomeImmagine = 12;
		private const Int32 L_Volume = 10;
		private const Int32 L_NumDocumento = 15;
		private const Int32 L_DataDocumento = 12;
		private const Int32 L_Argomento = 30;
        private const Int32 L_TipoAnagrafica = 1;
        private const Int32 L_CodiceAnagrafica = 6;
        
		#endregion

		#region Variabili Locali

        // base
		private string _studioID = string.Empty;
		/// <summary>
		/// String fields start as empty strings rather than null, but most setters accept null and
		/// store it.
		/// </summary>
		private string _sedeID = string.Empty;
		private string _dataRegistrazione = string.Empty;
		private string _anno = string.Empty;
		private string _modelloID = string.Empty;
		private string _sottoModelloID = string.Empty;
		private string _classificazioneID = string.Empty;
		
		/// <summary>
		/// Value types start at their defaults, false or zero, and their flags start false.
		/// </summary>
		private Boolean _cdRom ;
		private Boolean _cdRomChanged;

		private Int32 _idDic ;
		private Boolean _idDicChanged;

		private Int32 _versDic ;
		private Boolean _versDicChanged;

		private Boolean _studioIDChanged;
		private Boolean _sedeIDChanged;
		private Boolean _dataRegistrazioneChanged;
		private Boolean _annoChanged;
		private Boolean _modelloIDChanged;
		private Boolean _sottoModelloIDChanged;
        private Boolean _classificazioneIDChanged;
		
		private Boolean _esportato;
		private Boolean _esportatoChanged;

		private Boolean _trasferito;
		private Boolean _trasferitoChanged;

		private string _gruppoWindows = string.Empty;
		private string _gruppoSispac = string.Empty;
		private string _licenzaSispac = string.Empty;
		private string _nomeImmagine = string.Empty;

        private string _docComplex = string.Empty;

		private string _volume = string.Empty;

		private string _tipoImmagineID = string.Empty;

		private string _numDocumento = string.Empty;
        private string _dataDocumento = string.Empty;
		private string _argomento = string.Empty;
		private string _tipoAnagrafica = string.Empty;
		private string _codiceAnagrafica = string.Empty;
		/// <summary>
		/// An Int16, so the setter accepts only values in the Int16 range.
		/// </summary>
		private Int16 _progressivo;
	
		private string _tipo2Anagrafica = string.Empty;
		private string _codice2Anagrafica = string.Empty;
        private Int16 _progressivo2;

		/// <summary>
		/// The ten search keys behave identically: no truncation and no null handling.
		/// </summary>
		private string _chiaveRicerca1 = string.Empty;
		private string _chiaveRicerca2 = string.Empty;
		private string _chiaveRicerca3 = string.Empty;
		private string _chiaveRicerca4 = string.Empty;
		private string _chiaveRicerca5 = string.Empty;
		private string _chiaveRicerca6 = string.Empty;
		private string _chiaveRicerca7 = string.Empty;
		private string _chiaveRicerca8 = string.Empty;
		private string _chiaveRicerca9 = string.Empty;
		private string _chiaveRicerca10 = string.Empty;

        /// <summary>
        /// Trademark has a flag, but Reset does not clear it.
        /// </summary>
        private string _Trademark = "";
		

		#endregion

		#region Dichiarazione Eventi

		/// <summary>
		/// One flag per field; each becomes true in the matching setter and false in Reset.
		/// </summary>
		private Boolean _docComplexChanged;
		private Boolean _gruppoWindowsChanged;
		private Boolean _gruppoSispacChanged;
		private Boolean _licenzaSispacChanged;
		private Boolean _nomeImmagineChanged;
		private Boolean _volumeChanged;
		private Boolean _tipoImmagineIDChanged;
		private Boolean _numDocumentoChanged;
		private Boolean _dataDocumentoChanged;
		private Boolean _argomentoChanged;
		private Boolean _tipoAnagraficaChanged;
		private Boolean _codiceAnagraficaChanged;
		private Boolean _progressivoChanged;
		private Boolean _tipo2AnagraficaChanged;
		private Boolean _codice2AnagraficaChanged;
		private Boolean _progressivo2Changed;

		private Boolean _chiaveRicerca1Changed;
		private Boolean _chiaveRicerca2Changed;
		private Boolean _chiaveRicerca3Changed;
		private Boolean _chiaveRicerca4Changed;
		private Boolean _chiaveRicerca5Changed;
		private Boolean _chiaveRicerca6Changed;
		private Boolean _chiaveRicerca7Changed;
		private Boolean _chiaveRicerca8Changed;
		private Boolean _chiaveRicerca9Changed;
		private Boolean _chiaveRicerca10Changed;

        /// <summary>
        /// Starts null, and unlike the other fields it has no value comparison in its setter.
        /// </summary>
        private Byte[] _datidoc;
        private Boolean _datidocChanged;

        private Boolean _TrademarkChanged;
		#endregion

		#endregion

		#region Proprietà Membri

		/// <summary>
		/// Assigning the current value again does not raise the flag.
		/// </summary>
		public bool CdRom
		{
			get { return _cdRom; }
			set
			{
				if (value != _cdRom)
				{
					_cdRom = value;
					_cdRomChanged = true;
				}
			}
		}

		public Boolean CdRomChanged
		{
			get { return _cdRomChanged; }
		}

		/// <summary>
		/// No range check; any Int32, including zero or negative, is stored.
		/// </summary>
		public Int32 IdDic
		{
			get { return _idDic; }
			set
			{
				if (value != _idDic)
				{
					_idDic = value;
					_idDicChanged = true;
				}
			}
		}

		public Boolean IdDicChanged
		{
			get { return _idDicChanged; }
		}

		public Int32 VersioneDic
		{
			get { return _versDic; }
			set
			{
				if (value != _versDic)
				{
					_versDic = value;
					_versDicChanged = true;
				}
			}
		}

        public Boolean VersioneDicChanged
        {
            get { return _versDicChanged; }
        }

		/// <summary>
		/// No length limit is applied here, unlike ModelloID or Anno.
		/// </summary>
		public string StudioID
		{
			get { return _studioID; }
			set
			{
				if (value != _studioID)
				{
					_studioID = value;
					_studioIDChanged = true;
				}
			}
		}

		public Boolean StudioIDChanged
		{
			get { return _studioIDChanged; }
		}

		/// <summary>
		/// Stored without truncation and compared by string value.
		/// </summary>
		public string Trademark
		{
			get { return _Trademark; }
			set
			{
				if (value != _Trademark)
				{
					_Trademark = value;
					_TrademarkChanged = true;
				}
			}
		}

		public Boolean TrademarkChanged
		{
			get { return _TrademarkChanged; }
		}

		/// <summary>
		/// No length limit is applied; equal strings leave the flag alone.
		/// </summary>
		public string SedeID
		{
			get { return _sedeID; }
			set
			{
				if (value != _sedeID)
				{
					_sedeID = value;
					_sedeIDChanged = true;
				}
			}
		}

		public Boolean SedeIDChanged
		{
			get { return _sedeIDChanged; }
		}

		/// <summary>
		/// Cut to 12 characters by a literal rather than a named constant; for example, a
		/// 14-character value keeps only its first 12.
		/// </summary>
		public string DataRegistrazione
		{
			get { return _dataRegistrazione; }
            set
            {
                // The comparison is against the stored, possibly truncated value, so re-assigning
                // the same over-long string differs again and re-raises the flag.
                if (value != _dataRegistrazione)
                {
                    // Null skips the length check and is stored as null.
                    if ((value != null) && value.Length > 12)
                        _dataRegistrazione = value.Substring(0, 12);
                    else
                        _dataRegistrazione = value;

                    _dataRegistrazioneChanged = true;
                }
            }
		}

		public Boolean DataRegistrazioneChanged
		{
			get { return _dataRegistrazioneChanged; }
		}

		/// <summary>
		/// For example, "20241" is five characters, longer than L_Anno (4), so "2024" is stored and
		/// the flag is raised.
		/// </summary>
		public string Anno
		{
			get { return _anno; }
			set
            {
                if (value != _anno)
                {
                    if ((value != null) && value.Length > L_Anno)
                        _anno = value.Substring(0, L_Anno);
                    else
                        _anno = value;

                    _annoChanged = true;
                }
            }
		}

		public Boolean AnnoChanged
		{
			get { return _annoChanged; }
		}

		/// <summary>
		/// Cut to L_Modello (6) characters; null is stored unchanged.
		/// </summary>
		public string ModelloID
		{
			get { return _modelloID; }
			set
            {
                if (value != _modelloID)
                {
                    if ((value != null) && value.Length > L_Modello)
                        _modelloID = value.Substring(0, L_Modello);
                    else
                        _modelloID = value;

                    _modelloIDChanged = true;
                }
            }
		}

		public Boolean ModelloIDChanged
		{
			get { return _modelloIDChanged; }
		}

		/// <summary>
		/// Cut to L_SottoModello (6) characters; null is stored unchanged.
		/// </summary>
		public string SottoModelloID
		{
			get { return _sottoModelloID; }
			set
            {
                if (value != _sottoModelloID)
                {
                    if ((value != null) && value.Length > L_SottoModello)
                        _sottoModelloID = value.Substring(0, L_SottoModello);
                    else
                        _sottoModelloID = value;

                    _sottoModelloIDChanged = true;
                }
            }
		}

        /// <summary>
        /// No truncation; the flag is read through ClassificazioneIDChanged.
        /// </summary>
        public string IDClassificazione
		{
            get { return _classificazioneID; }
            set
            {
                if (value != _classificazioneID)
                {
                    _classificazioneID = value;
                    _classificazioneIDChanged = true;
                }
            }
		}

        public Boolean ClassificazioneIDChanged
		{
            get { return _classificazioneIDChanged; }
		}

		public Boolean SottoModelloIDChanged
		{
			get { return _sottoModelloIDChanged; }
		}

		/// <summary>
		/// Plain Boolean with change tracking; setting false when already false does nothing.
		/// </summary>
		public Boolean Esportato
		{
			get { return _esportato; }
			set
			{
				if (value != _esportato)
				{
					_esportato = value;
					_esportatoChanged = true;
				}
			}
		}

		public Boolean EsportatoChanged
		{
			get { return _esportatoChanged; }
		}

		public Boolean Trasferito
		{
			get { return _trasferito; }
			set
			{
				if (value != _trasferito)
				{
					_trasferito = value;
					_trasferitoChanged = true;
				}
			}
		}

		public Boolean TrasferitoChanged
		{
			get { return _trasferitoChanged; }
		}

		/// <summary>
		/// Cut to L_GruppoWindows (6) characters; null passes through as null.
		/// </summary>
		public string GruppoWindows
		{
			get { return _gruppoWindows; }
			set
            {
                if (value != _gruppoWindows)
                {
                    if ((value != null) && value.Length > L_GruppoWindows)
                        _gruppoWindows = value.Substring(0, L_GruppoWindows);
                    else
                        _gruppoWindows = value;

                    _gruppoWindowsChanged = true;
                }
            }
		}

		public Boolean GruppoWindowsChanged
		{
			get { return _gruppoWindowsChanged; }
		}

		/// <summary>
		/// Cut to L_GruppoSispac (6) characters; null passes through as null.
		/// </summary>
		public string GruppoSispac
		{
			get { return _gruppoSispac; }
			set
            {
                if (value != _gruppoSispac)
                {
                    if ((value != null) && value.Length > L_GruppoSispac)
                        _gruppoSispac = value.Substring(0, L_GruppoSispac);
                    else
                        _gruppoSispac = value;

                    _gruppoSispacChanged = true;
                }
            }
		}

		public Boolean GruppoSispacChanged
		{
			get { return _gruppoSispacChanged; }
		}

		/// <summary>
		/// Cut to L_LicenzaSispac (6) characters; null passes through as null.
		/// </summary>
		public string LicenzaSispac
		{
			get { return _licenzaSispac; }
			set
            {
                if (value != _licenzaSispac)
                {
                    if ((value != null) && value.Length > L_LicenzaSispac)
                        _licenzaSispac = value.Substring(0, L_LicenzaSispac);
                    else
                        _licenzaSispac = value;

                    _licenzaSispacChanged = true;
                }
            }
		}

		public Boolean LicenzaSispacChanged
		{
			get { return _licenzaSispacChanged; }
		}

		/// <summary>
		/// Cut to L_NomeImmagine (12); for example, a 15-character name keeps its first 12
		/// characters.
		/// </summary>
		public string NomeImmagine
		{
			get { return _nomeImmagine; }
			set
            {
                if (value != _nomeImmagine)
                {
                    if ((value != null) && value.Length > L_NomeImmagine)
                        _nomeImmagine = value.Substring(0, L_NomeImmagine);
                    else
                        _nomeImmagine = value;

                    _nomeImmagineChanged = true;
                }
            }
		}

		public Boolean NomeImmagineChanged
		{
			get { return _nomeImmagineChanged; }
		}

		/// <summary>
		/// Unlike the other strings, this field never becomes null through the setter.
		/// </summary>
		public string Volume
		{
			get { return _volume; }
			set
            {
                if (value != _volume)
                {
                    // A null input is replaced by the literal "FIX_VOLUME" before truncation and
                    // still raises the flag when the stored value differs.
                    if (value == null)
                        value = "FIX_VOLUME";

                    // The literal is exactly L_Volume (10) characters long, so it is stored whole;
                    // other strings longer than 10 are cut.
                    if (value.Length > L_Volume)
                        _volume = value.Substring(0, L_Volume);
                    else
                        _volume = value;

                    _volumeChanged = true;
                }
            }
		}

		public Boolean VolumeChanged
		{
			get { return _volumeChanged; }
		}

		/// <summary>
		/// No truncation and no null handling.
		/// </summary>
		public string TipoImmagineID
		{
			get { return _tipoImmagineID; }
			set
			{
				if (value != _tipoImmagineID)
				{
					_tipoImmagineID = value;
					_tipoImmagineIDChanged = true;
				}
			}
		}

		public Boolean TipoImmagineIDChanged
		{
			get { return _tipoImmagineIDChanged; }
		}

		/// <summary>
		/// Cut to L_NumDocumento (15) characters; null passes through as null.
		/// </summary>
		public string NumDocumento
		{
			get { return _numDocumento; }
			set
            {
                if (value != _numDocumento)
                {
                    if ((value != null) && value.Length > L_NumDocumento)
                        _numDocumento = value.Substring(0, L_NumDocumento);
                    else
                        _numDocumento = value;

                    _numDocumentoChanged = true;
                }
            }
		}

		public Boolean NumDocumentoChanged
		{
			get { return _numDocumentoChanged; }
		}

		/// <summary>
		/// Cut to 12 characters, the same number as L_DataDocumento.
		/// </summary>
		public string DataDocumento
		{
			get { return _dataDocumento; }
			set
            {
                if (value != _dataDocumento)
                {
                    if ((value != null) && value.Length > 12)
                        _dataDocumento = value.Substring(0, 12);
                    else
                        _dataDocumento = value;

                    _dataDocumentoChanged = true;
                }
            }
		}

		public Boolean DataDocumentoChanged
		{
			get { return _dataDocumentoChanged; }
		}

		/// <summary>
		/// Cut to L_Argomento (30) characters; null passes through as null.
		/// </summary>
		public string Argomento
		{
			get { return _argomento; }
			set
            {
                if (value != _argomento)
                {
                    if ((value != null) && value.Length > L_Argomento)
                        _argomento = value.Substring(0, L_Argomento);
                    else
                        _argomento = value;

                    _argomentoChanged = true;
                }
            }
		}

		public Boolean ArgomentoChanged
		{
			get { return _argomentoChanged; }
		}

		/// <summary>
		/// Only the first character is kept, since L_TipoAnagrafica is 1; for example, "AB" is
		/// stored as "A".
		/// </summary>
		public string TipoAnagrafica
		{
			get { return _tipoAnagrafica; }
			set
            {
                if (value != _tipoAnagrafica)
                {
                    if ((value != null) && value.Length > L_TipoAnagrafica)
                        _tipoAnagrafica = value.Substring(0, L_TipoAnagrafica);
                    else
                        _tipoAnagrafica = value;

                    _tipoAnagraficaChanged = true;
                }
            }
		}

		public Boolean TipoAnagraficaChanged
		{
			get { return _tipoAnagraficaChanged; }
		}

		/// <summary>
		/// Null is ignored here: the stored value and the flag stay as they are.
		/// </summary>
		public string CodiceAnagrafica
		{
			get { return _codiceAnagrafica; }
			set
			{
				if ((value != null) && (value != _codiceAnagrafica))
				{
					// Cut to L_CodiceAnagrafica (6) characters; for example, "1234567" is stored
					// as "123456".
					if (value.Length > L_CodiceAnagrafica)
						_codiceAnagrafica = value.Substring(0, L_CodiceAnagrafica);
					else
						_codiceAnagrafica = value;

					_codiceAnagraficaChanged = true;
				}
			}
		}

		public Boolean CodiceAnagraficaChanged
		{
			get { return _codiceAnagraficaChanged; }
		}

		/// <summary>
		/// Int16 counter with change tracking, but no range check beyond the type itself.
		/// </summary>
		public Int16 Progressivo
		{
			get { return _progressivo; }
			set
			{
				if (value != _progressivo)
				{
					_progressivo = value;
					_progressivoChanged = true;
				}
			}
		}

		public Boolean ProgressivoChanged
		{
			get { return _progressivoChanged; }
		}

		/// <summary>
		/// The second pair has no truncation, unlike TipoAnagrafica and CodiceAnagrafica, so longer
		/// values are stored whole.
		/// </summary>
		public string Tipo2Anagrafica
		{
			get { return _tipo2Anagrafica; }
			set
			{
				if (value != _tipo2Anagrafica)
				{
					_tipo2Anagrafica = value;
					_tipo2AnagraficaChanged = true;
				}
			}
		}

		public Boolean Tipo2AnagraficaChanged
		{
			get { return _tipo2AnagraficaChanged; }
		}

		/// <summary>
		/// No truncation and no null handling, unlike CodiceAnagrafica.
		/// </summary>
		public string Codice2Anagrafica
		{
			get { return _codice2Anagrafica; }
			set
			{
				if (value != _codice2Anagrafica)
				{
					_codice2Anagrafica = value;
					_codice2AnagraficaChanged = true;
				}
			}
		}

		public Boolean Codice2AnagraficaChanged
		{
			get { return _codice2AnagraficaChanged; }
		}

		/// <summary>
		/// Same pattern as Progressivo, tracked by its own flag.
		/// </summary>
		public Int16 Progressivo2
		{
			get { return _progressivo2; }
			set
			{
				if (value != _progressivo2)
				{
					_progressivo2 = value;
					_progressivo2Changed = true;
				}
			}
		}

		public Boolean Progressivo2Changed
		{
			get { return _progressivo2Changed; }
		}

		/// <summary>
		/// Stored as given; equal strings leave the flag untouched.
		/// </summary>
		public string DocComplex
		{
			get { return _docComplex; }
			set
			{
				if (value != _docComplex)
				{
					_docComplex = value;
					_docComplexChanged = true;
				}
			}
		}

		public Boolean DocComplexChanged
		{
			get { return _docComplexChanged; }
		}

		/// <summary>
		/// Search key 1; the same pattern is repeated for keys 2 to 10 below.
		/// </summary>
		public string ChiaveRicerca1
		{
			get { return _chiaveRicerca1; }
			set
			{
				if (value != _chiaveRicerca1)
				{
					_chiaveRicerca1 = value;
					_chiaveRicerca1Changed = true;
				}
			}
		}

		public Boolean ChiaveRicerca1Changed
		{
			get { return _chiaveRicerca1Changed; }
		}

		public string ChiaveRicerca2
		{
			get { return _chiaveRicerca2; }
			set
			{
				if (value != _chiaveRicerca2)
				{
					_chiaveRicerca2 = value;
					_chiaveRicerca2Changed = true;
				}
			}
		}

		public Boolean ChiaveRicerca2Changed
		{
			get { return _chiaveRicerca2Changed; }
		}

		public string ChiaveRicerca3
		{
			get { return _chiaveRicerca3; }
			set
			{
				if (value != _chiaveRicerca3)
				{
					_chiaveRicerca3 = value;
					_chiaveRicerca3Changed = true;
				}
			}
		}

		public Boolean ChiaveRicerca3Changed
		{
			get { return _chiaveRicerca3Changed; }
		}

		public string ChiaveRicerca4
		{
			get { return _chiaveRicerca4; }
			set
			{
				if (value != _chiaveRicerca4)
				{
					_chiaveRicerca4 = value;
					_chiaveRicerca4Changed = true;
				}
			}
		}

		public Boolean ChiaveRicerca4Changed
		{
			get { return _chiaveRicerca4Changed; }
		}

		public string ChiaveRicerca5
		{
			get { return _chiaveRicerca5; }
			set
			{
				if (value != _chiaveRicerca5)
				{
					_chiaveRicerca5 = value;
					_chiaveRicerca5Changed = true;
				}
			}
		}

		public Boolean ChiaveRicerca5Changed
		{
			get { return _chiaveRicerca5Changed; }
		}

		public string ChiaveRicerca6
		{
			get { return _chiaveRicerca6; }
			set
			{
				if (value != _chiaveRicerca6)
				{
					_chiaveRicerca6 = value;
					_chiaveRicerca6Changed = true;
				}
			}
		}

		public Boolean ChiaveRicerca6Changed
		{
			get { return _chiaveRicerca6Changed; }
		}

		/// <summary>
		/// Search key 7; stored as given with value comparison.
		/// </summary>
		public string ChiaveRicerca7
		{
			get { return _chiaveRicerca7; }
			set
			{
				if (value != _chiaveRicerca7)
				{
					_chiaveRicerca7 = value;
					_chiaveRicerca7Changed = true;
				}
			}
		}

		public Boolean ChiaveRicerca7Changed
		{
			get { return _chiaveRicerca7Changed; }
		}

		public string ChiaveRicerca8
		{
			get { return _chiaveRicerca8; }
			set
			{
				if (value != _chiaveRicerca8)
				{
					_chiaveRicerca8 = value;
					_chiaveRicerca8Changed = true;
				}
			}
		}

		public Boolean ChiaveRicerca8Changed
		{
			get { return _chiaveRicerca8Changed; }
		}

		public string ChiaveRicerca9
		{
			get { return _chiaveRicerca9; }
			set
			{
				if (value != _chiaveRicerca9)
				{
					_chiaveRicerca9 = value;
					_chiaveRicerca9Changed = true;
				}
			}
		}

		public Boolean ChiaveRicerca9Changed
		{
			get { return _chiaveRicerca9Changed; }
		}

		/// <summary>
		/// Search key 10; the last of the ten identical search-key properties.
		/// </summary>
		public string ChiaveRicerca10
		{
			get { return _chiaveRicerca10; }
			set
			{
				if (value != _chiaveRicerca10)
				{
					_chiaveRicerca10 = value;
					_chiaveRicerca10Changed = true;
				}
			}
		}

		public Boolean ChiaveRicerca10Changed
		{
			get { return _chiaveRicerca10Changed; }
		}

        /// <summary>
        /// The setter has no equality check, so any assignment, even of the same array or null,
        /// raises the flag.
        /// </summary>
        public Byte[] DatiDoc
        {
            get { return _datidoc; }
            set
            {
                // Stores the array reference itself, so later changes to the caller's array are
                // seen through this property.
                _datidoc = value;
                _datidocChanged = true;
            }
        }

        public Boolean DatidocChanged
        {
            get { return _datidocChanged; }
        }

		#endregion

		#region Funzioni Private

		/// <summary>
		/// Lowers the flags listed here and leaves every value as it is. The SedeID flag is not in
		/// this list, so it keeps its state.
		/// </summary>
		public void Reset()
		{
			_cdRomChanged = false;
			_idDicChanged = false;
			_versDicChanged = false;
			_studioIDChanged = false;
			_annoChanged = false;
			_docComplexChanged = false;
			_modelloIDChanged = false;
			_sottoModelloIDChanged = false;
            _classificazioneIDChanged = false;
			_esportatoChanged = false;
			_trasferitoChanged = false;
			_gruppoWindowsChanged = false;
			_gruppoSispacChanged = false;
			_licenzaSispacChanged = false;
			_nomeImmagineChanged = false;
			_volumeChanged = false;
			_tipoImmagineIDChanged = false;
			_numDocumentoChanged = false;
			_dataDocumentoChanged = false;
			_dataRegistrazioneChanged = false;
			_argomentoChanged = false;
			_tipoAnagraficaChanged = false;
			_codiceAnagraficaChanged = false;
			_progressivoChanged = false;
			_tipo2AnagraficaChanged = false;
			_codice2AnagraficaChanged = false;
			_progressivo2Changed = false;
			_chiaveRicerca1Changed = false;
			_chiaveRicerca2Changed = false;
			_chiaveRicerca3Changed = false;
			_chiaveRicerca4Changed = false;
			_chiaveRicerca5Changed = false;
			_chiaveRicerca6Changed = false;
			_chiaveRicerca7Changed = false;
			_chiaveRicerca8Changed = false;
			_chiaveRicerca9Changed = false;
			_chiaveRicerca10Changed = false;
            _datidocChanged = false;
		}

		#endregion

		#region Interfaccia ICloneable

		/// <summary>
		/// Builds a new instance and copies each value and its flag directly into the backing
		/// fields. This skips the setters, so no truncation or null handling runs again.
		/// </summary>
		public object Clone()
		{
			CStorm obj = new CStorm();
			obj._cdRom = this._cdRom;
			obj._cdRomChanged = this._cdRomChanged;
			obj._idDic = this._idDic;
			obj._idDicChanged = this._idDicChanged;
			obj._versDic = this._versDic;
			obj._versDicChanged = this._versDicChanged;
			obj._studioID = this._studioID;
			obj._studioIDChanged = this._studioIDChanged;
			obj._sedeID = this._sedeID;
			obj._sedeIDChanged = this._sedeIDChanged;
			obj._Trademark = this._Trademark;
			obj._TrademarkChanged = this._TrademarkChanged;
			obj._anno = this._anno;
			obj._annoChanged = this._annoChanged;
			obj._modelloID = this._modelloID;
			obj._modelloIDChanged = this._modelloIDChanged;
			obj._sottoModelloID = this._sottoModelloID;
			obj._sottoModelloIDChanged = this._sottoModelloIDChanged;
            obj._classificazioneID = this._classificazioneID;
            obj._classificazioneIDChanged = this._classificazioneIDChanged;
			obj._esportato = this._esportato;
			obj._esportatoChanged = this._esportatoChanged;
			obj._trasferito = this._trasferito;
			obj._trasferitoChanged = this._trasferitoChanged;
			obj._gruppoWindows = this._gruppoWindows;
			obj._gruppoWindowsChanged = this._gruppoWindowsChanged;
			obj._gruppoSispac = this._gruppoSispac;
			obj._gruppoSispacChanged = this._gruppoSispacChanged;
			obj._licenzaSispac = this._licenzaSispac;
			obj._licenzaSispacChanged = this._licenzaSispacChanged;
			obj._nomeImmagine = this._nomeImmagine;
			obj._nomeImmagineChanged = this._nomeImmagineChanged;
			obj._docComplex = this._docComplex;
			obj._docComplexChanged=this._docComplexChanged;
			obj._volume = this._volume;
			obj._volumeChanged = this._volumeChanged;
			obj._tipoImmagineID = this._tipoImmagineID;
			obj._tipoImmagineIDChanged = this._tipoImmagineIDChanged;
			obj._numDocumento = this._numDocumento;
			obj._numDocumentoChanged = this._numDocumentoChanged;
			obj._dataRegistrazione = this._dataRegistrazione;
			obj._dataRegistrazioneChanged = this._dataRegistrazioneChanged;
			obj._dataDocumento = this._dataDocumento;
			obj._dataDocumentoChanged = this._dataDocumentoChanged;
			obj._argomento = this._argomento;
			obj._argomentoChanged = this._argomentoChanged;
			obj._tipoAnagrafica = this._tipoAnagrafica;
			obj._tipoAnagraficaChanged = this._tipoAnagraficaChanged;
			obj._codiceAnagrafica = this._codiceAnagrafica;
			obj._codiceAnagraficaChanged = this._codiceAnagraficaChanged;
			obj._progressivo = this._progressivo;
			// Reading the flag through its property returns the same backing field, so the result
			// matches a direct field copy.
			obj._progressivoChanged = this.ProgressivoChanged;
			obj._tipo2Anagrafica = this._tipo2Anagrafica;
			obj._tipo2AnagraficaChanged = this._tipo2AnagraficaChanged;
			obj._codice2Anagrafica = this._codice2Anagrafica;
			obj._codice2AnagraficaChanged = this._codice2AnagraficaChanged;
			obj._progressivo2 = this._progressivo2;
			obj._progressivo2Changed = this.Progressivo2Changed;
			obj._chiaveRicerca1 = this._chiaveRicerca1;
			obj._chiaveRicerca1Changed = this.ChiaveRicerca1Changed;
			obj._chiaveRicerca2 = this._chiaveRicerca2;
			obj._chiaveRicerca2Changed = this.ChiaveRicerca2Changed;
			obj._chiaveRicerca3 = this._chiaveRicerca3;
			obj._chiaveRicerca3Changed = this.ChiaveRicerca3Changed;
			obj._chiaveRicerca4 = this._chiaveRicerca4;
			obj._chiaveRicerca4Changed = this.ChiaveRicerca4Changed;
			obj._chiaveRicerca5 = this._chiaveRicerca5;
			obj._chiaveRicerca5Changed = this.ChiaveRicerca5Changed;
			obj._chiaveRicerca6 = this._chiaveRicerca6;
			obj._chiaveRicerca6Changed = this.ChiaveRicerca6Changed;
			obj._chiaveRicerca7 = this._chiaveRicerca7;
			obj._chiaveRicerca7Changed = this.ChiaveRicerca7Changed;
			obj._chiaveRicerca8 = this._chiaveRicerca8;
			obj._chiaveRicerca8Changed = this.ChiaveRicerca8Changed;
			obj._chiaveRicerca9 = this._chiaveRicerca9;
			obj._chiaveRicerca9Changed = this.ChiaveRicerca9Changed;
			obj._chiaveRicerca10 = this._chiaveRicerca10;
			obj._chiaveRicerca10Changed = this.ChiaveRicerca10Changed;
            // The array is assigned by reference, so the clone and the source share the same byte
            // array.
            obj._datidoc = this._datidoc;
            obj._datidocChanged = this.DatidocChanged;
			return obj;
		}

		#endregion

        #region Tipi

        /// <summary>
        /// Nested enumeration with four named cases; its values follow declaration order, from 0 to
        /// 3.
        /// </summary>
        public enum EnumFunArch
        {
            Archiviazione,
            Storicizzazione,
            Pubblicazione,
            NuovaVersione
        }
        
        #endregion
    }
}
