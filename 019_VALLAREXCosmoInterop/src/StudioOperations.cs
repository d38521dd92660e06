using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Data;
using System.ServiceModel;

using VALLAREX.Utils;
using VALLAREX.Cosmo.Interop.Plugins;

namespace VALLAREX.Cosmo.Interop
{
	#region StudioOperation

	/// <summary>
	/// Class that define an elaboration on a document.
	/// The elaboration can types:
	/// 1 - Executble (EXE)
	/// 2 - Cosmo Business program (CBL or EPF)
	/// 3 - Web site (URL)
	/// 4 - Code
	/// The class uses also some additional objects like StudioOperation.OperationParam.
	/// </summary>
	[Serializable]
    public class StudioOperation
    {
        #region Constants

        public const string TYPE_COSMO = "CBL";
        public const string TYPE_COSMO_NEW = "CBL2";
        public const string TYPE_EXECUTABLE = "EXE";
        public const string TYPE_WEB = "WEB";
        public const string TYPE_CODE = "CODE";
        public const string TYPE_METHOD = "METHOD";

		public const string PLACEHOLDER = "___placeholder___";
		public const string VOIDOPERATION_DESCRIPTION = "Void operation";

		public const string KEY_GUIDAPRATICHE = "GuidaPratiche";		// Dato di sistema
		public const string KEY_DATABANK_SUBTYPE = "WKDataBank";		// Dato di sistema

		#endregion

        #region Class variables

        private int     _id;
        private int     _referenceId;                   // ID sull'operazione originaria quando l'operazione è un ridefinita
		private string  _nome;
		private string  _descrizione;
		private string  _tipo;
        private string  _tipoPrec;
        private string  _subType;
		private string  _modulo;
		private string  _applicativo;
		private string  _params;
        private string  _chiave;
        private string  _raggruppamento;
		private int     _tab;
        private StudioOperation.StatusEnum _status;
        /// <summary>
        /// Untyped list. Callers decide what the elements are.
        /// </summary>
        private ArrayList _paramList = new ArrayList();
        private string  _pathname;
        private string  _url;
        private string  _navType;
        private string  _navSubType;
        private string  _label;

        private bool		_custom;
		private bool		_ridefinita;
		/// <summary>
		/// These three fields hold the string form produced by _Bool.Set. Reading or writing them
		/// without _Bool would skip that conversion.
		/// </summary>
		private string		_rifModVallarex;			// (NOTE!!) Non usare direttamente ma forzare l'utilizzo delle get/set (_Bool)
		private string		_rifModStudio;		// (NOTE!!) Non usare direttamente ma forzare l'utilizzo delle get/set (_Bool)
        private string      _rifPratiche;       // (NOTE!!) Non usare direttamente ma forzare l'utilizzo delle get/set (_Bool)

		private	string		_assemblypath;
		private	string		_classname;
		private	string		_methodname;
		private	string		_methodparameters;

		#endregion

		#region Public properties

		/// <summary>
		/// Operation ID
		/// </summary>
		public int Id
		{
			get { return _id; }
			set { _id = value; }
		}


		/// <summary>
		/// L'identificativo originale dell'operazione (che sta venendo ridefinita)
		/// </summary>
		public int ReferenceId
		{
			get { return _referenceId; }
			set { _referenceId = value; }
		}


		/// <summary>
		/// Operation's name
		/// </summary>
		public string Nome
		{
			get { return _nome; }
			set { _nome = value; }
		}


		/// <summary>
		/// Operation's description
		/// </summary>
		public string Descrizione
		{
			get { return _descrizione; }
			set { _descrizione = value; }
		}


		/// <summary>
		/// Operation's type
		/// </summary>
		public string Tipo
		{
			get { return _tipo; }
			set { _tipo = value; }
		}


        /// <summary>
        /// Operation's type - before
        /// </summary>
        public string TipoPrec
        {
            get { return _tipoPrec; }
            set { _tipoPrec = value; }
        }


        /// <summary>
        /// Operation's subtype
        /// </summary>
        public string SubType
        {
            get { return _subType; }
            set { _subType = value; }
        }


		/// <summary>
		/// Module field's value
		/// </summary>
		public string Modulo
		{
			get { return _modulo; }
			set { _modulo = value; }
		}


		/// <summary>
		/// Application field's value
		/// </summary>
		public string Applicativo
		{
			get { return _applicativo; }
			set { _applicativo = value; }
		}


		/// <summary>
		/// Params field's value
		/// </summary>
		public string Params
		{
			get { return _params; }
			set { _params = value; }
		}


        /// <summary>
        /// Key field's value
        /// </summary>
        public string Chiave
        {
            get { return _chiave; }
            set { _chiave = value; }
        }


        /// <summary>
        /// Group field's value
        /// </summary>
        public string Raggruppamento
        {
            get { return _raggruppamento; }
            set { _raggruppamento = value; }
        }


		/// <summary>
		/// Tab field's value
		/// </summary>
		public int Tab
		{
			get { return _tab; }
			set { _tab = value; }
		}


		/// <summary>
		/// Executable full path name 
		/// </summary>
		public string PathName
		{
			get { return _pathname; }
			set { _pathname = value; }
		}


        /// <summary>
        /// Operation's status
        /// </summary>
        public StudioOperation.StatusEnum Status
        {
            get { return _status; }
            set { _status = value; }
        }


		/// <summary>
		/// List of parameters
		/// </summary>
		public ArrayList ParamList
		{
			get { return _paramList; }
			set { _paramList = value; }
		}


		/// <summary>
		/// Url
		/// </summary>
		public string Url
		{
			get	{ return _url; }
			set { _url = value;	}
		}


        /// <summary>
        /// Navigation type
        /// </summary>
        public string NavType
        {
            get { return _navType; }
            set { _navType = value; }
        }


