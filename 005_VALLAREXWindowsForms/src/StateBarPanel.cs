/*
 * Describes one panel of a StateBar as a component holding its text, tooltip, icon, alignment,
 * border, style, auto-size and width settings. Most setters store a value only when it differs
 * from the current one. Four of them (Text, Icon, ShowIcon and Alignment) then raise
 * PropertyChanged with a Property value naming what changed, so a listener can react to just that
 * aspect. The other settings change silently. Parent has no public setter, and its backing field
 * is internal along with the two width fields.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace VALLAREX.Windows.Forms
{
    /// <summary>
    /// Hidden from the designer tray and the toolbox; Text is the property a property grid selects
    /// first.
    /// </summary>
    [DesignTimeVisible(false)]
    [ToolboxItem(false)]
    [DefaultProperty("Text")]
    public class StateBarPanel : System.ComponentModel.Component
    {
        #region Private variables

        /// <summary>
        /// Defaults applied by the constructor: a new panel gets a width of 100 and a minimum width
        /// of 10.
        /// </summary>
        private const int DEFAULTMINWIDTH = 10;
        private const int DEFAULTWIDTH = 100;
        private const int PANELGAP = 2;
        private const int PANELTEXTINSET = 3;

        private string _text;
        private string _toolTipText;
        private Icon _icon;
        private bool _showIcon;
        private HorizontalAlignment _alignment;
        private StateBarPanelBorderStyle _borderStyle;
        private StateBarPanelStyle _style;
        /// <summary>
        /// Internal, so other code in this assembly can set the owner and widths directly without
        /// going through the public properties.
        /// </summary>
        internal StateBar _parent;
        internal int _width;
        internal int _minWidth;
        private StateBarPanelAutoSize _autoSize;
        #endregion

        #region Constuctors
        public StateBarPanel()
        {
            // Text and ToolTipText start as empty strings rather than null, so a fresh panel's
            // text compares equal to "" and assigning "" raises no event.
            _text = "";
            _toolTipText = "";
            _icon = null;
            _showIcon = false;
            _alignment = HorizontalAlignment.Left;
            _borderStyle = StateBarPanelBorderStyle.None;
            _style = StateBarPanelStyle.Text;
            _parent = null;
            _minWidth = DEFAULTMINWIDTH;
            _width = DEFAULTWIDTH;
            _autoSize = StateBarPanelAutoSize.None;
        }

        #endregion

        #region Polucated events

        /// <summary>
        /// A handler receives the panel that changed and which of the four Property values applies.
        /// </summary>
        public delegate void PropChangeHandler(StateBarPanel pItem, Property pProp);
        public event PropChangeHandler PropertyChanged;
        
        #endregion

        #region Public properties
    
        /// <summary>
        /// Changing this raises no PropertyChanged, so listeners are not told; the same holds for
        /// ToolTipText, BorderStyle, Style, Width and MinWidth.
        /// </summary>
        public StateBarPanelAutoSize AutoSize
        {
            get { return _autoSize; }
            set
            {
                if (value != _autoSize)
                {
                    _autoSize = value;
                }
            }
        }

        public string Text
        {
            get { return _text; }
            set
            {
                // Strings compare by value, so assigning identical text raises no event, while
                // assigning null over "" does.
                if (value != _text)
                {
                    _text = value;
                    this.OnPropertyChanged(StateBarPanel.Property.Text);
                }
            }
        }

        public string ToolTipText
        {
            get { return _toolTipText; }
            set
            {
                if (value != _toolTipText)
                {
                    _toolTipText = value;
                }
            }
        }

        public Icon Icon
        {
            get { return _icon; }
            set
            {
                // A null icon is ignored and the previous icon stays, so this setter cannot clear
                // the icon.
                if (value != null)
                {
                    // An icon no larger than the system small-icon size in both dimensions is kept
                    // as given; otherwise a new icon of that size is built from it, e.g. a 32x32
                    // icon with a 16x16 small size is stored as 16x16.
                    Size s = SystemInformation.SmallIconSize;
                    if (value.Height <= s.Height && value.Width <= s.Width)
                        _icon = value;
                    else
                        _icon = new Icon(value, s);
                    // Raised on every non-null assignment, even when the same icon is assigned
                    // again.
                    this.OnPropertyChanged(StateBarPanel.Property.Icon);
                }
            }
        }

        public bool ShowIcon
        {
            get { return _showIcon; }
            set
            {
                if (value != _showIcon)
                {
                    _showIcon = value;
                    this.OnPropertyChanged(StateBarPanel.Property.ShowIcon);
                }
            }
        }

        public HorizontalAlignment Alignment
        {
            get { return _alignment; }
            set
            {
                if (value != _alignment)
                {
                    _alignment = value;
                    this.OnPropertyChanged(StateBarPanel.Property.Alignment);
                }
            }
        }

        public StateBarPanelBorderStyle BorderStyle
        {
            get { return _borderStyle; }
            set
            {
                if (value != _borderStyle)
                {
                    _borderStyle = value;
                }
            }
        }

        public StateBarPanelStyle Style
        {
            get { return _style; }
            set
            {
                if (value != _style)
                {
                    _style = value;
                }
            }
        }

        /// <summary>
        /// Read-only; returns the internal _parent field, which the constructor leaves null.
        /// </summary>
        public StateBar Parent
        {
            get { return _parent; }
        }

        /// <summary>
        /// No range check here: a Width below MinWidth is stored as given.
        /// </summary>
        public int Width
        {
            get { return _width; }
            set
            {
                if (value != _width)
                {
                    _width = value;
                }
            }
        }

        public int MinWidth
        {
            get { return _minWidth; }
            set
            {
                if (value != _minWidth)
                {
                    _minWidth = value;
                }
            }
        }

        #endregion

        #region Poliacted events

        /// <summary>
        /// Invokes the handlers only when at least one is attached; with none, the call does
        /// nothing.
        /// </summary>
        public virtual void OnPropertyChanged(StateBarPanel.Property pProp)
        {
            if (this.PropertyChanged != null) PropertyChanged(this, pProp);
        }
        #endregion

        #region Pulbic enums
        /// <summary>
        /// Lists only the properties whose setters raise PropertyChanged.
        /// </summary>
        public enum Property
        {
            Text,
            Icon,
            ShowIcon,
            Alignment
        }
        #endregion 
    }
}
