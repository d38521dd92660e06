/*
 * Turns a launch request into a CosmoManager.AddEmbedded call, taking the values either by
 * position from the inherited _arguments array or from frmCosmo. StartMe() traces every argument
 * with the two password positions masked. It then either opens frmCosmo when fewer than 13
 * arguments arrive, or copies positions 1 to 12 into the static fields, joins anything from
 * position 13 on into the options and forwards everything to the thirteen-parameter StartMe. That
 * overload builds a UserSession and a Service-mode ConfigInfo, stores the ConfigInfo in the call
 * context under "ConfigInfo", refuses the program "baggdos", and then calls AddEmbedded followed
 * by Remove.
 */
using System;
using System.Collections.Generic;
using System.Text;
using VALLAREX.Utils.Trace;
using VALLAREX.Utils.Configuration;
using VALLAREX.Configuration;
using VALLAREX.Configuration.Win32;

using VALLAREX.Cosmo.Interop;
using VALLAREX.Cosmo.SIORun;

using System.Runtime.Remoting.Messaging;

using System.Windows.Forms;

namespace VALLAREX.WginpixWrapper
{
    /// <summary>
    /// The static fields are filled only by the command-line path of StartMe(); the form path
    /// passes its values straight to the overload, which reads none of these fields.
    /// </summary>
    public class runCosmo : VALLAREXRunApplication
    {
        #region --------------- Definizioni parametri
        #region --------------- Parametri mandatory

        /// <summary>
        /// 1)numero minimo di parametri per esecuzione senza videata iniziale.
        /// </summary>
        private const int MIN_PARAMETER_NUM = 13;

        /// <summary>
        /// chiaveprodottobpoint 2)
        /// </summary>
        public static StringBuilder _chiaveprodottobpoint;
        /// <summary>
        /// anno 3)
        /// </summary>
        public static Int16 _anno;
        /// <summary>
        /// operatore 4)
        /// </summary>
        public static StringBuilder _operatore;
        /// <summary>
        /// password 5)
        /// </summary>
        public static StringBuilder _password;
        /// <summary>
        /// Trademark 6)
        /// </summary>
        public static StringBuilder _Trademark;
        /// <summary>
        /// da inizializzare nel main prima di chiamare StartMe 7)
        /// </summary>
        public static StringBuilder _PathSis;
        /// <summary>
        /// modulo 12)
        /// </summary>
        public static StringBuilder _modulo;
        /// <summary>
        /// programma 13)
        /// </summary>
        public static StringBuilder _programma;

        /// <summary>
        /// opzionali 14)
        /// </summary>
        public static StringBuilder _opzionali;

        /// <summary>
        /// servername 8)
        /// </summary>
        public static StringBuilder _servername;
        /// <summary>
        /// port 9)
        /// </summary>
        public static StringBuilder _port;
        /// <summary>
        /// login 10)
        /// </summary>
        public static StringBuilder _username;
        /// <summary>
        /// pwd 11)
        /// </summary>
        public static StringBuilder _pwd;

#endregion
        #endregion


        /// <summary>
        /// Runs once, before the first runCosmo is created or a static member is used, and only
        /// echoes CosmoManager._cosmoIsRunning to the console.
        /// </summary>
        static runCosmo()
        {
            bool isRunning = CosmoManager._cosmoIsRunning;
            System.Console.WriteLine(isRunning);
        }