        /// <summary>
        /// Navigation subtype
        /// </summary>
        public string NavSubType
        {
            get { return _navSubType; }
            set { _navSubType = value; }
        }


        /// <summary>
        /// Label for code operation
        /// </summary>
        public string Label
        {
            get { return _label; }
            set { _label = value; }
        }

		// Gestione operazioni - Customizzazione operazioni usate da Studio e WKInfinity

		/// <summary>
		/// Indica se l'operazione è custom e non di proprietà del sistema
		/// </summary>
		public bool Custom
		{
			get { return _custom; }
			set { _custom = value; }
		}


		/// <summary>
		/// Per operazioni custom
		/// Indica se è da considerarsi ridefinita partendo da un'operazione IN_CFG
		/// </summary>
		public bool Ridefinita
		{
			get { return _ridefinita; }
			set { _ridefinita = value; }
		}


		/// <summary>
		/// Indicatore di riferimento su WKInfinity
		/// </summary>
		public bool? RifModVallarex
		{
			get { return _Bool.Get(_rifModVallarex); }
			set { _rifModVallarex = _Bool.Set(value); }
		}


		/// <summary>
		/// Indicatore di riferimento su Studio
		/// </summary>
		public bool? RifModStudio
		{
			get { return _Bool.Get(_rifModStudio); }
			set { _rifModStudio = _Bool.Set(value); }
		}


        /// <summary>
        /// Indicatore di riferimento su Pratiche
        /// </summary>
        public bool? RifPratiche
        {
            get { return _Bool.Get(_rifPratiche); }
            set { _rifPratiche = _Bool.Set(value); }
        }


		/// <summary>
		/// Assembly Path
		/// </summary>
		public string AssemblyPath
		{
			get { return _assemblypath; }
			set { _assemblypath = value; }
		}


		/// <summary>
		/// Assembly Class name
		/// </summary>
		public string ClassName
		{
			get { return _classname; }
			set { _classname = value; }
		}


		/// <summary>
		/// Method name
		/// </summary>
		public string MethodName
		{
			get { return _methodname; }
			set { _methodname = value; }
		}


		/// <summary>
		/// Method parameters
		/// </summary>
		public string MethodParameters
		{
			get { return _methodparameters; }
			set { _methodparameters = value; }
		}

		#endregion

		#region Implementation

		#region CLASS: OperationParam

		/// <summary>
		/// This is a structure for a parameter
		/// </summary>
		[Serializable]
		public class OperationParam
		{
			#region Constants

			// cosa puo' essere un parametro

			public const string PARAM_STRING			= "<Stringa>";				// Generico
			public const string PARAM_DOCUMENT_DEFAULT	= "<Documento>";			// --- DEPRECATO --- Usare il formato <D[C[P]]>
			public const string PARAM_QUERY_ESTRAP_DEFAULT = "<Estrapolatore>";
			public const string PARAM_TEMA_DEFAULT		= "<TEMA>";					// --- DEPRECATO --- Usare il formato <D[C[T]]>
			public const string PARAM_ARGOMENTO_DEFAULT = "<ARGOMENTO>";			// --- DEPRECATO --- Usare il formato <D[C[A]]>
			public const string PARAM_IDCLIENTE_DEFAULT	= "#custID#";
			public const string PARAM_BOOKMARK_DEFAULT	= "#bookmark#";
			public const string PARAM_DATABANKNAME_DEFAULT = "#databankname#";
			public const string PARAM_FINANCIALYEAR_DEFAULT = "#FNY#";
			public const string PARAM_FISCALYEAR_DEFAULT = "#FSY#";
			public const string PARAM_INPUT_DEFAULT		= "#input#";
            public const string PATH_APPLICATION        = "<APPDIR>";

			public const string EXEOP_PASSTHROUGH		= "<PASSTHROUGH>";

			public const string PATH_PROGRAMFILES		= "PROGRAMFILES";           // Flag per rappresentare il path: %ProgramFiles%
			public const string PATH_CUSTOM				= "CUSTOMPATH";				// Flag per rappresentare un custom path: <path>
			public const string PATH_CUSTOMFLAG			= "<";						// Flag per indicare un custom path

			// Estensioni modificatori:

			private const string MODIFIERVALUE			= "[0-9][0-9]*";	// Corrisponde a ^\d+$ (=\d+)

			public const string MODIF_STARTING			= "st";				// Es. <A[st:200]>
			public const string MODIF_PADLEFT			= "pl";				// Es. <A[pl:200]>
			public const string MODIF_PADRIGHT			= "pr";				// Es. <A[pr:200]>
			public const string MODIF_ALIAS				= "=";
		
			// RegEx: Tutto cio' che e' tra parentesi quadre deve essere considerato come modificatore e non come dato del parametro
			private const string PARAM_GENERICMARKER	= "param";			// Es. <D>,  <D[pl:200]>,  <A[st:200]>

			#endregion

			#region Static variables

			// Valori ammessi per ciascun parametro

			public static string[] PARAM_DOCUMENT		= new string[] { PARAM_DOCUMENT_DEFAULT };
			public static string[] PARAM_QUERY_ESTRAP	= new string[] { PARAM_QUERY_ESTRAP_DEFAULT };
			public static string[] PARAM_TEMA			= new string[] { PARAM_TEMA_DEFAULT };
			public static string[] PARAM_ARGOMENTO		= new string[] { PARAM_ARGOMENTO_DEFAULT };
			public static string[] PARAM_IDCLIENTE		= new string[] { PARAM_IDCLIENTE_DEFAULT, "<IDCLIENTE>" };
			public static string[] PARAM_BOOKMARK		= new string[] { PARAM_BOOKMARK_DEFAULT };
			public static string[] PARAM_DATABANKNAME	= new string[] { PARAM_DATABANKNAME_DEFAULT };
			public static string[] PARAM_FINANCIALYEAR	= new string[] { PARAM_FINANCIALYEAR_DEFAULT };
			public static string[] PARAM_FISCALYEAR		= new string[] { PARAM_FISCALYEAR_DEFAULT };
			public static string[] PARAM_INPUT			= new string[] { PARAM_INPUT_DEFAULT };

