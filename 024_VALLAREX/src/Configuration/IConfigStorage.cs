/*
 * Disposable store of values addressed by section and key; sections are created under a root and
 * deleted singly or as a tree.
 */
namespace VALLAREX.Configuration
{
    using System;

    public interface IConfigStorage : IDisposable
    {
        void CreateSection(string pSectionName, string pRootSectionName);
        void DeleteSection(string pSectionName);
        void DeleteSectionTree(string pSectionName);
        object GetKey(string pSectionName, string pKeyName, object pDefaultValue);
        void SetKey(string pSectionName, string pKeyName, object pValue);
    }
}
