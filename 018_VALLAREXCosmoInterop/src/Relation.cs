/*
 * Relation links a source Role to a destination Role and carries its relation type, edit state and
 * drawing mode. New instances start as Gerarchica and unchanged, with null roles.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable]
	public class Relation
	{
		public enum RelationState
		{
			unchanged = 0, 
			inserted = 1,
			updated = 2,
			deleted = 3,
		}

		public enum RelationType
		{
			Gerarchica = 1,
			Funzionale = 2,
		}
	

		public Relation()
		{
		}

		
		#region Properties

		public Role Source
		{
			get {return _source;}
			set {_source = value;}
		}

		public Role Destination
		{
			get {return _destination;}
			set {_destination = value;}
		}

		public RelationType Type
		{
			get {return _relationType;}
			set {_relationType = value;}
		}

		public RelationState State
		{
			get {return _state;}
			set {_state = value;}
		}

		public int DrawMode
		{
			get {return _drawMode;}
			set {_drawMode = value;}
		}

		#endregion

		RelationState _state;

		Role _source;
		Role _destination;
		/// <summary>
		/// Gerarchica is set explicitly because the enum has no member with value 0. Without this
		/// initializer the type would start as an undefined 0.
		/// </summary>
		RelationType _relationType = RelationType.Gerarchica;
		int _drawMode;
	}
}
