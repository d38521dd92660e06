namespace VALLAREX.SIO.Client.Operation
{
	/// <summary>
	/// Descrizione di riepilogo per IOperationParameter.
	/// </summary>
	public interface IOperationParameter
	{
        /// <summary>
        /// Name of the parameter
        /// </summary>
        string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Conatiner name of the Parameter
        /// </summary>
        object Container
        {
            get;
            set;
        }

        /// <summary>
        /// Value of the parameter
        /// </summary>
        object Value
        {
            get;
            set;
        }
    }
}
