/*
 * Holds the host, port, base address and security flags used to open a channel, and builds
 * config-based defaults from ChannelCache's static fields. Both FromConfig members build their
 * object on the first call and then return that same shared instance, so changing its fields
 * affects every later caller.
 */
using System;
using VALLAREX.Cosmo.Interop;

namespace VALLAREX.Cosmo.Runtime
{
    /// <summary>
    /// The flags are strings that ChannelCache compares with TRUE ignoring case. An empty value
    /// means off.
    /// </summary>
    public class SecurityParameters
    {
        //nullable
        private static SecurityParameters ms_SecurityParametersfromConfig;

        /// <summary>
        /// Reading ChannelCache's fields runs its static constructor first, so the config has been
        /// loaded before the values are copied.
        /// </summary>
        public static SecurityParameters FromConfig
        {
            get
            {
                if (ms_SecurityParametersfromConfig == null)
                {
                    ms_SecurityParametersfromConfig = new SecurityParameters();
                    ms_SecurityParametersfromConfig.Secured = ChannelCache.ms_wcfsecured;
                    ms_SecurityParametersfromConfig.RequiresClientCertificate = ChannelCache.ms_wcfrequiresclientcert;
                }
                return ms_SecurityParametersfromConfig;
            }
        }

        //security
        //nullable
        public string Secured = "";
        public string RequiresClientCertificate = "";
    }

    public class ConnectionParameters
    {
        public static ConnectionParameters ms_ConnectionParametersFromConfig;
        public static ConnectionParameters ms_ConnectionParametersFromConfigMK;

        //--------------------------------------------------------------------------------------------------
        //STATIC FACTORY READING FROM CONFIG
        //--------------------------------------------------------------------------------------------------
        public static ConnectionParameters FromConfig(Type ptype)
        {
            if (ptype == typeof(IMakeConv))
            {
                if (ms_ConnectionParametersFromConfigMK == null)
                {
                    ms_ConnectionParametersFromConfigMK = new ConnectionParameters();
                    ms_ConnectionParametersFromConfigMK.Host = ChannelCache.ms_wcfserver;
                    ms_ConnectionParametersFromConfigMK.Port = ChannelCache.ms_wcfmkport;
                    ms_ConnectionParametersFromConfigMK.BaseAddress = ChannelCache.ms_wcfmkbaseaddress;
                    ms_ConnectionParametersFromConfigMK.SecurityParameters = new SecurityParameters();
                    ms_ConnectionParametersFromConfigMK.SecurityParameters.Secured = "false";
                    ms_ConnectionParametersFromConfigMK.SecurityParameters.RequiresClientCertificate = "false";
                }
                return ms_ConnectionParametersFromConfigMK;
            }
            else
            {
                if (ms_ConnectionParametersFromConfig == null)
                {
                    ms_ConnectionParametersFromConfig = new ConnectionParameters();
                    ms_ConnectionParametersFromConfig.Host = ChannelCache.ms_wcfserver;
                    ms_ConnectionParametersFromConfig.Port = ChannelCache.ms_wcfPort;
                    ms_ConnectionParametersFromConfig.BaseAddress = ChannelCache.ms_wcfbaseaddress;
                    ms_ConnectionParametersFromConfig.SecurityParameters = SecurityParameters.FromConfig;
                }
                return ms_ConnectionParametersFromConfig;
            }
        }

        /// <summary>
        /// All values default to empty strings. A Port left empty makes int.Parse throw when
        /// ChannelCache builds the key.
        /// </summary>
        public SecurityParameters SecurityParameters = new SecurityParameters();
        public string Host = "";
        public string Port = "";
        public string BaseAddress = "";

    }
}
