using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Collections;

namespace VALLAREX.Cosmo.Interop {
	/// <summary>
	/// Classe rappresentante il risultato della query di struttura sulle tre entità pratica + attività + task
	/// </summary>
	[Serializable]
	public class StrutturaPH : IStruttura, IStrutturaRoot, IExtendedProps {
		#region attributi
		private ArrayList _modelli = new ArrayList();
		private Hashtable _extendedProperties = new Hashtable();
		#endregion attributi

		#region costruttori
        /// <summary>
        /// Inizializza una nuova istanza di <see> <cref>StrutturaPH</cref> </see>
        /// </summary>
        public StrutturaPH()
        {
        }

		#endregion costruttori

		#region proprietà e metodi pubblici
		#region IStruttura

		/// <summary>
		/// Ritorna la lista di pratiche pratiche
		/// </summary>
		public System.Collections.ArrayList Practices {
			get{
				return _modelli;
			}
		}

		/// <summary>
		/// Ritorna il numero di pratiche
		/// </summary>
		public int ChildCount {
			get {
				return _modelli.Count;
			}
		}

		/// <summary>
		/// Aggiunge una pratica
		/// </summary>
		/// <param name="c">Pratica da aggiungere.</param>
		public void AddChild(object c) {
			// Only PraticaPH instances are accepted, keeping the cast in SortTree valid; a null
			// argument fails the type test and then throws NullReferenceException on GetType.
			if (c is PraticaPH) {
				_modelli.Add(c);
			} else {
				throw new Exception("Invalid type: " + c.GetType());
			}
		}
        /// <summary>
        /// Esegue l'ordinamento
        /// </summary>
        /// <param name="sort">Campo date cui ordina</param>
        /// <param name="dir">Direzione dell'ordine.</param>
        public void SortTree(StrutturaQry.SortActivityTaskEnum sort, OrderByDirectionEnum dir) {
            // Only the activities and their tasks are sorted; the list of practices itself keeps
            // its insertion order.
            foreach (PraticaPH p in Practices) {
                // Each level gets a new comparer built from the same sort kind and direction, so
                // activities and tasks are ordered by the same criterion.
                p.Attivita.Sort(new AttivitaPH.Comparer(sort, dir));
                foreach (AttivitaPH a in p.Attivita) {
                    a.Lavori.Sort(new LavoroPH.Comparer(sort, dir));
					
                }
			}
        }

		#endregion IStruttura

		/// <summary>
		///<see cref="IExtendedProps.ExtendedProperties"/>
		/// </summary>
		public Hashtable ExtendedProperties {
			get {
				return _extendedProperties;
			}
		}

		#endregion proprietà e metodi pubblici

		#region Entity classes
		/// <summary>
		/// Informazioni di una pratica
		/// </summary>
		[Serializable]
		public class PraticaPH : PHBase, IStrutturaPractice, IStrutturaRoot {
			public const string KEY_ID = "0";

			public const string KEY_IDSTUDIO = "1";

			public const string KEY_ACTIVITYLIST = "2";

			#region attributi
			private AvailableFieldsEnum _availableFields;
			#endregion attributi

			#region costruttori
			/// <summary>
			/// Inizializza una nuova istanza di <see> <cref>PraticaPH</cref> </see>
			/// </summary>
			public PraticaPH() {
			}
            
			/// <summary>
			/// Inizializza una nuova istanza di <see> <cref>PraticaPH</cref> </see>
			/// </summary>
			/// <param name="info">Gestisce la serializzazione dell'oggetto.</param>
			/// <param name="context">Riferimento al Context.</param>
			protected PraticaPH(SerializationInfo info, StreamingContext context) {
				// The list read here is the one GetObjectData writes under "aa"; positions 0 to 6
				// must match that method's order exactly, so adding, removing or reordering a key
				// in one place requires the same change in the other.
				ArrayList l = (ArrayList) info.GetValue("aa", typeof(ArrayList));
				
				this.Add(KEY_ID, l[0]);
				this.Add(KEY_IDSTUDIO, l[1]);
				this.Add(KEY_ACTIVITYLIST, l[2]);
				this.Add(AvailableFieldsEnum.description.ToString(), l[3]);
				this.Add(AvailableFieldsEnum.fiscalyear.ToString(), l[4]);
				this.Add(AvailableFieldsEnum.idStudio.ToString(), l[5]);
				this.Add(AvailableFieldsEnum.yrnr.ToString(), l[6]);
			}