			#endregion

			#region Class variables

			private int			_nr;
			private string		_typeid;
			private string		_nome;
			private string		_param;
			private object		_paramObj;	// Object reference
			private bool		_checked;

			#endregion

			#region Public properties
			public int Nr
			{
				get { return _nr; }
				set	{ _nr = value; }
			}


			/// <summary>
			/// Parametro type identificator
			/// </summary>
			public string Typeid
			{
				get { return _typeid; }
				set { _typeid = value; }
			}


			/// <summary>
			/// Parametro name
			/// </summary>
			public string Nome
			{
				get	{ return _nome;	}
				set { _nome = value; }
			}


			/// <summary>
			/// Parametro value
			/// </summary>
			public string Param
			{
				get	{ return _param;}
				set	{ _param = value; }
			}


			/// <summary>
			/// Parametro internal object value
			/// </summary>
			public object ParamObj
			{
				get	{ return _paramObj;}
				set	{ _paramObj = value; }
			}


			/// <summary>
			/// Gets or sets whether the parameter is checked or not
			/// </summary>
			public bool Checked
			{
				get	{ return _checked;}
				set	{ _checked = value; }
			}

			#endregion			

			#region Static methods

			#region Regular expressions

			// &&&&&&&&&&&&&&&& Regular expressions &&&&&&&&&&&&&&&&&

			private static string GetModifier(string pGroupName, string pModifier)
			{
				string retValue = string.Empty;
				if (! string.IsNullOrEmpty(pGroupName))
				{
					// Wrapping the token in a named group lets ParseString test
					// m.Groups[name].Success to tell which modifier matched. With a null or empty
					// group name the token is not captured.
					retValue = "(?<" + pGroupName + ">";
				}
				retValue += @"(\[" +  pModifier + ":" + MODIFIERVALUE + @"\])";
				if (! string.IsNullOrEmpty(pGroupName))
				{
					retValue += ")";
				}

				return retValue;
			}

			public static string GetModifierValue(string pModifier, string pText)
			{
				string retValue = string.Empty;
				// The pattern matches one "[mod:digits]" token and captures only the digits in
				// group "value". The modifier name is inserted unescaped, so it must contain no
				// regex metacharacters. Returns an empty string when pText holds no such token.
				Regex rx = new Regex(@"(\[" + pModifier + @":(?<value>" + MODIFIERVALUE + @")\])");
				Match m = rx.Match(pText);
				if (m.Success)
				{
					Group g = m.Groups["value"];
					if (g != null)
					{
						retValue = g.Value;
					}
				}

				return retValue;
			}
			

			private static string GetModifierList(bool pSetGroupName, params string[] pModifierList)
			{
				StringBuilder	res = new StringBuilder();
				if (pModifierList != null && pModifierList.Length > 0)
				{
					string delimiter = string.Empty;
					foreach (string mod in pModifierList)
					{
						res.Append(delimiter);
						// Each modifier's name doubles as its group name, so MODIF_STARTING,
						// MODIF_PADLEFT and MODIF_PADRIGHT must be valid regex group names. The
						// result is an alternation, e.g.
						// "(?<st>(\[st:[0-9][0-9]*\]))|(?<pl>...)|(?<pr>...)".
						res.Append(GetModifier(mod, mod));
						delimiter = "|";
					}
				}

				return res.ToString();
			}

			// Usato per il parsing della stringa

			public static string GetParamRegEx(bool pSetGroupName)
			{
				// The parameter names come first in the alternation and the modifiers after. The
				// whole expression keeps the "param", "st", "pl" and "pr" group names that
				// ParseString checks.
				return GetParamNames(pSetGroupName) + "|" + GetModifierList(pSetGroupName, MODIF_STARTING, MODIF_PADLEFT, MODIF_PADRIGHT);
			}

			// Usato per il parsing della stringa

			public static string GetParamNames(bool pSetGroupName)
			{
				StringBuilder	res = new StringBuilder();

				res.Append("(");
				if (pSetGroupName)
				{
					// With pSetGroupName false the group stays unnamed, and ParseString would then
					// find no "param" group.
					res.Append("?<" + PARAM_GENERICMARKER + ">");
				}

				// D/A/C
				res.Append(PARAM_DOCUMENT_DEFAULT);
				res.Append("|");
				res.Append(PARAM_QUERY_ESTRAP_DEFAULT);
				res.Append("|");
				res.Append(PARAM_TEMA_DEFAULT);
				res.Append("|");
				res.Append(PARAM_ARGOMENTO_DEFAULT);
				res.Append("|");

				// Varie
                res.Append(PARAM_IDCLIENTE_DEFAULT);
                res.Append("|");
                // This second client-id spelling is the extra value listed in PARAM_IDCLIENTE.
                res.Append("<IDCLIENTE>");
                res.Append("|");

                res.Append(PARAM_BOOKMARK_DEFAULT);
				res.Append("|");
				res.Append(PARAM_DATABANKNAME_DEFAULT);
				res.Append("|");
				res.Append(PARAM_FINANCIALYEAR_DEFAULT);
				res.Append("|");
				res.Append(PARAM_FISCALYEAR_DEFAULT);
				res.Append("|");
				res.Append(PARAM_INPUT_DEFAULT);

				res.Append(")");

				return res.ToString();
			}

			public static string GetParamNames1()
			{
				StringBuilder	res = new StringBuilder();

				res.Append("<D>");
				res.Append("|<A>");
				res.Append("|<V>");

				return res.ToString();
			}

