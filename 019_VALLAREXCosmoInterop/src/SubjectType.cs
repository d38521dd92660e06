/*
 * Maps billing subject type details to behaviors, and behaviors to the two master data subject
 * types. SubjectTypeHelper is built from a list of SubjectTypeDetailSA and indexes each Behavior
 * by its Id. A lookup by detail goes from detail to behavior, then to LEGALSUBJECT or
 * PHYSICALSUBJECT. FillSubjectType writes that result into each entry's SubjectType.
 */
using System;
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable()]  
	public class SubjectTypeDetailSA
	{
		//campi della query
		private string _id;
		private string _description;
		private string _subjectType;
		
		//campi aggiunti
		private CommonConstantsSA.SubjectTypeBehaviorEnum _behavior;


		public string Id 
		{
			get { return _id; }
			set { _id = value; }
		}			
		public string Description 
		{
			get { return _description; }
			set { _description = value; }
		}			
		public string SubjectType 
		{
			get { return _subjectType; }
			set { _subjectType = value; }
		}		
		public CommonConstantsSA.SubjectTypeBehaviorEnum Behavior
		{
			get { return _behavior; }
			set { _behavior = value; }
		}
	
	}



	/// <summary>
	/// Classe helper per la trasformazione dei valori dei soggetti fatturanti
	/// </summary>
	[Serializable()]
	public class SubjectTypeHelper
	{
		private Hashtable _detail2behavior;
		private string _physicalPersonSubjectTypeDetail = null;

		/// <summary>
		/// Hashtable.Add throws on a null or repeated Id, so each Id must be unique; if several
		/// entries are physicalPerson, the Id of the last one is kept.
		/// </summary>
		public SubjectTypeHelper(ArrayList pList)
		{
			_detail2behavior = new Hashtable();
			foreach(SubjectTypeDetailSA o in pList)
			{
				_detail2behavior.Add(o.Id, o.Behavior);
				if (o.Behavior == CommonConstantsSA.SubjectTypeBehaviorEnum.physicalPerson)
				{
					_physicalPersonSubjectTypeDetail = o.Id;
				}
			}
		}

		public CommonConstantsSA.SubjectTypeBehaviorEnum DetailToBehaviour(string pDetail)
		{
			// A null, empty or unknown detail gives undefined, which
			// SubjectTypeBehaviorToSubjectType then turns into LEGALSUBJECT.
			CommonConstantsSA.SubjectTypeBehaviorEnum behavior = CommonConstantsSA.SubjectTypeBehaviorEnum.undefined;
			if ((pDetail != null)&&(pDetail.Length > 0)&&(_detail2behavior.ContainsKey(pDetail)))
			{
				behavior = (CommonConstantsSA.SubjectTypeBehaviorEnum)_detail2behavior[pDetail];
			}
			return behavior;
		}
		/// <summary>
		/// True when the looked-up behavior equals pBehavior, so an unknown detail matches
		/// undefined.
		/// </summary>
		public bool CheckDetailToBehavior(string pDetail, CommonConstantsSA.SubjectTypeBehaviorEnum pBehavior)
		{
			CommonConstantsSA.SubjectTypeBehaviorEnum behavior = DetailToBehaviour(pDetail);
			return (behavior == pBehavior);
		}
		public string PhysicalPersonSubjectTypeDetail
		{
			get { return _physicalPersonSubjectTypeDetail; }
		}
		
		public string SubjectTypeDetailToSubjectType(string pDetail)
		{
			return SubjectTypeBehaviorToSubjectType(DetailToBehaviour(pDetail));
		}

		/// <summary>
		/// Only physicalPerson and collaboratore give MasterData.PHYSICALSUBJECT; every other behavior, undefined
		/// included, gives MasterData.LEGALSUBJECT.
		/// </summary>
		public static string SubjectTypeBehaviorToSubjectType(CommonConstantsSA.SubjectTypeBehaviorEnum pBehavior)
		{
			// se è fisica o collaboratore oggi torna 2.
			string subjectType = MasterData.LEGALSUBJECT;
			if ((pBehavior == CommonConstantsSA.SubjectTypeBehaviorEnum.physicalPerson)||
				(pBehavior == CommonConstantsSA.SubjectTypeBehaviorEnum.collaboratore))
			{
				subjectType = MasterData.PHYSICALSUBJECT;
			}
			return subjectType;
		}

		/// <summary>
		/// Building the helper first means a list with a duplicate or null Id throws before any
		/// SubjectType is overwritten; every element must be a SubjectTypeDetailSA.
		/// </summary>
		public static void FillSubjectType(ArrayList pSubjectTypeDetailSAList)
		{
			// inizializzo un istanza con l'array completo
			SubjectTypeHelper dummy = new SubjectTypeHelper(pSubjectTypeDetailSAList);
			// scorro l'array popolando il campo subjectType da behavior
			foreach (SubjectTypeDetailSA o in pSubjectTypeDetailSAList)
			{
				o.SubjectType = SubjectTypeHelper.SubjectTypeBehaviorToSubjectType(o.Behavior);
			}

		}
	}

}
