/*
 * Serializable query carrying one string, SoggettoFatturante, stored as given.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	[System.Serializable]
	public class ReportOperatoreQry
	{
		public ReportOperatoreQry()
		{
		}

		private string _soggettoFatturante;

		public string SoggettoFatturante
		{
			get { return _soggettoFatturante ;}
			set { _soggettoFatturante = value ;}
		}
	}
}
