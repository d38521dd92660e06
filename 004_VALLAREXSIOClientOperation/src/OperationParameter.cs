namespace VALLAREX.SIO.Client.Operation
{
	/// <summary>
	/// Summary description for OperationParameter.
	/// </summary>
	public class OperationParameter : IOperationParameter
	{
		private string      	_name;
        private object          _value;
        private object          _container;

		/// <summary>
		/// Contiene il valore associato al parametro
		/// </summary>
		public object Value
		{
            get{return _value;}
            set{_value=value;}
		}


		/// <summary>
		/// Contiene il nome associato al parametro
		/// </summary>
		public string Name
		{
            get{return _name;}
            set{_name=value;}
		}

		/// <summary>
		/// Contiene il container del parametro utilizzato per identificarne la sezione/contenitore di appartenenza.
		/// </summary>
		public object Container
		{
            get{return _container;}
            set{_container = value;}
		}
	}
}
