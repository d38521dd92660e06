/*
 * Holds five string values of a profile, each starting empty, and keeps for each a flag its setter
 * raises when the value actually changes. Changed reports whether any flag is set, Reset lowers
 * all of them without touching the values, and Clone copies values and flags.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable]
	public class Profilo : ICloneable
	{
		#region Fields
		private string _id = string.Empty;
		private string _denominazione = string.Empty;
		private string _descrizione = string.Empty;
		private string _tipoprofilo = string.Empty;
		private string _idstudio = string.Empty;

		private bool _idChanged = false;
		private bool _denominazioneChanged = false;
		private bool _descrizioneChanged = false;
		private bool _tipoprofiloChanged = false;
		private bool _idstudioChanged=false;
		#endregion
		
	
		#region Properties

		public string ID
		{
			get{ return this._id; }
			set
			{
				// Comparing before assigning means rewriting the same value, e.g. ID "P1" set to
				// "P1" again, leaves idChanged false.
				if(value!=this._id)
				{
					this._id = value;
					_idChanged = true;
				}
			}
		}
		public bool idChanged{get{return _idChanged;}}

		/// <summary>
		/// Same compare-then-flag rule as ID, written on one line.
		/// </summary>
		public string idstudio{get{ return this._idstudio; }set{if(value!=this._idstudio){this._idstudio=value;_idstudioChanged=true;}}	}
		public bool idstudioChanged{get{return _idstudioChanged;}}
				
		public string denominazione
		{
			get{ return this._denominazione; }
			set
			{
				if(value!=this._denominazione)
				{
					 this._denominazione = value; 
					 _denominazioneChanged=true;
				}
			}
		}
		public bool denominazioneChanged{get{return _denominazioneChanged;}}
		
		public string descrizione
		{
			get{ return this._descrizione; }
			set
			{
				if(value!=this._descrizione)
				{
					this._descrizione = value;
					_descrizioneChanged = true;
				}
			}
		}
		public bool descrizioneChanged{get{return _descrizioneChanged;}}
		
		public string tipoprofilo
		{
			get{ return this._tipoprofilo; }
			set
			{
				if(value!=this._tipoprofilo)
				{
					this._tipoprofilo = value;
					_tipoprofiloChanged = true;
				}
			}
		}
		public bool tipoprofiloChanged{get{return _tipoprofiloChanged;}}

		/// <summary>
		/// All five flags count here, including idstudioChanged.
		/// </summary>
		public bool Changed{get{return _idChanged||_idstudioChanged||_denominazioneChanged||_descrizioneChanged||_tipoprofiloChanged;}}

		/// <summary>
		/// Lowers every flag; a value changed afterwards raises only its own flag again.
		/// </summary>
		public void Reset()
		{
			_idChanged = false;
			_idstudioChanged = false;
			_denominazioneChanged = false;
			_descrizioneChanged = false;
			_tipoprofiloChanged = false;
		}

		#endregion

		#region ICloneable Members

		/// <summary>
		/// The clone starts with the same flags, so a clone of an edited profile still reports
		/// Changed until Reset is called on it.
		/// </summary>
		public object Clone()
		{
			Profilo ret=new Profilo();
			ret._id=this._id;
			ret._idChanged=this.idChanged;
			ret._idstudio=this._idstudio;
			ret._idstudioChanged=this._idstudioChanged;
			ret._denominazione=this._denominazione;
			ret._denominazioneChanged=this._denominazioneChanged;
			ret._descrizione=this._descrizione;
			ret._descrizioneChanged=this._descrizioneChanged;
			ret._tipoprofilo=this._tipoprofilo;
			ret._tipoprofiloChanged=this._tipoprofiloChanged;
			return ret;
		}

		#endregion
	}
}
