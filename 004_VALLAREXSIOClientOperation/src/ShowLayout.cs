using System;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Render;

namespace VALLAREX.SIO.Client.Operation
{
	/// <summary>
	/// This class is responsible for displaying the Layout passed as parameter in the IOperationMessage object
	/// </summary>
	[Serializable]
	public class ShowLayout : Display
	{
		public ShowLayout()
		{
		}

		/////////////////////////////////////
		/// le informazioni di project, layout e render sono utilizzare nella creazione dell'oggetto.
		/// sono parametri.
		public override IOperationResult ExecuteCommand(IOperationMessage pMessage)
		{
			_project = (String) pMessage.GetParameter("pProject").Value;

			_layout  = GetLayout(pMessage);
			_render  = RenderFactory.GetRender(_layout);

			_render.Show (_layout);

			_result = new OperationResult();
				
			return _result;
		}
	
	}
}
