/*
 * Enables or disables controls of an already loaded SispacXmlLayout. Slot 4 names the layout and
 * slot 5 names a control, or a '#'-separated list of controls. Slot 3 "1", empty or non-numeric
 * means enable; any other number means disable. Naming the layout itself toggles its main
 * container. Otherwise it walks consecutive fields by index, or the listed names, and handles text
 * boxes through ReadOnly and colours and tab pages by selecting them. CloseHelp gets the help
 * render through a fresh "HelpRender" layout, closes it and clears the new-help mode flag.
 */
using System;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Render;
using System.Windows.Forms;
using System.Collections;
using VALLAREX.SIO.Client.Libraries.Utilities;
using System.Drawing;

namespace VALLAREX.SIO.Client.Operation
{
    public class GestControls : Operation
    {
        protected IOperationResult _result;
        protected Array _parametri;
        protected string _layoutId;
        protected string _controlId;
        /// <summary>
        /// Number of controls to process: slot 6 plus one, or the length of the '#' list when there
        /// is more than one name.
        /// </summary>
        protected int _numObj;
        protected string[] _controls;
        protected SispacXmlLayout _lyt;
        protected string _selected;
        protected bool _enable;
        protected int _indexField;
        protected SispacField _sf;
        protected Hashtable _container;
        protected Control _control;
        protected Control _parentTabControl;
        public GestControls()
            : base()
        {

        }

        /// <summary>
        /// Turns the exception GetField raises for an unknown name into null.
        /// </summary>
        private SispacField GetFieldOrNull(string name)
        {
            try
            {
                return (SispacField)_lyt.GetField(name);
            }
            catch
            {
                return null;
            }
        }

		#region IOperation Members

