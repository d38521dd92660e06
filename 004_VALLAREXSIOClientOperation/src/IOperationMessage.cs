using System;

namespace VALLAREX.SIO.Client.Operation
{
	/// <summary>
	/// Interface for representing operation's message
	/// </summary>
	public interface IOperationMessage
	{
        /// <summary>
        /// Method for retrieving a named parameter value
        /// </summary>
        /// <param name="pName">Nombre del parametro a recuperar</param>
        /// <returns>Valor del parametro</returns>
        IOperationParameter GetParameter( string pName );

        /// <summary>
        /// Methodo for retrieving all values
        /// </summary>
        /// <returns>Array de todos los parámetros de la operación</returns>
        IOperationParameter[] GetParameters();

        /// <summary>
        /// Method for setting a value to a named parameter
        /// </summary>
        /// <param name="pName">Name of the parameter to be set</param>
        /// <param name="pValue">Value of the parameter</param>
        /// <param name="pContainer">Container that specifies the object inside the operation message</param>
        void AddParameter(string pName, object pValue, object pContainer);

        /// <summary>
        /// Method for setting a value to a named parameter
        /// </summary>
        /// <param name="pName">Name of the parameter to be set</param>
        /// <param name="pValue">Value of the parameter</param>
        void AddParameter(string pName, object pValue);

        /// <summary>
        /// Method that clears all the parameters for current operation message.
        /// </summary>
        void ClearParameters();

        /// <summary>
        /// Name of the operation
        /// </summary>
        string Name
        {
            get;
            set;
        }
    }
}
