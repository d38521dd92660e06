/*
 * Holds the details of the last failure for LayerXML, which keeps one instance and exposes it as
 * errorRT: a numeric code, a message, the exception source, and for XML parse errors a line and
 * position. Every property is a plain read-write wrapper over its field with no checks, so values
 * stay until something overwrites them.
 */
namespace VALLAREX.UpdateGraf
{
	/// <summary>
	/// Summary description for RTError.
	/// </summary>
	public class RTError
	{
		#region fields

        /// <summary>
        /// Starts at 0, which is no ErrorCodes member, since ecNoError is 1 and failures are
        /// negative.
        /// </summary>
        private int _errorCode;
        /// <summary>
        /// Line and position are filled only from an XmlException; other failures leave the
        /// previous numbers.
        /// </summary>
        private int _errorLineNumber;
        private int _errorLinePosition;
        /// <summary>
        /// String fields start empty rather than null, so they can be read and concatenated before
        /// any error is set.
        /// </summary>
        private string _debugParam = "";
        private string _errorModule = "";
        private string _errorProcedure = "";
        private string _errorMessage = "";
        private string _errorSource = "";

		#endregion fields

		#region costructors
		public RTError()
		{
		}
		#endregion costructors

		#region properties 
		public string debugParam
        {
            get
            {
                return this._debugParam; 
            }
            set
            {
                this._debugParam = value; 
            }
        }
        
        public string errorModule
        {
            get
            {
                return this._errorModule; 
            }
            set
            {
                this._errorModule = value; 
            }
        }

        public string errorProcedure
        {
            get
            {
                return this._errorProcedure; 
            }
            set
            {
                this._errorProcedure = value; 
            }
        }

        /// <summary>
        /// Holds either a Locale message set by Navigate or the full ToString() text of a caught
        /// exception.
        /// </summary>
        public string errorMessage
        {
            get
            {
                return this._errorMessage; 
            }
            set
            {
                this._errorMessage = value; 
            }
        }

        public string errorSource
        {
            get
            {
                return this._errorSource; 
            }
            set
            {
                this._errorSource = value; 
            }
        }

        public int errorCode
        {
            get
            {
                return this._errorCode; 
            }
            set
            {
                this._errorCode = value; 
            }
        }

        public int errorLineNumber
        {
            get
            {
                return this._errorLineNumber; 
            }
            set
            {
                this._errorLineNumber = value; 
            }
        }

        public int errorLinePosition
        {
            get
            {
                return this._errorLinePosition; 
            }
            set
            {
                this._errorLinePosition = value; 
            }
        }

        #endregion properties
	}
}