			#endregion costruttori

			#region ISerializable members

			/// <summary>
			///<see cref="ISerializable.GetObjectData"/>
			/// </summary>
			public override void GetObjectData(SerializationInfo info, StreamingContext context) {
				// Values are stored positionally, not by name, so the key order here is the wire
				// format; the deserializing constructor reads them back by index in this same
				// sequence.
				ArrayList l = new ArrayList();
				
				AddKey(l, KEY_ID);
				AddKey(l, KEY_IDSTUDIO);
				AddKey(l, KEY_ACTIVITYLIST);
				AddKey(l, AvailableFieldsEnum.description.ToString());
				AddKey(l, AvailableFieldsEnum.fiscalyear.ToString());
				AddKey(l, AvailableFieldsEnum.idStudio.ToString());
				AddKey(l, AvailableFieldsEnum.yrnr.ToString());
				
				info.AddValue("aa", l);
			}

			#endregion ISerializable members

			#region proprietà e metodi pubblici
			/// <summary>
			/// Id della pratica
			/// </summary>
			public int Id {
				get {
					return GetIntSafe(KEY_ID);
				}
				set {
					SetInt(KEY_ID, value);
				}
			}

			/// <summary>
			/// Codice studio
			/// </summary>
			public string IdStudio {
				get {
					return GetStringSafe(KEY_IDSTUDIO);
				}
				set {
					SetString(KEY_IDSTUDIO, value);
				}
			}

			/// <summary>
			/// Campi disponibili nella query
			/// </summary>
			public AvailableFieldsEnum AvailableFields {
				get {
					return _availableFields;
				}
				set {
					_availableFields = value;
				}
			}

			/// <summary>
			/// Lista delle attivitàDiPratica associate
			/// </summary>
			public ArrayList Attivita {
				get {
					return GetArrayListSafe(KEY_ACTIVITYLIST);
				}
			}

			/// <summary>
			/// <see cref="IStrutturaNode.ChildCount"/>
			/// </summary>
			public int ChildCount {
				get {
					return GetArrayListSafe(KEY_ACTIVITYLIST).Count;
				}
			}

			/// <summary>
			/// <see cref="IStrutturaNode.AddChild"/>
			/// </summary>
			/// <param name="c">Attività da aggiungere.</param>
			public void AddChild(object c) {
				// Only AttivitaPH instances may be children of a practice, so the cast in
				// SortTree's loop holds.
				if (c is AttivitaPH) {
					ArrayListAddValue(KEY_ACTIVITYLIST, c);
				} else {
					throw new Exception(StudioClassesUtils.ExcetptionInvalidTypeMsg(c));
				}
			}

			/// <summary>
			/// Esegue l'ordinamento
			/// </summary>
			/// <param name="sort">Campo date cui ordina</param>
			/// <param name="dir">Direzione dell'ordine.</param>
			public void SortTree(StrutturaQry.SortActivityTaskEnum sort, OrderByDirectionEnum dir) {
				// Sorts this practice's activities, then the tasks of each activity, with the same
				// criterion and direction.
				Attivita.Sort(new AttivitaPH.Comparer(sort, dir));
				foreach (AttivitaPH a in Attivita) {
					a.Lavori.Sort(new LavoroPH.Comparer(sort, dir));
					
				}
			}
			#endregion proprietà e metodi pubblici

			#region Comparer
			/// <summary>
			/// Implementa la comparazione per le pratiche
			/// </summary>
			public class Comparer : IComparer {
				#region fields
				private StrutturaQry.SortPracticeEnum _sort;
				private OrderByDirectionEnum _dir;

				#endregion fields

				#region costruttori
				/// <summary>
				/// Inizializza una nuova istanza di <see> <cref>Comparer</cref> </see>.
				/// </summary>
				/// <param name="sort">Il tipo di ordinamento.</param>
				/// <param name="dir">La direzione di ordinamento.</param>
				public Comparer(StrutturaQry.SortPracticeEnum sort, OrderByDirectionEnum dir) {
					_sort = sort;
					_dir = dir;
				}

