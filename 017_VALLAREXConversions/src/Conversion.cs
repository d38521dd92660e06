/*
 * Base for the numbered conversions: it derives the target release from the class name, applies
 * that release's embedded delta scripts through DeltasManager and stores the reached version
 * through CosmoDB. A subclass gets its database handler and log either from the constructor or
 * later through CosmoInstance. The subclasses here open _SmartTransaction in their Update, call
 * UpdateViaEmbeddedDeltasScripts, which fills INTERN and NOTE, and then call base.Update to store
 * MAJOR, MINOR, BUILD, INTERN and NOTE.
 */
#region Using directives

using System;
using System.Resources;
using VALLAREX.DataAccess.Core;

#endregion

namespace VALLAREX.Conversions
{
    /// <summary>
    /// Classe astratta che descrive una generica convesione.
    /// </summary>
    public abstract class Conversion
    {
        //*****************************************************************************************
        //**                                  MEMBRI PRIVATI                                     **
        //***
        #region Membri privati

        private int m_MAJOR = Int32.MinValue;
        private int m_MINOR = Int32.MinValue;
        private int m_BUILD = Int32.MinValue;


        #endregion


        //*****************************************************************************************
        //**                                 MEMBRI PROTETTI                                     **
        //***
        #region Membri protetti

        protected int MAJOR
        {
            get
            {
                // Int32.MinValue marks the field as unset, so the value comes from the type name
                // instead: for Conv057000, characters 4 and 5 give "05", so MAJOR is 5. Assigning
                // Int32.MinValue brings back this name-derived value. A name that is too short, or
                // that has non-digits at these positions, makes Substring or Int32.Parse throw.
                return (m_MAJOR == Int32.MinValue) ? Int32.Parse(this.GetType().Name.Substring(4, 2)) : m_MAJOR;
            }
            set
            {
                m_MAJOR = value;
            }
        }

        protected int MINOR
        {
            get
            {
                // Characters 6 and 7: Conv057000 gives "70", so MINOR is 70.
                return (m_MINOR == Int32.MinValue) ? Int32.Parse(this.GetType().Name.Substring(6, 2)) : m_MINOR;
            }
            set
            {
                m_MINOR = value;
            }
        }

        protected int BUILD
        {
            get
            {
                // Characters 8 and 9: Conv057000 gives "00", which parses to a BUILD of 0.
                return (m_BUILD == Int32.MinValue) ? Int32.Parse(this.GetType().Name.Substring(8, 2)) : m_BUILD;
            }
            set
            {
                m_BUILD = value;
            }
        }

        /// <summary>
        /// Internal step number within the release, set by ApplyDeltas through its out parameter or
        /// directly by a subclass, and stored by Update.
        /// </summary>
        protected int INTERN;
        protected string NOTE = String.Empty;

        protected ResourceManager rm;
        protected LogWriter _log;
        protected DBHandler _dbh;
        protected CosmoDB _cosmo;
        /// <summary>
        /// Assigned by each subclass Update when it begins, and used there to commit or roll back.
        /// </summary>
        protected SmartTransaction _SmartTransaction;

        #endregion


        //*****************************************************************************************
        //**                                 COSTRUTTORI/DISTRUTTORI                             **
        //***
        #region Costruttori/distruttori

        public Conversion()
        {
        }

        public Conversion(DBHandler pDBH, LogWriter pLog)
        {
            try
            {
                CosmoInstance(pDBH, pLog);
            }
            catch (DataConversionException ex)
            {
                _log.WriteException(ex);
            }
        }

        #endregion


        //*****************************************************************************************
        //**                                       PROPRIETÀ                                    **
        //***
        #region Proprietà

        public DBHandler DBHandler
        {
            get
            {
                return _dbh;
            }
        }

        public LogWriter Log
        {
            get
            {
                return _log;
            }
        }

        public String Version
        {
            get

            {
                // Example: Conv057000 after reaching internal 4 gives "5.70.0:4".
                return String.Empty + MAJOR + "." + MINOR + "." + BUILD + ":" + INTERN;
            }
        }

        #endregion


        //*****************************************************************************************
        //**                                       METODI                                       **
        //***
        #region Metodi

        public void CosmoInstance(DBHandler pDBHandler, LogWriter pLogWriter)
        {
            try
            {
                // _log is assigned before CreateCosmoDB so the catch below can log a failure of
                // that call.
                _dbh = pDBHandler;
                _log = pLogWriter;
                _cosmo = CosmoDB.CreateCosmoDB(_dbh, _log);
            }
            catch (DataConversionException ex)
            {
                _log.WriteException(ex);
            }
        }

        public virtual bool Update()
        {
            // Stores the current INTERN and NOTE, so a caller sets them or runs the deltas first;
            // a subclass may call this several times to record each stage.
            _cosmo.SetVersion(MAJOR, MINOR, BUILD, INTERN, NOTE);
            _log.WriteMessage("Update to " + MAJOR + "." + MINOR + "." + BUILD + "." + INTERN + " OK");
            _log.WriteMessage(Locale.WKICONVERSIONS_GLOB_AGGOK);
            return true;
        }

        protected void UpdateViaEmbeddedDeltasScripts()
        {
            // Forwards -1 as the stop value to ApplyDeltas.
            UpdateViaEmbeddedDeltasScripts(-1);
        }
        
        protected void UpdateViaEmbeddedDeltasScripts(int pStopBeforeThisInternal)
        {
            using (VALLAREX.Utils.Trace.TraceContext tc = new VALLAREX.Utils.Trace.TraceContext(System.Diagnostics.TraceEventType.Information))
            {
                tc.TraceMessage("pStopBeforeThisInternal=" + pStopBeforeThisInternal, System.Diagnostics.TraceEventType.Information);
                // Example: Conv057000 becomes "057000" and then "05.70.00", the release text given
                // to ApplyDeltas; at least six characters must remain after removing "Conv".
                string v = this.GetType().Name.Replace("Conv", "");
                v = String.Format("{0}.{1}.{2}", v.Substring(0, 2), v.Substring(2, 2), v.Substring(4, 2));
                tc.TraceMessage(v, System.Diagnostics.TraceEventType.Information);

                DeltasManager deltasmanager = new DeltasManager(_dbh, _cosmo);
                // INTERN and NOTE are overwritten with what ApplyDeltas returns, replacing any
                // earlier values.
                deltasmanager.ApplyDeltas(v, pStopBeforeThisInternal, out INTERN, out NOTE);
            }
        }

        #endregion


    }
}
