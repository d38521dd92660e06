using System;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// One product offered for update (ProductUpdateParameters.GetNetUpProductList): its code and
    /// the name shown for it.
    /// </summary>
    [Serializable]
    public class NetUpProduct
    {
        private string m_Id;
        private string m_Description;

        public NetUpProduct(string pId, string pDescription)
        {
            m_Id = pId;
            m_Description = pDescription;
        }

        public string Id
        {
            get { return m_Id; }
        }

        public string Description
        {
            get { return m_Description; }
        }

        public override string ToString()
        {
            return m_Description;
        }
    }
}
