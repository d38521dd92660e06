/*
 * A group box that holds a border colour and a layout container string, both only stored and
 * returned here; nothing in this class draws with the colour.
 */
using System.Windows.Forms;

namespace VALLAREX.Windows.Forms
{
    public class VALLAREXGroupBox : GroupBox, IWKIControl
    {
        private System.ComponentModel.IContainer components;

        private System.Drawing.Color _borderColor = System.Drawing.Color.Black;
        public System.Drawing.Color BorderColor
        {
            get
            {
                return _borderColor;
            }
            set
            {
                _borderColor = value;
            }
        }
        /// <summary>
        /// Empty until SetLayoutContainer is called; the getter returns whatever was last set.
        /// </summary>
        protected string _layoutContainer = "";
        public string GetLayoutContainer()
        {
            return _layoutContainer;
        }
        public void SetLayoutContainer(string pValue)
        {
            _layoutContainer = pValue;
        }

        public VALLAREXGroupBox()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
