/*
 * Links a profile id to a child profile id, both starting empty; Clone copies both strings into a
 * new instance.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable]
	public class ProfiloProfilo : ICloneable
	{
		private string _idProfilo=string.Empty;
		
		public string idProfilo
		{
			get{return this._idProfilo;}
			set{this._idProfilo=value;}
		}

		private string _idProfiloFiglio=string.Empty;

		public string idProfiloFiglio
		{
			get{return this._idProfiloFiglio;}
			set{this._idProfiloFiglio=value;}
		}

		#region ICloneable Members

		public object Clone()
		{
			ProfiloProfilo ret = new ProfiloProfilo();
			ret._idProfilo=this._idProfilo;
			ret._idProfiloFiglio=this._idProfiloFiglio;
			return ret;
		}

		#endregion
	}
	
}
