/*
 * SubjectNew extends the Subject record with a subject type (persona or ente), first name,
 * surname, company name, login and an operator flag. DescFull picks the display name according to
 * the type. The id starts at -1 and the type starts at persona, the enum's zero value.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable]
	public class SubjectNew
	{
		public enum SubjectState
		{
			unchanged = 0, 
			inserted = 1,
			deleted = 2,
			updated = 3,
		}

		public enum SubjectType
		{
			persona = 0,
			ente = 1,
		}

		private int _id=-1;
		public const int LEVEL_UNDEFINED=-100;

		#region Proprieta' 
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

		/// <summary>
		/// Type is never set by default, so a new instance is persona and DescFull uses the name
		/// fields.
		/// </summary>
		public SubjectType Type
		{
			get {return _type;}
			set {_type=value;}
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

		public string Nome
		{
			get {return _nome;}
			set
			{
				if (value != _nome)
				{
					_nome = value;
				}
			}
		}

		public string Cognome
		{
			get {return _cognome;}
			set
			{
				if (value != _cognome)
				{
					_cognome = value;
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

		public int SubLevel
		{
			get {return _subLevel;}
			set { _subLevel = value; }
		}

		public string Mansione
		{
			get {return _mansione;}
			set {_mansione = value;}
		}

		public string Denominazione
		{
			get {return _denominazione;}
			set {_denominazione = value;}
		}

		/// <summary>
		/// Login and Operatore are stored as given, with no check between them.
		/// </summary>
		public string Login
		{
			get {return _login;}
			set {_login = value;}
		}

		public bool Operatore
		{
			get {return _operatore;}
			set {_operatore=value;}
		}

		/// <summary>
		/// For persona, DescFull returns Cognome, a space, then Nome, but only when both are
		/// non-null. Otherwise the two are concatenated and a null one counts as empty. For
		/// example, Cognome "A" with Nome "B" gives "A B", Cognome "A" with a null Nome gives "A",
		/// and both null give "". For ente it returns Denominazione, which may be null.
		/// </summary>
		public string DescFull
		{
			get	
			{ 
				if (_type == SubjectType.persona)
				{
					if (_cognome != null && _nome != null)
						return _cognome + " " + _nome; 
					else
						return _cognome + _nome; 
				}
				else
					return _denominazione;
			}
		}

		#endregion

		private string _idRuolo;
		private string _idStudio;
		private string _nome;
		private string _cognome;
		private SubjectState _state;
		private int _subLevel;
		private string _mansione;
		private string _login;
		private bool _operatore;
		private string _denominazione;
		private SubjectType _type;
	}
}
