using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml.XPath;

using VALLAREX.Configuration;
using VALLAREX.Windows;
using VALLAREX.ExceptionHandlers;

using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Input;

using VALLAREX.SIO.Client.Libraries.Windows.Forms;
using VALLAREX.SIO.Client.Libraries;
using VALLAREX.SIO.Client.Libraries.Utilities;

namespace VALLAREX.SIO.Client.Render
{
    /// <summary>
    /// Factoria del generador de salidas <i>Sispac</i>. 
    /// Crea objetos que implementan <see cref="IRender"/>.
    /// </summary>
    public class RenderFactory
    {
        #region Atributos

        private static IRender _renderFormatiSispac = null;
        private static IRender _renderFormatiHelpSispac = null;
        private static IRender _renderNewHelpSispac = null;
        private static IRender _renderBarcHelp = null;
        private static IRender _renderBarcHelpEcp = null;
        private static IRender _renderFormatiXmlSispac = null;

        private static IRender _currentRender = null;
        protected static bool _openHelpNewModality = false;

        /// <summary>
        /// Filtro de columnas que se usa en la ayuda barcelona
        /// </summary>
        protected static string[] _columnsFilter = null;

        #endregion

        #region Inicialización

        /// <summary>
        /// Iniciaiza el objeto de fabricación.
        /// </summary>
        public static void Initialize()
        {
            // Drops every cached render without closing it, so the next GetRender call builds
            // fresh instances.
            _renderFormatiSispac = null;
            _renderFormatiHelpSispac = null;
            _renderNewHelpSispac = null;
            _renderBarcHelp = null;
            _renderBarcHelpEcp = null;
            _renderFormatiXmlSispac = null;

            _currentRender = null;
            // The column filter is not cleared here and survives reinitialization.
            _openHelpNewModality = false;
        }

        #endregion

        #region Métodos públicos

        /// <summary>
        /// Indica si tenemos que abrir o no la ayuda con ventana modal
        /// </summary>
        /// <param name="pValue">Indica si tenemos que abrir la ventane modal</param>
        public static void SetOpenHelpNewModality(bool pValue)
        {
            _openHelpNewModality = pValue;
        }

        /// <summary>
        /// Obtiene si se ha de abrir la ayuda con la ventana modal
        /// </summary>
        /// <returns>TRUE o FALSE</returns>
        public static bool GetOpenHelpNewModality()
        {
            return _openHelpNewModality;
        }

        /// <summary>
        /// Obtiene el <i>render</i> con las especificaciones del <i>layout</i>
        /// pasado como parámetro.
        /// </summary>
        /// <param name="pLayout">Descripción del formato.</param>
        /// <returns><see cref="IRender"/>.Instancia que genera la salida con
        /// la descripción específicada en <paramref name="pLayout"/>.</returns>
        public static IRender GetRender(ILayout pLayout)
        {
            return GetRender(pLayout, null);
        }