				#endregion costruttori

				#region proprietà e metodi pubblici
				/// <summary>
				/// <see cref="IComparer.Compare"/>
				/// </summary>
				public int Compare(object a, object b) {
					PraticaPH A = (PraticaPH) a;
					PraticaPH B = (PraticaPH) b;

					int sign;

					// Ascending gives a multiplier of 1 and descending -1, so for ids 5 and 3 the
					// result is 1 ascending and -1 descending.
					sign = _dir == OrderByDirectionEnum.ascending ? 1 : -1;

					int result = 0;

					switch (_sort) {
						case StrutturaQry.SortPracticeEnum.id:
							if (A.Id == B.Id) {
								result = 0;
							} else {
								if (A.Id > B.Id) {
									result = sign;
								} else {
									if (A.Id < B.Id) {
										result = -sign;
									}
								}
							}
							break;

						// When either item lacks a year and number value the result stays 0, so
						// such items compare as equal to everything and their relative order after
						// sorting is not defined.
						case StrutturaQry.SortPracticeEnum.yrNn:
							if (A.ContainsKey(AvailableFieldsEnum.yrnr) && B.ContainsKey(AvailableFieldsEnum.yrnr)) {
								AnnoNr aAnnoNr = (AnnoNr) A[AvailableFieldsEnum.yrnr];
								AnnoNr bAnnoNr = (AnnoNr) B[AvailableFieldsEnum.yrnr];

								// Direction is applied by multiplying the AnnoNr comparison by the
								// sign, so a descending sort reverses it.
								result = AnnoNr.Compare(aAnnoNr, bAnnoNr) * sign;
							}
							break;

						default:
							// Any sort kind other than id and yrNn throws, including values added
							// to the enum later.
							throw new NotImplementedException("sort = " + _sort);
					}

					return result;
				}

				#endregion proprietà e metodi pubblici
			}
			#endregion Comparer

			/// <summary>
			/// i campi disponibili
			/// </summary>
			[Flags]
			public enum AvailableFieldsEnum {
				/// <summary>
				/// none di default
				/// </summary>
				none = 0,
				/// <summary>
				/// descrizione
				/// </summary>
				description = 1,
				/// <summary>
				/// codice studio di competenza
				/// </summary>
				idStudio = 2,
				/// <summary>
				/// anno e numero
				/// </summary>
				yrnr = 4,
				/// <summary>
				/// anno fiscale
				/// </summary>
				fiscalyear = 8,
				/// <summary>
				/// invoice issuer
				/// </summary>
				invoiceissuer = 16
			}
		}
		
			   
		/// <summary>
		/// Informazioni di una attività
		/// </summary>
		[Serializable]
		public class AttivitaPH : PHBase, IStrutturaActivity, IStrutturaRoot {
			/// <summary>
			/// id
			/// </summary>
			public const string KEY_ID = "id";

			/// <summary>
			/// id pratica
			/// </summary>
			public const string KEY_IDPRATICA = "idpratica";

			/// <summary>
			/// lista dei lavori
			/// </summary>
			public const string KEY_TASKLIST = "tasklist";
				   
			#region attributi
			private AvailableFieldsEnum _availableFields;
			#endregion attributi

			#region costruttori
			/// <summary>
			/// Inizializza una nuova istanza di <see> <cref>AttivitaPH</cref> </see>
			/// </summary>
			public AttivitaPH() {
			}
            
			/// <summary>
			/// Inizializza una nuova istanza di <see> <cref>AttivitaPH</cref> </see>
			/// </summary>
			/// <param name="info">Gestisce la serializzazione dell'oggetto.</param>
			/// <param name="context">Riferimento al Context.</param>
			protected AttivitaPH(SerializationInfo info, StreamingContext context) {
				// Positions 0 to 4 mirror the order written by GetObjectData below; both methods
				// must change together or values land under the wrong keys on deserialization.
				ArrayList l = (ArrayList) info.GetValue("aa", typeof(ArrayList));

				this.Add(KEY_ID, l[0]);
				this.Add(KEY_IDPRATICA, l[1]);
				this.Add(KEY_TASKLIST, l[2]);
				this.Add(AvailableFieldsEnum.description.ToString(), l[3]);
				this.Add(AvailableFieldsEnum.sequence.ToString(), l[4]);
			}
			#endregion costruttori

