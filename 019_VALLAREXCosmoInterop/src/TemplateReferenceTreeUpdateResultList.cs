using System;
using System.Collections.Generic;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Collects the nodes returned after a TemplateReferenceTreeUpdate is run, in the order they
    /// were added.
    /// </summary>
    [Serializable]
    public class TemplateReferenceTreeUpdateResultList
    {
        private System.Collections.ArrayList _list = new System.Collections.ArrayList();

        /// <summary>
        /// Добавить в список узел, собранный по результатам выполнения запроса на обновление через TemplateReferenceTreeUpdate
        /// </summary>
        public void Add(TemplateReferenceTreeUpdateResult r)
        {
            _list.Add(r);
        }

        /// <summary>
        /// Список узлов в исходном виде, как они собраны в запросе
        /// </summary>
        public List<TemplateReferenceTreeUpdateResult> GetList()
        {
            // ToArray with the element type throws if the list holds anything other than
            // TemplateReferenceTreeUpdateResult.
            return new List<TemplateReferenceTreeUpdateResult>((TemplateReferenceTreeUpdateResult[])
                _list.ToArray(typeof(TemplateReferenceTreeUpdateResult)));
        }

        /// <summary>
        /// Список узлов. Выстроенный иерархически.
        /// </summary>
        public List<TemplateReferenceTreeUpdateResult> GetAsTree()
        {
            List<TemplateReferenceTreeUpdateResult> r = new List<TemplateReferenceTreeUpdateResult>();
            List<TemplateReferenceTreeUpdateResult> all = new List<TemplateReferenceTreeUpdateResult>();
            foreach (TemplateReferenceTreeUpdateResult x in _list)
                all.Add((TemplateReferenceTreeUpdateResult)x.Clone());
            foreach (TemplateReferenceTreeUpdateResult x in all)
            {
                bool added = false;
                // A node with no parent key always becomes a root.
                if (x.ParentKey == null)
                    added = true;
                else
                {
                    added = true;
                    // All nodes are searched, so a child listed before its parent, or one whose
                    // parent is itself a child, is nested under that parent.
                    foreach (TemplateReferenceTreeUpdateResult y in all)
                    {
                        // Keys are compared with ==; if they are strings this compares text.
                        if (x.ParentKey == y.Key)
                        {
                            // Reads "K" by indexer before adding it, which assumes the indexer
                            // returns null for a missing key rather than throwing.
                            List<TemplateReferenceTreeUpdateResult> alx = (List<TemplateReferenceTreeUpdateResult>)y.ExtendedProperties["K"];
                            if (alx == null)
                            {
                                alx = new List<TemplateReferenceTreeUpdateResult>();
                                y.ExtendedProperties.Add("K", alx);
                            }
                            // Clones are stored, so changing the tree does not change the nodes
                            // kept in this list.
                            alx.Add(x);
                            added = false;
                            break;
                        }
                    }
                }

                if (added)
                    r.Add(x);
            }
            return r;
        }
    }
}
