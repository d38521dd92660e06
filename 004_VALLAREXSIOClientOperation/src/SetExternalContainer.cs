/*
 * Links a layout to a control of another, external layout. Entries 4, 5 and 6 of the parameter
 * array give the external layout id, the external control id and the layout to link. The linked
 * layout's main container is docked to fill, and the external layout and control id are stored on
 * it.
 */
using System;
using System.Windows.Forms;

using VALLAREX.SIO.Client.Render;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Libraries.Utilities;
using VALLAREX.SIO.Client.Libraries.Windows.Forms;

namespace VALLAREX.SIO.Client.Operation
{
    public class SetExternalContainer : Operation
    {
        #region private variables

        protected Array _parametri;
        protected string _externalLayoutId;
        protected string _externalControlId;
        protected string _layoutId;
        protected SispacXmlLayout _externalLayout;
        protected SispacXmlLayout _lyt;
        protected Control _externalControl;
        protected Panel _mainContainer;
        #endregion

        #region Constructor
        public SetExternalContainer()
        {
        }
        #endregion

        #region Public methods
        public override IOperationResult ExecuteCommand(IOperationMessage pMessage)
        {
            try
            {
                _parametri = (Array)pMessage.GetParameter("pParameter").Value;
                _externalLayoutId = Utils.BAToString((byte[])(_parametri.GetValue(4)));
                _externalControlId = Utils.BAToString((byte[])(_parametri.GetValue(5)));
                _layoutId = Utils.BAToString((byte[])(_parametri.GetValue(6)));
                _externalLayout = (SispacXmlLayout)SispacLayoutManager.GetLayout(_externalLayoutId);
                _lyt = (SispacXmlLayout)SispacLayoutManager.GetLayout(_layoutId);

                _externalControl = (Control)_externalLayout.ControlsHashtable[_externalControlId];
                _mainContainer = (Panel)_lyt.MainContainer;
                _mainContainer.Dock = DockStyle.Fill;
                // When the external layout is scaled in a direction, meaning its factor is not 1,
                // the linked layout's factor in that direction is set to 0.
                if (_externalLayout.WScaleFactor != 1)
                {
                    _lyt.WScaleFactor = 0;
                }
                if (_externalLayout.HScaleFactor != 1)
                {
                    _lyt.HScaleFactor = 0;
                }
                _lyt.ExternalContainer = _externalLayout;
                _lyt.ExternalControl = _externalControlId;
            }
            catch
            {
                // Any failure in the block, such as a short parameter array or a main container
                // that is not a Panel, surfaces as this single generic exception. The original
                // error is not passed along.
                throw new Exception("Errore nella chiamata SetExternalContainer");
            }
            return null;
        }
        #endregion
    }
}
