/*
 * Password holds a password together with its security question, answer, lifetime, warning,
 * must-change flag and last-change date. Each editable value has a matching "Changed" flag that
 * its setter raises. Changed reports whether any flag is up, and Reset lowers them all after the
 * changes are saved. The Text property stores the password as entered, or as an MD5 hash when
 * IsEncrypted is set. CosmoText always returns the clear text. Clone copies every field, flags
 * included.
 */
using System;
using System.Security.Cryptography;
using System.Text;


namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Summary description for Password.
	/// </summary>
	[Serializable]
	public class Password : ICloneable
	{
		/// <summary>
		/// New instances start unencrypted, so IsEncrypted must be set to true before Text is
		/// assigned for hashing to happen.
		/// </summary>
		private bool _isencripted = false;

		private bool _pwdChanged = false;
		private bool _questionChanged = false;
		private bool _answerChanged = false;
		private bool _lifetimeChanged = false;
		private bool _warningChanged = false;
		private bool _mustchange = false;
		private bool _mustchangeChanged = false;
		

		private string _pwd = String.Empty;
		private string _pwdclear = String.Empty;
		private string _question = String.Empty;
		private string _answer = String.Empty;
		/// <summary>
		/// -1 is the starting value for both Lifetime and Warning. Setting either to -1 on a new
		/// instance raises no change flag, because the value is the same.
		/// </summary>
		private int _lifetime = -1;
		private int _warning = -1;
		private DateTime _lastChange;


		public Password()
		{
		}

		/// <summary>
		/// At construction _isencripted is still false, so _pwd receives the clear text unchanged.
		/// No change flag is raised here.
		/// </summary>
		public Password(string pPwd)
		{
			_pwdclear = pPwd;
			if (_isencripted)
			{
				_pwd = Encrypt(pPwd);
			}
			else
			{
				_pwd = pPwd;
			}			
		}

		// Proprieta' 
		public bool IsEncrypted
		{
			get	{return _isencripted;}
			set	{_isencripted = value;}
		}

		public string Text
		{
			get	{return _pwd;}
			// Unlike the other setters, this one raises _pwdChanged even when the value is the
			// same. The clear copy is stored before any hashing, so CosmoText keeps returning what
			// was typed.
			set	
			{ 
				_pwdclear = value;
				if (_isencripted)
				{
					_pwd = Encrypt(value);
				}
				else
				{
					_pwd = value;
				}				
				_pwdChanged = true;
			}
		}

		/// <summary>
		/// This returns the text as last set, before any hashing, whatever IsEncrypted is.
		/// </summary>
		public string CosmoText
		{
			get
			{
				return _pwdclear;
			}
		}
			
		public bool TextChanged
		{
			get	{return _pwdChanged;}
		}

		public string Question
		{
			get {return _question;}
			// The change flag is raised only when the new value differs, using string ordinal
			// comparison. Assigning the same question twice leaves QuestionChanged false.
			set 
			{
				if (value != _question)
				{
					_question = value;
					_questionChanged = true;
				}
			}
		}

		public bool QuestionChanged
		{
			get	{return _questionChanged;}
		}

		public string Answer
		{
			get	{return _answer;}
			set 
			{
				if (value != _answer)
				{
					_answer = value;
					_answerChanged = true;
				}
			}
		}

		public bool AnswerChanged
		{
			get	{return _answerChanged;}
		}
		
		public int Lifetime
		{
			get {return _lifetime;}
			set
			{ 
				if (value != _lifetime)
				{
					_lifetime = value;
					_lifetimeChanged = true;
				}
			}
		}

		public bool LifetimeChanged
		{
			get	{return _lifetimeChanged;}
		}

		public int Warning
		{
			get {return _warning;}
			set
			{
				if (value != _warning)
				{
					_warning = value;
					_warningChanged = true;
				}
			}
		}

		public bool WarningChanged
		{
			get	{return _warningChanged;}
		}



		public bool MustChange
		{
			get {return _mustchange;}
			set
			{
				if (value != _mustchange)
				{
					_mustchange = value;
					_mustchangeChanged = true;
				}
			}
		}

		public bool MustChangeChanged
		{
			get	{return _mustchangeChanged;}
		}

		/// <summary>
		/// LastChange has no change flag and is not counted by Changed.
		/// </summary>
		public DateTime LastChange
		{
			get {return _lastChange;}
			set
			{
				if (value != _lastChange)
				{
					_lastChange = value;
				}
			}
		}
		
		public bool Changed
		{
			// This ORs the six change flags, so any single edit, including a repeated assignment
			// to Text, makes it true.
			get	{return _pwdChanged || _questionChanged || _answerChanged || _lifetimeChanged || _warningChanged || _mustchangeChanged;}
		}

		/// <summary>
		/// Only the flags are cleared. The values stay, so the next edit starts a new round of
		/// tracking.
		/// </summary>
		public void Reset()
		{
			_pwdChanged = false;
			_questionChanged = false;
			_answerChanged = false;
			_lifetimeChanged = false;
			_warningChanged = false;
			_mustchangeChanged = false;
		}

		#region ICloneable Members

		public object Clone()
		{
			Password lClone = new Password();
			lClone._pwd = _pwd;
			lClone._pwdclear = _pwdclear;
			lClone._isencripted = _isencripted;
			lClone._pwdChanged = _pwdChanged;
			lClone._question = _question; 
			lClone._questionChanged = _questionChanged; 
			lClone._answer = _answer; 
			lClone._answerChanged = _answerChanged; 
			lClone._lifetime = _lifetime;
			lClone._lifetimeChanged = _lifetimeChanged;
			lClone._warning = _warning;
			lClone._warningChanged = _warningChanged;
			lClone._mustchange = _mustchange;
			lClone._mustchangeChanged = _mustchangeChanged;
			lClone._lastChange = _lastChange;

			return lClone;
		}

		#endregion

		/// <summary>
		/// The password is encoded as ASCII, so characters outside ASCII become '?' before hashing.
		/// The 16-byte MD5 digest is returned as a 24-character Base64 string. The same input
		/// always gives the same output.
		/// </summary>
		private string Encrypt(string pPwd)
		{
			string lPwd = pPwd;
			MD5 md5 = new MD5CryptoServiceProvider();
			ASCIIEncoding thisSerializeclass = new ASCIIEncoding();
			byte[] encoded = md5.ComputeHash(thisSerializeclass.GetBytes(lPwd));
			lPwd = Convert.ToBase64String(encoded);
			return lPwd;
		}
	}
}
