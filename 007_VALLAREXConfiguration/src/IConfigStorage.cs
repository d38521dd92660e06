using System;

namespace VALLAREX.Configuration
{
    /// <summary>
    /// Interfaccia che potrebbe servire in come parent per eventuali configurazioni in cui non è presente l'XML
    /// </summary>
	public interface IConfigStorage:IDisposable
	{
		void CreateSection(string pSectionName, string pRootSectionName);
		void DeleteSection(string pSectionName);
		void DeleteSectionTree(string pSectionName);
        object GetKey(string pSectionName, string pKeyName, object pDefaultValue);
		void SetKey(string pSectionName, string pKeyName, object pValue);
	}
}
