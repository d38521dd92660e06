using System;
using System.Collections;
using System.Runtime.CompilerServices;
namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Definisce l'insieme dei ruoli in cui può essere raffigurata una organizzazione, 
	/// l'insieme delle relazioni applicabili tra essi, l'insieme dei soggetti (persone) 
	/// che ricoprono un ruolo.
	/// </summary>
	[Serializable]
	public class Organigramma
	{
		#region Fields
		private ArrayList _nodes = new ArrayList();
		private ArrayList _subjectList = new ArrayList();
		/// <summary>
		/// Every diagram gets its own root node for the "00system" role; Entity.RelationAdd uses it
		/// to drop root links from nodes with several links.
		/// </summary>
		private Entity _systemEntity = new Entity(new Role("00system", ""));
		private ArrayList _relations = new ArrayList();
		private ArrayList _roles = new ArrayList();
		#endregion

		#region Properties
		public ArrayList EntityList{get {return _nodes;}}
		public ArrayList SubjectList{get{return _subjectList;}set{_subjectList = value;}}

		/// <summary>
		/// Il nodo contenente il ruolo "00system".
		/// </summary>
		public Entity SystemEntity {get{return _systemEntity;}}
		
		public ArrayList RelationList{get{return _relations;}}
		public ArrayList RoleList {get{return _roles;}}

		/// <summary>
		/// Ricerca del ruolo per id.
		/// In teoria accede ad un dictionary, in pratica eseguo uno scan dell'arraylist _roles
		/// </summary>
		/// <param name="pId">Codice univoco identificativo del ruolo</param>
		/// <returns>-1 se non trovato</returns>
		public int FindRole(string pId)
		{
			bool bFound = false;
			int i = 0;

			for(i=0; i< _roles.Count; i++)
			{
				Role r = (Role)this._roles[i];
				if(r.Id == pId)
				{
					bFound = true;
					break;					
				}
			}
			if(bFound)
				return i;
			else 
				return -1;
		}

		#endregion

		#region Methods
		/// <summary>
		/// Returns the first node whose role has pRoleId, or null; every node must have a role.
		/// </summary>
		public Entity FindNode(string pRoleId)
		{
			Entity rv = null;
			foreach(Entity ent in this._nodes)
			{
				if(ent.Role.Id == pRoleId)
				{
					rv = ent;
					break;
				}
			}
			return rv;
		}
		#endregion

		#region Ctor
		public Organigramma()
		{
		}
		#endregion

		#region Subject handling
		/// <summary>
		/// Restituisce l'indice dell'elemento radice dell'insieme indipendentemente dal 
		/// suo stato DELETED.
		/// </summary>
		/// <returns></returns>
		public int FindSubject(int pSubjectId)
		{
			bool bFound = false;
			int i=0;

			for(i=0;i<_subjectList.Count;i++)
			{
				SubjectNew s = (SubjectNew)_subjectList[i];
				if(s.Id == pSubjectId)
				{
					bFound =  true;
					break;
				}
			}
			if(bFound)
				return i;
			else 
				return -1;
		}
		#endregion
	}
}
