/*
 * Mutable holder for the last error recorded by a LayerXML instance: code, message, source and XML
 * line position, plus module, procedure and debug text fields. Strings start empty and numbers
 * start at zero.
 */
namespace VALLAREX.Configuration
{
	/// <summary>
	/// Summary description for RTError.
	/// </summary>
	public class RTError
	{

		/// <summary>
		/// LayerXML stores ErrorCodes values here, cast to int.
		/// </summary>
		private int    _errorCode; 
		/// <summary>
		/// These two are set only from XmlException failures; other errors leave the previous
		/// position.
		/// </summary>
		private int    _errorLineNumber;
		private int    _errorLinePosition;
		private string _debugParam = "";
		private string _errorModule = "";
		private string _errorProcedure = "";
		private string _errorMessage = "";
		private string _errorSource = "";

		public RTError()
		{
		}

		#region utility property
		public string debugParam
		{
			set
			{
				this._debugParam = value;
			}
			get 
			{
				return this._debugParam;
			}
		}
		#endregion

		public string errorModule
		{
			set
			{
				this._errorModule = value;
			}
			get 
			{
				return this._errorModule;
			}
		}


		public string errorProcedure
		{
			set
			{
				this._errorProcedure = value;
			}
			get 
			{
				return this._errorProcedure;
			}
		}


		public string errorMessage
		{
			set
			{
				this._errorMessage = value;
			}
			get 
			{
				return this._errorMessage;
			}
		}


		public string errorSource
		{
			set
			{
				this._errorSource = value;
			}
			get 
			{
				return this._errorSource;
			}
		}


		public int errorCode
		{
			set
			{
				this._errorCode = value;
			}
			get 
			{
				return this._errorCode;
			}
		}

		public int errorLineNumber
		{
			set
			{
				this._errorLineNumber = value;
			}
			get 
			{
				return this._errorLineNumber;
			}
		}

		public int errorLinePosition
		{
			set
			{
				this._errorLinePosition = value;
			}
			get 
			{
				return this._errorLinePosition;
			}
		}

	}
}
