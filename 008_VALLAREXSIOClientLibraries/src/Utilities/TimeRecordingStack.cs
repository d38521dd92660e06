using System;
using System.Collections;

namespace VALLAREX.SIO.Client.Libraries.Utilities
{
	/// <summary>Una sessione di registrazione tempi (un applicativo aperto dall'operatore).</summary>
	public class TimeRecordingSession
	{
		public Guid _bpspGUID;
		public string _bpspTrademark;
		public string _bpspOffice;
		public string _bpspUsername;
		public string _bpspOperationType;
		public string _bpspCustomerID;
		public string _bpspServiceID;
		public int _bpspOperationGroup;
		public string _bpspTerminalID;
		public string _windowsMachine;
		public string _windowsUser;
		public string _bpspPathSis;

		public TimeRecordingSession(Guid pGuid, string pTrademark, string pOffice, string pUsername, string pOperationType,
			string pCustomerID, string pServiceID, int pOperationGroup, string pTerminalID, string pPathSis)
		{
			_bpspGUID = pGuid;
			_bpspTrademark = pTrademark;
			_bpspOffice = pOffice;
			_bpspUsername = pUsername;
			_bpspOperationType = pOperationType;
			_bpspCustomerID = pCustomerID;
			_bpspServiceID = pServiceID;
			_bpspOperationGroup = pOperationGroup;
			_bpspTerminalID = pTerminalID;
			_bpspPathSis = pPathSis;
			_windowsMachine = Environment.MachineName;
			_windowsUser = Environment.UserName;
		}
	}

	/// <summary>Pila delle sessioni annidate; sp è l'indice della cima, -1 se vuota.</summary>
	public class TimeRecordingStack
	{
		private ArrayList _sessions = new ArrayList();
		public int sp = -1;

		public void PushSession(TimeRecordingSession pSession)
		{
			_sessions.Add(pSession);
			sp = _sessions.Count - 1;
		}

		public TimeRecordingSession PopSession()
		{
			if (sp < 0)
				return null;
			TimeRecordingSession session = (TimeRecordingSession)_sessions[sp];
			_sessions.RemoveAt(sp);
			sp = _sessions.Count - 1;
			return session;
		}

		/// <summary>La sessione in cima; null a pila vuota.</summary>
		public TimeRecordingSession GetSession()
		{
			return sp < 0 ? null : (TimeRecordingSession)_sessions[sp];
		}
	}
}
