using System;

namespace VALLAREX.Cosmo.Interop {
	
	/// <summary>
	/// This class containes global parameters for Structure query,
	/// will not be there a web site management for this parameters, 
	/// front end just here shows what parameters user set
	/// </summary>
	[Serializable]
	public class StrutturaGlobParamQry
	{
        #region errorhandling
		public enum ErrorHandlingEnum {raiseException, storeError}
		private ErrorHandlingEnum _errorHandling;
		/// <summary>
		/// Defaults to raiseException, the first enum value, when not set.
		/// </summary>
		public ErrorHandlingEnum ErrorHandling
		{
			get { return _errorHandling; }
			set { _errorHandling = value; }
		}

        #endregion

	}
}
