using System;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Libraries.Utilities;
using VALLAREX.SIO.Client.Libraries.Windows.Forms;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;

namespace VALLAREX.SIO.Client.Operation 
{      
    /// <summary>
    /// Applies a background colour sent by the server to a rounded panel on a layout; any other
    /// control type, or an unknown layout or field, is left untouched without error.
    /// </summary>
    public class GestPanneliXdbc : Operation
    {
        protected IOperationResult _result;        
        protected Array _parametri;

        protected string _layoutId;
        protected string _controlId;
        protected SispacXmlLayout _lyt;
        protected Hashtable _container;
        protected string _sbackgroundColor;
        protected Control _control;

        /// <summary>
        /// Costruttore di default di GestPanneliXdbc.
        /// </summary>
        public GestPanneliXdbc() 
            : base() 
        {
        }

        /// <summary>
        /// Implementazione del metodo astratto ExecuteCommand
        /// per i parametri che arrivano da cdr da postscript.
        /// </summary>
        /// <param name="pMessage">Messaggio passato a cdr da cix da xdbc.</param>
        /// <returns>IOperationResult</returns>        
        public override IOperationResult ExecuteCommand(IOperationMessage pMessage) {
            try {
                //Parametri ricevuti 
                //1) codice operazione (stringa)
                //2) id java (intero)
                //3) id contesto (intero)
                //4) id layout (stringa)
                //5) id campo (stringa)
                //6) colore di sfondo (stringa)
                _parametri = (Array)pMessage.GetParameter("pParameter").Value;

                // Parameters 0 to 3 are the operation code and identifiers; the layout and field
                // names start at index 4.
                _layoutId = Utils.BAToString((byte[])_parametri.GetValue(4));
                _controlId = Utils.BAToString((byte[])_parametri.GetValue(5));

                // Both names are required, but this exception is swallowed by the catch below and
                // replaced by the generic message.
                if (_layoutId.Equals(String.Empty) || _controlId.Equals(String.Empty))
                    throw new Exception("Attenzione: nome formato o nome campo non valorizzati");

                _sbackgroundColor = Utils.BAToString((byte[])_parametri.GetValue(6));

                // A layout that is not loaded yields no change rather than an error.
                _lyt = (SispacXmlLayout)SispacLayoutManager.GetLayout(_layoutId);

                if (_lyt != null) {
                    _container = _lyt.ControlsHashtable;

                    if (_container[_controlId] != null) {
                        _control = (Control)_container[_controlId];

                        //Settaggio del nuovo colore di sfondo ************************
                        if ((_control as SIORoundPanel) != null) {
                            Color backGroundColor;
                            // "inherit" in any letter case copies the parent's colour and resets
                            // the border to a fixed grey, so the panel blends into its container.
                            if (_sbackgroundColor.ToLower().Equals("inherit")) {
                                //Prendo il colore di sfondo del padre e lo applico a se stesso
                                backGroundColor = _control.Parent.BackColor;

                                ((SIORoundPanel)_control).BorderColor = Color.FromArgb(165, 172, 178);
                            }
                            else {
                                //Applico il colore di sfondo passato attraverso la rappresentazione html
                                //Ossia sono passate 3 coppie di caratteri che rappresentano in esadecimale
                                //il valore dei colori rosso, verde, blue
                                backGroundColor = ColorTranslator.FromHtml(_sbackgroundColor);

                                ((SIORoundPanel)_control).BorderColor = ((SIORoundPanel)_control).DarkenBy(backGroundColor, 20);
                            }

                            ((SIORoundPanel)_control).SetBackgroundColor(backGroundColor);
                        }
                        //********************************************************
                    }
                }

                return new OperationResult();
            }
            catch {
                // Every failure, including a bad colour string or a missing parent, surfaces with
                // this single message and the original cause is lost.
                throw new Exception("Attenzione: errore in GestPanneliXdbc");
            }
        }
    }
}
