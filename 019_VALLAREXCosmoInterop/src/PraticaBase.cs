/*
 * Abstract base with the identifying data of a practice: studio id, practice id and number, year,
 * billing subject id and a set of aliases. Each setter writes its backing field only when the new
 * value differs from the stored one. The string ids start as empty strings and the integer ones
 * start at zero.
 */
using System;
using System.ServiceModel;
using System.Xml.Serialization;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Classe base per la descrizione di una pratica: ID studio, pratica, anno
    /// </summary>
    [Serializable]
    public abstract class PraticaBase
    {
		public string IdStudio
		{
			get { return _idStudio; }
			set { if (value != _idStudio) _idStudio = value; }
		}
        protected string _idStudio = String.Empty;

		public int IdPratica
		{
			get { return _idPratica; }
			set { if (value != _idPratica) _idPratica = value; }
		}
        protected int _idPratica;

		public int NrPratica
		{
			get { return _nrpratica; }
			set { if (value != _nrpratica) _nrpratica = value; }
		}
        protected int _nrpratica;

		public int Anno
		{
			get { return _anno; }
			set { if (value != _anno) _anno = value; }
		}
		protected int _anno;

		public string IdSoggFatt
		{
			get { return _idSoggFatt; }
			set { if (value != _idSoggFatt) _idSoggFatt = value; }
		}
        protected string _idSoggFatt = String.Empty;

		/// <summary>
		/// This property is read-only, so alias values are changed on the returned object. The
		/// field is created along with the object, so the property returns an instance unless a
		/// derived class replaces the protected field.
		/// </summary>
		public AliasForEntity Alias
		{
			get { return _aliasValues; }
		}

        protected AliasForEntity _aliasValues = new AliasForEntity();
    }
}
