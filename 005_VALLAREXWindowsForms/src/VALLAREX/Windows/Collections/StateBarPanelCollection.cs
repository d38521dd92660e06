/*
 * Keeps the StateBarPanel items of one StateBar in the List supplied by CollectionWithEvents,
 * offering typed add, insert, remove, lookup and indexed read on top of it. The StateBar passed to
 * the constructor is stored in _owner.
 */
using System;
using System.Collections.Generic;

using VALLAREX.Windows.Forms;

namespace VALLAREX.Windows.Collections
{
    public class StateBarPanelCollection : CollectionWithEvents
    {
        private StateBar _owner;

        public StateBarPanelCollection(StateBar pOwner)
            : base()
        {
            _owner = pOwner;
        }

        /// <summary>
        /// Returns the same panel, so a caller can add it and keep a reference in one expression.
        /// </summary>
        public StateBarPanel Add(StateBarPanel pItem)
        {
            List.Add(pItem);
            return pItem;
        }

        /// <summary>
        /// Adds each element through Add, in array order.
        /// </summary>
        public void AddRange(StateBarPanel[] pItems)
        {
            foreach (StateBarPanel i in pItems)
                this.Add(i);
        }

        public void Insert(int pIndex, StateBarPanel pItem)
        {
            this.List.Insert(pIndex, pItem);

        }

        public void Remove(StateBarPanel pItem)
        {
            this.List.Remove(pItem);
        }

        public bool Contains(StateBarPanel pItem)
        {
            return List.Contains(pItem);
        }

        public int IndexOf(StateBarPanel pItem)
        {
            return List.IndexOf(pItem);
        }

        /// <summary>
        /// Read-only; casts the stored item back to StateBarPanel.
        /// </summary>
        public StateBarPanel this[int pIndex]
        {
            get
            {
                return (StateBarPanel)this.List[pIndex];
            }
        }
    }
}
