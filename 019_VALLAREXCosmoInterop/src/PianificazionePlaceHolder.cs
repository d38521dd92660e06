/*
 * Serves as a three-part key (pratica, attivita, lavoro ids) that stands in for a full planning
 * row and always reports itself as a placeholder. Custom serialization writes each id as a string
 * under short names, and the deserialization constructor parses the ids back. IsKeyEqual compares
 * this key with any IPianificazioneKey through the static IsIdEqual, which Pianificazione also
 * uses.
 */
using System;


using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;


namespace VALLAREX.Cosmo.Interop {
    [Serializable]
	public class PianificazionePlaceHolder : IPianificazionePlaceHolder, IPianificazioneKey, ISerializable
    {
        NullableInt _idPratica = new NullableInt();
        NullableInt _idAttivita = new NullableInt();
        NullableInt _idLavoro = new NullableInt();

        public PianificazionePlaceHolder()
        {
        }

        #region costruttore, ISerializable

        /// <summary>
        /// Called by the serializer to rebuild the object, so the names "p", "a" and "l" must match
        /// those written in GetObjectData.
        /// </summary>
        public PianificazionePlaceHolder(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext ctxt)
        {
            //( Get the values from info and assign them to the appropriate properties
            _idPratica = BuildFromString((string)info.GetValue("p", typeof(string)));
            _idAttivita = BuildFromString((string)info.GetValue("a", typeof(string)));
            _idLavoro = BuildFromString((string)info.GetValue("l", typeof(string)));

        }

        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
            //( Serialize class
            info.AddValue("p", _idPratica.ToString());
            info.AddValue("a", _idAttivita.ToString());
            info.AddValue("l", _idLavoro.ToString());
        }


        /// <summary>
        /// Empty or non-numeric text yields a null id rather than an error: "42" gives 42, while ""
        /// or "abc" gives null.
        /// </summary>
        private NullableInt BuildFromString(string s)
        {
            int aux = 0;
            if (
                (!string.IsNullOrEmpty(s))
                && (int.TryParse(s, out aux)))
                return new NullableInt(aux);
            else return new NullableInt(null);
        }

		#endregion



        #region properties
        public int? PraticaId
        {
            get
            {
                return _idPratica.Get();
            }
            set
            {
                _idPratica.Set(value);
            }

        }
        public int? AttivitaId
        {
            get
            {
                return _idAttivita.Get();
            }
            set
            {
                _idAttivita.Set(value);
            }

        }

        public int? LavoroId
        {
            get
            {
                return _idLavoro.Get();
            }
            set
            {
                _idLavoro.Set(value);
            }
        }


		public bool Placeholder
		{
			// Always true, and the setter discards its value, so a placeholder can never be marked
			// as a full row.
			get { return true; }
			set { }
		}

		#endregion

		#region IsKeyEqual
		public bool IsKeyEqual(IPianificazioneKey pKey)
        {
            // All three ids must match; a mismatch in any one part makes the keys differ.
            return (IsIdEqual(PraticaId, pKey.PraticaId) && IsIdEqual(AttivitaId, pKey.AttivitaId) && IsIdEqual(LavoroId, pKey.LavoroId));
        }

        /// <summary>
        /// Treats two nulls as equal and null against a value as different: (null, null) gives
        /// true, (5, 5) gives true, (5, null) gives false.
        /// </summary>
        public static bool IsIdEqual(int? pVal1, int? pVal2)
        {
            bool result = true;
            if ((pVal1 == null) && (pVal2 == null)) result = true;
            else if ((pVal1 != null) && (pVal2 != null) && (((int)pVal1) == ((int)pVal2))) result = true;
            else result = false;

            return result;
        }
        #endregion
    }

}
