/*
 * Holds the options for the elab-operation update and the link existence check, and implements
 * IDocumentActionUpdateOptionLink. UpdateElabOperation and LinkCheckExistence start false. The
 * UpdateElabOperationCheck object is created with each instance and exposed without a setter, and
 * both of its flags start true.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable()]
	public class DocumentActionUpdateOptionLink 
        : IDocumentActionUpdateOptionLink
    {
        private bool _updateElabOperation = false;
        public bool UpdateElabOperation
        {
            get { return _updateElabOperation; }
            set { _updateElabOperation = value; }
        }
        /// <summary>
        /// This is a read-only reference: callers change the two check flags on the returned object
        /// but cannot swap the object itself.
        /// </summary>
        public UpdateElabOperationCheck UpdateElabOperationCheck
        {
            get { return _updateElabOperationCheck; }
        }
        private UpdateElabOperationCheck _updateElabOperationCheck = new UpdateElabOperationCheck();

        private bool _linkCheckExistence = false;
        public bool LinkCheckExistence
        {
            get { return _linkCheckExistence; }
            set { _linkCheckExistence = value; }
        }

		public DocumentActionUpdateOptionLink()
		{
		}

	}

    [Serializable()]
    public class UpdateElabOperationCheck 
    {
        public bool QueryEstrapolazioneBpoint
        {
            get { return _queryestrapolazionedadbbpoint; }
            set { _queryestrapolazionedadbbpoint = value; }
        }
        private bool _queryestrapolazionedadbbpoint = true;

        public bool Usage
        {
            get { return _usage; }
            set { _usage = value; }
        }
        private bool _usage = true;

    }
}
