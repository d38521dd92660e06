/*
 * Client-side state of a user session, built from a Challenge: it creates the studio, the operator
 * with the trimmed password, the person, the key list and the duplicate-environment data, and
 * starts in the Challenge state. Callers then update the state, keys, message and ID as the
 * session proceeds, query keys and duplicated years through HasKey and HasAnnoDuplicato, and
 * reduce the session to a UserSessionServer holding only the studio ID and username.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class UserSessionClient
    {
        //variabile publica che contiene le info base dell'operatore connesso al framework
        public static Operator myUser;

        private Guid _sessionID;
        private bool _idset;
        private SessionState _state;
        private Studio _studio;
        private Person _person;
        public Operator _operator;
        private string _message;
        public ErrorCode ErrCode;
        private KeyCollection _keys;
        private AmbienteDuplicati _ambientiDuplicati;
        /// <summary>
        /// Null until Anni is set, because the constructor does not create it.
        /// </summary>
        private short[] _anniduplicabili;

		/// <summary>
		/// The values are 0, 1 and 2 in declaration order.
		/// </summary>
		public enum ErrorCode : int {NotUser, WrongPassword, AccountLocked}

        public UserSessionClient(Challenge pChallenge)
        {
            _studio = new Studio(pChallenge.StudioID);
            _operator = new Operator(pChallenge.StudioID, pChallenge.Username);
			_operator.Password.Text = pChallenge.Password.Trim();
			_person = new Person();
			_keys = new KeyCollection();
			_state = SessionState.Challenge;
			_ambientiDuplicati = new AmbienteDuplicati();
            // myUser is static, so each new session overwrites it, and every session in the
            // process sees the operator of the most recently built one.
            myUser = _operator;
        }

		public AmbienteDuplicati AmbientiDuplicati
		{
			get {return _ambientiDuplicati;}
			set {_ambientiDuplicati=value;}
		}

		public short[] Anni
		{
			get {return _anniduplicabili;}
			set {_anniduplicabili=value;}
		}
        public System.Guid ID
        {
            get { return _sessionID; }
            set
            {
                if (!_idset)
                {
                    _sessionID = value;
                }
            }
        }
		public SessionState State
		{
			get {return _state;}
			set {_state=value;}
		}
		public KeyCollection Keys
		{
			get {return _keys;}
            set { _keys = value; }
		}
        public Studio Studio
        {
            get { return _studio; }
        }
        public Person Person
        {
            get { return _person; }
        }
		public Operator Operator
		{
			get {return _operator;}
		}
        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }
        public bool HasKey(PACKey pKey)
        {
            return _keys.Contains(pKey);
        }

        public bool HasAnnoDuplicato(int pAnno)
        {
            return _ambientiDuplicati.ContainsYear(pAnno);
        }
        public UserSessionServer ToUserSessionServer()
        {
            return new UserSessionServer(_studio.ID, this.Operator.Username);
        }
	}
}
