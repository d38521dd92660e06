/*
 * Models one node of a template reference tree: the wrapped template, the practices built on it,
 * child trees for further templates, a loop-check status and an optional comparison result. Every
 * constructor funnels into the one taking differences, so ReferenceType stays template unless the
 * overload with a ReferenceTypeEnum sets it afterwards. Clone copies the whole graph, child trees
 * included, through a binary serialization round trip. ToString walks the child trees recursively.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Serialization.Formatters.Binary;



using VALLAREX.DataAccess.Globalization;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable]
	public partial class TemplateReferenceTree : ExtendedProp, ICloneable
	{
		public const string DIFFERENCES = "differences";
		#region enums

		public enum ReferenceTypeEnum { template, version };
		public enum CheckEnum { ok, templateLoop};

		/// <summary>
		/// Implemented by the practice-level and template-level result types, so callers can read
		/// activity lists and missing documents without knowing which level they hold.
		/// </summary>
		public interface ITemplateReferenceTreeComparePracticeTemplate
		{
			TemplateReferenceTree.TemplateReferenceTreeCompareActivityList ActivityDifferent { get; }
			TemplateReferenceTree.TemplateReferenceTreeCompareActivityList ActivityNotPresent { get; }
			TemplateReferenceTree.TemplateReferenceTreeCompareDocList DocNotPresent { get; }
			TemplateReferenceTree.TemplateReferenceTreeCompareDocList DocNotPresentGetAll();
		}
		#endregion

		#region static strong members
		#endregion

		#region attributes
		private StrutturaModelloPratica.Modello _template;
		/// <summary>
		/// Holds child TemplateReferenceTree nodes. ToString casts every element to that type, so
		/// anything else added here makes it throw InvalidCastException.
		/// </summary>
		private ArrayList _templateTree = new ArrayList();
		private StrutturaPraticaList _practiceTree = new StrutturaPraticaList();
		private CheckEnum _error;
		private TemplateReferenceTree.TemplateReferenceTreeCompareTemplate _differences = null;
		private ReferenceTypeEnum _referenceType = ReferenceTypeEnum.template;

		#endregion

		#region constructors

		/// <summary>
		/// Runs the differences constructor first with no differences, then overwrites the
		/// reference type.
		/// </summary>
		public TemplateReferenceTree(StrutturaModelloPratica.Modello pTemplate, ReferenceTypeEnum referenceType)
			: this (pTemplate, (TemplateReferenceTreeCompareTemplate)null)
		{
			_referenceType = referenceType;
		}

		public TemplateReferenceTree(StrutturaModelloPratica.Modello pTemplate)
			: this(pTemplate, (TemplateReferenceTreeCompareTemplate)null)
		{
		}

		public TemplateReferenceTree(StrutturaModelloPratica.Modello pTemplate, TemplateReferenceTreeCompareTemplate differences)
		{
			this._template = pTemplate;
			this._differences = differences;
		}

		#endregion

		#region properties get/set
		
		public int Id
		{
			get
			{
				// Reads through to the wrapped template, so a node built with a null template
				// throws NullReferenceException here and in ToString.
				return _template.Id;
			}

		}

		public ArrayList TemplateReferenceTreeList
		{
			get
			{
				return _templateTree;
			}
		}

		public StrutturaPraticaList PracticeTree
		{
			get
			{
				return _practiceTree;
			}
		}

		public CheckEnum Error
		{
			get
			{
				return _error;
			}
			set
			{
				_error = value;
			}
		}

		public StrutturaModelloPratica.Modello Template
		{
			get
			{
				return _template;
			}
		}

		public TemplateReferenceTreeCompareTemplate Differences
		{
			get
			{
				return _differences;
			}
		}

		public ReferenceTypeEnum ReferenceType
		{
			get
			{
				return _referenceType;
			}
			set
			{
				_referenceType = value;
			}
		}

		#endregion

		#region methods

		public object Clone()
		{
			// Serialize throws SerializationException if any object reachable from this node is
			// not marked serializable, including its practices, its differences and its child
			// trees.
			BinaryFormatter bf = new BinaryFormatter();
			MemoryStream ms = new MemoryStream();
			//Serializzo in un buffer di memoria e leggo da esso (volendo potrei fare diversamente, non sono necessari i Flush, vedi msdn)
			bf.Serialize(ms, this);
			ms.Flush();
			// Rewinds the stream after writing; Deserialize reads from the current position, which
			// would otherwise sit at the end.
			ms.Position = 0;
			Object clone = bf.Deserialize(ms);
			return clone;
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("-Template: " + _template.ToString());
			int i = 1;
			sb.Append(" -PracticeTree (" + _practiceTree.Count + ")");
			foreach (Struttura.Pratica p in _practiceTree)
			{
				sb.Append(" -[" + i + "]: " + p.ToString());
				i++;
			}
			i = 1;
			sb.Append(" -TemplateRefTree (" + _templateTree.Count + ")");
			// Each child prints its own practices and children in turn, so the output covers the
			// whole subtree, and the tree must be free of cycles for this to finish.
			foreach (TemplateReferenceTree t in _templateTree)
			{
				sb.Append(" -[" + i + "]: " + t.ToString());
				i++;
			}

			return sb.ToString();
		}

		#endregion
	}
}
