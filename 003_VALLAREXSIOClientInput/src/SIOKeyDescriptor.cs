/*
 * Holds one key mapping: an SIO code, a Windows key code and the Shift, Control and Alt flags it
 * needs, plus toolbar data such as name, description, visibility, position, image and item style.
 * The constructors fill every public field.
 */
using System.Drawing;
using VALLAREX.Windows.Forms;

namespace VALLAREX.SIO.Client.Input
{
	public class SIOKeyDescriptor
	{
        public int _sioCode;
        public int _winCode;
        public bool _reqShift;
        public bool _reqControl;
        public bool _reqAlt;
        public int _sioIndex;
        public string _keyName;
        public string _keyDescription;
        public bool _keyVisible;
        public int _toolbarIndex;
        public Bitmap _buttonImage;
        public ToolsBarItemStyle _style;

        /// <summary>
        /// Shorter overload that uses ToolsBarItemStyle.Button as the style.
        /// </summary>
        public SIOKeyDescriptor(int pCode, int pKey, bool pShift, bool pControl, bool pAlt, int pSIOIndex, string pKeyName, string pKeyDescription, bool pToolbarVisible, int pToolbarIndex, Bitmap pBitmapName)
            : this(pCode, pKey, pShift, pControl, pAlt, pSIOIndex, pKeyName, pKeyDescription, pToolbarVisible, pToolbarIndex, pBitmapName, ToolsBarItemStyle.Button)
		{ }

        public SIOKeyDescriptor(int pCode, int pKey, bool pShift, bool pControl, bool pAlt, int pSIOIndex, string pKeyName, string pKeyDescription, bool pToolbarVisible, int pToolbarIndex, Bitmap pBitmapName, ToolsBarItemStyle pStyle)
		{
            _sioCode = pCode;
			_winCode = pKey;
			_reqShift = pShift;
			_reqControl = pControl;
			_reqAlt = pAlt;
            _sioIndex = pSIOIndex;
			_keyName = pKeyName;
			_keyDescription = pKeyDescription;
            _keyVisible = pToolbarVisible;
            _toolbarIndex = pToolbarIndex;
			_buttonImage = pBitmapName;
			// MakeTransparent changes the caller's Bitmap object itself, so any other holder of
			// the same bitmap sees the change; a null image is allowed and left as it is.
			if (_buttonImage != null)
				_buttonImage.MakeTransparent();
            _style = pStyle;
        }
	}
}
