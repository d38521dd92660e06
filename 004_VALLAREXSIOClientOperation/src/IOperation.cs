using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Render;
using VALLAREX.SIO.Client.Libraries.Windows.Forms;

namespace VALLAREX.SIO.Client.Operation
{
	/// <summary>
	/// Descrizione di riepilogo per IOperation.
	/// </summary>
	public interface IOperation
	{
        /// <summary>
        /// Method that executes operation with the package id of the interface and the operation parameters package
        /// </summary>
        /// <param name="pMessage">IOperationMessage instance with the operation message and parameters package</param>
        /// <returns>IOperationResult instance with the operation result</returns>
        IOperationResult ExecuteCommand( IOperationMessage pMessage );
	}
    
    /// <summary>
	/// Operations that need a rendering target parameter
	/// </summary>
	public interface IOperationEx : IOperation
	{
        /// <summary>
        /// Method that executes operation with the package id of the interface and the operation parameters package
        /// </summary>
        /// <param name="pMessage">IOperationMessage instance with the operation message and parameters package</param>
        /// <param name="pTargetRendering">ISIOControl instance of the control where the data is rendered</param>
        /// <returns>IOperationResult instance with the operation result</returns>
        IOperationResult ExecuteCommand( IOperationMessage pMessage, ISIOControl pTargetRendering );
	}
}
