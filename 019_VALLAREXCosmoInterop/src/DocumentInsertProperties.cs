/*
 * Bundles what an insert needs into one serializable object filled by its constructor:
 * identification, custom properties, operation properties, file properties, file content and
 * update options. DocumentFileContent is a minimal holder of raw bytes that implements both the
 * write and the read content interfaces.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable()]
	public class DocumentInsertProperties
	{
        public IDocumentIdentification DocumentIdentification;
        public IDocumentPropertyCustom DocumentPropertyCustom;
        public IDocumentOperationProperty DocumentOperationProperty;
        public IDocumentFileProperties DocumentFileProperties;
        public IDocumentFileContent DocumentFileContent;
        public DocumentActionUpdateOption ActionUpdateOption;
		/// <summary>
		/// The constructor does not set this flag, so it stays false unless assigned afterwards. It
		/// is independent of ActionUpdateOption.LockDocumentOnInsert.
		/// </summary>
		public bool LockDocumentOnInsert = false;

		/// <summary>
		/// Stores each reference exactly as given, with no checks, so any argument may be null.
		/// </summary>
		public DocumentInsertProperties(
                                    IDocumentIdentification pDocumentIdentification
				                    , IDocumentPropertyCustom pDocumentPropertyCustom
				                    , IDocumentOperationProperty pDocumentOperationProperty
				                    , IDocumentFileProperties pDocumentFileProperties
                                    , IDocumentFileContent pDocumentFileContent
                                    , DocumentActionUpdateOption pActionUpdateOption
                                    )
		{

			this.DocumentIdentification = pDocumentIdentification;
			this.DocumentPropertyCustom = pDocumentPropertyCustom;
			this.DocumentOperationProperty = pDocumentOperationProperty;
			this.DocumentFileProperties = pDocumentFileProperties;
            this.DocumentFileContent = pDocumentFileContent;
            this.ActionUpdateOption = pActionUpdateOption;
		}
	}

    [Serializable()]
    public class DocumentFileContent
        : IDocumentFileContent, IDocumentFileContentRead
    {
        /// <summary>
        /// Holds the array reference itself. The getter and setter neither copy nor validate it, so
        /// null or empty content passes through.
        /// </summary>
        private byte[] _ByteArray;
        public byte[] ByteArray
        {
            get { return _ByteArray; }
            set { _ByteArray = value; }
        }
    }
}
