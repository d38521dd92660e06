/*
 * Applicativo is a serializable record for one application entry: its service, id, type, name,
 * grouping code, archive path, studio id and edit state. The static CheckRaggruppamento validates
 * a grouping or path code against the range constants declared here, or only checks that an
 * archive path is present. The instance keeps two copies of the grouping code. SetInitialValues
 * snapshots the current value, and ResetToInitialValues restores it, so callers should snapshot
 * after loading and reset to undo edits.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Summary description for Applicativo.
	/// </summary>
	[Serializable]
	public class Applicativo
	{
		/// <summary>
		/// Grouping codes run from NESSUNO (0) to TUTTI (9999). Path codes run from 1 to 9998, so
		/// for paths NESSUNO and DEFAULT share the value 1.
		/// </summary>
		public const int COD_RAGGRUPPAMENTO_TUTTI = 9999;
		public const int COD_RAGGRUPPAMENTO_NESSUNO = 0;
		public const int COD_RAGGRUPPAMENTO_DEFAULT = 1;

		public const int COD_PATH_TUTTI = 9998;
		public const int COD_PATH_NESSUNO = 1;
		public const int COD_PATH_DEFAULT = 1;

		private int _raggruppamento = COD_RAGGRUPPAMENTO_DEFAULT;
		private int _raggruppamentoDb = COD_RAGGRUPPAMENTO_DEFAULT;
		/// <summary>
		/// Starts true, so a new instance counts as present until a caller clears it.
		/// </summary>
		private bool _alreadyPresent = true;

		#region CONST

		public enum StateValues
		{
			unchanged = 0,
			insert = 1,
			updated = 2,
			deleted = 3
		}


		#endregion

		public bool MustContainPathArchivi
		{
			get
			{
				return m_MustContainPathArchivi;
			}
			set
			{
				m_MustContainPathArchivi = value;
			}
		}
		bool m_MustContainPathArchivi;

		#region Static methods
		/// <summary>
		/// When pMustContainPathArchivi is true, only the path matters: a null or empty
		/// lPathArchivi gives false and anything else gives true, whatever the code. Otherwise
		/// pTipo "R" accepts 0..9999 and any other type, including null, accepts 1..9998. For
		/// example, code 0 passes with "R" but fails with any other type.
		/// </summary>
		public static bool CheckRaggruppamento(string pTipo, int pRaggruppamento, string lPathArchivi, bool pMustContainPathArchivi)
		{

			if (pMustContainPathArchivi)
			{
				if (string.IsNullOrEmpty(lPathArchivi))
				{
					return false;
				}
				else
					return true;
			}

			bool lReturn;

			if (pTipo == "R")
			{
				lReturn = pRaggruppamento >= 0 && pRaggruppamento <= COD_RAGGRUPPAMENTO_TUTTI;
			}
			else
			{
				lReturn = pRaggruppamento >= 1 && pRaggruppamento <= COD_PATH_TUTTI;
			}

			return lReturn;
		}

		#endregion

		#region Properties
		public string idServizio
		{
			get {return _idservizio;}
			set {_idservizio = value;}
		}

		public string id
		{
			get {return _id;}
			set {_id = value;}
		}
		
		public string tipo
		{
			get {return _tipo;}
			set {_tipo = value;}
		}
		
		public string denominazione
		{
			get {return _denominazione;}
			set {_denominazione = value;}
		}
		
		public int raggruppamento
		{
			get {return _raggruppamento;}
			set {_raggruppamento = value;}
		}
		
		public string PathArchivi
		{
			get { return m_pathArchivi; }
			set { m_pathArchivi = value; }
		}
		private string m_pathArchivi = null;

		public string idStudio
		{
			get {return _isStudio;}
			set {_isStudio = value;}
		}

		public StateValues stato
		{
			get {return _stato;}
			set {_stato = value;}
		}
		
		public bool alreadyPresent
		{
			get {return _alreadyPresent;}
			set {_alreadyPresent = value;}
		}


		#endregion

		/// <summary>
		/// Undoes edits by copying back the snapshot taken by SetInitialValues, or DEFAULT (1) if
		/// no snapshot was ever taken.
		/// </summary>
		public void ResetToInitialValues()
		{
			_raggruppamento = _raggruppamentoDb;
		}

		public void SetInitialValues()
		{
			_raggruppamentoDb = _raggruppamento;
		}


		
		string _idservizio;
		string _id;
		string _tipo;
		string _denominazione;
		string _isStudio;
		StateValues _stato;
	}
}