			#region ISerializable members

			/// <summary>
			///<see cref="ISerializable.GetObjectData"/>
			/// </summary>
			public override void GetObjectData(SerializationInfo info, StreamingContext context) {
				// The key order here defines the serialized layout read back by index in the
				// protected constructor.
				ArrayList l = new ArrayList();

				AddKey(l, KEY_ID);
				AddKey(l, KEY_IDPRATICA);
				AddKey(l, KEY_TASKLIST);
				AddKey(l, AvailableFieldsEnum.description.ToString());
				AddKey(l, AvailableFieldsEnum.sequence.ToString());

				info.AddValue("aa", l);
			}

			#endregion ISerializable members

			#region proprietà e metodi pubblici
			/// <summary>
			/// id pratica
			/// </summary>
			public int PraticaId {
				get {
					return GetIntSafe(KEY_IDPRATICA);
				}
				set {
					SetInt(KEY_IDPRATICA, value);
				}
			}

			/// <summary>
			/// Id dell'attività
			/// </summary>
			public int Id {
				get {
					return GetIntSafe(KEY_ID);
				}
				set {
					SetInt(KEY_ID, value);
				}
			}

			/// <summary>
			/// Lista dei lavori
			/// </summary>
			public ArrayList Lavori {
				get {
					return GetArrayListSafe(KEY_TASKLIST);
				}
			}
			

			/// <summary>
			/// Indica i campi disponibili
			/// </summary>
			public AvailableFieldsEnum AvailableFields {
				get {
					return _availableFields;
				}
				set {
					_availableFields = value;
				}
			}

			/// <summary>
			/// <see cref="IStrutturaNode.ChildCount"/>
			/// </summary>
			public int ChildCount {
				get {
					return GetArrayListSafe(KEY_TASKLIST).Count;
				}
			}

			/// <summary>
			/// <see cref="IStrutturaNode.AddChild"/>
			/// </summary>
			/// <param name="c">Lavoro da aggiungere.</param>
			public void AddChild(object c) {
				// Only LavoroPH instances may be children of an activity, matching the cast used
				// when sorting Lavori.
				if (c is LavoroPH) {
					ArrayListAddValue(KEY_TASKLIST, c);
				} else {
					throw new Exception(StudioClassesUtils.ExcetptionInvalidTypeMsg(c));
				}
			}
			/// <summary>
			/// Esegue l'ordinamento
			/// </summary>
			/// <param name="sort">Campo date cui ordina</param>
			/// <param name="dir">Direzione dell'ordine.</param>
			public void Sort(StrutturaQry.SortActivityTaskEnum sort, OrderByDirectionEnum dir) {
				// Sorts the tasks of this activity with the given criterion and direction.
				Lavori.Sort(new LavoroPH.Comparer(sort, dir));
			}
			#endregion proprietà e metodi pubblici

			#region Comparer
			/// <summary>
			/// Implementa la comparazione per le attività e i task
			/// </summary>
			public class Comparer : IComparer {
				#region attributi
				private StrutturaQry.SortActivityTaskEnum _sort;
				private OrderByDirectionEnum _dir;
				#endregion attributi

				#region costruttori
				/// <summary>
				/// Inizializza una nuova istanza di <see> <cref>Comparer</cref> </see>.
				/// </summary>
				/// <param name="sort">Il tipo di ordinamento.</param>
				/// <param name="dir">La direzione di ordinamento.</param>
				public Comparer(StrutturaQry.SortActivityTaskEnum sort, OrderByDirectionEnum dir) {
					_sort = sort;
					_dir = dir;
				}

				#endregion costruttori

				#region proprietà e metodi pubblici

