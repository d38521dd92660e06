/*
 * Holds the identifiers that locate a document container as public fields: study id, container
 * type, language, year, contract, practice, activity and work ids, and several model ids. The id
 * fields start at -1, Anno at 0, and the strings and type at null or undefined until a caller
 * assigns them. The constructors fill only the study id, the container type and optionally the
 * language. Clone returns an independent copy through a binary serialization round trip.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable()]
	public class ContainerData
	{
        public DocumentContainerTypeEnum ContainerType = DocumentContainerTypeEnum.undefined;
		public int Anno = 0;
        public int IdContratto = -1;
        public int NrContratto = -1;
		public int IdPratica = -1;	
        public int NrPratica = -1;
		public int IdAttivita = -1;	
		public int IdLavoro = -1;

        public int IdModelloPratica = -1;
        public int IdModelloAttivita = -1;
        public int IdModelloLavoro = -1;
        public int IdModelloPraticaRif = -1;
        public int IdModelloAttivitaRif = -1;
		public int IdModelloLavoroVallarex = -1;

        public string IdStudio = null;
        public string LanguageId = null;

        public ContainerData()
        {
        }
        public ContainerData(string pIdStudio, DocumentContainerTypeEnum pContainerType)
        {
            this.IdStudio = pIdStudio;
            this.ContainerType = pContainerType;
        }
        public ContainerData(string pIdStudio, DocumentContainerTypeEnum pContainerType, string pLanguage)
        {
            this.IdStudio = pIdStudio;
            this.LanguageId = pLanguage;
            this.ContainerType = pContainerType;
        }
		/// <summary>
		/// Serializes this instance into a memory stream and deserializes it back, so the copy
		/// shares no field storage with the original. Every field type must stay serializable, or
		/// BinaryFormatter throws during Serialize.
		/// </summary>
		public ContainerData Clone()
		{
			ContainerData data = new ContainerData();
  			BinaryFormatter bf = new BinaryFormatter();
			MemoryStream ms = new MemoryStream();
			bf.Serialize(ms, this);
			ms.Flush(); 
			// Rewinds to the start before deserializing; otherwise the formatter would read from
			// the end of the stream that Serialize just wrote.
			ms.Position = 0;
			data = (ContainerData)bf.Deserialize(ms);

            return data;
		}

	}
}
