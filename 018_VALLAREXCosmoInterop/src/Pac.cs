/*
 * Holds four string values and tracks for each whether its setter has changed it since creation or
 * the last Reset. Changed is true if any of the four flags is set, and Clone copies values
 * together with flags.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable]
	public class Pac : ICloneable
	{
		#region Fields
		private string _id = string.Empty;
		private string _descrizione = string.Empty;
		private string _tipopac = string.Empty;
		private string _applicativo = string.Empty;

		private bool _idChanged = false;
		private bool _descrizioneChanged = false;
		private bool _tipopacChanged = false;
		private bool _applicativoChanged=false;
		
		#endregion

		#region Properties

		public string ID
		{
			get{ return this._id; }
			set
			{
				// The flag is set only when the value differs, e.g. ID going from "" to "X" sets
				// it and assigning "X" again does nothing; setting the old value back leaves the
				// flag true.
				if(value!=this._id)
				{
					this._id = value;
					_idChanged = true;
				}
			}
		}
		public bool idChanged{get{return _idChanged;}}
				
		public string descrizione
		{
			get{ return this._descrizione; }
			set
			{
				if(value!=this._descrizione)
				{
					this._descrizione = value; 
					_descrizioneChanged=true;
				}
			}
		}
		public bool descrizioneChanged{get{return _descrizioneChanged;}}
		
		public string tipopac
		{
			get{ return this._tipopac; }
			set
			{
				if(value!=this._tipopac)
				{
					this._tipopac = value;
					_tipopacChanged = true;
				}
			}
		}
		public bool tipopacChanged{get{return _tipopacChanged;}}

		public string applicativo
		{
			get{ return this._applicativo; }
			set
			{
				if(value!=this._applicativo)
				{
					this._applicativo = value;
					_applicativoChanged = true;
				}
			}
		}
		public bool applicativoChanged{get{return _applicativoChanged;}}
		public bool Changed{get{return _idChanged||_descrizioneChanged||_tipopacChanged||_applicativoChanged;}}

		/// <summary>
		/// Clears the flags but keeps the values, so the current values become the new baseline.
		/// </summary>
		public void Reset()
		{
			_idChanged = false;
			_descrizioneChanged = false;
			_tipopacChanged = false;
			_applicativoChanged = false;
		}

		#endregion

		#region ICloneable Members

		/// <summary>
		/// Strings and flags are copied field by field, so the clone reports the same Changed
		/// state.
		/// </summary>
		public object Clone()
		{
			Pac ret=new Pac();
			ret._id=this._id;
			ret._idChanged=this.idChanged;
			ret._descrizione=this._descrizione;
			ret._descrizioneChanged=this._descrizioneChanged;
			ret._tipopac=this._tipopac;
			ret._tipopacChanged=this._tipopacChanged;
			ret._applicativo=this._applicativo;
			ret._applicativoChanged=this._applicativoChanged;
			return ret;
		}

		#endregion
	}
}
