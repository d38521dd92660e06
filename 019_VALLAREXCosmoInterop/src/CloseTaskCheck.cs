/*
 * Decides whether a task can be closed at a given date, using the task's begin and end dates and,
 * when a movement source is wired in, any movements booked after that date. Check returns a
 * detailed CheckForCloseTaskEnum code, and the static CheckResultType turns that code into
 * success, warning or error. The movement lookup runs only when GetMovimenti is set and both ids
 * given to the constructor are non-empty. Otherwise the end-date comparison is used instead.
 */
using System;
using Math = System.Math;
using System.Collections;
using VALLAREX.Cosmo.Interop;
using VALLAREX.DataAccess.Interop;
using VALLAREX.Utils;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable()]
	public class CloseTaskCheck
	{
		private string _idStudio;
		private string _idOperaroreConnesso;

		public delegate ICollection GetMovimentiDelegate (string pIdStudio, string pIdOperatore, MovimentoQry pQuery);
		public GetMovimentiDelegate GetMovimenti;

		public enum CheckResultTypeEnum {success, error, warning}
		public enum CheckForCloseTaskEnum {ok, begindatesucc, begindatenull, endatepreviouswarning, endatepreviousmoverror }

		public CloseTaskCheck (string pIdStudio, string pIdOperaroreConnesso)
		{
			_idStudio = pIdStudio;
			_idOperaroreConnesso = pIdOperaroreConnesso;
		}

		/// <summary>
		/// Dates arrive as DateTime tick counts, and 0 means no date for begin and end. A missing
		/// begin date gives begindatenull only when pCheckWarning is set, and ok otherwise.
		/// </summary>
		public CheckForCloseTaskEnum Check (int pPracticeId, int pActivityId, int pTaskId, long pDataInizio, long pDataFine, long pDate, bool pCheckWarning)
		{
			CheckForCloseTaskEnum result;
			DateTime? dtInizio, dtFine;
			DateTime date;

            dtInizio = pDataInizio != 0 ? new DateTime(pDataInizio) : (DateTime?)null;
            dtFine = pDataFine != 0 ? new DateTime(pDataFine) : (DateTime?)null;
			date = new DateTime (pDate);

			result = CheckForCloseTaskEnum.ok;
			if (dtInizio.HasValue) {
				if (dtInizio.Value > date)
					result = CheckForCloseTaskEnum.begindatesucc;
				else if (GetMovimenti != null && !string.IsNullOrEmpty(_idStudio) && !string.IsNullOrEmpty(_idOperaroreConnesso)) {
					MovimentoQry qry;
					ICollection movs;

					qry = new MovimentoQry ();
					qry.IdPratica = pPracticeId;
					qry.IdAttivita = pActivityId;
					qry.IdLavoro = pTaskId;
					// AddDays keeps the time of day, so for a date at 09:00 on day D the search
					// starts at 09:00 on day D+1. Any movement found then gives
					// endatepreviousmoverror.
					qry.DataOraInizioDa = date.AddDays (1);
					qry.ReadAnagData = false;
					qry.ReadPracticeTemplateInfo = false;
					qry.ReadDatiBozzaParc.ReadType = MovimentoQryBase.ReadBozzaParcData.ReadTypeEnum.no;
					movs = GetMovimenti (_idStudio, _idOperaroreConnesso, qry);

					if(movs.Count>0)
						result = CheckForCloseTaskEnum.endatepreviousmoverror;
				} else if (dtFine.HasValue) {
					// Only calendar days are compared, so an end later on the same day as date
					// does not warn.
					if (dtFine.Value.Date > date.Date)
						if (pCheckWarning)
							result = CheckForCloseTaskEnum.endatepreviouswarning;
				}
			} else if (pCheckWarning)
				result = CheckForCloseTaskEnum.begindatenull;

			return result;
		}

		public static CheckResultTypeEnum CheckResultType (CheckForCloseTaskEnum pCheckForCloseTask)
		{
			CheckResultTypeEnum result;

			// Values not listed in the switch keep this success default.
			result = CheckResultTypeEnum.success;
			switch (pCheckForCloseTask) {
			case CheckForCloseTaskEnum.ok:
				result = CheckResultTypeEnum.success;
				break;
			case CheckForCloseTaskEnum.begindatenull:
			case CheckForCloseTaskEnum.endatepreviouswarning:
				result = CheckResultTypeEnum.warning;
				break;
			case CheckForCloseTaskEnum.begindatesucc:
			case CheckForCloseTaskEnum.endatepreviousmoverror:
				result = CheckResultTypeEnum.error;
				break;
			}

			return result;
		}
	}
}
