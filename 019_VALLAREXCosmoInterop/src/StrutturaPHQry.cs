using System;

namespace VALLAREX.Cosmo.Interop {
    /// <summary>
    /// Wraps a StrutturaQry together with the fields to load for each level of placeholder row. The
    /// AvailableFields enums start at their default value unless set.
    /// </summary>
    [Serializable]
    public class StrutturaPHQry
    {
        /// <summary>
        /// query used to retrieve practice-activity-task with aggregation if present.
        /// </summary>
        public StrutturaQry Query = null;

        /// <summary>
        /// Query stays null here until assigned, so callers must set it before use.
        /// </summary>
        public StrutturaPHQry()
        {
        }

        public StrutturaPHQry(StrutturaQry qry)
        {
            this.Query = qry;
        }

        /// <summary>
        /// spcifies what fields to be loaded in the gridrrange row tempalte placeholder object,
        /// (the simplest first)
        /// </summary>
        private StrutturaPH.PraticaPH.AvailableFieldsEnum _templateAvailableFields;
        public StrutturaPH.PraticaPH.AvailableFieldsEnum PracticeAvailableFields
        {
            get { return _templateAvailableFields; }
            set { _templateAvailableFields = value; }
        }

        /// <summary>
        /// spcifies what fields to be loaded in the gridrrange row tempalte placeholder object,
        /// (the simplest first)
        /// </summary>
        private StrutturaPH.AttivitaPH.AvailableFieldsEnum _activityAvailableFields;
        public StrutturaPH.AttivitaPH.AvailableFieldsEnum ActivityAvailableFields
        {
            get { return _activityAvailableFields; }
            set { _activityAvailableFields = value; }
        }


        /// <summary>
        /// spcifies what fields to be loaded in the gridrrange row tempalte placeholder object,
        /// (the simplest first)
        /// </summary>
        private StrutturaPH.LavoroPH.AvailableFieldsEnum _taskAvailableFields;
        public StrutturaPH.LavoroPH.AvailableFieldsEnum TaskAvailableFields
        {
            get { return _taskAvailableFields; }
            set { _taskAvailableFields = value; }
        }

        
    }
}
