/*
 * Pairs a profile id with a pac id, both starting empty; Clone copies the two strings into a new
 * instance.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable]
	public class PacProfilo : ICloneable
	{
		private string _idProfilo=string.Empty;
		
		public string idProfilo
		{
			get{return this._idProfilo;}
			set{this._idProfilo=value;}
		}

		private string _idPac=string.Empty;
		public string idPac
		{
			get{return this._idPac;}
			set{this._idPac=value;}
		}

		#region ICloneable Members

		public object Clone()
		{
			PacProfilo ret = new PacProfilo();
			ret._idProfilo=this._idProfilo;
			ret._idPac=this._idPac;
			return ret;
		}

		#endregion
	}
}
