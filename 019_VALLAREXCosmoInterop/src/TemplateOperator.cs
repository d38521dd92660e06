/*
 * Flattens one template operator into a single row. It inherits the subject keys and operator
 * fields from TemplateOperatorForStruct.Detail and adds the master's ids: id, studio, template,
 * activity and task. One constructor builds the row from a master struct and one of its details,
 * and CloneNoDetails rebuilds the master struct from the row without details.
 */
using System;
using System.Text;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Operatori di definizione del modello
	/// </summary>
    [Serializable]
    public class TemplateOperator : TemplateOperatorForStruct.Detail, ICloneable, ITemplateStructItem
	{
		#region Proprieta
		/// <summary>
		/// Codice identificativo sul db CosmoFD
		/// </summary>
		public int Id
		{
			get
			{
				return _id;
			}
			set
			{
				_id = value;
			}
		}
		/// <summary>
		/// This Id and _id hide Detail.Id. Detail's own _id is private there and is a separate
		/// value.
		/// </summary>
		private int _id;

		public string IdStudio
		{
			get
			{
				return _idstudio;
			}
			set
			{
				_idstudio = value;
			}
		}
		private string _idstudio;
		

		/// <summary>
		/// Codice del modello TemplateMaster
		/// </summary>
		public int TemplateId
		{
			get
			{
				return _idmodello;
			}
			set
			{
				_idmodello = value;
			}
		}

		
		/// <summary>
		/// Codice attivita sul db CosmoFD
		/// </summary>
		public int? ActivityId
		{
			get
			{
				return _idattivita.Get();
			}
			set
			{
				_idattivita.Set(value);
			}
		}
		/// <summary>
		/// Codice compito sul db CosmoFD
		/// </summary>
		public int? TaskId
		{
			get
			{
				return _idlavoro.Get();
			}
			set
			{
				_idlavoro.Set(value);
			}
		}
		#endregion

		#region Campi Privati
		
		protected int _idmodello;
		/// <summary>
		/// The activity and task ids are nullable through NullableInt wrappers. Get returns them as
		/// int?.
		/// </summary>
		protected NullableInt _idattivita = new NullableInt();
		protected NullableInt _idlavoro = new NullableInt();
		#endregion
		public TemplateOperator()
		{
		}

        /// <summary>
        /// Copies the master's ids and the detail's two subject keys, operator and description. The
        /// detail's Id, IdMaster, Status and CompareDefinition are not copied and keep their
        /// defaults.
        /// </summary>
        public TemplateOperator(TemplateOperatorForStruct t, TemplateOperatorForStruct.Detail detail, TemplateOperatorForStruct.CompareDefinitionEnum compareDefinition)
	    {
		_id = t.Id;
		_idattivita.Set(t.ActivityId);
		_idlavoro.Set(t.TaskId);
		_idmodello = t.TemplateId;
		_idstudio = t.IdStudio;

		IISubjectTypeAndCode = detail.IISubjectTypeAndCode;
		CustomerSubjectTypeAndCode = detail.CustomerSubjectTypeAndCode;
		Operator = detail.Operator;
		OperatorDescription = detail.OperatorDescription;
	    }

        public override string ToString()
	    {
		StringBuilder sb = new StringBuilder();
		// The bracket shows the template, activity and task, with the two nullable ids written
		// through the wrapper's ToString.
		sb.Append("[" + _idmodello + "," + _idattivita.ToString() + "," + _idlavoro.ToString() + "] ");
		sb.Append("("+IISubjectTypeAndCode + "-" + CustomerSubjectTypeAndCode + ") ->" + Operator + "-");
		return sb.ToString();
	    }

        /// <summary>
        /// Overrides Detail's virtual Clone with the same BinaryFormatter deep copy, so the copy is
        /// a TemplateOperator with all its fields.
        /// </summary>
        public override object Clone()
	    {
		System.Runtime.Serialization.Formatters.Binary.BinaryFormatter BinFormat = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
		System.IO.MemoryStream MemStream = new System.IO.MemoryStream();
		BinFormat.Serialize(MemStream, this);
		MemStream.Flush();
		MemStream.Position = 0;
		return BinFormat.Deserialize(MemStream);
	    }

	    /// <summary>
	    /// The struct of this operator row (its ids, the reverse of the constructor above), with
	    /// no details.
	    /// </summary>
	    public TemplateOperatorForStruct CloneNoDetails()
	    {
		TemplateOperatorForStruct res = new TemplateOperatorForStruct { Id = _id, IdStudio = _idstudio, TemplateId = _idmodello, ActivityId = ActivityId, TaskId = TaskId };
		// Ensures the new struct has an empty detail list. Status is not set, so it keeps its
		// default.
		res.Details.Clear();
		return res;
	    }
	}
}
