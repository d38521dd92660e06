using System;
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Rappresenta un nodo all'interno dell'organigramma
	/// </summary>	 
	[Serializable]
	public class Entity
	{
		#region class Entity

		/// <summary>
		/// Associa un spazio di coordinate a un elemento dell'organigramma (ruolo)
		/// </summary>
		[Serializable]
		public class Coord
		{
			/// <summary>
			/// Left and Top hold the pixel origin of the role's box in the drawing.
			/// </summary>
			private int _x;
			private int _y;
			public  int Left {get{return _x;}set{_x=value;}}			
			public  int Top {get{return _y;}set{_y=value;}}			
		}
		#endregion

		#region Fields
		/// <summary>
		/// Position of this node, set from outside; not kept in step with any list here.
		/// </summary>
		private int _index;

		// è il nodo (entità) nel modello dell'organigramma
		protected Role _role;

		// area occupata nel disegno in pixel
		private Coord _box = new Coord();

		// relazioni della famiglia ARCO-WIDGET-NODO dal punto di vista del Nodo (@), eseguite mediante IRelation
		private ArrayList _relationsIn = new ArrayList();
		private ArrayList _relationsOut = new ArrayList();		

		// soggetti associati a questo ruolo
		private ArrayList _subjects = new ArrayList();
		#endregion

		#region Ctor
		/// <summary>
		/// Copies the role's X and Y into Box, so pRole must not be null.
		/// </summary>
		public Entity(Role pRole)
		{
			_role = pRole;
			this.Box.Left = pRole.X;
			this.Box.Top = pRole.Y;
		}
		#endregion

		#region Properties
		public Coord Box {get{return _box;} set{_box = value;}}
		public int Index {get{return _index;} set{_index= value;}}
		public Role Role {get{return _role;} set{_role = value;}}
		/// <summary>
		/// Reads and writes go through the role, so renaming here changes the Role's Id too; with
		/// no role it reads null and ignores writes.
		/// </summary>
		public string Id{
							get
							{
								if(_role != null) return _role.Id;
								return null;
							}
							set{if(_role!=null) _role.Id = value;}
						}
		public ArrayList RelationsIn {get{return _relationsIn;}}
		public ArrayList RelationsOut {get{return _relationsOut;}}
		#endregion		

		#region Methods
		/* A RelationAdd() occorre passare anche il nodo corrispondente al systemId, ovvero quello da cui far partire il "groviglio"
		 * di relazioni connesse (funzione di clean delle relazioni doppie)
		 */
		public void RelationAdd(Relation pRelation, Entity pSystemEntity)
		{
			// A relation goes in RelationsOut when this role is the source, in RelationsIn when it
			// is the destination, and is dropped if it touches neither.
			if(pRelation.Source.Id == this._role.Id)
				_relationsOut.Add(pRelation);
			else if(pRelation.Destination.Id == this._role.Id)
				_relationsIn.Add(pRelation);

			// Se il nodo possiede dipendenze multiple, devo eliminare le relazioni di livello 0 / connesse al nodo System
			if((_relationsIn.Count + _relationsOut.Count) > 1)
			{
				int iFoundIndex = FindInRelationInWith(pSystemEntity);
				if(iFoundIndex >= 0)
					_relationsIn.RemoveAt(iFoundIndex);
			}
		}
		/// <summary>
		/// Index in RelationsIn of the first relation whose source is pEntity's role, or -1.
		/// </summary>
		public int FindInRelationInWith(Entity pEntity)
		{
			bool bFound = false;
			int i=0;
			foreach(Relation rel in this._relationsIn)
			{
				if(rel.Source.Id == pEntity.Role.Id)
				{
					bFound = true;
					break;				
				}
				i++;
			}
			if(bFound)
				return i;
			else 
				return -1;
		}
		/// <summary>
		/// Index in RelationsOut of the first relation whose destination is pEntity's role, or -1.
		/// </summary>
		public int FindInRelationOutWith(Entity pEntity)
		{
			bool bFound = false;
			int i=0;
			foreach(Relation rel in this._relationsOut)
			{
				if(rel.Destination.Id == pEntity.Role.Id)
				{
					bFound = true;
					break;				
				}
				i++;
			}
			if(bFound)
				return i;
			else 
				return -1;
		}
		#endregion

		#region Subjects
		public ArrayList Subjects {get {return _subjects;}}

		/// <summary>
		/// Associa un soggetto all'entità.
		/// </summary>
		/// <param name="pSubject">Nuovo soggetto</param>
		public void AddSubject(SubjectNew pSubject)
		{
			// Subjects are matched by Id only, so the same person is never listed twice.
			int rv = FindSubject(_subjects, pSubject.Id);
			// An existing subject marked deleted goes back to unchanged; in any other state it is
			// left as is.
			if(rv >= 0) // trovato quindi è cancellato e da ripristinare
			{
				Subject sb = (Subject)_subjects[rv];
				if(sb.State == Subject.SubjectState.deleted)
					sb.State = Subject.SubjectState.unchanged;
			}
			else
			{
				// A copy is stored, not the caller's object, marked inserted so it is saved as
				// new.
				SubjectNew s = new SubjectNew();
				s.Id = pSubject.Id;
				s.Cognome = pSubject.Cognome;
				s.Nome = pSubject.Nome;
				s.State = SubjectNew.SubjectState.inserted;
				_subjects.Add(s);
			}
		}

		/// <summary>
		/// Cerca il soggetto specificato. Tiene conto dello stato deleted
		/// </summary>
		/// <param name="pId">The p id.</param>
		/// <returns></returns>
		public int FindSubject(ArrayList pSubjects, int pId)
		{
			int retVal = -1;
			int i=0;
			foreach(Subject s in pSubjects)
			{
				if(s.Id == pId)
				{
					retVal = i;
					break;
				}
				i++;
			}			
			return retVal;
		}
		#endregion

	}
}
