/*
 * Switches the renderer to its new help-opening modality through RenderFactory, then returns an
 * empty OperationResult without reading the message.
 */
using System.Windows.Forms;

using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Libraries.Utilities;
using VALLAREX.SIO.Client.Render;


namespace VALLAREX.SIO.Client.Operation
{
    public class OpenHelp : Operation
    {
      	public override IOperationResult ExecuteCommand(IOperationMessage pMessage)
      	{
        	RenderFactory.SetOpenHelpNewModality(true);

            IOperationResult oResult = new OperationResult();
            return oResult;
        }
    }  
}
