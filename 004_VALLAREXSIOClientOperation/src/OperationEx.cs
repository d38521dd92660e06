/*
 * Abstract base for operations. It keeps the project, layout, render and result in fields and has
 * helpers that build a LayoutId from the message parameters "pProject", "pId" and, if present,
 * "pVersion". It then gets the layout manager and the layout through LayoutManagerFactory.
 */
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Render;
using VALLAREX.SIO.Client.Libraries.Windows.Forms;

namespace VALLAREX.SIO.Client.Operation
{
    public abstract class OperationEx : IOperationEx
    {
        protected string _project;
        protected ILayout _layout;
        protected IRender _render;
        protected IOperationResult _result;

        public abstract IOperationResult ExecuteCommand(IOperationMessage pMessage);
        public abstract IOperationResult ExecuteCommand(IOperationMessage pMessage, ISIOControl pTargetRendering);

        #region Inherited Methods
        protected ILayoutManager GetLayoutManager(IOperationMessage pMessage)
        {
            ILayoutIdentifier _layoutId = GetLayoutId(pMessage);
            ILayoutManager _layoutManager = LayoutManagerFactory.GetLayoutManager(_layoutId);
            return _layoutManager;
        }

        protected ILayoutIdentifier GetLayoutId(IOperationMessage pMessage)
        {
            // "pProject" and "pId" are cast straight to string; "pVersion" is optional and
            // defaults to an empty string.
            string _project = (string)pMessage.GetParameter("pProject").Value;
            string _layId = (string)pMessage.GetParameter("pId").Value;
            string _version = "";
            if (pMessage.GetParameter("pVersion") != null)
                _version= (string)pMessage.GetParameter("pVersion").Value;
            ILayoutIdentifier _layoutId = new LayoutId(_project, _layId, _version);
            return _layoutId;
        }

        /// <summary>
        /// The identifier is built twice, once inside GetLayoutManager and once here, from the same
        /// message parameters.
        /// </summary>
        protected ILayout GetLayout(IOperationMessage pMessage)
        {
            ILayoutManager _layoutManager = GetLayoutManager(pMessage);
            ILayoutIdentifier _layoutId = GetLayoutId(pMessage);
            ILayout _layout = _layoutManager.GetLayout(_layoutId);
            return _layout;
        }

        #endregion
    }
}
