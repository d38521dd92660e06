/*
 * Keeps a set of services active by calling Ping(null) on each of them at a configured interval.
 * StartPinging arms a one-shot timer, whose callback asks IDebugInterface whether pinging is
 * enabled and for the interval in seconds. If pinging is enabled, the callback creates a periodic
 * timer that runs Ping. Each Ping call pauses that timer, pings eight service interfaces obtained
 * through DynaCaller, and rearms the timer from the shared static interval fields.
 */
using System;
using System.Threading;
using System.ServiceModel;

using VALLAREX.Utils.Trace;

using VALLAREX.Cosmo.Interop;  

namespace VALLAREX.Cosmo.Runtime {
    /// <summary>
    /// Pings all WCF service endpoint mostly used to keep the database connection pool alive
    /// </summary>
    internal static class EndpointsPinger {
        private const int C_DEFAULTpingIntervalInSeconds = 120;
		/// <summary>
		/// Both fields are set from the same configured interval; for example, 120 seconds gives a
		/// first ping after 00:02:00 and then one every 00:02:00. Ping's finally reuses them to
		/// rearm the timer.
		/// </summary>
		private static TimeSpan ms_due;
        private static TimeSpan ms_period;
        /// <summary>
        /// Created only when the configuration enables pinging; stays null otherwise, and then Ping
        /// is never scheduled.
        /// </summary>
        private static System.Threading.Timer ms_Timer = null;
        /// <summary>
        /// One-shot startup timer; its period of -1 means it fires exactly once.
        /// </summary>
        private static System.Threading.Timer ms_Timer2 = null;

        internal static void StartPinging() {
            // Returns at once; after 1000 ms the configuration read and timer setup run on a
            // thread-pool thread, not on the caller's thread.
            ms_Timer2 = new System.Threading.Timer(StartPingingInt, null, 1000, -1);
        }

        private static void StartPingingInt(object state) {
            using (TraceContext lc_tc = new TraceContext()) {
                try {
                    // The one-shot timer has already fired and will not fire again, so it can be
                    // disposed from inside its own callback.
                    if (ms_Timer2 != null)
                    {
                        ms_Timer2.Dispose();
                    }
                    int lpingInterval = 0;
                    bool lenableping = false;

                    IDebugInterface debug = (IDebugInterface)DynaCaller.Invoke(typeof(IDebugInterface));
                    debug.PingInfo(out lenableping, out lpingInterval);

                    lc_tc.TraceMessage("lenableping=" + lenableping + " lpingInterval=" + lpingInterval);
                    if (lenableping){
                        // TimeSpan(0, 0, seconds) turns the configured seconds into a span, so a
                        // value of 90 becomes 00:01:30.
                        ms_due = new TimeSpan(0, 0, lpingInterval);
                        ms_period = new TimeSpan(0, 0, lpingInterval);
                        
                        //create the timer
                        ms_Timer = new Timer(Ping, null, ms_due, ms_period);
                    }
                } catch (Exception e) {
                    // A failure while reading the settings or creating the timer is only traced;
                    // pinging then stays off and is not retried.
                    lc_tc.TraceError(e, System.Diagnostics.TraceEventType.Error);
                }
            }
        }

        private static void Ping(object state) {

            using (TraceContext lc_tc = new TraceContext(false)) {
                // The outer try lets the finally block restore trace levels and rearm the timer
                // even when a step before the pings throws.
                try {
                    

                    //Make sure that we only log problems regarding our communication
                    TraceContext.SetThreadSourceLevels(System.Diagnostics.SourceLevels.Warning);

                    //Stop the timer until we're done
                    ms_Timer.Change(Timeout.Infinite, Timeout.Infinite);

                    //Ping each and every endpoint as they are all 
                    //used to keep connections between the WATS and database active

                    try {
                        // Each service gets its own try/catch, so a failed ping is traced as a
                        // Warning and the remaining services are still pinged.
                        IClientServices lclientServices = (IClientServices)DynaCaller.Invoke(typeof(IClientServices));
                        lclientServices.Ping(null);
                    } catch (Exception ex) {
                        lc_tc.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    }
                    try {
                        IUserServices luserService = (IUserServices)DynaCaller.Invoke(typeof(IUserServices));
                        luserService.Ping(null);
                    } catch (Exception ex) {
                        lc_tc.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    }
                    try {
                        IStudioServices lstudioServices = (IStudioServices)DynaCaller.Invoke(typeof(IStudioServices));
                        lstudioServices.Ping(null);
                    } catch (Exception ex) {
                        lc_tc.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    }
                    try {
                        ISystemServices lsystemsServices = (ISystemServices)DynaCaller.Invoke(typeof(ISystemServices));
                        lsystemsServices.Ping(null);
                    } catch (Exception ex) {
                        lc_tc.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    }
                    try {
                        ILicenseServices llicenseServices = (ILicenseServices)DynaCaller.Invoke(typeof(ILicenseServices));
                        llicenseServices.Ping(null);
                    } catch (Exception ex) {
                        lc_tc.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    }
                    try {
                        IWebServices lwebServices = (IWebServices)DynaCaller.Invoke(typeof(IWebServices));
                        lwebServices.Ping(null);
                    } catch (Exception ex) {
                        lc_tc.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    }
                    try {
                        // The returned object is cast first to IWKIStream1 and then to
                        // IWKIStreamDownload1, so it must implement both; otherwise the
                        // InvalidCastException is caught and traced below.
                        IWKIStreamDownload1 lwKIStream = (IWKIStreamDownload1)(IWKIStream1)DynaCaller.Invoke(typeof(IWKIStream1));
                        lwKIStream.Ping(null);
                    } catch (Exception ex) {
                        lc_tc.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    }
                    try {
                        IPostgreSQLServices lpostgreSQLServices = (IPostgreSQLServices)DynaCaller.Invoke(typeof(IPostgreSQLServices));
                        lpostgreSQLServices.Ping(null);
                    } catch (Exception ex) {
                        lc_tc.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    }
                    
                } catch (Exception ex) {
                   lc_tc.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                } finally {
                    // Undoes the Warning source level set for this pool thread before the thread
                    // is reused.
                    TraceContext.RemoveThreadSourceLevels();
                    //restart the timer
                    ms_Timer.Change(ms_due, ms_period);
                }
            }
        }

    }
}
