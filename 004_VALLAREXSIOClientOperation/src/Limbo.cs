/*
 * Handles a Limbo call. It stops the shared display timer, builds checked file paths, and converts
 * the received quadri, variable changes and checksum file data. It then passes them to a new
 * SispacMainRender through LimboAccept. Before that it may fill the render's Situazione lines and
 * position info, and set the shared SIOParameter.ConcentratoreLimbo flag. The checksum and
 * state-saving result that LimboAccept fills in are written back into the same parameter array.
 */
using System;
using System.Collections;
using System.IO;

using VALLAREX.SIO.Client.Render;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Libraries.Utilities;
using VALLAREX.SIO.Client.Libraries.Windows.Forms;

namespace VALLAREX.SIO.Client.Operation
{
    public class Limbo: Operation
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public Limbo()
        {
        }

        #endregion

        #region Dichiarazioni

        // Indici per tutti parametri per tutte le chiamate
        protected const int INFO_POSIZIONE_LIMBO = 4;
        /// <summary>
        /// Index 4 is read as the position info and is later overwritten with the returned
        /// checksum. Index 9 holds the situation description.
        /// </summary>
        protected const int INFO_POSIZIONE_LIMBO_DESC = 9;

        #endregion

        #region Public methods

        public override IOperationResult ExecuteCommand(IOperationMessage pMessage)
        {

            // Se il timer è attivo, deve essere fermato prima della chiamata in modo tale da evitare la chiamata di
            // un'operazione durante una Limbo Accept
            if (Operation._displayTimer != null && Operation._displayTimer.Enabled)
            {
                Operation._displayTimer.Stop();
            }

            string pLimboChecksum = string.Empty;
            int pStateSavingResult = 0;

            // Composizione dei percorsi del file checksum e quadrifile
            string pQuadriFilePathName;
            if (SIOParameter.IsGraphic)
            {
                pQuadriFilePathName = SIOParameter.PathApplicativo;
            }
            else
            {
                pQuadriFilePathName = SIOParameter.PathLocale;
            }
            string pLimboPathName = (string)pMessage.GetParameter("pLimboPathName").Value;
            // ComponiPercorso rejects any Limbo name that would resolve outside the chosen base
            // folder.
            pQuadriFilePathName = ComponiPercorso(pQuadriFilePathName, pLimboPathName);

            // The XML data file is always placed under PathLocale, even in graphic mode.
            string pXMLDatiFilePathName = ComponiPercorso(SIOParameter.PathLocale, pLimboPathName + ".xml");
            byte[] pCheckSum = (byte[])pMessage.GetParameter("pLimboChecksum").Value;

            // Conversione e salvataggio dati Limbo 
            StateQuadro[] pStateQuadro = SIOConverter.ConvertStateQuadriList((byte[])pMessage.GetParameter("pLimboQuardi").Value);
            LimboChanges[] pLimboChanges = SIOConverter.ConvertLimboChangesList((byte[])pMessage.GetParameter("pLimboVar").Value);
            SIOConverter.ConvertLimboFile(pQuadriFilePathName, pXMLDatiFilePathName, (byte[])pMessage.GetParameter("pLimboChecksum").Value);

            // Composizione array di ritorno ed altri dati (Situazione Limbo)
            _layout = new SispacLayout(_project, "SispacRender", "", null);
            _render = RenderFactory.GetRender(_layout);
            Array pParams = (Array)pMessage.GetParameter("pParameter").Value;

            // The description is read only when the array extends past index 9, as adjusted by
            // Utils.TestSioEndCall. Otherwise Situazione is set to null.
            if (pParams.Length > INFO_POSIZIONE_LIMBO_DESC + Utils.TestSioEndCall(pParams))
            {
                string pLimboInfoPosizione = Utils.BAToString((byte[])(pParams.GetValue(INFO_POSIZIONE_LIMBO)));
                bool[] blank1 = new bool[] { false };
                byte[] situazioneLimboDesc = (byte[])pParams.GetValue(INFO_POSIZIONE_LIMBO_DESC);
                // NUL bytes become spaces, so padding is treated as blank by the trimming below.
                for (int hh = 0; hh < situazioneLimboDesc.Length; hh++)
                {
                    if (situazioneLimboDesc[hh] == 0x00)
                    {
                        situazioneLimboDesc[hh] = 0x20;
                    }
                }
                string strSituazioneLimboDesc = Utils.BAToString(situazioneLimboDesc, blank1);

                ArrayList strLimboDesc = new ArrayList();

                if (!strSituazioneLimboDesc.Equals(string.Empty))
                {
                    string strTmp = string.Empty;
                    // The text is cut into ten 40-character lines, so it must be at least 400
                    // characters long or Substring throws.
                    for (int kk = 0; kk < 10; kk++)
                    {
                        strTmp = strSituazioneLimboDesc.Substring(kk * 40, 40);
                        strLimboDesc.Add(strTmp);
                    }
                }

                // Blank lines are removed from the end until a non-blank line is found. A list
                // that is entirely blank ends up empty.
                int len = strLimboDesc.Count - 1;
                for (int zz = len; zz >= 0; zz--)
                {
                    if (!strLimboDesc[zz].ToString().Trim().Equals(string.Empty))
                    {
                        break;
                    }
                    else
                    {
                        strLimboDesc.RemoveAt(zz);
                    }
                }

                len = strLimboDesc.Count;
                // The increment clause leaves zz at 1 and lowers len, so this loop keeps removing
                // the line right after the first one while it is blank. For example, Title, blank,
                // blank, Body becomes Title, Body.
                for (int zz = 1; zz < len; zz--, len--, zz++)
                {
                    if (!strLimboDesc[zz].ToString().Trim().Equals(string.Empty))
                    {
                        break;
                    }
                    else
                    {
                        strLimboDesc.RemoveAt(zz);
                    }
                }

                ((SispacMainRender)_render).Situazione = strLimboDesc;
                ((SispacMainRender)_render).InfoPosizioneLimbo = pLimboInfoPosizione;
            }
            else
            {
                ((SispacMainRender)_render).Situazione = null;
            }

            // Parametro facoltativo che indica se il parametro è attivo o no 
            if (pParams.Length == 11 + Utils.TestSioEndCall(pParams))
            {
                // Index 10 is optional and is read only when the array has exactly 11 entries plus
                // the end-call adjustment. A trimmed value of "S" sets the flag, and any other
                // value clears it.
                bool[] blank1 = new bool[] { false };
                string pConcentratoreLimbo = Utils.BAToString((byte[])(pParams.GetValue(10)), blank1).Trim();
                bool visibile = false;
                if (pConcentratoreLimbo.Equals("S"))
                {
                    visibile = true;
                }
                SIOParameter.ConcentratoreLimbo = visibile;
            }

            // Operazioni di Stato
            ((SispacMainRender)_render).LimboAccept(pXMLDatiFilePathName,
                                                     ref pLimboChecksum,
                                                     ref pStateSavingResult,
                                                     pStateQuadro,
                                                     pLimboChanges);

            b = new OperationResult();

            // Composizione valori di ritorno
            pParams.SetValue(Utils.StringToBA(pLimboChecksum), INFO_POSIZIONE_LIMBO);
            // The state-saving result is stored as a 4-byte integer at index 3, and the checksum
            // at index 4, so the outputs return in the same array that was sent.
            pParams.SetValue(Utils.IntToBA(pStateSavingResult, 4), 3);

            return b;
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Joins the base and the name with a backslash. It then uses Path.GetFullPath and a
        /// case-insensitive prefix test to check that the result stays inside the base. For the
        /// base C:\app and the name ..\x, the full path C:\x lacks the prefix C:\app\, so an
        /// exception is thrown. The joined path is returned as written, not in its full form.
        /// </summary>
        private static string ComponiPercorso(string pBase, string pNome)
        {
            string pPercorso = pBase + "\\" + pNome;
            string pRadice = Path.GetFullPath(pBase + "\\");
            string pCompleto = Path.GetFullPath(pPercorso);
            if (!pCompleto.StartsWith(pRadice, StringComparison.OrdinalIgnoreCase))
            {
                throw new Exception("Percorso Limbo non valido: " + pNome);
            }
            return pPercorso;
        }

        #endregion
    }
}
