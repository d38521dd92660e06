/*
 * Holds one configuration record of scalar values, each with a dirty flag that its setter raises
 * only when the new value differs from the stored one. The Changed properties report those flags.
 * Reset clears them all and leaves the values alone. Clone copies the values but not the flags.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable]
	public class CAsTipiConf : ICloneable
	{
		/// <summary>
		/// Assigns the backing fields directly and skips the setters, so the copy starts with every
		/// Changed flag false, even when the source has pending changes.
		/// </summary>
		public object Clone()
		{
			CAsTipiConf temp = new CAsTipiConf();
			temp._anno = _anno;
			temp._id = _id;
			temp._descrizione = _descrizione;
			temp._idStudio = _idStudio;
			temp._idSupporto = _idSupporto;
			temp._maxDimVol = _maxDimVol;
			temp._ggSegnalazione = _ggSegnalazione;
			temp._idResp = _idResp;
			temp._idOperatore = _idOperatore;
			temp._nomeArchivio = _nomeArchivio;

			return temp;
		}
		private uint _id;
		private bool _idChanged;
		public uint Id
		{
			// The flag is raised only when the value really differs, and it stays raised until
			// Reset even if the old value is set back. Example: Id 5 set to 7 raises IdChanged;
			// setting 5 again leaves it true.
			set {if (value != _id){ _id = value; _idChanged =true;} }
			get { return _id; }	
		}
		public bool IdChanged { get { return _idChanged; } }


		private string _descrizione;
		private bool _descrizioneChanged;
		public string Descrizione
		{
			// For strings, != compares contents, so assigning equal text held in another instance
			// does not mark a change. Going from null to "" does count as a change.
			set {if (value != _descrizione){ _descrizione = value; _descrizioneChanged =true;} }
			get { return _descrizione; }
		}
		public bool DescrizioneChanged { get { return _descrizioneChanged; } }

		private string _idStudio;
		private bool _idStudioChanged;
		public string IdStudio
		{
			set {if (value != _idStudio){ _idStudio = value; _idStudioChanged =true;} }
			get { return _idStudio; }
		}
		public bool IdStudioChanged { get { return _idStudioChanged; } }


		private ushort _anno;
		private bool _annoChanged;
		public ushort Anno
		{
			set {if (value != _anno){ _anno = value; _annoChanged =true;} }
			get { return _anno; }
		}
		public bool AnnoChanged { get { return _annoChanged; } }


		private ushort _ggSegnalazione;
		private bool _ggSegnalazioneChanged;
		public ushort GGSegnalazione
		{
			set {if (value != _ggSegnalazione){ _ggSegnalazione = value; _ggSegnalazioneChanged =true;} }
			get { return _ggSegnalazione; }
		}
		public bool GGSegnalazioneChanged { get { return _ggSegnalazioneChanged; } }


		private uint _idSupporto;
		private bool _idSupportoChanged;
		public uint IdSupporto
		{
			set {if (value != _idSupporto){ _idSupporto = value; _idSupportoChanged =true;} }
			get { return _idSupporto; }
		}
		public bool IdSupportoChanged { get { return _idSupportoChanged; } }


		private uint _maxDimVol;
		private bool _maxDimVolChanged;
		public uint MaxDimVol
		{
			set {if (value != _maxDimVol){ _maxDimVol = value; _maxDimVolChanged =true;} }
			get { return _maxDimVol; }
		}
		public bool MaxDimVolChanged { get { return _maxDimVolChanged; } }


		private uint _idResp;
		private bool _idRespChanged;
		public uint IdResp
		{
			set {if (value != _idResp){ _idResp = value; _idRespChanged =true;} }
			get { return _idResp; }
		}
		public bool IdRespChanged { get { return _idRespChanged; } }


		private uint _idOperatore;
		private bool _idOperatoreChanged;
		public uint IdOperatore
		{
			set {if (value != _idOperatore){ _idOperatore = value; _idOperatoreChanged =true;} }
			get { return _idOperatore; }
		}
		public bool IdOperatoreChanged { get { return _idOperatoreChanged; } }


		private string _nomeArchivio;
		private bool _nomeArchivioChanged;
		public string NomeArchivio
		{
			set {if (value != _nomeArchivio){ _nomeArchivio = value; _nomeArchivioChanged =true;} }
			get { return _nomeArchivio; }
		}
		public bool NomeArchivioChanged { get { return _nomeArchivioChanged; } }


		/// <summary>
		/// Clears all ten flags without touching any value, so afterwards the Changed properties
		/// report only assignments made after this call.
		/// </summary>
		public void Reset()
		{
			_annoChanged		=false;
			_idChanged			=false;
			_descrizioneChanged	=false;
			_idStudioChanged	=false;
			_idSupportoChanged	=false;
			_maxDimVolChanged	=false;
			_ggSegnalazioneChanged =false;
			_idRespChanged		=false;
			_idOperatoreChanged	=false;
			_nomeArchivioChanged=false;
		}

	}
}
