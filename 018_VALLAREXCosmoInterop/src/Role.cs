/*
 * Role is a serializable node with an id, a description, an edit state and a rectangle (X, Y,
 * Width, Heigth) for placing it on a map. A Relation uses two Roles as its ends. The two-argument
 * constructor marks a role unchanged, while the three-argument one lets the caller choose any
 * state, such as system.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable]
	public class Role
	{
		#region CONST

		/// <summary>
		/// The two delete states are kept apart, with deleteOrg at 3 and delete at 4. Callers must
		/// compare against the right one.
		/// </summary>
		public enum RoleState
		{
			unchanged = 0, 
			inserted = 1,
			updated = 2,
			deleteOrg = 3, //delete original che proviene da un processo annidato
			delete = 4, //delete proveniente da un figlio di questo (potrebbe tradursi con rimuovi dipendenze)
			system = 5,
		}

		public const string ROLEUNDEF = "_indefinito_";
		public const string ID_SYSTEM_ROLE = "00system"; 

		#endregion	

		public Role(string pId, string pDesc, RoleState pState)
		{
			_id = pId;
			_desc = pDesc;
			_state = pState;
		}

		public Role(string pId, string pDesc)
		{
			_id = pId;
			_desc = pDesc;
			_state = RoleState.unchanged;
		}

		#region Properties

		/// <summary>
		/// rappresenta la posizione oriziontale sulla mappa
		/// </summary>
		public int X
		{
			get {return _x;}
			set {_x = value;}
		}

		/// <summary>
		/// rappresenta la posizione verticale sulla mappa
		/// </summary>
		public int Y
		{
			get {return _y;}
			set {_y = value;}
		}

		public int Width
		{
			get {return _width;}
			set {_width = value;}
		}

		/// <summary>
		/// The property is spelled Heigth but reads and writes _height.
		/// </summary>
		public int Heigth
		{
			get {return _height;}
			set {_height = value;}
		}

		public string Id
		{
			get {return _id;}
			set {_id = value;}
		}

		public string Desc
		{
			get {return _desc;}
			set {_desc = value;}
		}

		public RoleState State
		{
			get {return _state;}
			set {_state = value;}
		}
		#endregion

		int _x;
		int _y;
		int _width;
		int _height;

		string _id;
		string _desc;
		RoleState _state;
	}
}
