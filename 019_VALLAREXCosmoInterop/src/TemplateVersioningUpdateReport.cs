/*
 * Extends an update with the resulting template versions and with lists of errors and warnings,
 * and is built from the update it answers.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;


namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class TemplateVersioningUpdateReport : TemplateVersioningUpdate, ICloneable
    {
        private TemplateVersions _versions;
        /// <summary>
        /// The error and warning lists are created here and have no setters, so entries are added
        /// in place.
        /// </summary>
        private ErrorClassList _errors = new ErrorClassList();
        private WarningClassList _warnings = new WarningClassList();

        /// <summary>
        /// Only the start date, end date and template id are copied from update. Action, type,
        /// delete behavior, results and extended properties start at their defaults.
        /// </summary>
        public TemplateVersioningUpdateReport(TemplateVersioningUpdate update)
        {
            this.EndDate = update.EndDate;
            this.StartDate = update.StartDate;
            this.TemplateId = update.TemplateId;
        }


        public TemplateVersions Versions
        {
            get { return _versions; }
            set { _versions = value; }
        }

        public ErrorClassList Errors
        {
            get { return _errors; }
        }

        public WarningClassList Warnings
        {
            get { return _warnings; }
        }

        public override object Clone()
        {
            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream stream = new MemoryStream();
            formatter.Serialize(stream, this);
            stream.Flush();
            stream.Position = 0;
            return formatter.Deserialize(stream);
        }
    }
}
