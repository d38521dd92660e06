using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Render;

namespace VALLAREX.SIO.Client.Operation
{
	/// <summary>
	/// Chiude il layout corrente.
	/// </summary>
	public class Close: Operation
	{
		/// <summary>
		/// Closes the layout in the manager first, then lets its render release resources; always
		/// returns null.
		/// </summary>
		public override IOperationResult ExecuteCommand(IOperationMessage pMessage)
		{
			// Si prendono il layout identifier e il layout manager
			ILayoutIdentifier tLayoutId = GetLayoutId(pMessage);
			ILayoutManager lm = GetLayoutManager(pMessage);

			// Si prende il layout corrente
			_layout = lm.GetLayout(tLayoutId);

			// Si chiude il layout
			lm.Close(tLayoutId);

			// Si da la possibilità di liberare eventulali risorse
			_render = RenderFactory.GetRender(_layout);
			// The render is chosen from the layout fetched before the close, so it still refers to
			// the closed layout.
			_render.Close(_layout);


			// Non si restituisce nulla
			return null;
		}

	}
}
