/*
 * A LinkLabel that stores a layout-container string through the IWKIControl get/set pair and can
 * show a tool tip.
 */
namespace VALLAREX.Windows.Forms {
	using System.Windows.Forms;

	public class VALLAREXLinkLabel : LinkLabel, IWKIControl {
        public VALLAREXLinkLabel() 
            : base() {
        }

        #region IWKIControl
        protected string _layoutContainer = "";

        public string GetLayoutContainer() {
            return _layoutContainer;
        }

        public void SetLayoutContainer(string pValue) {
            _layoutContainer = pValue;
        }
        #endregion

        private ToolTip _toolTip;

        /// <summary>Shows pText as the link's tool tip.</summary>
        public void SetToolTip(string pText) {
            // The ToolTip is created on first use and reused, so later calls only replace its
            // text.
            if (_toolTip == null)
                _toolTip = new ToolTip();
            _toolTip.SetToolTip(this, pText);
        }
	}
}
