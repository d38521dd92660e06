/*
 * Handles its command by ignoring the message and returning null, so the caller gets no operation
 * result and no parameter buffer is modified.
 */
using System;
using VALLAREX.SIO.Client.Libraries;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Render;
using VALLAREX.SIO.Client.Libraries.Utilities;
using VALLAREX.SIO.Client.Libraries.Windows.Forms;

namespace VALLAREX.SIO.Client.Operation
{
	public class ChangeColors : Operation 
	{
		protected IOperationResult _result;
		protected Array _parametri;


		public ChangeColors()
		{
		}
		public override IOperationResult ExecuteCommand(IOperationMessage pMessage ) 
        {   
			return null;
        }				
	}
}
