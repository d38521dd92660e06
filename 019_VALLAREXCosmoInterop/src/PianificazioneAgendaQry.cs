using System;

namespace VALLAREX.Cosmo.Interop {
	
	/// <summary>
	/// Summary description for PianificazioneAgendaQry.
	/// </summary>
    [Serializable]
    public class PianificazioneAgendaQry  : PianificazioneQry
	{
		#region assegnato
		/// <summary>
		/// indica tutti i pianificati se pianificato=true e eliminati quelli collegati
		/// al operatore x se false i pianificati dell'operatore x
		/// </summary>
		private ConditionEnum _assegnato;
		/// <summary>
		/// Reuses ConditionEnum from PianificazioneQry, so it defaults to unset.
		/// </summary>
		public ConditionEnum Assegnato
		{
			get { return _assegnato;	}
			set { _assegnato = value; }
		}
		#endregion

        #region porderByList
		public enum OrderByFieldEnum {scadenzaop}

		private System.Collections.ArrayList _orderByList = new System.Collections.ArrayList();
		/// <summary>
		/// Untyped list, presumably of OrderByFieldEnum values. The setter can replace it with
		/// null, so readers must allow for that.
		/// </summary>
		public System.Collections.ArrayList OrderByList
		{
			get { return _orderByList;	}
			set { _orderByList = value; }
		}
		#endregion

	}
}
