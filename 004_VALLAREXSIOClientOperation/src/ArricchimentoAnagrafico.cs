/*
 * Reads one flag from index 3 of the call's parameter array and stores it in the shared
 * SIOParameter.ArricchimentoAnagrafico setting, where other code can read it. The flag starts as
 * enabled, and only an integer other than 1 turns it off. The method returns null, so the caller
 * gets no result object.
 */
using System;
using System.Windows.Forms;
using VALLAREX.SIO.Client.Libraries.Utilities;

namespace VALLAREX.SIO.Client.Operation
{
    public class ArricchimentoAnagrafico : Operation
    {
        #region private variables

        protected IOperationResult _result;
        protected Array _parametri;
        protected string _selected;
        protected bool  _enable;
        #endregion

        #region Constructor
        public ArricchimentoAnagrafico()
        {
        }
        #endregion

        #region Public methods

        public override IOperationResult ExecuteCommand(IOperationMessage pMessage)
        {
            
            // Parametri della chiamata da stored procedure:
            // Paramertri fissi
            //               1) Packet Code
            //               2) ID Application window (RENDER_ID_CLASS)
            //               3) Entry point
            //               4) Valore da settare impostaArricchimentoAnagrafico.valore
            
            _parametri = (Array)pMessage.GetParameter("pParameter").Value;
            _selected = Utils.BAToString((byte[])(_parametri.GetValue(3)));

            _enable = true;
            // Empty text keeps the default of true, and so does text that int.Parse rejects,
            // through the catch below. For example, "1" gives true, "0" or "2" gives false, and
            // "abc" gives true.
            if(!_selected.Equals(string.Empty))
            {
                try
                {
                    if(int.Parse(_selected) == 1)
                    {
                        _enable = true;
                    }
                    else
                    {
                        _enable = false;
                    }
                }
                catch
                {
                    _enable = true;
                }
            }
            SIOParameter.ArricchimentoAnagrafico = _enable;
            return null;
        }
    	#endregion
    }
}
