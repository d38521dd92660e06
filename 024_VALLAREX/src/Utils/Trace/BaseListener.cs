/*
 * Abstract base for the trace listeners, holding the formatting, buffering, flushing and
 * log-retention settings that subclasses fill from configuration, plus a flag telling them whether
 * those settings are loaded. The constructor subscribes each instance to SaaSConfig.ConfigChanged,
 * and the handler clears the flag so the next trace call reloads the settings.
 */
using System;
using System.Diagnostics;
using VALLAREX.Utils.Trace;

namespace VALLAREX.Utils.Trace
{
    public abstract class BaseListener : TraceListener
    {
        #region members

        public BaseListener() : base()
        {
            SaaSConfig.ConfigChanged += new SaaSConfig.ConfigChangedHandler(SaaSConfig_ConfigChanged);
        } 

        void SaaSConfig_ConfigChanged(object source, string newConfig)
        {
            m_attributesLoaded = false;
        }

        protected bool m_attributesLoaded = false;
        protected bool m_autoFlush = true;
        /// <summary>
        /// -1 means no retention; RollFileListener backs up closed logs only when this is positive.
        /// </summary>
        protected int m_logRetentionInDays = -1;

        protected string textFormatter;
        protected string exceptionFormatter;
        protected bool dontUseFormatPrefix = false;
        protected int m_bufferSize;
        protected string prefixTextFormatter;

        #endregion

        #region properties

        protected bool attributesLoaded
        {
            get
            {
                m_attributesLoaded = false;
                return m_attributesLoaded;
            }
            set
            {
                m_attributesLoaded = value;
            }
        }

        #endregion

        #region private functions

        /// <summary>
        /// Ignores eventCache and the formatter fields and just appends the platform newline; a
        /// null object argument throws NullReferenceException, while the string overload turns null
        /// into a bare newline.
        /// </summary>
        protected string TextFormat(TraceEventCache eventCache, object param)
        {
            string retVal = param.ToString() + Environment.NewLine;
            return retVal;
        }

        protected string TextFormat(TraceEventCache eventCache, string param)
        {
            string retVal = param + Environment.NewLine;
            return retVal;
        }
        #endregion
    }
}