			#endregion

			#region Parsing

			/// <summary>
			/// Analizza la stringa e restituisce una lista di substring, oppure null se non risolve i parametri da sostituire
			/// </summary>
			/// <param name="pText"></param>
			/// <returns></returns>
			public static ParsedStringStructure ParseString(string pText)
			{
				// Splits pText into an ordered list of pieces: literal text, parameters and
				// modifiers. Concatenating ToString() of the pieces gives back pText without its
				// modifier tokens. For example "[st:200]Per BP=#custID#[pl:10]" yields "Per BP="
				// with Start 200, then "#custID#" with Lenght 10 and Pad left. An empty pText
				// gives an empty list. A null pText throws inside Regex.Matches.
				ParsedStringStructure ret = new ParsedStringStructure();

				string rgExDef = GetParamRegEx(true);

				Regex rx = new Regex(rgExDef);
				int currentIndex = 0;
				// A start value waits here until the next piece is added. A literal or a
				// parameter, whichever comes first, takes it and then clears it.
				int? finalStartIndex = null;	// Potrebbe essere ridefinito nel modificatore di STARTING e applicato solo al prossimo parametro

				MatchCollection matches = rx.Matches(pText);
				if (matches.Count > 0)
				{
					// This is the last parameter seen. A later pl or pr modifier applies to it
					// even when literal text sits in between.
					ParsedStringParam parsedParamToModify = null;
					string padKey;
					string leftToTrimKey;
					string rightToTrimKey;

					foreach (Match m in matches)
					{
						if (m.Groups[MODIF_STARTING].Success)
						{
							leftToTrimKey = MODIF_STARTING;

							// Registrazione testo da parsing ignorando i modificatori
							if (m.Index > currentIndex)
							{
								// Literal text before the modifier is stored first. That piece
								// takes and clears any pending start value, so a start is never
								// carried past intervening text.
								AddNewPureTextParam(pText, ret, currentIndex, m.Index, ref finalStartIndex);	// Aggiunta ad "ret" e RESET finalStartIndex su currentIndex
							}

							// Registrazione: starting
							string s = GetModifierValue(leftToTrimKey, m.Groups[leftToTrimKey].Value);
							// A second [st:n] before any text or parameter replaces the first.
							// int.Parse throws OverflowException for digit strings beyond
							// Int32.MaxValue.
							finalStartIndex = int.Parse(s);		// Qui vengono azzerati i modificatori precedenti come da specifiche

							// Advancing past the token keeps the modifier out of the next literal
							// piece.
							currentIndex = m.Index + m.Groups[leftToTrimKey].Length;
						}
						else if (m.Groups[MODIF_PADRIGHT].Success)
						{
							rightToTrimKey = MODIF_PADRIGHT;

							// Registrazione testo da parsing ignorando i modificatori
							if (m.Index > currentIndex)
							{
								AddNewPureTextParam(pText, ret, currentIndex, m.Index, ref finalStartIndex);	// Aggiunta ad "ret" e RESET finalStartIndex su currentIndex
							}

							// Registrazione: pad
							if ( parsedParamToModify != null)
							{
								Group g = m.Groups[rightToTrimKey];
								string s = GetModifierValue(rightToTrimKey, g.Value);
								if (! string.IsNullOrEmpty(s))
								{
									// A later pad modifier on the same parameter overwrites both
									// length and side. The last one wins.
									parsedParamToModify.Lenght = int.Parse(s);
									parsedParamToModify.Pad = ParsedStringParam.PadEnum.right;
								}
								
								currentIndex = m.Index + m.Groups[rightToTrimKey].Length;
							}
						}
						else if (m.Groups[MODIF_PADLEFT].Success)
						{
							padKey = MODIF_PADLEFT;

							// Registrazione testo da parsing ignorando i modificatori
							if (m.Index > currentIndex)
							{
								AddNewPureTextParam(pText, ret, currentIndex, m.Index, ref finalStartIndex);	// Aggiunta ad "ret" e RESET finalStartIndex su currentIndex
							}

							// Registrazione: pad
							if ( parsedParamToModify != null )
							{
								Group g = m.Groups[padKey];
								string s = GetModifierValue(padKey, g.Value);
								if (! string.IsNullOrEmpty(s))
								{
									parsedParamToModify.Lenght = int.Parse(s);
									parsedParamToModify.Pad = ParsedStringParam.PadEnum.left;
								}
								
								currentIndex = m.Index + m.Groups[padKey].Length;
							}
						}
						else if (m.Groups[PARAM_GENERICMARKER].Success)
						{
							// Registrazione testo da parsing ignorando i modificatori
							if (m.Index > currentIndex)
							{
								AddNewPureTextParam(pText, ret, currentIndex, m.Index, ref finalStartIndex);	// Aggiunta ad "ret" e RESET finalStartIndex su currentIndex
							}

							// La stringa di parsing è da considerarsi un parametro con eventuali modificatori di lunghezza
							parsedParamToModify = new ParsedStringParam();
							ret.SingleParams.Add(parsedParamToModify);

							int lenght = m.Groups[PARAM_GENERICMARKER].Length;
							parsedParamToModify.Key = pText.Substring(m.Index, lenght);
							// This parameter takes any start value still pending, i.e. a [st:n]
							// that sat directly before it.
							parsedParamToModify.Start = finalStartIndex;	// Posso avere uno starting da indirizzare al parametro attuale

							// indice di partenza per il successivo testo
							currentIndex = m.Index + lenght;
							finalStartIndex = null;
						}
					}
				}

				// registra la parte finale di testo del documento, se presente
				if (pText.Length > currentIndex)
				{
					AddNewPureTextParam(pText, ret, currentIndex, pText.Length, ref finalStartIndex);
				}

				return ret;
			}