				/// <summary>
				///<see cref="IComparer"/>
				/// </summary>
				public int Compare(object a, object b) {
					AttivitaPH A = (AttivitaPH) a;
					AttivitaPH B = (AttivitaPH) b;

					int result = 0;

					switch (_sort) {
						case StrutturaQry.SortActivityTaskEnum.id:
							result = StudioClassesUtils.IntCompare(A.Id, B.Id, _dir);
							break;
						case StrutturaQry.SortActivityTaskEnum.sequence:
							// If either activity has no sequence value the result stays 0, so
							// those activities are treated as equal and their order after sorting
							// is not guaranteed.
							if (A.ContainsKey(AvailableFieldsEnum.sequence) && B.ContainsKey(AvailableFieldsEnum.sequence)) {
								// The stored sequence value is unboxed as int; a value of another
								// type stored under this key throws InvalidCastException here.
								int aSeq = (int)A[AvailableFieldsEnum.sequence];
								int bSeq = (int)B[AvailableFieldsEnum.sequence];

								result = StudioClassesUtils.IntCompare(aSeq, bSeq, _dir);
							}
							break;
						default:
							throw new NotImplementedException("sort = " + _sort);
					}

					return result;
				}

				#endregion proprietà e metodi pubblici
			}
			#endregion Comparer

			/// <summary>
			/// i campi disponibili
			/// </summary>
			[Flags]
			public enum AvailableFieldsEnum {
				/// <summary>
				/// none di default
				/// </summary>
				none = 0,
				/// <summary>
				/// descrizione
				/// </summary>
				description = 1,
				/// <summary>
				/// sequenza
				/// </summary>
				sequence = 2
			}
		}
		/// <summary>
		/// Informazioni di un lavoro
		/// </summary>
		[Serializable]
		public class LavoroPH : PHBase, IStrutturaTask, IStrutturaRoot, ISerializable {
			public LavoroPH() {
			}

			#region attributi

			/// <summary>
			/// Id del lavoro
			/// </summary>
			public const string KEY_ID = "0";

			/// <summary>
			/// Id della pratica
			/// </summary>
			public const string KEY_IDPRATICA = "1";

			/// <summary>
			/// Id dell'attività
			/// </summary>
			public const string KEY_IDATTIVITA = "2";

			/// <summary>
			/// <see cref="AvailableFieldsEnum"/>
			/// </summary>
			private AvailableFieldsEnum _availableFields;

			#endregion attributi

			#region ISerializable members

			/// <summary>
			///<see cref="ISerializable.GetObjectData"/>
			/// </summary>
			public override void GetObjectData(SerializationInfo info, StreamingContext context) {
				// The order of keys written here is the layout the protected constructor reads
				// back by index 0 to 6; keep the two lists in step.
				ArrayList l = new ArrayList();

				AddKey(l, KEY_ID);
				AddKey(l, KEY_IDPRATICA);
				AddKey(l, KEY_IDATTIVITA);
				AddKey(l, AvailableFieldsEnum.description.ToString());
				AddKey(l, AvailableFieldsEnum.workingstatus.ToString());
				AddKey(l, AvailableFieldsEnum.sequence.ToString());
				AddKey(l, AvailableFieldsEnum.templateTaskAltIndex.ToString());

				info.AddValue("aa", l);
			}

			/// <summary>
			/// Custom serialization initializer
			/// </summary>
			protected LavoroPH(SerializationInfo info, StreamingContext context) {
				// Reads back the list written by GetObjectData; index positions must follow that
				// method's AddKey order.
				ArrayList l = (ArrayList) info.GetValue("aa", typeof(ArrayList));

				this.Add(KEY_ID, l[0]);
				this.Add(KEY_IDPRATICA, l[1]);
				this.Add(KEY_IDATTIVITA, l[2]);
				this.Add(AvailableFieldsEnum.description.ToString(), l[3]);
				this.Add(AvailableFieldsEnum.workingstatus.ToString(), l[4]);
				this.Add(AvailableFieldsEnum.sequence.ToString(), l[5]);
				this.Add(AvailableFieldsEnum.templateTaskAltIndex.ToString(), l[6]);
			}
			#endregion ISerializable members

			#region proprietà e metodi pubblici
			/// <summary>
			/// Id della pratica
			/// </summary>
			public int PraticaId {
				get {
					return GetIntSafe(KEY_IDPRATICA);
				}
				set {
					SetInt(KEY_IDPRATICA, value);
				}
			}

			/// <summary>
			/// Id dell'attività
			/// </summary>
			public int AttivitaId {
				get {
					return GetIntSafe(KEY_IDATTIVITA);
				}
				set {
					SetInt(KEY_IDATTIVITA, value);
				}
			}

