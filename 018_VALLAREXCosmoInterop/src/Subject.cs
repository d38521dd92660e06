using System;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable]
	public class Subject
	{
		#region CONST

		/// <summary>
		/// Here deleted is 2 and updated is 3, the reverse of the order in Relation and Role, so
		/// numeric values cannot be shared across these enums.
		/// </summary>
		public enum SubjectState
		{
			unchanged = 0, 
			inserted = 1,
			deleted = 2,
			updated = 3,
		}

		/// <summary>
		/// The id starts at -1 until one is assigned.
		/// </summary>
		private int _id=-1;
		public const int LEVEL_UNDEFINED=-100;

		#endregion	

		#region Proprieta' 
		/// <summary>
		/// The equality check only skips a same-value write, so the result matches a plain
		/// assignment.
		/// </summary>
		public int Id
		{
			get {return _id;}
			set
			{
				if (value != _id)
				{
					_id = value;
				}
			}
		}

		public string IdRuolo
		{
			get {return _idRuolo;}
			set
			{
				if (value != _idRuolo)
				{
					_idRuolo = value;
				}
			}
		}

		public SubjectState State
		{
			get {return _state;}
			set { _state = value; }
		}

		public string IdStudio
		{
			get {return _idStudio;}
			set { _idStudio = value; }
		}

		public int IdSottoLivello
		{
			get {return _idSottoLivello;}
			set { _idSottoLivello = value; }
		}

		public string Mansione
		{
			get {return _mansione;}
			set {_mansione = value;}
		}

		#endregion

		private string _idRuolo;
		private string _idStudio;
		private SubjectState _state;
		private int _idSottoLivello;
		private string _mansione;
	}
}