			// Solo testo, registrato per operazioni di starting, es:[st:200]Per BP=#custID# [T:<TEMA>], [D:<DOCUMENTO>] (#bookmark#), #FSY#

			private static ParsedStringParam AddNewPureTextParam(string pText, ParsedStringStructure pss, int parsecurrentIndex, int parsematchIndex, ref int? finalStartIndex)
			{
				// Builds a literal piece from pText[parsecurrentIndex, parsematchIndex). The
				// caller must ensure parsematchIndex > parsecurrentIndex.
				ParsedStringParam sp = new ParsedStringParam();

				sp.ConstText		= pText.Substring(parsecurrentIndex, parsematchIndex - parsecurrentIndex);
				sp.ConstTextOnly	= true;

				sp.Start = finalStartIndex;
				pss.SingleParams.Add(sp);
				// RESET: eventuali starting in precedenza ora sono stati applicati al parametro
				finalStartIndex = null;

				return sp;
			}

			#region ParseString objects

			/// <summary>
			/// Parametro nell'ambito di un ParsedStringStructure
			/// </summary>
			public class ParsedStringParam
			{
				public enum PadEnum
				{
					left,
					right,
					none
				}

				public string	Alias;
				public string	Key;
				public int?		Start;
				public int?		Lenght;
				public string	ConstText = string.Empty;

				public PadEnum	Pad			= PadEnum.none;
				public bool		ConstTextOnly;

				/// <summary>
				/// Testo originale del parametro
				/// </summary>
				/// <returns></returns>
				public override string ToString()
				{
					// A literal piece returns its text and a parameter returns its original key.
					// Modifiers never appear in the output.
					if (ConstTextOnly)
					{
						return ConstText;
					}

					return Key;
				}

				/// <summary>
				/// Valore del parametro: analizza i modificatori per comporre la stringa finale
				/// </summary>
				/// <param name="pValue"></param>
				/// <returns></returns>
				public string FinalValue(string pValue)
				{
					// Applies the length modifier to a substituted value. A null value counts as
					// empty. With no Lenght the value is returned as it is.
					string ret = pValue;
					if (ret == null)
						ret = string.Empty;

					if ( Lenght != null )
					{
						// Values at least Lenght long are cut to their first Lenght characters
						// whatever the pad side. For example "ABCDE" with Lenght 3 gives "ABC".
						if ( ret.Length >= Lenght )
						{
							// Trim
							ret = ret.Substring(0, (int) Lenght);
						}
						else if ( Pad == PadEnum.left )
						{
							// For example "AB" with Lenght 5 and Pad left gives "   AB". With Pad
							// none a shorter value is left unpadded.
							ret =  new string(' ', (int) (Lenght - ret.Length)) + ret;
						}
						else if ( Pad == PadEnum.right )
						{
							ret += new string(' ', (int) (Lenght - ret.Length));
						}
					}

					return ret;
				}
				
			}


			// rirappresenta la stringa con i parametri, effettua il parsing dei parametri e dei modificatori

			public class ParsedStringStructure
			{
				public ArrayList SingleParams = new ArrayList();
				
				public override string ToString()
				{
					StringBuilder retValue = new StringBuilder();

					foreach (ParsedStringParam sp in this.SingleParams)
					{
						retValue.Append(sp.ToString());
					}

					return retValue.ToString();
				}


				/// <summary>
				/// Rimuovi il parametro pKey, ignora se non lo trova
				/// </summary>
				/// <param name="pKey"></param>
				public void RemoveParam(string pKey)
				{
					// The search runs from the end, so with duplicate keys only the last
					// occurrence is removed.
					for (int i = SingleParams.Count - 1; i >= 0; i--)
					{
						ParsedStringParam sp = (ParsedStringParam) SingleParams[i];
						if (sp.Key == pKey)
						{
							SingleParams.RemoveAt(i);
							return;
						}
					}
				}


				/// <summary>
				/// Recupera il parametro
				/// </summary>
				/// <param name="pKey"></param>
				/// <returns></returns>
				public ParsedStringParam GetParam(string pKey)
				{
					ParsedStringParam ret = null;
					// With duplicate keys this returns the first occurrence, unlike RemoveParam.
					// It returns null when no key matches.
					foreach (ParsedStringParam sp in this.SingleParams)
					{
						if (sp.Key == pKey)
						{
							ret = sp;
							break;
						}
					}

					return ret;
				}
			}

			#endregion

			#endregion EOF Parsing


			#endregion EOF Static methods

		}

		#endregion EOF CLASS: OperationParam
		
		#region OperationStatus

		public enum StatusEnum
		{
			unchanged = 0,
			updated = 1,
			inserted = 2,
			deleted = 3,
            typechanged = 4
		}

		#endregion

		#endregion
	}

	#endregion

	#region GestStuOperationReplace

	[Serializable]
	public class GestStuOperationReplace
	{
		#region Class variables

		private	string		_idStudio;
		private	int			_idnew;
		private	int			_idcurr;
		private ArrayList	_itemList      = new ArrayList();

		#endregion

		#region Public properties

		public string IdStudio
		{
			get { return _idStudio; }
			set { _idStudio = value; }
		}


		public int IdNew
		{
			get { return _idnew; }
			set { _idnew = value; }
		}


		public int IdCurrent
		{
			get { return _idcurr; }
			set { _idcurr = value; }
		}


		public ArrayList ItemList
		{
			get { return _itemList; }
			set { _itemList = value; }
		}

		#endregion
		
		#region Classe Item

		[Serializable]
		public class Item
		{
            private NullableInt _idLavoro      = new NullableInt();
            private NullableInt _idAttivita    = new NullableInt();
            private NullableInt _idModPratica  = new NullableInt();

