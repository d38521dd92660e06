/*
 * Toggles the visibility of one or more panels named in a '#'-separated control id on an open
 * layout, showing the wait cursor meanwhile. The parent of the first control decides the
 * preparation. A zero-height control inside a SIOQuadriPanel leads to a search of the open layouts
 * for the external XML layout attached to it under this layout, and all of that layout's Panel
 * controls are toggled. Otherwise the parent's layout is suspended and the nearest enclosing
 * TabPage is made visible. Every listed control that is a Panel then has its Visible flag flipped,
 * and the first parent's layout is resumed at the end.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Libraries.Windows.Forms;
using VALLAREX.SIO.Client.Libraries.Utilities;

namespace VALLAREX.SIO.Client.Operation
{
	/// <summary>
	/// Summary description for GestPanel.
	/// </summary>
	public class GestPanel: Operation
	{
        #region Attributi
        
		protected System.Array   _parametri;
        protected string _layoutId;
        protected string _controlId;
        protected SispacXmlLayout _lyt;
        protected Hashtable _container;
        protected System.Windows.Forms.Control _control;
        
		#endregion
    
		public GestPanel()
		{
		}

        public override IOperationResult ExecuteCommand(IOperationMessage pMessage)
        {
            Cursor.Current = Cursors.WaitCursor;

            _parametri = (System.Array)pMessage.GetParameter("pParameter").Value;
            this._layoutId = Utils.BAToString((byte[])this._parametri.GetValue(4));
            this._controlId = Utils.BAToString((byte[])this._parametri.GetValue(5));
            // Each token must name a control in the layout's ControlsHashtable; the first token's
            // parent drives the setup below.
            string [] controlIdTokens = _controlId.Split('#');
            
            this._lyt = (SispacXmlLayout)SispacLayoutManager.GetLayout( this._layoutId );
            this._container = this._lyt.ControlsHashtable;

            Control panelParent = null;

            foreach (string controlName in controlIdTokens)
            {
                _control = (System.Windows.Forms.Control)this._container[controlName];
                // Only the first control reaches this block, because panelParent is then set from
                // its Parent.
                if ( panelParent == null)
                {
                    panelParent = _control.Parent;
                    if ((panelParent is SIOQuadriPanel) && (_control.Height == 0))
                    {
                         IDictionaryEnumerator enumerator = SispacLayoutManager.GetOpenLayouts().GetEnumerator();
                         while (enumerator.MoveNext())
                        {
                            var entry = (System.Collections.DictionaryEntry)enumerator.Current;
                            SispacLayout layout = (SispacLayout)entry.Value;
            
                            // Matches an XML layout whose ExternalContainer has this layout's id
                            // and whose ExternalControl equals the control's name; the break means
                            // only the first match is toggled.
                            if ((layout is SispacXmlLayout) && ((SispacXmlLayout)layout).ExternalContainer != null &&
                                ((SispacXmlLayout)layout).ExternalContainer.GetId().Equals(_lyt.GetId()) && ((SispacXmlLayout)layout).ExternalControl.Equals(_control.Name))
                            {
                                SispacXmlLayout lytExt = (SispacXmlLayout)layout;
                                foreach (object o in lytExt.ControlsHashtable )
                                {
                                    entry = (System.Collections.DictionaryEntry)o;
                                    Control c = (Control) entry.Value;
                                    if (c is Panel)
                                    {
                                        c.Visible = !c.Visible;
                                    }
                                }
                                break;
                            }
                         }
                    }
                    else
                    {
                        panelParent.SuspendLayout();

                        //Occorre rendere visibile la pagina contenitore per poter rendere visibile il pannello
                        for (Control c = _control.Parent; c != null; c = c.Parent)
                        {
                            if (c is TabPage)
                            {
                            c.Visible = true;
                            break;
                            }
                        }
                    }
                }

                if (_control is Panel)
                {
                    _control.Visible = !_control.Visible;
                }
            }

            // Only the parent of the last control in the list is checked for repositioning.
            if ( this._control.Parent is SIOQuadriFixedPanel )
            {
                ((SIOQuadriFixedPanel)this._control.Parent).RicalcolaPosizioni();
            }
            
            // Pending window messages are processed before the suspended layout is resumed.
            Application.DoEvents();
            if ( panelParent != null )
            {
				panelParent.ResumeLayout();
            }
            Cursor.Current = Cursors.Default;
            
            return null;
        }
    }
}
