/*
 * Describes which phases a live patch needs, as a list of command tokens drawn from a fixed set of
 * known codes that the static constructor fills. The public factories pass a token array to the
 * private constructor, which runs pfnew. pfnew keeps only known tokens and falls back to FULL when
 * none remain. The Requires properties and MustExcutePhase answer by looking tokens up, and FULL
 * counts as a match for every one of them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable()]
    public class LivePatchType
    {
        public const string SERVER_COMPONENTS = "SC";
        public const string CLIENT_COMPONENTS = "CC";
        public const string PLUGIN = "PLUGIN";
        public const string FULL = "FULL";
        public const string DBCONV = "DBCONV";
        public const string INITDATA = "INITDATA";
        public const string MENU = "MENU";
        public const string MODPRA = "MODPRA";
        public const string COPYMANUAL = "COPYMANUAL";
        public const string NOTHING = "NOTHING";

        /// <summary>
        /// The whitelist that pfnew checks; tokens outside it are either rejected or dropped,
        /// depending on the factory.
        /// </summary>
        static ArrayList ms_KnownMkCommands;

        static LivePatchType()
        {
            ms_KnownMkCommands = new ArrayList();
            ms_KnownMkCommands.Add(SERVER_COMPONENTS);
            ms_KnownMkCommands.Add(CLIENT_COMPONENTS);
            ms_KnownMkCommands.Add(PLUGIN);
            ms_KnownMkCommands.Add(FULL);
            ms_KnownMkCommands.Add(DBCONV);
            ms_KnownMkCommands.Add(INITDATA);
            ms_KnownMkCommands.Add(MENU);
            ms_KnownMkCommands.Add(MODPRA);
            ms_KnownMkCommands.Add(COPYMANUAL);
            ms_KnownMkCommands.Add(NOTHING);
        }

        /// <summary>
        /// True when the given token was requested or FULL is present. For example, commands {MENU}
        /// give true for "MENU" and false for "SC".
        /// </summary>
        public bool MustExcutePhase(string pToken)
        {
            return mCommands.IndexOf(pToken) != -1 || mCommands.IndexOf(FULL) != -1;
        }

        public override string ToString()
        {

            return "RequiresClientRestart=" + RequiresClientRestart + " RequiresServerRestart=" + RequiresServerRestart + " RequiresMakeConv=" + RequiresMakeConv;
        }

        /// <summary>
        /// Joins the kept tokens in their input order, so input "SC|MENU" yields "SC MENU".
        /// </summary>
        public string GetSpaceSeparatedCommand()
        {
            List<string> lstr = new List<string>();
            foreach (object o in mCommands)
            {
                lstr.Add(o.ToString());
            }
            return String.Join(" ", lstr.ToArray());
        }

        /// <summary>
        /// Strict parsing: any unknown token throws. A null or empty input splits into one empty
        /// token, which is not a known code, so it throws too.
        /// </summary>
        public static LivePatchType CreateFromPipeSeparatedString(string pCommand)
        {
            if (pCommand == null)
                pCommand = "";
            return new LivePatchType(pCommand.Split('|'), false);
        }

        private void pfnew(string[] pCommands, bool pAllowUnkownTokens)
        {
            using (VALLAREX.Utils.Trace.TraceContext tc = new VALLAREX.Utils.Trace.TraceContext(TraceEventType.Information))
            {

                if (pCommands == null)
                {
                    pCommands = new string[0];
                }
                // Replaces the list set by the field initializer, so each call starts with no
                // commands.
                mCommands = new ArrayList();

                foreach (string token in pCommands)
                {
                    tc.TraceMessage("processing pCommand=" + token, TraceEventType.Information);
                    if (ms_KnownMkCommands.Contains(token))
                    {
                        tc.TraceMessage("Adding Command=" + token, TraceEventType.Information);
                        mCommands.Add(token);
                    }
                    else if (!pAllowUnkownTokens)
                        throw new InteropException("Il token di nome " + token + " non è conosciuto come comando valido per definire le caratteristiche di una LP di DS (verificare contenuto del file lpmanifest.txt)");
                }

                // When no known token survives, for example only unknown ones in lenient mode, the
                // list becomes FULL and all three Requires properties turn true. A list holding
                // only NOTHING is not empty, so it is kept as is and all three are false.
                if (mCommands.Count == 0)
                {
                    mCommands.Add(FULL);
                }
                
                foreach (string s in mCommands)
                {
                    tc.TraceMessage("command" + s);

                }
            }
        }
        /// <summary>
        /// Lenient parsing: unknown tokens are skipped without error, and a null array is treated
        /// as empty, so it yields FULL.
        /// </summary>
        public static LivePatchType CreateFromStringArray(string[] pCommands)
        {
            return new LivePatchType(pCommands, true );
        }

        private LivePatchType(string[] pCommands, bool pAllowUnkownTokens)
        {
            pfnew(pCommands, pAllowUnkownTokens);            
        }

        /// <summary>
        /// Leaves mCommands as the empty list from its initializer.
        /// </summary>
        private LivePatchType()
        {
        }

        private ArrayList mCommands = new ArrayList();
        public bool RequiresClientRestart
        {
            get
            {
                if (mCommands == null)
                    return false;
                return mCommands.IndexOf(CLIENT_COMPONENTS) != -1 || mCommands.IndexOf(FULL) != -1;
            }
        }
        
        public bool RequiresServerRestart
        {
            get {
                if (mCommands == null) return false;
                return mCommands.IndexOf(SERVER_COMPONENTS) != -1 || mCommands.IndexOf(FULL) != -1; 
            }
        }

        public bool RequiresMakeConv
        {
            get
            {
                if (mCommands == null) 
                    return false;
                // True for every known code except CLIENT_COMPONENTS, COPYMANUAL and NOTHING. For
                // example, {CC} alone needs a client restart but no MakeConv.
                return mCommands.IndexOf(SERVER_COMPONENTS) != -1 || mCommands.IndexOf(PLUGIN) != -1 ||
                       mCommands.IndexOf(FULL) != -1 || mCommands.IndexOf(DBCONV) != -1 || mCommands.IndexOf(INITDATA) != -1 ||
                       mCommands.IndexOf(MENU) != -1 || mCommands.IndexOf(MODPRA)!= -1;
            }
        }
    }
}
