/*
 * Keeps a list of ServiceCodeKeyGroup objects that round-trips through XML under a grouplist
 * element and offers flattened and tree views of its contents. InitFromXml appends to what is
 * already present rather than replacing it.
 */
using System;
using System.Collections;
using System.Xml;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class ServiceCodeKeyGroupList : ArrayList
    {
        /// <summary>
        /// Hides ArrayList's indexer with a typed one. An element of another type makes the getter
        /// cast throw.
        /// </summary>
        public new ServiceCodeKeyGroup this[int index]
        {
            get
            {
                return (ServiceCodeKeyGroup)base[index];
            }
            set
            {
                base[index] = value;
            }
        }
        /// <summary>
        /// Merges all groups into one, keeping the first key for each Code, PriceListCode and
        /// StartDate combination and skipping null entries.
        /// </summary>
        public ServiceCodeKeyGroup GetAsList()
        {
            ServiceCodeKeyGroup list =new ServiceCodeKeyGroup();
            foreach(ServiceCodeKeyGroup k in this)
            {
                foreach (ServiceCodeKey item in k)
                {
                    if(item !=null && !list.Contains(item.Code,item.PriceListCode,item.StartDate))
                    {
                        list.Add(item);
                    }
                }
            }
            return list;
        }
        private const string XMLKEY_ROOT = "grouplist";

        public void InitFromXml(string pXml)
        {
            XmlDocument xD = new XmlDocument();
            xD.LoadXml(pXml);
            // Only the first grouplist element in the document is read, wherever it sits, and each
            // of its child nodes becomes one group.
            XmlNodeList xNL = xD.GetElementsByTagName(XMLKEY_ROOT);
            if (xNL.Count > 0)
            {
                XmlNode xN = xNL[0];
                foreach (XmlNode node in xN.ChildNodes)
                {
                    Add(ServiceCodeKeyGroup.BuildFromXml(node));
                }
            }
        }
        public string GetXml()
        {
            XmlDocument xD = new XmlDocument();
            // The element is never attached to xD, and OuterXml returns just this fragment,
            // without an XML declaration.
            XmlNode xN = xD.CreateElement(XMLKEY_ROOT);

            foreach (ServiceCodeKeyGroup st in this)
            {
                xN.AppendChild(st.GetXml(xD));
            }
            return xN.OuterXml;
        }

        public ArrayList ToArrayListTree()
        {
            ArrayList res = new ArrayList();
            foreach(ServiceCodeKeyGroup sc in this)
            {
                res.Add(sc.ToArrayListTree());
            }
            return res;
        }
        public ArrayList ToArrayListLinear()
        {
            ArrayList res = new ArrayList();
            foreach (ServiceCodeKeyGroup sc in this)
            {
                res.Add(sc.ToArrayListLinear());
            }
            return res;
        }
    }
}