            public int? LavoroId
            {
                get { return _idLavoro.Get(); }
                set { _idLavoro.Set(value); }
            }

            public int? AttivitaId
            {
                get { return _idAttivita.Get(); }
                set { _idAttivita.Set(value); }
            }

            public int? ModPraticaId
            {
                get { return _idModPratica.Get(); }
                set { _idModPratica.Set(value); }
            }
		}

		#endregion
	}

	#endregion

    #region DataBankAccessQry

    [Serializable]
    public class DataBankAccessQry
    {
        #region Variabili di classe

        NullableInt _idPratica   = new NullableInt();
        NullableInt _idAttivita  = new NullableInt();
        NullableInt _idLavoro    = new NullableInt();

        private PianificazioneQry.LivelloEnum _livello   = PianificazioneQry.LivelloEnum.lavoro;

        #endregion

        #region Public properties

        public int? IdPratica
        {
            get { return _idPratica.Get(); }
            set { _idPratica.Set(value); }
        }


        public int? IdAttivita
        {
            get { return _idAttivita.Get(); }
            set { _idAttivita.Set(value); }
        }


        public int? IdLavoro
        {
            get { return _idLavoro.Get(); }
            set { _idLavoro.Set(value); }
        }


        public PianificazioneQry.LivelloEnum Livello
        {
            get { return _livello; }
            set { _livello = value; }
        }

        #endregion
    }

    #endregion

	#region DataBankAccess


	[Serializable]
	public class DataBankAccess
	{
		/// <summary>
		/// Inizializza l'oggetto di ritorno
		/// </summary>
		public DataBankAccess()
		{
            // Both keys are created here. ResultCode and ReferenceChain read them without checks,
            // so the entries must stay present.
            _result.Data.Add(KEY_DATA_RESULTCODE, DataBankAccess.ResultCodeEnum.none);
            _result.Data.Add(KEY_DATA_REFERENCECHAIN, new ArrayList());
		}


        public const string KEY_DATA_RESULTCODE             = "ResultCode";             // (ResultCodeEnum) Ritorna il type DataBankAccess.ResultCodeEnum
		public const string KEY_DATA_REFERENCECHAIN			= "Referencechain";			// (ArrayList<DataBankAccess.LinekdObject>) Ritorna la catena dei riferimenti dall'oggetto in input fino alla radice (passaggi di dicembre 2008)

		#region Class variables

        /// <summary>
        /// Class variables
        /// </summary>
		private string _bookmark;
        private string _databankname;

		private ResultItem	_result = new ResultItem();	// Oggetto di ritorno

		#endregion

		#region Public properties

		/// <summary>
		/// Gets/Sets the bookmark
		/// </summary>
        public string Bookmark
        {
            get { return _bookmark; }
            set { _bookmark = value; }
        }


		/// <summary>
		/// Get/Sets the databank name
		/// </summary>
        public string DataBankName
        {
            get { return _databankname; }
            set { _databankname = value; }
        }


		/// <summary>
		/// Restituisce lo stato dell'elaborazione
		/// </summary>
        public ResultItemBase.ResultCodeEnum Result
		{
			get { return _result.Result; }
			set { _result.Result = value; }
		}


        /// <summary>
        /// Ritorna il tipo di ritorno (vedi DataBankAccess.ResultCodeEnum)
        /// </summary>
        public ResultCodeEnum ResultCode
        {
            get {return (ResultCodeEnum) _result.Data[KEY_DATA_RESULTCODE];}
            set
            {
                // The old entry is removed before adding, because adding an existing key would
                // fail on a keyed collection.
                _result.Data.Remove(KEY_DATA_RESULTCODE);
                _result.Data.Add(KEY_DATA_RESULTCODE, value);
            }
        }


		/// <summary>
		/// Restituisce l'oggetto intero
		/// </summary>
		public ResultItem ResultObject
		{
			get { return _result; }
		}


        /// <summary>
        /// Ritorna la catena dei riferimenti dall'oggetto in input fino alla radice (ArrayList di LinekdObject)
        /// L'indice [0] contiene il suo riferimento diretto (sempre un'attività o un lavoro)
        /// </summary>
        public ArrayList ReferenceChain
        {
			// The list is returned by reference, so callers add chain entries directly into the
			// result data.
			get { return (ArrayList) _result.Data[KEY_DATA_REFERENCECHAIN]; }
        }


		#endregion

		#region Classe LinekObject

		/// <summary>
		/// Contiene i riferimenti lungo il percorso della catena
		/// </summary>
		[Serializable]
		public class LinekdObject
		{
			#region Types

			public enum ClassTypeEnum
			{
				templatestudio,
				templatewki,
				practice
			}

			public enum ItemTypeEnum
			{
				templatepractice,
				activity,
				task
			}

			#endregion

			#region Variabili di classe

			private ClassTypeEnum	_classType;
			private ItemTypeEnum	_itemType;
			private string			_name;
			private string			_desc;
            private string          _dataBank;
            private string          _bookmark;
            private PianificazioneQry.LivelloEnum _dataBankLevel;
            private NullableInt     _templatepracticeId	= new NullableInt();
            private NullableInt     _activityId         = new NullableInt();
            private NullableInt     _taskId             = new NullableInt();

			#endregion

			#region Construttori

			public LinekdObject()
			{
			}


			/// <summary>
			/// Inizializzazione
			/// </summary>
			/// <param name="pClassType"></param>
			public LinekdObject(ClassTypeEnum pClassType)
			{
				_classType = pClassType;
			}



			#endregion

			#region Public properties

			/// <summary>
			/// Tipo di classe
			/// </summary>
			public ClassTypeEnum ClassType
			{
				get { return _classType; }
				set { _classType = value; }
			}


