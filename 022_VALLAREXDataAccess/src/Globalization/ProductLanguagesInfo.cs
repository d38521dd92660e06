/*
 * Keeps a product's languages in four parallel collections: every language by culture name, every
 * language in insertion order, and the same two limited to languages marked available.
 * AddLanguageInfo is the only member that fills all four together. The collection properties
 * return the live objects, so adding through them directly lets the four drift apart.
 * SmartContextBasedLanguageInfo picks one language for the current request from the caller's UI
 * culture, falling back to DefaultLanguage.
 */
using System.Collections;
using VALLAREX.Utils;
using System;

namespace VALLAREX.DataAccess.Globalization
{
	/// <summary>
	/// Summary description for LanguagesInfo.
	/// </summary>
	[Serializable]
	public class ProductLanguagesInfo
	{
		#region private fields
		/// <summary>
		/// Keys are compared ignoring case under the invariant culture, so "en-US" and "EN-us" are
		/// one entry.
		/// </summary>
		private Hashtable m_ProductLanguagesInfo = new Hashtable(StringComparer.InvariantCultureIgnoreCase);
		private ArrayList m_ProductLanguagesInfoList = new ArrayList();
		private Hashtable m_ProductLanguagesInfoAvailable = new Hashtable(StringComparer.InvariantCultureIgnoreCase);
		private ArrayList m_ProductLanguagesInfoListAvailable = new ArrayList();
		private string m_Country = "";
		private string m_IdStudio = "";
		private string m_DefaultLanguage = "";
		#endregion

		#region public properties
		public string IdStudio
		{
			get
			{
				return m_IdStudio;
			}
		}
		
		public string DefaultLanguage
		{
			get
			{
				return m_DefaultLanguage;
			}
			set
			{
				m_DefaultLanguage = value;
			}
		}

		/// <summary>
		/// The available list is used only for its count. With two or more entries the UI culture
		/// is looked up in the table of all languages, so a language that is present but not
		/// available can still be returned. If DefaultLanguage is not a key, the result is null.
		/// </summary>
		public LanguageInfo SmartContextBasedLanguageInfo()
		{
			try
			{
				if(m_ProductLanguagesInfoListAvailable.Count == 0)
					throw new Exception("m_ProductLanguagesInfoListAvailable.Count==0");
				// With a single available language the context is never consulted.
				if(m_ProductLanguagesInfoListAvailable.Count == 1)
					return (LanguageInfo)m_ProductLanguagesInfoListAvailable[0];

				SmartContext cosmoContext = SmartContext.GetSmartContext();
				LanguageInfo languageInfo = null;

				if(cosmoContext == null)
				{
					languageInfo = (LanguageInfo)m_ProductLanguagesInfo[DefaultLanguage];
				}
				else if (string.IsNullOrEmpty(cosmoContext.UICulture))
				{
					languageInfo = (LanguageInfo)m_ProductLanguagesInfo[DefaultLanguage];
				}
				else
				{
					languageInfo = m_ProductLanguagesInfo[cosmoContext.UICulture] as LanguageInfo;
					if(languageInfo == null)
					{
						languageInfo = (LanguageInfo)m_ProductLanguagesInfo[DefaultLanguage];
					}
				}
				return languageInfo;
			}
			catch(Exception)
			{
				throw;
			}
		}

		public string Country
		{
			get
			{
				return m_Country;
			}
			set
			{
				m_Country = value;
			}
		}

		/// <summary>
		/// Evaluates whether the account allows for multilanguage usage
		/// </summary>
		/// <returns>True if account allows for multilanguage usage
		/// False if account server language is missing
		///		 or if account multilanguage is not allowed</returns>
		public bool MultiLanguage
		{
			get
			{
                // Throws when nothing is available, so the property never returns false for an
                // empty set.
                if (LanguagesInfoAvailable.Count < 1)
                {
                    throw new Exception("No available languages [LanguagesInfoAvailable.Count = 0]");
                }

				try
				{
					if(LanguagesInfoAvailable.Count>1)
						return true;
					else
						return false;
				}
				catch(Exception)
				{
					return false;
				}
			}
		}

		public Hashtable LanguagesInfo
		{
			get
			{
				return m_ProductLanguagesInfo;
			}
		}

		public ArrayList LanguagesInfoList
		{
			get
			{
				return m_ProductLanguagesInfoList;
			}
		}

		public Hashtable LanguagesInfoAvailable
		{
			get
			{
				return m_ProductLanguagesInfoAvailable;
			}
		}

		public ArrayList LanguagesInfoListAvailable
		{
			get
			{
				return m_ProductLanguagesInfoListAvailable;
			}
		}
		#endregion

		#region constructors
		public ProductLanguagesInfo(string p_IdStudio)
		{
			m_IdStudio = p_IdStudio;
		}

		public ProductLanguagesInfo()
		{
		}
		#endregion

		#region public methods
		/// <summary>
		/// Adds a language info
		/// </summary>
		/// <param name="languageInfo"></param>
		public void AddLanguageInfo(LanguageInfo languageInfo)
		{
			// Hashtable.Add throws ArgumentException for a language already added, before any list
			// is touched, so a duplicate leaves all four collections unchanged.
			m_ProductLanguagesInfo.Add(languageInfo.Language, languageInfo);
			m_ProductLanguagesInfoList.Add(languageInfo);
			if(languageInfo.Available)
			{
				m_ProductLanguagesInfoAvailable.Add(languageInfo.Language, languageInfo);
				m_ProductLanguagesInfoListAvailable.Add(languageInfo);
			}
		}
		#endregion
	}
}
