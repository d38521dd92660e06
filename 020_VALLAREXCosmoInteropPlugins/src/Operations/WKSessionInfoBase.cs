/*
 * Builds session information from the current SmartContext at construction. User name, studio and
 * numeric user id come from the context's ExtendedInfo table, and the display language comes from
 * its UICulture. If there is no context, or it gives no culture, the current thread's UI culture
 * name is used. All four values stay settable afterwards, and any failure during construction is
 * traced and rethrown.
 */
using System;
using VALLAREX.Utils.Trace;
using VALLAREX.Utils;

namespace VALLAREX.Cosmo.Interop.Plugins.Operations
{
    /// <summary>
    /// Summary description for WKSessionInfoBase.
    /// </summary>
    public class WKSessionInfoBase : IWKSessionInfo
    {
        #region ================= Constructors =================
        public WKSessionInfoBase()
        {
			using (TraceContext lTraceContext = new TraceContext())
			{
				try
				{
					SmartContext lSmartContext = SmartContext.GetSmartContext();
					if (lSmartContext != null)
					{
						// The as cast turns a missing or non-string entry into null, which is then
						// replaced by an empty string.
						m_UserName = lSmartContext.ExtendedInfo["UserName"] as string;
						if (null == m_UserName)
							m_UserName = string.Empty;
						m_Studio = lSmartContext.ExtendedInfo["IdStudio"] as string;
						if (null == m_Studio)
							m_Studio = string.Empty;
						object lId = lSmartContext.ExtendedInfo["Id"];
						if (null != lId) 
						{
							lTraceContext.TraceMessage("User=" + this.UserName + " ID=" + lId.ToString() + " Studio=" + this.Studio + " DisplayLanguage=" + this.DisplayLanguage);

							// The id is parsed from its text, so an int 42 or the string "42" both
							// give 42. Non-numeric text makes int.Parse throw, and that exception
							// is traced and rethrown below.
							m_ID	  = int.Parse(lId.ToString());
						}
						else
							lTraceContext.TraceMessage("User=" + this.UserName + " ID=null Studio=" + this.Studio + " DisplayLanguage=" + this.DisplayLanguage);
						lTraceContext.TraceMessage("lSmartContext.UICulture=" + lSmartContext.UICulture);
						m_DisplayLanguage = lSmartContext.UICulture;
					}
					
					// This covers both a missing context and a context whose UICulture is null or
					// empty.
					if (string.IsNullOrEmpty(m_DisplayLanguage))
					{
						m_DisplayLanguage = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
					}
					
					lTraceContext.TraceMessage("m_DisplayLanguage=" + m_DisplayLanguage);
				}
				catch (Exception lException)
				{
					lTraceContext.TraceError(lException);
					// A bare throw keeps the original exception and its stack trace.
					throw;
				}
			}
        }
        #endregion

        #region ================= Public properties =================
		public int UserID
		{
			get { return m_ID; }
			set { m_ID = value; }
		}

		public string UserName
		{
			get { return m_UserName; }
			set { m_UserName = value; }
		}

        public string Studio
        {
            get { return m_Studio; }
            set { m_Studio = value; }
        }

        public string DisplayLanguage
        {
            get { return m_DisplayLanguage; }
            set { m_DisplayLanguage = value; }
        }
        #endregion

		#region ================= Private members =================
		private string m_UserName;
		/// <summary>
		/// Stays 0 when there is no context or the context has no Id entry.
		/// </summary>
		private int m_ID;
		private string m_Studio;
		private string m_DisplayLanguage = string.Empty;
		#endregion
    }
}
