/*
 * Parameters for reading a template's versions: an optional template id, a Find mode (all,
 * previous or next), a range of planning levels and a flag for reading reference counts. Find
 * defaults to all and the flag to false.
 */
using System;


namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class TemplateVersionsQuery
    {
        public enum FindEnum
        {
            all,
            previous,
            next
        }

        private NullableInt _templateId = new NullableInt();
        private FindEnum _find;
        public PianificazioneQry.LivelloEnum LevelFrom;
        /// <summary>
        /// LevelTo defaults to lavoro while LevelFrom keeps the enum's zero value; both are public
        /// fields, not properties.
        /// </summary>
        public PianificazioneQry.LivelloEnum LevelTo = PianificazioneQry.LivelloEnum.lavoro;
        private bool _readReferences;

        public int? TemplateId
        {
            get { return _templateId.Get(); }
            set { _templateId.Set(value); }
        }

        public FindEnum Find
        {
            get { return _find; }
            set { _find = value; }
        }

        public bool ReadReferenceCount
        {
            get { return _readReferences; }
            set { _readReferences = value; }
        }
    }
}
