/*
 * A serializable query holding a list of items, each tagged with an entity type (undefined,
 * practice or template), plus a report class with no members.
 */
using System;
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{

    [Serializable]
    public class TemplateVersioningMoveEntityQuery
    {
        [Serializable]
        public class TemplateVersioningMoveEntityQueryItem
        {
            public enum EntityTypeEnum
            {
                undefined,
                practice,
                template
            }

            private EntityTypeEnum _entityType;

            /// <summary>
            /// The only constructor takes the type, so an item cannot be built without choosing
            /// one.
            /// </summary>
            public TemplateVersioningMoveEntityQueryItem(EntityTypeEnum entityType)
            {
                _entityType = entityType;
            }

            public EntityTypeEnum EntityType
            {
                get { return _entityType; }
                set { _entityType = value; }
            }
        }

        /// <summary>
        /// Created with the query and exposed without a setter, so callers add items to this list
        /// in place.
        /// </summary>
        private ArrayList _items = new ArrayList();
        public ArrayList Items
        {
            get 
            {
                return _items;
            }
        }
    }


    [Serializable]
    public class TemplateVersioningMoveEntityReport
    {
        public TemplateVersioningMoveEntityReport()
        {
        }
    }
}
