/*
 * Extends Phase with the data of one running process: process ID, state, studio, user,
 * descriptions, and four planned or actual dates. Dates are kept as tick counts and turned back
 * into DateTime by each getter, so every set and get passes through Ticks. Clone copies both the
 * inherited Phase fields and these extra ones.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Process instance: it's a specific instance of a non-cerfified process 
	/// properly mapped on a studio.
	/// </summary>
	[Serializable]
	public class PhaseInstance : Phase, System.ICloneable
	{
		private long _idProcess;
		private string _status;
		/// <summary>
		/// Ticks since 1 January of year 1; the constructor starts all four dates at
		/// DateTime.MinValue, which is zero ticks.
		/// </summary>
		private long _plannedStartDate;
		private long _plannedEndDate;
		private long _startDate;
		private long _endDate;
		private string _idStudio;
		private string _username;
		private string _descrProcesso;
		private string _descrStato;
		
		public PhaseInstance()
		{	
			_plannedStartDate = DateTime.MinValue.Ticks;
			_plannedEndDate = DateTime.MinValue.Ticks;
			
			_startDate = DateTime.MinValue.Ticks;
			_endDate = DateTime.MinValue.Ticks;

			_idStudio = String.Empty;
			_username = String.Empty;
			_descrProcesso = String.Empty;
			_descrStato = String.Empty;
		}
		
		public long ProcessID
		{
			get {return _idProcess;}
			set {_idProcess = value;}
		}
		
		public string State
		{
			get {return _status; }
			set {_status = value; }
		}
		
		public DateTime PlannedStartDate
		{
			// Only the tick count is stored, so the DateTimeKind of the assigned value is lost and
			// the getter always returns Unspecified.
			get { return new DateTime(_plannedStartDate); }
			set { _plannedStartDate = value.Ticks; }
		}
		
		public DateTime PlannedEndDate
		{
			get { return new DateTime(_plannedEndDate); }
			set {_plannedEndDate = value.Ticks;}
		}
		
		public DateTime StartDate
		{
			get { return new DateTime(_startDate); }
			set { _startDate = value.Ticks; }
		}
		
		public DateTime EndDate
		{
			get {return new DateTime(_endDate); }
			set { _endDate = value.Ticks; }
		}
		
		public string StudioID
		{
			get {return _idStudio; }
			set {_idStudio = value; }
		}
		
		public string Username
		{
			get {return _username; }
			set {_username = value; }
		}
		
		public string ProcessDescription
		{
			get {return _descrProcesso; }
			set {_descrProcesso = value; }
		}
		
		public string StateDescription
		{
			get {return _descrStato; }
			set {_descrStato = value; }
		}
		
		/// <summary>
		/// Hides rather than overrides Phase.Clone: a call through a Phase-typed reference runs the
		/// base version and yields a plain Phase, while listing ICloneable on this class maps
		/// ICloneable.Clone here. Operation is shared, not copied.
		/// </summary>
		public new object Clone()
		{
			PhaseInstance pi = new PhaseInstance();
			pi.Step = Step;
			pi.Description = Description;
			pi.Operation = Operation;
			pi.Pathprogramma = Pathprogramma;
			pi.Parametri = Parametri;

			pi.ProcessID = _idProcess;
			pi.State = _status;
			pi.PlannedStartDate = new DateTime(_plannedStartDate);
			pi.PlannedEndDate = new DateTime(_plannedEndDate);
			pi.StartDate = new DateTime(_startDate);
			pi.EndDate = new DateTime(_endDate);			
			pi.StudioID = _idStudio;
			pi.Username = _username;	
			pi.ProcessDescription = _descrProcesso;
			pi.StateDescription = _descrStato;
			
			return pi;
		}
	}
}
