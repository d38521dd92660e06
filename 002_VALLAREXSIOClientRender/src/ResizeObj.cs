/*
 * Holds a layout id with width and height scale factors, which only the three-argument constructor
 * sets; the default constructor leaves the id null and both scales zero.
 */
namespace VALLAREX.SIO.Client.Render
{
	/// <summary>
	/// Summary description for ResizeObj.
	/// </summary>
	internal class ResizeObj
		{
			protected string _layoutId;
			protected float _wScale;
			protected float _hScale;

			public string LayoutId			{			get{return _layoutId;}		}
			public float WScale				{get{return _wScale;}		}
			public float HScale				{get{return _hScale;}		}
			public ResizeObj()
			{
			}
			public ResizeObj(string pLayoutId,float pWScale,float pHScale)
			{
				_layoutId = pLayoutId;
				_wScale = pWScale;
				_hScale = pHScale;
			}
		}
}
