using System;
using VALLAREX.Utils.Trace;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Contiene i dati relativi ad un messaggio di errore, scatenato durante le elaborazioni
	/// duranti la parcellazione verso StudioDesktop.
	/// </summary>
	[Serializable]
	public class ExpToParcError : ExtendedProp
	{
		public PhaseEnum Phase;
		public int ErrCode;
		public string Message;

		/// <summary>
		/// A parameterless constructor. Phase starts as undefined and ErrCode as 0.
		/// </summary>
		public ExpToParcError()
		{
			
		}

		public ExpToParcError(PhaseEnum pPhase, int pErrCode, string pMessage)
		{
			Phase = pPhase;
			ErrCode = pErrCode;
			Message = pMessage;
		}

		/// <summary>
		/// undefined is the first member, so it is the default value.
		/// </summary>
		public enum PhaseEnum { undefined, plugin };
	}
}
