/*
 * Draft query base that adds draft id, state, final date, practice ids and read switches to the
 * selection filters of BozzaSelectionBase. Its copy constructor fills a new query from any
 * BozzaSelectionBase by reflection over that class's public properties. Value, enum and string
 * properties are copied, lists are cloned or refilled, and AnnoNr ranges and the alias are cloned.
 * The nested movement query is copied property by property. Clone instead deep-copies through
 * binary serialization.
 */
using System;
namespace VALLAREX.Cosmo.Interop
{

	/// <summary>
	/// Classe per query della bozza e della testata bozze.
	/// </summary>
	[Serializable]
	public class BozzaQryBase:BozzaSelectionBase
	{
		private NullableInt _id= new NullableInt();
		private string _stato;
		private NullableDatetime _datadefinitiva=new NullableDatetime();

		private System.Collections.ArrayList _idpratica = new System.Collections.ArrayList();

		private bool _placeholder=false;

		private bool _readAnagInfo = true;
		private bool _readAggregateCalcValues = true;
		
		#region ---
		public BozzaQryBase()
		{
		}

		/// <summary>
		/// base() runs first, so every field initializer has run and the target already owns fresh
		/// lists, a MovQuery and an Alias before anything is copied into them.
		/// </summary>
		public BozzaQryBase(BozzaSelectionBase pQry) : base()
		{
			if ( pQry != null )
			{
                #region --- Tutti i membri altri campi ---
                // Only the properties declared on BozzaSelectionBase are walked, so members
                // declared in BozzaQryBase or its subclasses, such as PlaceHolder, ReadAnagInfo or
                // SortFieldList, keep their defaults.
                System.Type _t = typeof(BozzaSelectionBase);
				System.Type _tocopy = _t;
				
				System.Reflection.MemberInfo[] minfArr = _tocopy.GetProperties();
				foreach(System.Reflection.MemberInfo minf in minfArr)
				{
                    // The property is looked up by name on this instance's runtime type, and the
                    // same PropertyInfo then reads the value from pQry.
                    System.Reflection.PropertyInfo p = this.GetType().GetProperty(minf.Name.ToString());
                    // Nullable<T> properties such as DataDa count as value types, so int? and
                    // DateTime? values are copied here too. A property without both getter and
                    // setter is passed by.
                    if (p.PropertyType.IsValueType || p.PropertyType.IsEnum || (p.PropertyType.Equals(typeof(string))))
                    {
                        // Proprieta di tipo valore: copia del contenuto
                        if (p.CanWrite && p.CanRead)
                        {
                            p.SetValue(this, p.GetValue(pQry, null), null);
                        }
                    }
                    else
                    {
                        // Il tipo è un riferimento ad un oggetto
                        // e va gestito in modo differenziato
                        object param = p.GetValue(pQry, null);
                        // A source property that is null matches none of the branches below, so
                        // the target keeps its own default for it.
                        if (param is System.Collections.ArrayList)
                        {
                            #region --- ArrayList ---
                            // Settable lists such as Clienti and IdList get a shallow copy: the
                            // target list is new, but its items are the same objects as in pQry.
                            if (p.CanWrite)
                            {
                                // Proprietà con riferimento ad un ArrayList
                                // che non viene crato con l'operatore new
                                // nella classe in uso. In questo caso si
                                // sostituisce il riffermento stesso.
                                p.SetValue(this, ((System.Collections.ArrayList)param).Clone(), null);
                            }
                            else
                            {
                                // Proprietà con riferimento ad un ArrayList
                                // istanziato dentro la classe in uso con
                                // l'operatore new. Tale proprietà vive
                                // nell'ambito della propria classe e non
                                // deve essere sostituita con un altro
                                // riferimento. Piuttosto va riempita con
                                // il contenuto della proprieta originale
                                // e va pertanto ripulita prima del
                                // riempimento.
                                System.Collections.ArrayList a = (System.Collections.ArrayList)p.GetValue(this, null);
                                // Clearing first keeps the result equal to the source even if the
                                // target list already held items.
                                a.Clear();
                                a.AddRange((System.Collections.ArrayList)param);
                            }
                            #endregion --- ArrayList ---
                        }
                        else if (param is AnnoNr)
                        {
                            #region --- AnnoNr ---
                            // Each AnnoNr range is cloned, so the two queries do not share range
                            // objects.
                            p.SetValue(this, ((AnnoNr)param).Clone(), null);
                            #endregion --- AnnoNr ---
                        }
                        else if (param is BozzaMovQryBase)
                        {
                            #region --- BozzaMovQryBase --- Movimenti associati campi da popolare
                            // The nested movement query has no setter, so its settable properties
                            // are copied one by one from pQry.MovQuery. Get-only lists such as
                            // MovimentoRifId are not copied, and the Operatori list reference ends
                            // up shared.
                            System.Type _m = typeof(BozzaMovQryBase);
                            System.Reflection.MemberInfo[] _minfArr = _m.GetProperties();
                            foreach (System.Reflection.MemberInfo _minf in _minfArr)
                            {
                                System.Reflection.PropertyInfo _p = this.MovQuery.GetType().GetProperty(_minf.Name.ToString());
                                if (_p.CanWrite && p.CanRead)
                                {
                                    _p.SetValue(this.MovQuery, _p.GetValue(pQry.MovQuery, null), null);
                                }
                            }
                            #endregion --- BozzaMovQryBase ---
                        }
                        else if (param is AliasForQuery)
                        {
                            // Alias has no setter, so the protected field is assigned a clone
                            // directly.
                            _alias = (AliasForQuery)((AliasForQuery)param).Clone();
                        }
                    }
				}
				#endregion
				#region --- Tutti i membri in forma di campo ---
				System.Reflection.MemberInfo[] mfinfarr = _tocopy.GetFields();
				foreach(System.Reflection.MemberInfo minf in mfinfarr)
				{
					System.Reflection.FieldInfo f = this.GetType().GetField(minf.Name.ToString());
					f.SetValue(this, f.GetValue(this));
				}
				#endregion
			}
		}
		#region Properties
		public  int? Id 
		{
			get {return _id.Get();}
			set {_id.Set(value);}
		}
		public string Stato 
		{
			get { return _stato; }
			set { _stato = value; }
		}
		public  DateTime? DataDefinitiva
		{
			get {return _datadefinitiva.Get();}
			set {_datadefinitiva.Set(value);}
		} 
		public System.Collections.ArrayList IdpraticaList
		{
			get {return _idpratica;}
			} 
		public bool PlaceHolder 
		{
			get { return _placeholder; }
			set { _placeholder = value; }
		} 
		public bool ReadAnagInfo 
		{
			get { return _readAnagInfo; }
			set { _readAnagInfo = value; }
		}
		public bool ReadAggregateCalcValues
		{
			get { return _readAggregateCalcValues; }
			set { _readAggregateCalcValues = value; }
		}


		#endregion
		#region Operators

		/// <summary>
		/// Clona l'istanza
		/// </summary>
		/// <returns></returns>
		public BozzaQryBase Clone()
		{	
			// Unlike the copy constructor, this copies every field, subclass fields and lists
			// included, and requires all of them to be serializable.
			System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			System.IO.MemoryStream mStr = new System.IO.MemoryStream();

			bf.Serialize(mStr, this);
			mStr.Flush();

			mStr.Position = 0;
			return (BozzaQryBase)bf.Deserialize(mStr);
		}
		#endregion
		#endregion

	}
}
