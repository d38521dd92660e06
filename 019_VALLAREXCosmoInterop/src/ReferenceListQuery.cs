/*
 * Describes a reference lookup for a template: its id, an optional ancestor template id and a flag
 * for the whole chain.
 */
using System;


namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class ReferenceListQuery
    {
        /// <summary>
        /// The parameterless constructor leaves IdTemplate at -1 and AllChain at true.
        /// </summary>
        private int _id = -1;
        private NullableInt _idTemplateAncestor = new NullableInt();
        private bool _allChain = true;


        public ReferenceListQuery()
        {
        }

        /// <summary>
        /// Chains to the three-argument constructor with allChain true, matching the field default.
        /// </summary>
        public ReferenceListQuery(int id, int? idTemplateAncestor)
            : this(id, idTemplateAncestor, true)
        {
        }

        public ReferenceListQuery(int id, int? idTemplateAncestor, bool allChain)
        {
            _id = id;
            _idTemplateAncestor.Set(idTemplateAncestor);
            _allChain = allChain;
        }


        public int IdTemplate
        {
            get { return _id; }
            set { _id = value; }
        }

        public int? IdTemplateAncestor
        {
            get { return _idTemplateAncestor.Get(); }
            set { _idTemplateAncestor.Set(value); }
        }

        public bool AllChain
        {
            get { return _allChain; }
            set { _allChain = value; }
        }
    }
}
