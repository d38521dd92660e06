/*
 * Describes an SMS send: a sender, an untyped list of destinations, a message body and a scheduled
 * time stored as ticks. Validate checks, in order, that a destination exists, that the first
 * destination has a number, that the body is not blank and that the sender's Studio.Sms is set. It
 * returns false with an Italian message at the first failure. ToString builds one diagnostic line
 * from the sender, the destinations, the body and the schedule.
 */
using System;
using System.Collections;
using System.Text;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class CommManagerSMSMessage
    {
        /// <summary>
        /// Ticks behind ScheduledDate. The default 0 reads back as DateTime.MinValue, and the round
        /// trip through Ticks drops DateTime.Kind.
        /// </summary>
        private Int64 m_ScheduledDate = 0;

        public SenderInfo SenderInfo = new SenderInfo();
        public ArrayList SMSDestinationInfo = new ArrayList();
        public SMSMessageContent SMSMessageContent = new SMSMessageContent();

        /// <summary>
        /// Effettua il controllo per la validita' di tutti i campi obbligatori.
        /// </summary>
        /// <returns><code>true</code> en cas de succes<br>false</br> en cas d'echec</returns>
        public bool Validate(out string pErrorMessage)
        {
            pErrorMessage = "";
            if (SMSDestinationInfo.Count == 0)
            {
                pErrorMessage = "Lista Destinatari Vuota";
                return false;
            }
            // Only element 0 is checked; an element of another type makes this cast throw
            // InvalidCastException.
            SMSDestinationInfo smsDestinationInfo = (SMSDestinationInfo)SMSDestinationInfo[0];
            if (smsDestinationInfo.SMSAddressInfo.SMSNumber.Trim() == String.Empty)
            {
                pErrorMessage = "Inserire tutti i campi obbligatori: \"Telefono Mobile\"";
                return false;
            }
            if (SMSMessageContent.Body.Trim() == String.Empty)
            {
                pErrorMessage = "Inserire tutti i campi obbligatori: \"Testo\"";
                return false;
            }
            // Reads the sender's Studio sub-object, not SenderInfo.Mobile or Phone.
            if (SenderInfo.Studio.Sms.Trim() == String.Empty)
            {
                pErrorMessage = "Inserire tutti i campi obbligatori: \"Mittente SMS\"";
                return false;
            }

            return true;
        }

        public override String ToString()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(SenderInfo.ToString());
            sb.Append("SMSNumber=" + pfDump(SMSDestinationInfo));
            sb.Append("Body=" + SMSMessageContent.Body);
            sb.Append("ScheduledDate=" + ScheduledDate.ToString());

            return sb.ToString();
        }

        /// <summary>
        /// Example outputs: a null list gives " NULL ARRAY", an empty list " 0 ELEMENTS", a single
        /// element its own ToString, and two or more elements each prefixed with "tel=". A null
        /// entry among several makes ToString throw NullReferenceException, which is caught and its
        /// text appended in its place.
        /// </summary>
        private String pfDump(ArrayList _recipient)
        {
            if (_recipient == null)
            {
                return " NULL ARRAY";
            }
            if (_recipient.Count == 1)
            {
                if (_recipient[0] == null)
                {
                    return " NULL FIRST ELEMENT";
                }
                return _recipient[0].ToString();
            }
            if (_recipient.Count == 0)
            {
                return " 0 ELEMENTS";
            }
            StringBuilder sb = new StringBuilder();

            foreach (Object o in _recipient)
            {
                try
                {
                    sb.Append("tel=" + o.ToString());
                }
                catch (Exception ex)
                {
                    sb.Append("error extracting one elementtel=" + ex.ToString());
                }
            }
            return sb.ToString();
        }

        public DateTime ScheduledDate
        {
            get { return new DateTime(m_ScheduledDate); }
            set { m_ScheduledDate = value.Ticks; }
        }
    }

    /// <summary>
    /// Summary description for SMSMessageContent.
    /// </summary>
    [Serializable]
    public class SMSMessageContent
    {
        public String Body = String.Empty;
    }
}
