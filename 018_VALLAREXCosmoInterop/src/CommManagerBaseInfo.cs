/*
 * Holds the coupon and security code on which sender records build, plus fields marked server
 * only; SenderInfo extends it and puts this ToString output before its own.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Summary description for CommManagerBaseInfo.
    /// </summary>
    [Serializable]
    public class CommManagerBaseInfo
    {
        public String Coupon = String.Empty;
        public String SecurityCode = String.Empty;

        // server only
        public String SWlogin = String.Empty;
        public String SWlicense = String.Empty;
        public String SWname = String.Empty;
        public bool AmbienteTest = false;

        /// <summary>
        /// Concatenates name=value pairs with no separator between them; AmbienteTest prints as
        /// True or False.
        /// </summary>
        public override String ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("_coupon=" + Coupon);
            sb.Append("_securityCode=" + SecurityCode);
            sb.Append("_SWlogin=" + SWlogin);
            sb.Append("_SWlicense=" + SWlicense);
            sb.Append("_SWname=" + SWname);
            sb.Append("_AmbienteTest=" + AmbienteTest);

            return sb.ToString();
        }
    }
}
