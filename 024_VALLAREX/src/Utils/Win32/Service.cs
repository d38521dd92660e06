using System;
using System.ServiceProcess;
using VALLAREX.Utils.Trace;

namespace VALLAREX.Utils.Win32
{
    /// <summary>
    /// Starts and stops a Windows service by name through the service control manager.
    /// </summary>
    public static class Service
    {
        private static readonly TimeSpan ms_Timeout = TimeSpan.FromSeconds(60);

        public static bool Start(string pServiceName)
        {
            return Start(pServiceName, true);
        }

        /// <summary>
        /// A service that is not installed, or that does not start, throws; with pWait false the
        /// call returns as soon as the start is asked. True when the service was not running.
        /// </summary>
        public static bool Start(string pServiceName, bool pWait)
        {
            using (TraceContext lTc = new TraceContext())
            {
                using (ServiceController lService = pfFind(pServiceName))
                {
                    if (lService == null)
                    {
                        throw new InvalidOperationException("Service " + pServiceName + " is not installed");
                    }
                    lTc.TraceMessage("Service " + pServiceName + " status=" + lService.Status);
                    if (lService.Status == ServiceControllerStatus.Running)
                    {
                        return false;
                    }
                    lService.Start();
                    if (pWait)
                    {
                        lService.WaitForStatus(ServiceControllerStatus.Running, ms_Timeout);
                    }
                    return true;
                }
            }
        }

        public static bool Stop(string pServiceName)
        {
            return Stop(pServiceName, true);
        }

        /// <summary>
        /// A service that is not installed, or already stopped, has nothing to stop: false. With
        /// pWait false the call returns as soon as the stop is asked.
        /// </summary>
        public static bool Stop(string pServiceName, bool pWait)
        {
            using (TraceContext lTc = new TraceContext())
            {
                using (ServiceController lService = pfFind(pServiceName))
                {
                    if (lService == null)
                    {
                        lTc.TraceMessage("Service " + pServiceName + " is not installed");
                        return false;
                    }
                    lTc.TraceMessage("Service " + pServiceName + " status=" + lService.Status);
                    if (lService.Status == ServiceControllerStatus.Stopped)
                    {
                        return false;
                    }
                    lService.Stop();
                    if (pWait)
                    {
                        lService.WaitForStatus(ServiceControllerStatus.Stopped, ms_Timeout);
                    }
                    return true;
                }
            }
        }

        /// <summary>
        /// The installed service of that name, or null; a machine without a service control
        /// manager (Mono on Linux) has none.
        /// </summary>
        private static ServiceController pfFind(string pServiceName)
        {
            ServiceController[] lServices;
            try
            {
                lServices = ServiceController.GetServices();
            }
            catch (Exception)
            {
                return null;
            }
            ServiceController lFound = null;
            foreach (ServiceController lService in lServices)
            {
                if (lFound == null && string.Equals(lService.ServiceName, pServiceName, StringComparison.OrdinalIgnoreCase))
                    lFound = lService;
                else
                    lService.Dispose();
            }
            return lFound;
        }
    }
}
