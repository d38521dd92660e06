/*
 * Paints a complete screen image sent by the host. A new SispacLayout without a source stream
 * yields a SispacRender, whose window image receives the raw pVideoImage bytes. A fixed 80 by 24
 * area is then invalidated and shown with no layout.
 */
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Render;
using System.Drawing;


namespace VALLAREX.SIO.Client.Operation
{
	/// <summary>
	/// Summary description for WriteScreen.
	/// </summary>
	public class WriteScreen : Operation
	{
		public WriteScreen()
		{
		}

        public override IOperationResult ExecuteCommand(IOperationMessage pMessage)
        {
			_layout = new SispacLayout(this._project, "SispacRender", "", (System.IO.Stream)null );
			_render = RenderFactory.GetRender(_layout);

			byte[] videoImage = (byte[])pMessage.GetParameter("pVideoImage").Value;
			((SispacRender)_render).GetWinImage().SetVideoImage(videoImage);
			((SispacRender)_render).SetInvalidateArea( new Rectangle(0, 0, 80, 24));
			((SispacRender)_render).Show( (ILayout)null );
			
			this._result = new OperationResult();
			return this._result;
        }
	}
}
