/*
 * Drives the client-side limbo panel from a host command, choosing one of seven operations by the
 * lowercased pLimboOperation text. Codes #01#, #03#, #04# and #05# pass the source path, local XML
 * path and checksum to SIOConverter.ConvertLimboFile and obtain a render used as SispacMainRender.
 * They copy situation lines, position information and concentrator flag from pParameter into the
 * render and SIOParameter, then call LimboAcceptEvolution (#01#, #03#) or VisualizzaLimbo (#04#,
 * #05#). Only LimboAcceptEvolution output is written back, into pParameter slots 3 and 4 and, for
 * a #& answer, the operation result. Codes #02#, #06# and #07# call ChiudiLimbo, DisabilitaLimbo
 * or AbilitaLimbo and show any exception in a message box.
 */
using System;
using VALLAREX.SIO.Client.Libraries;
using VALLAREX.SIO.Client.Libraries.Delegates;
using VALLAREX.SIO.Client.Libraries.Messages;
using VALLAREX.SIO.Client.Libraries.Windows.Forms;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Render;
using VALLAREX.SIO.Client.Libraries.Utilities;
using System.Collections;
using System.Windows.Forms;
using System.Xml.Xsl;
using VALLAREX.SIO.Client.Libraries.Delegates.Wkiw32Event;
using VALLAREX.Windows.Forms;
using System.Resources;

namespace VALLAREX.SIO.Client.Operation
{
    /// <summary>
    /// Each matched branch assigns fresh _layout, _render and _result values before using them.
    /// </summary>
    public class LimboEvolution : Operation 
    {
        /// <summary>
        /// This pParameter slot holds position information on input; after LimboAcceptEvolution the
        /// same slot is overwritten with the returned form name.
        /// </summary>
        protected const int INFO_POSIZIONE_LIMBO = 4;
        /// <summary>
        /// This slot holds the situation description, which is split into ten 40-character lines.
        /// </summary>
        protected const int INFO_POSIZIONE_LIMBO_DESC = 9;

        /// <summary>
        /// These codes are compared against the lowercased pLimboOperation. They contain no
        /// letters, so only an exact #nn# text matches, with no trimming of spaces.
        /// </summary>
        protected const string APRI_LIMBO = "#01#";
        protected const string CHIUDI_LIMBO = "#02#";
        protected const string APRI_LIMBO_SENZA_VISUALIZZARE_MENU = "#03#";
        protected const string VISUALIZZA_LIMBO_CON_MENU = "#04#";
        protected const string VISUALIZZA_LIMBO_SENZA_MENU = "#05#";
        protected const string DISABILITA_LIMBO = "#06#";
        protected const string ABILITA_LIMBO = "#07#";


        public LimboEvolution()
        {

        }

