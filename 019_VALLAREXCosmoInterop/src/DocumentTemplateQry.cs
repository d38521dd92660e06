/*
 * Holds the filters for a template search: template types, name and language, plus two flags that
 * ask for instance counts and instances. Both flags are off by default. TemplateType is an untyped
 * ArrayList created with the instance and exposed without a setter, so callers add to it in place.
 */
using System;
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable()]
	public class DocumentTemplateQry
	{
        public enum TemplateTypeEnum
        {
            contratti
            , vallarex
            , studio
            , contractletter
            , contractrenewal
        };
        private ArrayList _templateType = new ArrayList();
        public ArrayList TemplateType 
        {
            get { return _templateType; }
        }

		private string _name = null;
		public string Name
		{
			get{ return _name;}
			set{ _name = value; }
		}
		private string _languageId = null;
		public string LanguageId
		{
			get{ return _languageId;}
			set{ _languageId = value; }
		}
		private bool _getInstanceCount = false;
		public bool GetInstanceCount
		{
			get{ return _getInstanceCount;}
			set{ _getInstanceCount = value; }
		}
		private bool _getInstances = false;
		public bool GetInstances
		{
			get{ return _getInstances;}
			set{ _getInstances = value; }
		}


		public DocumentTemplateQry()
		{
		}

	}
}