			/// <summary>
			/// Id del lavoro
			/// </summary>
			public int Id {
				get {
					return GetIntSafe(KEY_ID);
				}
				set {
					SetInt(KEY_ID, value);
				}
			}
												 
			/// <summary>
			/// Flag che indica quali campi delle strutture sono valorizzati
			/// </summary>
			public AvailableFieldsEnum AvailableFields {
				get {
					return _availableFields;
				}
				set {
					_availableFields = value;
				}
			}

			/// <summary>
			/// <see cref="IStrutturaNode.ChildCount"/>
			/// </summary>
			public int ChildCount {
				get {
					// A task is a leaf of the tree and has no children to count.
					throw new NotImplementedException();
				}
			}

			/// <summary>
			/// <see cref="IStrutturaNode.AddChild"/>
			/// </summary>
			/// <param name="c">Elemento da aggiungere; non supportato su lavori.</param>
			public void AddChild(object c) {
				// Tasks cannot hold children; adding one always throws.
				throw new NotImplementedException();
			}
			#endregion proprietà e metodi pubblici

			#region Comparer
			/// <summary>
			/// Implementa la comparazione per le attività e i task
			/// </summary>
			public class Comparer : IComparer {
				#region attributi
				private StrutturaQry.SortActivityTaskEnum _sort;
				private OrderByDirectionEnum _dir;
				#endregion attributi

				#region costruttori
				/// <summary>
				/// Inizializza una nuova istanza di <see> <cref>Comparer</cref> </see>.
				/// </summary>
				/// <param name="sort">Il tipo di ordinamento.</param>
				/// <param name="dir">La direzione di ordinamento.</param>
				public Comparer(StrutturaQry.SortActivityTaskEnum sort, OrderByDirectionEnum dir) {
					_sort = sort;
					_dir = dir;
				}

				#endregion costruttori

				#region proprietà e metodi pubblici
				/// <summary>
				/// <see cref="IComparer"/>
				/// </summary>
				public int Compare(object a, object b) {
					LavoroPH A = (LavoroPH) a;
					LavoroPH B = (LavoroPH) b;
					
					int result = 0;

					switch (_sort) {
						case StrutturaQry.SortActivityTaskEnum.id:
							result = StudioClassesUtils.IntCompare(A.Id, B.Id, _dir);
							break;
						case StrutturaQry.SortActivityTaskEnum.sequence:
							// As with activities, a task missing a sequence value compares as
							// equal to any other task.
							if (A.ContainsKey(AvailableFieldsEnum.sequence) && B.ContainsKey(AvailableFieldsEnum.sequence)) {
								int aSeq = (int)A[AvailableFieldsEnum.sequence];
								int bSeq = (int)B[AvailableFieldsEnum.sequence];

								result = StudioClassesUtils.IntCompare(aSeq, bSeq, _dir);
							}
							break;
						default:
							throw new NotImplementedException("sort = " + _sort);
					}

					return result;
				}

				#endregion proprietà e metodi pubblici
			}
			#endregion Comparer

			/// <summary>
			/// i campi disponibili
			/// </summary>
			[Flags]
			public enum AvailableFieldsEnum {
				/// <summary>
				/// none di default
				/// </summary>
				none = 0,
				/// <summary>
				/// la descrizione
				/// </summary>
				description = 1,
				/// <summary>
				/// il tipo di stato
				/// </summary>
				workingstatus = 2,
				/// <summary>
				/// sequenza
				/// </summary>
				sequence = 3,
				/// <summary>
				/// indice stazione
				/// </summary>
				templateTaskAltIndex = 4
		}
		}

		#endregion Entity classes
	}

	/// <summary>
	/// Collezione di pratiche
	/// </summary>
	[Serializable]
	public class StrutturaPraticaList : ArrayList {
		/// <summary>
		/// <see cref="ArrayList.this"/>
		/// </summary>
		new public Struttura.Pratica this[int index] {
			// The getter casts to Struttura.Pratica while the setter accepts that type too, but
			// the base ArrayList can still receive any object through Add, which would fail this
			// cast on read.
			get {
				return (Struttura.Pratica) base[index];
			}
			set {
				base[index] = value;
			}
		}
	}
}