        public override IOperationResult ExecuteCommand(IOperationMessage pMessage) 
        {
            // The timer is stopped only when it exists and is running. This happens before the
            // code is examined, so even an unrecognised code stops it.
            if((_displayTimer != null) && (_displayTimer.Enabled)) _displayTimer.Stop();

            // The form name and length come back by reference from LimboAcceptEvolution or
            // VisualizzaLimbo; they stay empty and 0 for #02#, #06# and #07#.
            string pLimboForm = "";
            int pLimboForm_len = 0;
            
            // prendo il path dell'applicativo
            string pathApp;
            // The source of the limbo file is under the application path in graphic mode and under
            // the local path otherwise; the XML copy is always under the local path.
            if (SIOParameter.IsGraphic)
            {
                pathApp = SIOParameter.PathApplicativo;
            }
            else
            {
                pathApp = SIOParameter.PathLocale;
            }
            
            // No extension is added to the source name; only the local copy gets .xml.
            string limboPathNome = pathApp + @"\" + (string)pMessage.GetParameter("pLimboPathName").Value;
            limboPathNome = limboPathNome.Replace(@"/", @"\");

            //costurisco il path locale + parametro bufPercorsoRicercaLimbo
            String limboPathNomeLocale = SIOParameter.PathLocale + @"\" + (string)pMessage.GetParameter("pLimboPathName").Value + ".xml";
            // For example, pLimboPathName lmb/menu1 with local path C:\loc gives C:\loc\lmb\menu1
            // as source in non-graphic mode and C:\loc\lmb\menu1.xml locally. Slashes become
            // backslashes only after joining, so slashes in the base paths are converted too.
            limboPathNomeLocale = limboPathNomeLocale.Replace(@"/", @"\");
            
            byte[] limboCheckSum = (byte[])pMessage.GetParameter("pLimboChecksum").Value;
            // Quadri states and changes are converted for every operation before the code is
            // checked, so any exception from these conversions also stops #02#, #06# and #07#.
            StateQuadro[] limboQuadri = SIOConverter.ConvertStateQuadriList((byte[])pMessage.GetParameter("pLimboQuardi").Value); 
            LimboChanges[] limboVar = SIOConverter.ConvertLimboChangesList((byte[])pMessage.GetParameter("pLimboVar").Value); 
            
            
            // #01# prepares the local XML, loads the situation data and accepts the evolution with
            // the trailing flag true.
            if (((string)pMessage.GetParameter("pLimboOperation").Value).ToLower().Equals(APRI_LIMBO))
            {
                // This runs before the render is obtained and before limboPathNomeLocale is handed
                // to LimboAcceptEvolution.
                SIOConverter.ConvertLimboFile(limboPathNome, limboPathNomeLocale, (byte[])pMessage.GetParameter("pLimboChecksum").Value);

                // RenderFactory supplies the render for a fresh project layout. Each later cast to
                // SispacMainRender throws InvalidCastException if it is another render type.
                _layout = new SispacLayout(_project, "SispacRender", String.Empty, null);
                _render = RenderFactory.GetRender(_layout);

                // pParameter is both input and output. The situation block is read only when the
                // array has more than 9 + TestSioEndCall entries; if that call yields 0, indexes 0
                // to 9 must exist.
                Array checkParameter = (Array)pMessage.GetParameter("pParameter").Value;

                //36010-Situazione
                if (checkParameter.Length > INFO_POSIZIONE_LIMBO_DESC + Utils.TestSioEndCall(checkParameter))
                {
                    //------------------------------------------------
                    //36007 - Recupero le info posizione
                    //------------------------------------------------
                    String sitInfoLimbo = Utils.BAToString((byte[])checkParameter.GetValue(INFO_POSIZIONE_LIMBO));

                    //------------------------------------------------
                    //36010 - Recupero la descrizione situazione limbo
                    //------------------------------------------------
                    bool[] resti10 = new bool[1];
                    
                    // GetValue returns the stored byte array itself, so zero bytes are turned into
                    // spaces inside the caller's buffer, not in a copy.
                    byte[] mybA3 = (byte[])checkParameter.GetValue(INFO_POSIZIONE_LIMBO_DESC);
                    for (int i = 0; i < mybA3.Length; i++)
                    {
                        if (mybA3[i] ==0)
                            mybA3[i] = (byte)' ';
                    }
                    
                    String sitDescrLimbo = Utils.BAToString(mybA3, resti10);

                    ArrayList listLimboPos = new ArrayList();
                    // An empty description leaves the list empty, so Situazione becomes an empty
                    // list. It is null only when pParameter is too short to hold slot 9.
                    if (!sitDescrLimbo.Equals(String.Empty))
                    {
                        String stringaRecuperata = String.Empty;
                        for (int i = 0; i < 10; i++)
                        {
                            stringaRecuperata = sitDescrLimbo.Substring(40 * i, 40);
                            listLimboPos.Add(stringaRecuperata);
                        }
                    }

                    //rimozione delle linee vuote in fondo 
                    int val10 = listLimboPos.Count - 1;
                    for (int i = val10; i >= 0; i--)
                    {
                        if (!listLimboPos[i].ToString().Trim().Equals(String.Empty))
                        {   
                            break;
                        }
                        else
                        {
                            listLimboPos.RemoveAt(i);
                        }
                    }

                    // rimozione delle linee vuote in testa
                    val10 = listLimboPos.Count;
                    for (int i = 1; i < val10; i--, val10--, i++)
                    {
                        if (!listLimboPos[i].ToString().Trim().Equals(String.Empty))
                        {
                            break;
                        }
                        else
                        {
                            listLimboPos.RemoveAt(i);
                        }
                    }
                    
                    //ricostituisco la descrizione della situazione e informazioni posizione
                    ((SispacMainRender)_render).Situazione = listLimboPos;
                    ((SispacMainRender)_render).InfoPosizioneLimbo = sitInfoLimbo;
                }
                else
                {
                    ((SispacMainRender)_render).Situazione = null;
                }


                // The flag is read only when the count is exactly 11 + TestSioEndCall; with any
                // other count SIOParameter.ConcentratoreLimbo keeps its previous value.
                if (checkParameter.Length == 11 + Utils.TestSioEndCall(checkParameter) )
                {
                    //------------------------------------------------
                    //36011 - Informazioni su attivazione concentratore
                    //------------------------------------------------

                    bool[] restiAttivaConc = new bool[1];
                    // The value is trimmed before comparing, so "S " counts as S. Any other text,
                    // including a lowercase s, sets the flag false.
                    String strAttivaConc = Utils.BAToString((byte[])checkParameter.GetValue(10), restiAttivaConc).Trim();

                    // Because of the false default, the flag is always written whenever this block
                    // runs.
                    bool attivaConc = false;
                    if (strAttivaConc.Equals("S"))
                    {
                        attivaConc = true;
                    }


                    //salvo in una variabile nel parametro questo valore
                    SIOParameter.ConcentratoreLimbo = attivaConc;


                }

                // These are passed by reference so the render can fill them. They reach the caller
                // only when the form name comes back as #&.
                String limboGuidPlaceHldr = "";
                String limboIndPosizHldr = "";
                
                //finalmente evolvo il limbo
                ((SispacMainRender)_render).LimboAcceptEvolution(limboPathNomeLocale, ref pLimboForm, ref pLimboForm_len, limboQuadri, limboVar, ref limboGuidPlaceHldr, ref limboIndPosizHldr, true); 
                
                
                
                // The result is created only after LimboAcceptEvolution returns. If that call
                // throws, the exception propagates out with slots 3 and 4 unchanged.
                _result = new OperationResult();

                checkParameter.SetValue(Utils.StringToBA(pLimboForm), INFO_POSIZIONE_LIMBO);
                // Slot 3 gets the form name's length as a 4-byte IntToBA value, replacing whatever
                // byte array the slot held.
                checkParameter.SetValue(Utils.IntToBA(pLimboForm_len, 4), 3);

                // For #& the result is a two-item list, limboGuidPlaceHldr then limboIndPosizHldr;
                // for any other form name Result is left unset.
                if (pLimboForm.ToLower().Equals(@"#&"))
                {
                    ArrayList res = new ArrayList();
                    res.Add(limboGuidPlaceHldr);
                    res.Add(limboIndPosizHldr);
                    _result.Result = res;
                }

            }
            else if (((string)pMessage.GetParameter("pLimboOperation").Value).ToLower().Equals(CHIUDI_LIMBO))
            {
                // In #02#, exceptions from building the render or from ChiudiLimbo are shown in a
                // message box and not rethrown, so the call still returns a new result.
                try
                {
                    _layout = new SispacLayout(_project, "SispacRender", String.Empty, null);
                    _render = RenderFactory.GetRender(_layout);

                    ((SispacMainRender)_render).ChiudiLimbo();
                }
                catch (Exception e)
                {
                    // e.ToString() shows the exception type, message and stack trace to the user.
                    System.Windows.Forms.MessageBox.Show(e.ToString(), "Chiudi limbo");
                }
                
                // This is assigned after the try block, so it runs whether or not closing
                // succeeded.
                _result = new OperationResult();
            }
            else if (((string)pMessage.GetParameter("pLimboOperation").Value).ToLower().Equals(APRI_LIMBO_SENZA_VISUALIZZARE_MENU))
            {
                // #03# takes the same steps as #01#; only the trailing flag given to
                // LimboAcceptEvolution differs, false here.
                SIOConverter.ConvertLimboFile(limboPathNome, limboPathNomeLocale, (byte[])pMessage.GetParameter("pLimboChecksum").Value);

                _layout = new SispacLayout(_project, "SispacRender", String.Empty, null);
                _render = RenderFactory.GetRender(_layout);

                // This uses the same length test as #01#: more than 9 + TestSioEndCall entries are
                // needed to read slots 4 and 9.
                Array checkParameter = (Array)pMessage.GetParameter("pParameter").Value;

                //36010-Situazione
                if (checkParameter.Length > INFO_POSIZIONE_LIMBO_DESC + Utils.TestSioEndCall(checkParameter))
                {
                    //------------------------------------------------
                    //36007 - Recupero le info posizione
                    //------------------------------------------------
                    String sitInfoLimbo = Utils.BAToString((byte[])checkParameter.GetValue(INFO_POSIZIONE_LIMBO));

                    //------------------------------------------------
                    //36010 - Recupero la descrizione situazione limbo
                    //------------------------------------------------
                    bool[] resti10 = new bool[1];
                    
                    // As in #01#, zero bytes become spaces in the caller's own slot-9 array.
                    byte[] mybA3 = (byte[])checkParameter.GetValue(INFO_POSIZIONE_LIMBO_DESC);
                    for (int i = 0; i < mybA3.Length; i++)
                    {
                        if (mybA3[i] ==0)
                            mybA3[i] = (byte)' ';
                    }
                    
                    String sitDescrLimbo = Utils.BAToString(mybA3, resti10);

                    ArrayList listLimboPos = new ArrayList();
                    if (!sitDescrLimbo.Equals(String.Empty))
                    {
                        String stringaRecuperata = String.Empty;
                        for (int i = 0; i < 10; i++)
                        {
                            // The description must be at least 400 characters, ten lines of 40.
                            stringaRecuperata = sitDescrLimbo.Substring(40 * i, 40);
                            listLimboPos.Add(stringaRecuperata);
                        }
                    }

                    //rimozione delle linee vuote in fondo 
                    int val10 = listLimboPos.Count - 1;
                    // Trailing whitespace-only lines are dropped, stopping at the last non-blank
                    // line.
                    for (int i = val10; i >= 0; i--)
                    {
                        if (!listLimboPos[i].ToString().Trim().Equals(String.Empty))
                        {   
                            break;
                        }
                        else
                        {
                            listLimboPos.RemoveAt(i);
                        }
                    }

                    // rimozione delle linee vuote in testa
                    val10 = listLimboPos.Count;
                    for (int i = 1; i < val10; i--, val10--, i++)
                    {
                        if (!listLimboPos[i].ToString().Trim().Equals(String.Empty))
                        {
                            break;
                        }
                        else
                        {
                            listLimboPos.RemoveAt(i);
                        }
                    }
                    
                    //ricostituisco la descrizione della situazione e informazioni posizione
                    ((SispacMainRender)_render).Situazione = listLimboPos;
                    ((SispacMainRender)_render).InfoPosizioneLimbo = sitInfoLimbo;
                }
                else
                {
                    ((SispacMainRender)_render).Situazione = null;
                }


                // The concentrator flag is set only for an exact count of 11 + TestSioEndCall, as
                // in #01#.
                if (checkParameter.Length == 11 + Utils.TestSioEndCall(checkParameter) )
                {
                    //------------------------------------------------
                    //36011 - Informazioni su attivazione concentratore
                    //------------------------------------------------

                    bool[] restiAttivaConc = new bool[1];
                    String strAttivaConc = Utils.BAToString((byte[])checkParameter.GetValue(10), restiAttivaConc).Trim();

                    bool attivaConc = false;
                    if (strAttivaConc.Equals("S"))
                    {
                        attivaConc = true;
                    }


                    //salvo in una variabile nel parametro questo valore
                    SIOParameter.ConcentratoreLimbo = attivaConc;


                }

                
                String limboGuidPlaceHldr = "";
                String limboIndPosizHldr = "";
                
                //finalmente evolvo il limbo
                ((SispacMainRender)_render).LimboAcceptEvolution(limboPathNomeLocale, ref pLimboForm, ref pLimboForm_len, limboQuadri, limboVar, ref limboGuidPlaceHldr, ref limboIndPosizHldr, false); 
                
                
                
                _result = new OperationResult();

                // Results are written back exactly as in #01#: the form name into slot 4 and its
                // 4-byte length into slot 3.
                checkParameter.SetValue(Utils.StringToBA(pLimboForm), INFO_POSIZIONE_LIMBO);
                checkParameter.SetValue(Utils.IntToBA(pLimboForm_len, 4), 3);

                // The placeholders are returned only for the #& answer.
                if (pLimboForm.ToLower().Equals(@"#&"))
                {
                    ArrayList res = new ArrayList();
                    res.Add(limboGuidPlaceHldr);
                    res.Add(limboIndPosizHldr);
                    _result.Result = res;
                }
            
            }
            else if (((string)pMessage.GetParameter("pLimboOperation").Value).ToLower().Equals(VISUALIZZA_LIMBO_CON_MENU))
            {
                // #04# does the same preparation as #01#, then calls VisualizzaLimbo with flag
                // true. Its form name, length and placeholders are not written back, so slots 3
                // and 4 keep their input.
                SIOConverter.ConvertLimboFile(limboPathNome, limboPathNomeLocale, (byte[])pMessage.GetParameter("pLimboChecksum").Value);

                _layout = new SispacLayout(_project, "SispacRender", String.Empty, null);
                _render = RenderFactory.GetRender(_layout);

                // Slot 9 is still altered in place by the zero-to-space pass below, even though
                // nothing else is returned.
                Array checkParameter = (Array)pMessage.GetParameter("pParameter").Value;

                //36010-Situazione
                if (checkParameter.Length > INFO_POSIZIONE_LIMBO_DESC + Utils.TestSioEndCall(checkParameter))
                {
                    //------------------------------------------------
                    //36007 - Recupero le info posizione
                    //------------------------------------------------
                    String sitInfoLimbo = Utils.BAToString((byte[])checkParameter.GetValue(INFO_POSIZIONE_LIMBO));

                    //------------------------------------------------
                    //36010 - Recupero la descrizione situazione limbo
                    //------------------------------------------------
                    bool[] resti10 = new bool[1];
                    
                    byte[] mybA3 = (byte[])checkParameter.GetValue(INFO_POSIZIONE_LIMBO_DESC);
                    for (int i = 0; i < mybA3.Length; i++)
                    {
                        if (mybA3[i] ==0)
                            mybA3[i] = (byte)' ';
                    }
                    
                    String sitDescrLimbo = Utils.BAToString(mybA3, resti10);

                    ArrayList listLimboPos = new ArrayList();
                    // An empty description gives an empty Situazione list rather than null.
                    if (!sitDescrLimbo.Equals(String.Empty))
                    {
                        String stringaRecuperata = String.Empty;
                        for (int i = 0; i < 10; i++)
                        {
                            // The text is split into ten fixed 40-character lines; a shorter
                            // non-empty description throws here, as in the accept branches.
                            stringaRecuperata = sitDescrLimbo.Substring(40 * i, 40);
                            listLimboPos.Add(stringaRecuperata);
                        }
                    }

                    //rimozione delle linee vuote in fondo 
                    int val10 = listLimboPos.Count - 1;
                    for (int i = val10; i >= 0; i--)
                    {
                        if (!listLimboPos[i].ToString().Trim().Equals(String.Empty))
                        {   
                            break;
                        }
                        else
                        {
                            listLimboPos.RemoveAt(i);
                        }
                    }

                    // rimozione delle linee vuote in testa
                    val10 = listLimboPos.Count;
                    for (int i = 1; i < val10; i--, val10--, i++)
                    {
                        if (!listLimboPos[i].ToString().Trim().Equals(String.Empty))
                        {
                            break;
                        }
                        else
                        {
                            listLimboPos.RemoveAt(i);
                        }
                    }
                    
                    //ricostituisco la descrizione della situazione e informazioni posizione
                    ((SispacMainRender)_render).Situazione = listLimboPos;
                    ((SispacMainRender)_render).InfoPosizioneLimbo = sitInfoLimbo;
                }
                else
                {
                    ((SispacMainRender)_render).Situazione = null;
                }


                // Concentrator flag handling matches #01#: an exact count check, a trimmed slot
                // 10, and true only for S.
                if (checkParameter.Length == 11 + Utils.TestSioEndCall(checkParameter) )
                {
                    //------------------------------------------------
                    //36011 - Informazioni su attivazione concentratore
                    //------------------------------------------------

                    bool[] restiAttivaConc = new bool[1];
                    String strAttivaConc = Utils.BAToString((byte[])checkParameter.GetValue(10), restiAttivaConc).Trim();

                    bool attivaConc = false;
                    if (strAttivaConc.Equals("S"))
                    {
                        attivaConc = true;
                    }


                    //salvo in una variabile nel parametro questo valore
                    SIOParameter.ConcentratoreLimbo = attivaConc;


                }
                
                // These are passed by reference to VisualizzaLimbo, but their values are not used
                // afterwards.
                String limboGuidPlaceHldr = "";
                String limboIndPosizHldr = "";

                //finalmente evolvo il limbo
                ((SispacMainRender)_render).VisualizzaLimbo(limboPathNomeLocale, ref pLimboForm, ref pLimboForm_len, limboQuadri, limboVar, ref limboGuidPlaceHldr, ref limboIndPosizHldr, true);
                
                // The result carries no Result value for the display codes.
                _result = new OperationResult();
            }
            else if (((string)pMessage.GetParameter("pLimboOperation").Value).ToLower().Equals(VISUALIZZA_LIMBO_SENZA_MENU))
            {
                // #05# is identical to #04#, except that VisualizzaLimbo receives false.
                SIOConverter.ConvertLimboFile(limboPathNome, limboPathNomeLocale, (byte[])pMessage.GetParameter("pLimboChecksum").Value);

                _layout = new SispacLayout(_project, "SispacRender", String.Empty, null);
                _render = RenderFactory.GetRender(_layout);

                // The slot layout is the same as for #01#: slot 4 holds position, slot 9 the
                // description and slot 10 the concentrator flag.
                Array checkParameter = (Array)pMessage.GetParameter("pParameter").Value;

                //36010-Situazione
                if (checkParameter.Length > INFO_POSIZIONE_LIMBO_DESC + Utils.TestSioEndCall(checkParameter))
                {
                    //------------------------------------------------
                    //36007 - Recupero le info posizione
                    //------------------------------------------------
                    String sitInfoLimbo = Utils.BAToString((byte[])checkParameter.GetValue(INFO_POSIZIONE_LIMBO));

                    //------------------------------------------------
                    //36010 - Recupero la descrizione situazione limbo
                    //------------------------------------------------
                    bool[] resti10 = new bool[1];
                    
                    // The same in-place zero-to-space replacement is applied to the caller's
                    // slot-9 array.
                    byte[] mybA3 = (byte[])checkParameter.GetValue(INFO_POSIZIONE_LIMBO_DESC);
                    for (int i = 0; i < mybA3.Length; i++)
                    {
                        if (mybA3[i] ==0)
                            mybA3[i] = (byte)' ';
                    }
                    
                    String sitDescrLimbo = Utils.BAToString(mybA3, resti10);

                    ArrayList listLimboPos = new ArrayList();
                    if (!sitDescrLimbo.Equals(String.Empty))
                    {
                        String stringaRecuperata = String.Empty;
                        for (int i = 0; i < 10; i++)
                        {
                            // The text is split into ten 40-character lines, so 400 characters are
                            // required.
                            stringaRecuperata = sitDescrLimbo.Substring(40 * i, 40);
                            listLimboPos.Add(stringaRecuperata);
                        }
                    }

                    //rimozione delle linee vuote in fondo 
                    int val10 = listLimboPos.Count - 1;
                    // Trailing blank lines are removed, from the end back to the last line with
                    // text.
                    for (int i = val10; i >= 0; i--)
                    {
                        if (!listLimboPos[i].ToString().Trim().Equals(String.Empty))
                        {   
                            break;
                        }
                        else
                        {
                            listLimboPos.RemoveAt(i);
                        }
                    }

                    // rimozione delle linee vuote in testa
                    val10 = listLimboPos.Count;
                    for (int i = 1; i < val10; i--, val10--, i++)
                    {
                        if (!listLimboPos[i].ToString().Trim().Equals(String.Empty))
                        {
                            break;
                        }
                        else
                        {
                            listLimboPos.RemoveAt(i);
                        }
                    }
                    
                    //ricostituisco la descrizione della situazione e informazioni posizione
                    ((SispacMainRender)_render).Situazione = listLimboPos;
                    ((SispacMainRender)_render).InfoPosizioneLimbo = sitInfoLimbo;
                }
                else
                {
                    ((SispacMainRender)_render).Situazione = null;
                }


                // Any other count leaves SIOParameter.ConcentratoreLimbo unchanged.
                if (checkParameter.Length == 11 + Utils.TestSioEndCall(checkParameter) )
                {
                    //------------------------------------------------
                    //36011 - Informazioni su attivazione concentratore
                    //------------------------------------------------

                    bool[] restiAttivaConc = new bool[1];
                    String strAttivaConc = Utils.BAToString((byte[])checkParameter.GetValue(10), restiAttivaConc).Trim();

                    bool attivaConc = false;
                    if (strAttivaConc.Equals("S"))
                    {
                        attivaConc = true;
                    }


                    //salvo in una variabile nel parametro questo valore
                    SIOParameter.ConcentratoreLimbo = attivaConc;


                }
                
                String limboGuidPlaceHldr = "";
                String limboIndPosizHldr = "";

                //finalmente evolvo il limbo
                ((SispacMainRender)_render).VisualizzaLimbo(limboPathNomeLocale, ref pLimboForm, ref pLimboForm_len, limboQuadri, limboVar, ref limboGuidPlaceHldr, ref limboIndPosizHldr, false);
                
                // Output values from VisualizzaLimbo are discarded here too.
                _result = new OperationResult();
            }
            else if (((string)pMessage.GetParameter("pLimboOperation").Value).ToLower().Equals(DISABILITA_LIMBO))
            {
                // #06# disables the panel, reporting any exception in a message box as #02# does.
                try
                {
                    _layout = new SispacLayout(_project, "SispacRender", String.Empty, null);
                    _render = RenderFactory.GetRender(_layout);

                    ((SispacMainRender)_render).DisabilitaLimbo();
                }
                catch (Exception e)
                {
                    System.Windows.Forms.MessageBox.Show(e.ToString(), "Disabilita Limbo");
                }
                
                // The result is returned even when DisabilitaLimbo failed, since the exception was
                // already caught.
                _result = new OperationResult();
            }
            else if (((string)pMessage.GetParameter("pLimboOperation").Value).ToLower().Equals(ABILITA_LIMBO))
            {
                // #07# enables the panel with the same catch-and-show handling.
                try
                {
                    _layout = new SispacLayout(_project, "SispacRender", String.Empty, null);
                    _render = RenderFactory.GetRender(_layout);

                    ((SispacMainRender)_render).AbilitaLimbo();
                }
                catch (Exception e)
                {
                    // Execution continues to the result after the message box is closed.
                    System.Windows.Forms.MessageBox.Show(e.ToString(), "Abilita Limbo");
                }
                
                _result = new OperationResult();
            }

            // For a code matching none of the seven, no branch assigns _result, so the value it
            // already held is returned.
            return _result;
        }

    }
}
