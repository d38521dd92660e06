using System;
using VALLAREX.Cosmo.Interop;
namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// tree and subject information with template
    /// </summary>
    [Serializable()]
    public class TSTBranchTemplateVersion
    {
        /// <summary>
        /// Initialize object
        /// </summary>
        public TSTBranchTemplateVersion(int idroot, string idArgomento, string nome)
        {
            // The List field starts empty; SplitByRootId fills it with the versions.
            this._idroot = idroot;
            this._idArgomento = idArgomento;
            this._nome = nome;
        }

        private int _idroot;
        /// <summary>
        /// Root id of the versioning chain
        /// </summary>
        public int IdRoot
        {
            get { return _idroot; }
            set { _idroot = value; }
        }
        private string _idArgomento;
        /// <summary>
        /// Subject Id
        /// </summary>
        public string IdArgomento
        {
            get { return _idArgomento; }
            set { _idArgomento = value; }
        }
        private string _nome;
        /// <summary>
        /// Template name
        /// </summary>
        public string Nome
        {
            get { return _nome; }
            set { _nome = value; }
        }
        /// <summary>
        /// List of template versions (StrutturaModelloPratica.Modello)
        /// </summary>
        public TSTBranchList List = new TSTBranchList();
        /// <summary>
        /// Output content of object
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder r = new System.Text.StringBuilder();
            // Only the versions are printed; IdRoot, IdArgomento and Nome are not.
            r.Append(List.ToString());
            return r.ToString();
        }
    }
}