			/// <summary>
			/// Tipo di item in input
			/// </summary>
			public ItemTypeEnum ItemType
			{
				get { return _itemType; }
				set { _itemType = value; }
			}


			public string Name
			{
				get { return _name; }
				set { _name = value; }
			}


			/// <summary>
			/// Valore del template (da decodificare se ClassType = TemplateStudio, TemplateVallarex) oppure IdPratica (vedi ClassType = Practice)
			/// </summary>
            public int? TemplatePracticeId
			{
				get { return _templatepracticeId.Get(); }
                set { _templatepracticeId.Set(value); }
			}


            public int? ActivityId
            {
                get { return _activityId.Get(); }
                set { _activityId.Set(value); }
            }


            public int? TaskId
            {
                get { return _taskId.Get(); }
                set { _taskId.Set(value); }
            }


			/// <summary>
			/// Descrizione
			/// </summary>
			public string Desc
			{
				get { return _desc; }
				set { _desc = value; }
			}


            /// <summary>
            /// Bookmark del dato recuperato sul databank
            /// </summary>
            public string Bookmark
            {
                get { return _bookmark; }
                set { _bookmark = value; }
            }


            /// <summary>
            /// Databank di restituzione
            /// </summary>
            public string DataBank
            {
                get { return _dataBank; }
                set { _dataBank = value; }
            }


            /// <summary>
            /// Livello del databank di restituzione
            /// </summary>
            public PianificazioneQry.LivelloEnum DataBankLevel
            {
                get { return _dataBankLevel; }
                set { _dataBankLevel = value; }
            }

			#endregion

            #region Static methods

            /// <summary>
            /// Only the class type and the id are set. ItemType keeps its default,
            /// templatepractice.
            /// </summary>
            public static LinekdObject InitializePractice(int pPracticeId)
            {
                LinekdObject lo = new LinekdObject(ClassTypeEnum.practice);
                lo.TemplatePracticeId = pPracticeId;
                return lo;
            }


            public static LinekdObject InitializePractice3(int? pPracticeId, int? pActivityId, int? pTaskId, string pDesc)
            {
                return InitializePracticeTemplate3(DataBankAccess.LinekdObject.ClassTypeEnum.practice, null, pPracticeId, pActivityId, pTaskId, pDesc);
            }


            public static LinekdObject InitializeTemplateStudio3(string pName, int? pPracticeId, int? pActivityId, int? pTaskId, string pDesc)
            {
                return InitializePracticeTemplate3(DataBankAccess.LinekdObject.ClassTypeEnum.templatestudio, pName, pPracticeId, pActivityId, pTaskId, pDesc);
            }


            public static LinekdObject InitializeTemplateVallarex3(string pName, int? pPracticeId, int? pActivityId, int? pTaskId, string pDesc)
            {
                return InitializePracticeTemplate3(DataBankAccess.LinekdObject.ClassTypeEnum.templatewki, pName, pPracticeId, pActivityId, pTaskId, pDesc);
            }


            public static LinekdObject InitializeTemplate3(string pIdStudio, string pName, int? pPracticeId, int? pActivityId, int? pTaskId, string pDesc)
            {
                // An empty or null studio id selects the templatewki class type. Any other value
                // selects templatestudio.
                if (string.IsNullOrEmpty(pIdStudio))
                {
                    return InitializeTemplateVallarex3(pName, pPracticeId, pActivityId, pTaskId, pDesc);
                }

                return InitializeTemplateStudio3(pName, pPracticeId, pActivityId, pTaskId, pDesc);
            }

            /// <summary>
            /// Costrutture generalizzato
            /// </summary>
            /// <param name="pClassType"></param>
            /// <param name="pName"></param>
            /// <param name="pPracticeId"></param>
            /// <param name="pActivityId"></param>
            /// <param name="pTaskId"></param>
            /// <param name="pDesc"></param>
            /// <returns></returns>
            public static LinekdObject InitializePracticeTemplate3(ClassTypeEnum pClassType, string pName, int? pPracticeId, int? pActivityId, int? pTaskId, string pDesc)
            {
                LinekdObject lo = new LinekdObject(pClassType);
                lo.Name = pName;
                lo.Desc = pDesc;

                // The item type reflects the deepest level given. The checks go from most to least
                // specific. With no practice id, no id is set and ItemType stays at its default.
                // An activity or task id without a practice id is ignored.
                if (pPracticeId != null && pActivityId != null && pTaskId != null)
                {
                    lo.ItemType = ItemTypeEnum.task;
                    lo.TemplatePracticeId = (int) pPracticeId;
                    lo.ActivityId = (int) pActivityId;
                    lo.TaskId = (int) pTaskId;
                }
                else if (pPracticeId != null && pActivityId != null)
                {
                    lo.ItemType = ItemTypeEnum.activity;
                    lo.TemplatePracticeId = (int) pPracticeId;
                    lo.ActivityId = (int) pActivityId;
                }
                else if (pPracticeId != null)
                {
                    lo.ItemType = ItemTypeEnum.templatepractice;
                    lo.TemplatePracticeId = (int) pPracticeId;
                }

                return lo;
            }


            #endregion