        #region --------------- Operazioni
        /// <summary>
        /// StartMe
        /// </summary>
        public override void StartMe()
        {
            using (TraceContext tc = new TraceContext())
            {
                // Every argument is traced before any parsing, with the password positions masked.
                tc.TraceMessage("Length=" + _arguments.Length);
                // i tracks the array index, so positions 4 and 10, which the parser below reads as
                // the password and pwd, are printed as ***.
                int i = 0;
                foreach (string var in _arguments)
                {
                    tc.TraceMessage(i + "=" + ((i == 4 || i == 10) ? "***" : var));
                    i++;
                }

                // The threshold is 13 because indices 0 through 12 are all read below; with, say,
                // 12 arguments the form opens instead and Application.Run blocks until it closes.
                if (_arguments.Length < MIN_PARAMETER_NUM)
                {
                    //---------------------- sengono passati pocchi parametri si pubblicane le videate iniziali
                    System.Windows.Forms.Application.Run(new VALLAREX.WginpixWrapper.frmCosmo());
                }
                else
                {
                    // Index 0 is skipped. Each number in the field comments is one more than the
                    // index read, e.g. _anno "3)" comes from index 2 and _programma "13)" from
                    // index 12.
                    int index = 1;
                    _chiaveprodottobpoint = new StringBuilder(_arguments[index]);
                    index ++;
                    // Int16.Parse throws on text or on values past 32767, and because this runs
                    // outside the try below, that exception leaves StartMe() without reaching
                    // ExceptionHandler.
                    _anno = Int16.Parse(_arguments[index]);
                    index ++;
                    _operatore = new StringBuilder(_arguments[index]);
                    index ++;
                    _password = new StringBuilder(_arguments[index]);
                    index ++;

                    _Trademark = new StringBuilder(_arguments[index]);
                    index ++;
                    _PathSis = new StringBuilder(_arguments[index]);
                    index ++;

                    _servername = new StringBuilder(_arguments[index]);
                    index++;
                    _port = new StringBuilder(_arguments[index]);
                    index++;
                    _username = new StringBuilder(_arguments[index]);
                    index++;
                    // The literal "emptypwd" becomes an empty password; any other value, including
                    // an empty argument, is kept as given.
                    string localpwd = _arguments[index];
                    if (localpwd == "emptypwd")
                    {
                        localpwd = string.Empty;
                    }
                    _pwd = new StringBuilder(localpwd);
                    
                    index++;
                    _modulo = new StringBuilder(_arguments[index]);
                    index ++;
                    _programma = new StringBuilder(_arguments[index]);

                    _opzionali = new StringBuilder("");
                    if (_arguments.Length > MIN_PARAMETER_NUM )
                    {
                        // Joins the extra arguments with single spaces and then strips every
                        // double quote: "a" followed by "\"b c\"" gives a b c. A leading empty
                        // argument adds nothing, because a space is added only once lall is
                        // non-empty.
                        string lall = String.Empty;
                        for (int j = MIN_PARAMETER_NUM ; j < _arguments.Length; j++)
                        {
                            if (!lall.Equals(String.Empty))
                            {
                                lall += " ";
                            }
                            lall += _arguments[j];
                        }
                        _opzionali = new StringBuilder(lall);
                        _opzionali = _opzionali.Replace("\"", "");                        
                    }

                    // Only the forwarding call is guarded; failures from the overload, already
                    // traced and rethrown there, end up in ExceptionHandler.Handle here.
                    try
                    {
                        tc.TraceMessage("_anno" + _anno + " _operatore=" + _operatore + " _password=***" +
                        " _trademark=" + _Trademark + " _pathsis=" + _PathSis +
                        " _modulo=" + _modulo + " _programma=" + _programma + " _opzionali=" + _opzionali);

                        StartMe(_chiaveprodottobpoint, _anno, _operatore, _password, _Trademark, _PathSis, _servername, _port, _username, _pwd, _modulo, _programma, _opzionali);
                    }
                    catch (Exception ex)
                    {
                        VALLAREX.Cosmo.Components.ExceptionHandler.Handle(ex);
                    }
                }

            }
        }