        /// <summary>
        /// Obtiene el <i>render</i> con las especificaciones del <i>layout</i>
        /// pasado como parámetro.
        /// </summary>
        /// <param name="pLayout">Descripción del formato.</param>
        /// <param name="pTargetRendering">Control que lo pinta.</param>
        /// <returns><see cref="IRender"/>.Instancia que genera la salida con
        /// la descripción específicada en <paramref name="pLayout"/>.</returns>
        public static IRender GetRender(ILayout pLayout, ISIOControl pTargetRendering)
        {
            // The layout must also implement ILayoutIdentifier, or this cast throws
            // InvalidCastException; a null layout or null id throws before any render is chosen.
            string layoutExternalId = ((ILayoutIdentifier)pLayout).GetId();

            // Ids are compared case-sensitively; an id matching no branch and not recognised as
            // XML falls through to the main render.
            if (layoutExternalId.Equals("SispacRender"))
            {
                // Each render is created once and reused on later calls, so the layout and target
                // passed on later calls are ignored for construction.
                if (_renderFormatiSispac == null)
                {
                    _renderFormatiSispac = new SispacMainRender(pLayout, pTargetRendering);
                }

                _currentRender = _renderFormatiSispac;
                return _renderFormatiSispac;
            }
            else if (layoutExternalId.Equals("SispacBarcHelpRender"))
            {
                if (_renderBarcHelp == null)
                {
                    _renderBarcHelp = new SispacBarcHelpFixRender(pLayout);
                }
                else if (((SispacBarcHelpRender)_renderBarcHelp).Action == 8)
                {
                    // Closing before replacing lets the previous help release its window while the
                    // new one is built.
                    if (_renderBarcHelp is SispacBarcHelpFixRender)
                    {
                        _renderBarcHelp.Close(pLayout);
                        _renderBarcHelp = null;
                        _renderBarcHelp = new SispacBarcHelpScrollRender(pLayout);
                    }
                    else
                    {
                        _renderBarcHelp.Close(pLayout);
                        _renderBarcHelp = null;
                        _renderBarcHelp = new SispacBarcHelpFixRender(pLayout);
                    }
                }

                // Initialization receives the main render, which is null if no main layout was
                // requested since the last Initialize call.
                if (!((SispacBarcHelpRender)_renderBarcHelp).Initialized)
                {
                    ((SispacBarcHelpRender)_renderBarcHelp).Initialize((SispacMainRender)_renderFormatiSispac);
                }

                ((SispacBarcHelpRender)_renderBarcHelp).SetFilter(_columnsFilter);

                _currentRender = _renderBarcHelp;
                return _renderBarcHelp;
            }
            else if (layoutExternalId.Equals("SispacBarcHelpEcpRender"))
            {
                if (_renderBarcHelpEcp == null)
                {
                    _renderBarcHelpEcp = new SispacBarcHelpEcpRender(pLayout);
                }

                // The extended help keeps one instance for its lifetime; unlike the other help it
                // is never swapped or closed here.
                if (!((SispacBarcHelpEcpRender)_renderBarcHelpEcp).Initialized)
                {
                    ((SispacBarcHelpEcpRender)_renderBarcHelpEcp).Initialize((SispacMainRender)_renderFormatiSispac);
                }

                _currentRender = _renderBarcHelpEcp;
                return _renderBarcHelpEcp;
            }
            else if (layoutExternalId.Equals("HelpRender"))
            {
                // This help is reinitialized on every request with the new layout, always in
                // normal open mode.
                if (_renderNewHelpSispac == null)
                {
                    _renderNewHelpSispac = new SispacNewHelpRender();
                }

                ((SispacNewHelpRender)_renderNewHelpSispac).Initialize(pLayout, (SispacMainRender)_renderFormatiSispac, SispacHelpOpenMode._OPENMODE_NORMAL_SISPAC_);

                // The current render is left unchanged here, so GetCurrentRender keeps returning
                // the render active before this help opened.
                return _renderNewHelpSispac;
            }

            else if (Utils.IsXmlLayout(layoutExternalId))
            {
                if (_renderFormatiXmlSispac == null)
                {
                    // The XML render is bound to the main render as it stands when first created;
                    // a main render created later is not passed to it.
                    _renderFormatiXmlSispac = new SispacXmlRender(_renderFormatiSispac, pLayout);
                }
                _currentRender = _renderFormatiXmlSispac;
                return _renderFormatiXmlSispac;

            }
            else
            {
                if (_renderFormatiSispac == null)
                {
                    _renderFormatiSispac = new SispacMainRender(pLayout, pTargetRendering);
                }

                _currentRender = _renderFormatiSispac;

                return _renderFormatiSispac;
            }
        }

        /// <summary>
        /// Refreshes open helps and XML forms after the screen changes; the new help refreshes only
        /// when the modal mode flag is set.
        /// </summary>
        public static void NotifyHelp()
        {
            if (_renderNewHelpSispac != null && _openHelpNewModality == true)
            {
                ((SispacNewHelpRender)_renderNewHelpSispac).Refresh();
            }
            if (_renderFormatiXmlSispac != null)
            {
                ((SispacXmlRender)_renderFormatiXmlSispac).Refresh();
            }
            // Focus returns to the XML form only when it is the active render, so other outputs
            // keep their focus.
            if (_currentRender is SispacXmlRender)
            {
                ((SispacXmlRender)_renderFormatiXmlSispac).ReFocus();
            }
        }

        public static IRender GetCurrentRender()
        {
            return _currentRender;
        }

        public static IRender GetMainRender()
        {
            return _renderFormatiSispac;
        }

        public static IRender GetXmlRender()
        {
            return _renderFormatiXmlSispac;
        }

        /// <summary>
        /// Método para establecer el filtro de la ayuda barcelona.
        /// </summary>
        /// <param name="pFilter">Lista de columnas a filtrar.</param>
        public static void SetFiler(string[] pFilter)
        {
            // The array is stored by reference, so later changes to it by the caller reach the
            // help on its next request.
            _columnsFilter = pFilter;
        }

        #endregion

    }
}