        public override IOperationResult ExecuteCommand(IOperationMessage pMessage)
		{
            _parametri = (Array)pMessage.GetParameter("pParameter").Value;
            _layoutId = Utils.BAToString((byte[])_parametri.GetValue(4));
            _controlId = Utils.BAToString((byte[])_parametri.GetValue(5));
            // Both the layout name and the control name are required; an empty one throws.
            if (_layoutId.Equals(string.Empty) || _controlId.Equals(string.Empty))
            {
                throw new Exception("Attenzione: nome formato o nome campo non valorizzati");
            }
            _numObj = 1;
            // Example: slot 6 decoding to 2 gives _numObj 3, so the named field and the next two
            // fields by index are processed.
            if (_parametri.Length > 6 + Utils.TestSioEndCall(_parametri))
            {
                _numObj = Utils.BAToInt((byte[])_parametri.GetValue(6), true) + 1;
            }
            // Only the first name is used for the single-field lookup below; the whole array is
            // used when it holds several names.
            _controls = _controlId.Split('#');
            _controlId = _controls[0];

            //Trovare il layout
            _lyt = (SispacXmlLayout)SispacLayoutManager.GetLayout(_layoutId);
            
            _selected = Utils.BAToString((byte[])_parametri.GetValue(3));
            
            _enable = true;
			if (!_selected.Equals(""))
			{
				try
				{
					if (Int32.Parse(_selected) == 1)
						_enable = true;
					else
						_enable = false;
				}
				catch
				{
					_enable = true;
				}
			}

            // When the control name equals the layout name, the whole main container is toggled
            // and no field is looked at.
            if (_layoutId.Equals(_controlId))
            {
                _lyt.MainContainer.Enabled = _enable;
            }
            else
            {
                if (_controls.Length > 1)
                {
                    _numObj = _controls.Length;
                }
                _indexField = -1;
                _sf = null;
                _container = _lyt.ControlsHashtable;
                // GetField throws for names that are not fields, so the catch falls back to the
                // layout's control table.
                try
                {
                    _sf = (SispacField)_lyt.GetField(_controlId);
                    if (_sf != null)
                    {
                        _indexField = _lyt.GetFieldIndex(_controlId);
                    }
                }
                catch
                {
                    if (_container[_controlId] != null)
                    {
                        _control = (Control)_container[_controlId];
                        _control.Enabled = _enable;
                        // A single name found only as a plain control ends here and returns null
                        // instead of an OperationResult.
                        if (_controls.Length == 1)
                        {
                            return null;
                        }
                    }
                }
                // With a single name, the loop walks fields from its index forward; with a '#'
                // list, it takes each name and its field, if any.
                for (int i = 0; i < _numObj; i++)
                {
                    if (_controls.Length == 1)
                    {
                        _sf = (SispacField)_lyt.GetField(_indexField + i);
                        _control = (Control)_container[_sf.Nome];
                    }
                    else
                    {
                        _control = (Control)_container[_controls[i]];
                        _sf = GetFieldOrNull(_controls[i]);
                    }
                    if (_control != null)
                    {
                        if (_control is TextBox)
                        {
                            // A text box being disabled keeps Enabled true and is made read-only
                            // with the system control background and highlight foreground.
                            if (_control.Enabled && !_enable)
                            {
                                ((TextBox)_control).BackColor = SystemColors.Control;
                                ((TextBox)_control).ForeColor = SIOParameter.SIOLabelHighlightForeColor;
                                ((TextBox)_control).ReadOnly = true;
                            }
                            else if (!_control.Enabled && _enable)
                            {
                                ((TextBox)_control).Enabled = true;
                                // A re-enabled box stays read-only when TestKeyListAllN is true
                                // for the TabF of the field named by the first control name.
                                SispacField sf = GetFieldOrNull(_controlId);
                                if (sf != null && sf.TestKeyListAllN(sf.TabF))
                                {
                                    ((TextBox)_control).ReadOnly = true;
                                }
                                else
                                {
                                    ((TextBox)_control).ReadOnly = false;
                                    ((TextBox)_control).BackColor = SIOParameter.DEFAULT_ACTIVEACCEPT_BACKCOLOR;
                                    // Foreground follows Attributo: no field or 0 gives normal, 1
                                    // gives highlight, 2 gives reverse; any other value leaves the
                                    // colour as it was.
                                    if (_sf == null || _sf.Attributo == 0)
                                    {
                                        ((TextBox)_control).ForeColor = SIOParameter.SIOLabelNormalForeColor;
                                    }
                                    else if (_sf.Attributo == 1)
                                    {
                                         _control.ForeColor = SIOParameter.SIOLabelHighlightForeColor;
                                    }
                                    else if (_sf.Attributo == 2)
                                    {
                                         _control.ForeColor = SIOParameter.SIOLabelReverseForeColor;
                                    }
                                }
                            }
                            else if (((TextBox)_control).ReadOnly && _enable)
                            {
                                ((TextBox)_control).ReadOnly = false;
                                ((TextBox)_control).BackColor = SIOParameter.DEFAULT_ACTIVEACCEPT_BACKCOLOR;
                                // Same colour rule for text boxes that were enabled but read-only.
                                if (_sf == null || _sf.Attributo == 0)
                                {
                                    ((TextBox)_control).ForeColor = SIOParameter.SIOLabelNormalForeColor;
                                }
                                else if (_sf.Attributo == 1)
                                {
                                     _control.ForeColor = SIOParameter.SIOLabelHighlightForeColor;
                                }
                                else if (_sf.Attributo == 2)
                                {
                                     _control.ForeColor = SIOParameter.SIOLabelReverseForeColor;
                                }
                            }
                        }
                        else if (_control is TabPage && _enable)
                        {
                            // Enabling a tab page selects it. The render's tab-click handling is
                            // removed first, Application.DoEvents processes pending messages, and
                            // the handling is then attached again.
                            _render = RenderFactory.GetRender(_lyt);
                            _parentTabControl = _control.Parent;
                            ((SispacXmlRender)_render).RemoveTabControlClick((TabControl)_parentTabControl);
                            ((TabControl)_parentTabControl).SelectedTab = (TabPage)_control;
                            Application.DoEvents();
                            ((SispacXmlRender)_render).TabControlClick((TabControl)_parentTabControl);
                        }
                        else
                        {
                            // Every other control, including a tab page when disabling, just has
                            // Enabled set.
                            _control.Enabled = _enable;
                        }
                    }
                }
            }
			return new OperationResult();
		}

		#endregion
	}


    /// <summary>
    /// Serve per chudere il form di help senza che venga passato il click su accetta. 
    /// </summary>
    public class CloseHelp : Operation
    {
        /// <summary>
        /// Only a SispacNewHelpRender works here, because of the direct cast.
        /// </summary>
        public override IOperationResult ExecuteCommand(IOperationMessage pMessage)
        {
            _layout = new SispacLayout(_project, "HelpRender", "", (System.IO.Stream)null);
            _render = RenderFactory.GetRender(_layout);
            SispacNewHelpRender renderSisp = (SispacNewHelpRender)_render;
            ((SispacRender)renderSisp).Close(_layout);
            // Cleared after closing, so RenderFactory no longer treats the new help mode as open.
            RenderFactory.SetOpenHelpNewModality(false);
            _result = new OperationResult();
            return _result;
        }
    }
}
