using System;
using System.Runtime.Remoting;
using System.Runtime.InteropServices;



using VALLAREX.DataAccess.Globalization;

namespace VALLAREX.Cosmo.Interop
{
	public partial class TemplateReferenceTree
	{
		#region attribute
		#endregion

		#region methods
		#endregion

		/// <summary>
		/// Doc which needs to be checked for compare result.
		/// </summary>
        [Serializable]
		public class TemplateReferenceTreeCompareDoc : TemplateReferenceTreeCompare
		{
			#region static strong members
            /// <summary>
            /// Figlio di 'docNotFound' and 'docNotPresent'
            /// </summary>
			public static TemplateReferenceTreeCompareDoc CreateDocNotPresent(BaseIdStructure structIndexes, BaseIdStructure diffIndexes,
				IDocumentIdentification doc)
			{
				return new TemplateReferenceTreeCompareDoc() 
				{ 
					DocTemplate = doc,
					_structIndexes = structIndexes,
                    _diffIndexes = diffIndexes
				};
			}
			#endregion

			#region attributes
			private IDocumentIdentification _doc;

            /// <summary>
            /// Default to empty structures, so the getters never return null for items built
            /// without the factory.
            /// </summary>
            private BaseIdStructure _structIndexes = new BaseIdStructure();
            private BaseIdStructure _diffIndexes = new BaseIdStructure();
			#endregion

			#region constructors
			private TemplateReferenceTreeCompareDoc()
			{
			}
			#endregion

			#region properties get/set
            /// <summary>
            /// Index of documents as on Template (even if not present/foud on the other side)
            /// </summary>
			public BaseIdStructure StructIndexes
			{
				get          
				{ 
					return _structIndexes;
				}
			}

            /// <summary>
            /// In 'studio' versions may miss some attachments because of refresh templates. In these cases determine 
            /// which indexes to retreive.
            /// </summary>
			public BaseIdStructure DiffIndexes
			{
				get          
				{ 
					return _diffIndexes;
				}
			}

			public IDocumentIdentification DocTemplate
			{
				get
				{
					return _doc;
				}
                protected set
                {
                    _doc = value;
                }
			}
			#endregion

			#region methods
			/// <summary>
			/// Document results never get field differences, so this reads false in practice;
			/// missing documents are flagged by their presence in a list.
			/// </summary>
			public override bool IsDifferent()
			{
				return _differences.Count > 0;//è sempre falso (le differenze non le salviamo)
			}
			#endregion

		}
	}
}
