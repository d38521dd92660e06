/*
 * Holds one agenda hierarchy link between an operator and their responsible operator, with each
 * person's surname and first name and the link status. Display names are built on each read from
 * the stored name parts, and a static helper filters a list of these links down to the operators
 * under one responsible username.
 */
using System;
using System.Collections.Generic;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Utilizzato insieme al servizio <code>OperationIntf.getRelGerarchieDiAgendaAttivabile</code>, 
	/// rappresenta la gerarchiua di operatori attivabili per la gestione dell'agenda.
	/// </summary>
	[Serializable()]
	public class GerarchiaAgenda
	{
		string _operatoreCognome;
		string _operatoreNome;
		string _usernameOperatore;
		string _operatoreResponsabileCognome;
		string _operatoreResponsabileNome;
		string _usernameOperatoreResponsabile;
		StatusEnum _status;
		public string UsernameOperatoreResponsabile { get { return _usernameOperatoreResponsabile; } set { _usernameOperatoreResponsabile = value; } }
		public string UsernameOperatore { get { return _usernameOperatore; } set { _usernameOperatore = value; } }
		public string DescOperatoreResponsabile { get { return CompDesc(_operatoreResponsabileCognome, _operatoreResponsabileNome); } }
		public string DescOperatore { get { return CompDesc(_operatoreCognome, _operatoreNome); } }
		public string OperatoreResponsabileNome { get { return _operatoreResponsabileNome; } set { _operatoreResponsabileNome = value; } }
		public string OperatoreResponsabileCognome { get { return _operatoreResponsabileCognome; } set { _operatoreResponsabileCognome = value; } }
		public string OperatoreNome { get { return _operatoreNome; } set { _operatoreNome = value; } }
		public string OperatoreCognome { get { return _operatoreCognome; } set { _operatoreCognome = value; } }
		/// <summary>
		/// Valori ammessi:
		/// - OperatoreRelazioneStatus.ACTIVE
		/// - OperatoreRelazioneStatus.INACTIVE
		/// </summary>
		public StatusEnum Status { get { return _status; } set { _status = value; } }
		/// <summary>
		/// Joins surname and name with a space when both are non-empty, otherwise returns the
		/// surname alone, otherwise the name as given. For example, ("Rossi", "") gives "Rossi",
		/// and (null, null) gives null.
		/// </summary>
		private string CompDesc(string pCognome, string pNome)
		{
			string ret = null;
			if (!string.IsNullOrEmpty(pCognome) && !string.IsNullOrEmpty(pNome))
			{
				ret = pCognome + " " + pNome;
			}
			else if (!string.IsNullOrEmpty(pCognome))
			{
				ret = pCognome;
			}
			else
			{
				ret = pNome;
			}
			return ret;
		}
		/// <summary>
		/// Each item in the ArrayList must be a GerarchiaAgenda, or the cast in the foreach throws.
		/// The match uses exact, case-sensitive equality, so a null usernameResp picks links with
		/// no responsible operator set. Duplicates are kept, and no match yields an empty list.
		/// </summary>
		public static List<string> GetUsernameAsList(System.Collections.ArrayList gerarchiaList, string usernameResp)
		{
			List<string> ret = new List<string>();
			foreach (GerarchiaAgenda ga in gerarchiaList)
			{
				if (ga.UsernameOperatoreResponsabile == usernameResp)
					ret.Add(ga.UsernameOperatore);
			}
			return ret;
		}
	}
}