        /// <summary>
        /// StartMe
        /// </summary>
        /// <param name="pChiaveProdottoBpoint">chiave univoca prodotto bpoint</param>
        /// <param name="pAnno">anno</param>
        /// <param name="pOperatore">operatore</param>
        /// <param name="pPassword">password</param>
        /// <param name="pTrademark">trademark</param>
        /// <param name="pPathsis">pathsis</param>
        /// <param name="pModulo">modulo</param>
        /// <param name="pProgramma">programma</param>
        /// <param name="pOpzionali">opzionali</param>
        public void StartMe(StringBuilder pChiaveProdottoBpoint, Int16 pAnno, StringBuilder pOperatore, StringBuilder pPassword, StringBuilder pTrademark,
                    StringBuilder pPathsis, 
                    StringBuilder pserver, StringBuilder pport, StringBuilder pusername, StringBuilder ppwd,
                    StringBuilder pModulo, StringBuilder pProgramma, StringBuilder pOpzionali)
        {
            using (TraceContext tc = new TraceContext())
            {
                try
                {
                    tc.TraceMessage(
                        "ChiaveProdottoBpoint=" + pChiaveProdottoBpoint?.ToString() +
                        " pAnno=" + pAnno + " pOperatore=" + pOperatore + " pPassword=***" +
                        " pTrademark=" + pTrademark + " pPathsis=" + pPathsis + " pserver=" + pserver +
                        " pport="  + pport + " pusername="  + pusername + " ppwd=***" +
                        " pModulo=" + pModulo + " pProgramma=" + pProgramma + " pOpzionali=" + pOpzionali);

                    StringBuilder work_directory = new StringBuilder();
                    // The session carries trademark, system path, operator and operator password;
                    // year, module, program and options go to AddEmbedded as separate arguments.
                    UserSession session = new UserSession();
                    session.Trademark = pTrademark.ToString();
                    session.Pathsys = pPathsis.ToString();
                    session.Operator = pOperatore.ToString();
                    session.OperatorPwd = pPassword.ToString();

                    ConfigInfo configinfo = new ConfigInfo();
                    // Service mode is set for every call; the server, port, login and pwd passed
                    // in are all stored on this object.
                    configinfo.AccessModeFromClient = AccessModeFromClient.Service;
                    
                    configinfo.CobolServerName = pserver.ToString();
                    int localport = 0;
                    // On failure TryParse leaves 0 in localport, but the throw means that value is
                    // never used: "2000" gives 2000, while "abc" throws, and the catch below
                    // traces and rethrows it.
                    bool conv = Int32.TryParse(pport.ToString(), out localport);
                    if (!conv)
                    {
                        throw new Exception("Ipossibile trasofrmare " + pport.ToString() + " in un numero intero");
                    }
                    configinfo.CobolServicePort = localport;
                    configinfo.Login = pusername.ToString();
                    configinfo.Pwd = ppwd.ToString();
                    configinfo.Tipo = "bpoint";
                    configinfo.ChiaveProdottoBpoint = pChiaveProdottoBpoint.ToString();

                    // Set before AddEmbedded, so the value is already in the logical call context
                    // for that call and for later calls on this thread that read "ConfigInfo".
                    CallContext.SetData("ConfigInfo", configinfo);
                    
                    //Forziamo il lancio parallelo dei software

                    if (pProgramma.ToString() == "baggdos")
                    {
                        // An exact, case-sensitive match on "baggdos" shows the error and returns
                        // without adding anything, but the ConfigInfo stored above stays in the
                        // call context.
                        MessageBox.Show(Locale.RUNCOSMO_MBX_ERRBAGGDOS,
                            "",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                        
                        return;
                    }

                    CosmoManager.AddEmbedded(session, pModulo.ToString(), pProgramma.ToString(), pOpzionali.ToString(), null, pAnno);
                    
                    // Reached only if AddEmbedded returns without throwing; module and program are
                    // passed here as StringBuilders, not the strings used for the add.
                    CosmoManager.Remove(pModulo, pProgramma);

                }
                catch (Exception ex)
                {
                    // throw; keeps the original stack trace, so the command-line path's
                    // ExceptionHandler sees the real failure point, while frmCosmo has no catch of
                    // its own.
                    tc.TraceError(ex);
                    throw;
                }
            }
        }
        #endregion
    }
}
