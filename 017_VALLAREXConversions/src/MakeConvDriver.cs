/*
 * Holds the run options of the conversion process, parsed from its arguments. Create is the only
 * way to get an instance: it builds the live-patch type and the UI flag, then reads REMOTEMK and
 * FAKECALL, and then builds the ConfigDriver. Phase questions such as FULL are passed on to the
 * live-patch type. LivePatchUpdateExInfo reads the process command line itself rather than the
 * arguments given to Create.
 */
using System;
using System.Security.Cryptography;
using System.Diagnostics;
using VALLAREX.Cosmo.Interop;

namespace VALLAREX.Conversions
{
    public class MakeConvDriver
    {
        private bool m_IsRemoteMK = false;
        private bool m_IsFakeCall = false;
        private ConfigDriver m_ConfigDriver;
        private LivePatchType m_DSLivePatchType;
        //
        // questa classe serve a capire se MK sta girando con setup o no
        //
        private bool m_UserInteractionAllowed = false;
        /// <summary>
        /// True when UIALLOWED=TRUE was passed or when the FULL phase is selected.
        /// </summary>
        public bool UserInteractionAllowed {
            get {
                if (m_UserInteractionAllowed) return true;
                return MustExcutePhase("FULL");   // patch manuale forza mostra .netERROR su update instabile addso
            }
        }
        public bool IsFUllMK
        {
            get { return MustExcutePhase("FULL"); }
        }
        public bool IsRemoteMK
        {
            get { return m_IsRemoteMK; }
        }
        public bool IsFakeCall
        {
            get { return m_IsFakeCall; }
        }




        //
        // serve solo per conversioni che girano in webrequest (e quindi client), mostra le conversioni solo free
        public ConfigDriver ConfigDriver
        {
            get { return m_ConfigDriver; }
        }
        //
        // serve comunque perchè altre parti di conversione possono usare il servizio per i file (es per libreria tutta)
        public LivePatchUpdateExInfo LivePatchUpdateExInfo
        {
            // Scans the process arguments for the first one starting with DOCSTATUS=, which is
            // case-sensitive, unlike the other flags. It splits the rest on semicolons:
            // "DOCSTATUS=A;B;C" gives codSezione A, codTab B, codOggetto C. Fewer than three parts
            // throws IndexOutOfRangeException; with no such argument it returns null.
            get { 
                using(var tc=new Utils.Trace.TraceContext(TraceEventType.Information))
                {
                    tc.TraceMessage("Environment.GetCommandLineArgs().Length=" +Environment.GetCommandLineArgs().Length,TraceEventType.Information);
                    foreach (var x in Environment.GetCommandLineArgs())
                    {
                        tc.TraceMessage("process parameter=" + x, TraceEventType.Information);
                        if (x.StartsWith("DOCSTATUS="))
                        {
                            var lx=x.Substring("DOCSTATUS=".Length, x.Length - "DOCSTATUS=".Length);
                            tc.TraceMessage("lx=" + lx);
                            LivePatchUpdateExInfo ret = new LivePatchUpdateExInfo();
                            var s= lx.Split(';');
                            ret.codSezione = s[0];
                            ret.codTab = s[1];
                            ret.codOggetto = s[2];
                            return ret;
                        }
                    }
                    tc.TraceMessage("returns null", TraceEventType.Information);
                    return null;
                }
            }
        }

        private MakeConvDriver(){

        }
        private void pfSetupInstance(string[] pargs)
        {
            using (var tc = new Utils.Trace.TraceContext(TraceEventType.Information))
            {
                // The live-patch type is built from the same arguments. MustExcutePhase depends on
                // it being set here.
                m_DSLivePatchType = LivePatchType.CreateFromStringArray(pargs);
                tc.TraceMessage("m_DSLivePatchType=" + m_DSLivePatchType, TraceEventType.Information);
                foreach (var x in pargs)
                {
                    // Matched as a whole argument without regard to case, so "uiallowed=true" also
                    // enables interaction.
                    if (x.ToUpper() == "UIALLOWED=TRUE")
                    {
                        m_UserInteractionAllowed = true; break;
                    }
                }
            }
        }
        public LivePatchType LivePatchType
        {
            get { return m_DSLivePatchType; }
        }
        public bool MustExcutePhase(string pToken)
        {
            using (var tc = new Utils.Trace.TraceContext())
            {
                // Passes the phase question on to the live-patch type and traces the answer.
                var ret = m_DSLivePatchType.MustExcutePhase(pToken);
                tc.TraceMessage("pToken=" + pToken + " MustExcutePhase=" + ret, TraceEventType.Information);
                return ret;
            }
        }

        public static MakeConvDriver Create(string[] args)
        {
            MakeConvDriver ret = new MakeConvDriver();
            //
            // forse non serve allarmarsi se arriva più volte persistent=true
            ret.pfSetupInstance(args);
            //
            foreach (var x in args)
            {
                // Only exact whole arguments, compared without case, set these flags; any other
                // argument is ignored. Repeating a flag sets it again with no other effect.
                switch (x.ToUpper())
                {
                    case "REMOTEMK=TRUE":
                        ret.m_IsRemoteMK = true;
                        break;
                    //
                    case "FAKECALL=TRUE":
                        ret.m_IsFakeCall = true;
                        break;
                }
            }
            //
            ret.m_ConfigDriver = VALLAREX.Conversions.ConfigDriver.Create(args);
            return ret;
        }
    }
}