            public override string ToString()
            {
                StringBuilder sb = new StringBuilder();

                sb.Append("[ClassType: " + _classType.ToString() + "]");

                if (!string.IsNullOrEmpty(_name))
                {
                    // The length check always succeeds here because the ClassType part was already
                    // appended. The same holds for the later checks.
                    if (sb.Length > 0) { sb.Append("  "); }
                    sb.Append("[Name: " + _name.ToString() + "]");
                }

                if (sb.Length > 0) { sb.Append("  "); }
                sb.Append("[ItemType: " + _itemType.ToString() + "]");

                if (sb.Length > 0) { sb.Append("  "); }
                // The template/practice id is always printed, even when it has no value.
                sb.Append("[Template/PracticeId: " + _templatepracticeId.ToString() + "]");
                
                if (_activityId.HasValue)
                {
                    if (sb.Length > 0) { sb.Append("  "); }
                    sb.Append("[ActivityId: " + _activityId.ToString() + "]");
                }
                
                if (_taskId.HasValue)
                {
                    if (sb.Length > 0) { sb.Append("  "); }
                    sb.Append("[TaskId: " + _taskId.ToString() + "]");
                }

                if (!string.IsNullOrEmpty(_desc))
                {
                    if (sb.Length > 0) { sb.Append("  "); }
                    sb.Append("[Desc: " + _desc + "]");
                }

                // The level is printed only when a databank or bookmark is present, since the enum
                // always has a value.
                if (! string.IsNullOrEmpty(_dataBank) || ! string.IsNullOrEmpty(_bookmark))
                {
                    ToStringAddString(sb, "Databank", _dataBank, "  ");
                    ToStringAddString(sb, "Bookmark", _bookmark, "  ");
                    ToStringAddString(sb, "Lev", _dataBankLevel.ToString(), "  ");
                }

                return sb.ToString();            
            }


            private void ToStringAddString(StringBuilder sb, string pDesc, string pValue, string pSep)
            {
                // Empty values are skipped entirely, label included.
                if (! string.IsNullOrEmpty(pValue))
                {
                    if (sb.Length > 0) { sb.Append(pSep); }
                    sb.Append("[" + pDesc + ": ");
                    sb.Append(pValue);
                    sb.Append("]");
                }
            }
		}
		#endregion


		#region Resultenum

		/// <summary>
		/// Risultato elaborazione
		/// </summary>
		public enum ResultEnum
		{
			success,
			error,
			warning
		}


		/// <summary>
		/// Codici di ritorno elaborazione
		/// </summary>
		public enum ResultCodeEnum
		{
            none,											// Default

			activitynotlinked,								// WarningCode:	attività non collegata
			tasknotlinked,									// WarningCode:	lavoro non collegato

            practicenotlinked,                              // ErrorCode:	pratica non collegata
            templatenotlinked,                              // ErrorCode:	template non collegato
            
            activitynotfound,                               // InfoCode:	attività non trovata
            tasknotfound,                                   // InfoCode:	lavoro non trovato
            practicenotfound,                               // InfoCode:	pratica non trovata
            templatedatabankundefined                       // InfoCode:	databank del template non definito
		}

		#endregion
    }

	#endregion

    #region OperationExportQry

    [Serializable]
    public class OperationExportQry
    {
        #region Variabili di classe

        // Filtri:
        NullableBool    _usedInWKTemplate = new NullableBool();     // null = tutti, true = usati, false = non usati

        // Restituzione dati:
        ArrayList _idList = new ArrayList();

        #endregion

        #region Public properties

        #region Filtri

        public bool? UsedInWKTemplate
        {
            get { return _usedInWKTemplate.Get(); }
            set { _usedInWKTemplate.Set(value); }
        }

        #endregion


        /// <summary>
        /// Tutti i dati restituiti
        /// </summary>
        public ArrayList IdList
        {
            get { return _idList; }
        }

        #endregion        
    }

    #endregion

    #region DtReferentiableOperation

    /// <summary>
    /// Operation list
    /// </summary>
    [Serializable]
    [XmlSchemaProvider("GetDataTableSchema")]
    public class DtReferentiableOperation : DataTableWrapper
    {
        #region Constant

        public const string DATATABLE_OPERATIONS = "operations";

        #region Fields

        // Informazioni generali

        public const string ID             = "idoperation";
        public const string TP             = "tp"; // Tipo ridefinizione (C=custom, R=ridefinita, S=standard)
        public const string NAME           = "nome";
        public const string DESC           = "descrizione";

        public const string TYPE           = "tipo";
        public const string CUSTOM         = "custom";
        public const string REDEF          = "ridefinita";	// operazione custom, allora Ridefinita indica se è originale custom o se è ridefinizione di un'operazione IAA_CFG
        public const string SUBTYPE        = "operationsubtype";

        // Dati operazione CBL

        public const string CBLMODULO      = "modulo";
        public const string CBLAPPL        = "applicativo";
        public const string CBLPARAMS      = "params";
        public const string CBLCHIAVE      = "chiave";
        public const string CBLRAGG        = "raggruppamento";
        public const string CBLTAB         = "tab";

        // Dati operazione EXE

        public const string PATH           = "pathname";

        // Dati operazione WEB

        public const string WEBURL         = "uri";
        public const string WEBNAVTYPE     = "navtype";
        public const string WEBNAVSUBTYPE  = "subtype";

        // Dati operazione CODE

        public const string CODELABEL      = "label";
        public const string MODULEASSEMBLYPATH = "assemblypath";
        public const string MODULECLASSNAME    = "classname";
        public const string MODULEMETHODNAME   = "methodname";

        // Dati riferimenti

        public const string RIFWKI         = "rifmodwki";
        public const string RIFSTUDIO      = "rifmodstudio";
        public const string RIFPRACTICE    = "rifpratiche";

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Serves as the XmlSchemaProvider target declared on the class, so the wrapper serializes
        /// with the plain DataTable schema.
        /// </summary>
        public static XmlSchemaComplexType GetDataTableSchema(XmlSchemaSet schemaSet)
        {
            return DataTable.GetDataTableSchema(schemaSet);
        }


        /// <summary>
        /// The default constructor uses the standard "operations" table name.
        /// </summary>
        public DtReferentiableOperation() : this(DATATABLE_OPERATIONS) { }
        public DtReferentiableOperation(string pTableName) : base(pTableName) { }
        public DtReferentiableOperation(DataTable table) : base(table) { }

        #endregion
    }

    #endregion
}
