/*
 * Adds entries to a menu DataSet, given the caller's session info.
 */
using System.Data; 
using VALLAREX.Cosmo.Interop.Plugins.Operations; 

namespace VALLAREX.Cosmo.Interop.Plugins.Menues
{
    public interface IMenuExtender
    {
        void Append(DataSet menuDS, IWKSessionInfo iWKSessionInfo);
    }
}
