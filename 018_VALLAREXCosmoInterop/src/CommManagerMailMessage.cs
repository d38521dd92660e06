/*
 * Describes a postal letter: one sender, a list of destinations that each pair receiver data with
 * an address, and the document to send. Validate checks only the first destination, then the
 * sender, then the document, in that fixed order. It stops at the first rule that fails and
 * returns false with an Italian message in the out parameter. Every test trims its field first, so
 * whitespace-only values count as missing and add nothing to length totals. The length caps apply
 * to the sum of several trimmed fields, not to each field alone.
 */
using System;
using System.Collections;
using System.IO;
using VALLAREX.Utils.Trace;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Summary description for MailAddressInfo.
    /// </summary>
    [Serializable]
    public class MailAddressInfo
    {
        // for recipient only
        public String AddressType = String.Empty; // 12

        /// <summary>
        /// Street, AddressNumber, AddressType and AddressDetails share one 41-character budget in
        /// Validate; City, ZipOrPostalCode and StateOrProvince share a 42-character one.
        /// </summary>
        public String Street = String.Empty; // 29 + 6 + 6 = 41
        public String AddressNumber = String.Empty;
        public String AddressDetails = String.Empty;

        public String City = String.Empty; // 19 +1+2+1+19 = 42
        public String StateOrProvince = String.Empty;
        /// <summary>
        /// Read by neither Validate nor ToString.
        /// </summary>
        public String countryOrRegion = String.Empty;
        public String ZipOrPostalCode = String.Empty;
        public String PostalBox = String.Empty;

        public String Phone = String.Empty;
        public String Fax = String.Empty;
        public String Mobile = String.Empty;

        public String Email = String.Empty;


        /// <summary>
        /// Returns only AddressType, which stays String.Empty unless set, so the result can be
        /// empty.
        /// </summary>
        public override String ToString()
        {
            return AddressType;
        }
    }


    /// <summary>
    /// Summary description for MailDestinationInfo.
    /// </summary>
    [Serializable]
    public class MailDestinationInfo
    {
        /// <summary>
        /// Both members start as new instances, so Validate reads them without null checks unless a
        /// caller assigns null.
        /// </summary>
        public ReceiverInfo ReceiverInfo = new ReceiverInfo();
        public MailAddressInfo MailAddressInfo = new MailAddressInfo();
    }

    /// <summary>
    /// Summary description for CommManagerMailMessage.
    /// </summary>
    [Serializable]
    public class CommManagerMailMessage
    {
        public SenderInfo SenderInfo = new SenderInfo();
        /// <summary>
        /// Untyped list. Validate casts element 0 to MailDestinationInfo, so an element of another
        /// type makes that cast throw InvalidCastException. Elements after the first are never
        /// validated.
        /// </summary>
        public ArrayList MailDestinationInfo = new ArrayList();
        public MailMessageContent MailMessageContent = new MailMessageContent();

        /// <summary>
        /// Effettua il controllo per la validita' di tutti i campi obbligatori.
        /// </summary>
        /// <returns><code>true</code> en cas de succes<br>false</br> en cas d'echec</returns>
        public bool Validate(out string pErrorMessage)
        {
            using (new TraceContext())
            {

                // C# requires the out parameter to be assigned before any return, so a success
                // leaves it empty.
                pErrorMessage = "";
                if (MailDestinationInfo.Count == 0)
                {
                    pErrorMessage = "Lista Destinatari Vuota";
                    return false;
                }
                MailDestinationInfo mailDestinationInfo = (MailDestinationInfo)MailDestinationInfo[0];

                //Se non ho inserito ne' Nome, ne' Cognome ne' Ragione Sociale destinatario
                if (mailDestinationInfo.ReceiverInfo.FirstName.Trim() == String.Empty
                    && mailDestinationInfo.ReceiverInfo.LastName.Trim() == String.Empty
                    && mailDestinationInfo.ReceiverInfo.Company.Trim() == String.Empty)
                {
                    pErrorMessage = "Inserire tutti i campi obbligatori: \"(Cognome e Nome) o Ragione Sociale\" Destinatario";
                    return false;
                }
                //Se non ho inserito ne' Nome, ne' Cognome, oppure oppure non ho inserito una Ragione Sociale destinatario
                if (mailDestinationInfo.ReceiverInfo.FirstName.Trim() == String.Empty
                    || mailDestinationInfo.ReceiverInfo.LastName.Trim() == String.Empty)
                {
                    // Read with the all-empty test above: a person needs both names, while a
                    // company name can stand alone. Example: FirstName "Mario", LastName "" and
                    // Company "" passes the first test but fails here; any Company text makes it
                    // pass.
                    if (mailDestinationInfo.ReceiverInfo.Company.Trim() == String.Empty)
                    {
                        pErrorMessage = "Inserire tutti i campi obbligatori: \"Cognome e Nome\" Destinatario";
                        return false;
                    }
                }
                // Address fields are first checked only for presence; their combined lengths are
                // checked after the name limits.
                if (mailDestinationInfo.MailAddressInfo.Street.Trim() == String.Empty)
                {
                    pErrorMessage = "Inserire tutti i campi obbligatori: \"Indirizzo\" Destinatario";
                    return false;
                }
                if (mailDestinationInfo.MailAddressInfo.AddressNumber.Trim() == String.Empty)
                {
                    pErrorMessage = "Inserire tutti i campi obbligatori: \"Numero Indirizzo\" Destinatario";
                    return false;
                }
                if (mailDestinationInfo.MailAddressInfo.City.Trim() == String.Empty)
                {
                    pErrorMessage = "Inserire tutti i campi obbligatori: \"Citta'\" Destinatario";
                    return false;
                }
                if (mailDestinationInfo.MailAddressInfo.StateOrProvince.Trim() == String.Empty)
                {
                    pErrorMessage = "Inserire tutti i campi obbligatori: \"Provincia\" Destinatario";
                    return false;
                }
                if (mailDestinationInfo.MailAddressInfo.ZipOrPostalCode.Trim() == String.Empty)
                {
                    pErrorMessage = "Inserire tutti i campi obbligatori: \"CAP\" Destinatario";
                    return false;
                }
                // The 43 cap applies to the trimmed names even when Company is what satisfied the
                // name rule. Example: a 20-character first name and a 24-character last name total
                // 44 and fail.
                if (mailDestinationInfo.ReceiverInfo.FirstName.Trim().Length + mailDestinationInfo.ReceiverInfo.LastName.Trim().Length > 43)
                {
                    pErrorMessage = "Attenzione, la lunghezza massima di Cognome + Nome Destinatario non puo' eccedere i 43 caratteri.";
                    return false;
                }
                if (mailDestinationInfo.ReceiverInfo.Company.Trim().Length > 44)
                {
                    pErrorMessage = "Attenzione, la lunghezza massima di Ragione Sociale non puo' eccedere i 44 caratteri.";
                    return false;
                }
                // AddressType and AddressDetails are optional but still count toward the cap.
                // Example: street 30, number 4, type 5 and details 3 total 42 and fail; without
                // the details the total is 39 and passes.
                if (mailDestinationInfo.MailAddressInfo.Street.Trim().Length
                    + mailDestinationInfo.MailAddressInfo.AddressNumber.Trim().Length
                    + mailDestinationInfo.MailAddressInfo.AddressType.Trim().Length
                    + mailDestinationInfo.MailAddressInfo.AddressDetails.Trim().Length
                    > 41)
                {
                    pErrorMessage = "Attenzione, la lunghezza massima di Indirizzo + Numero + tipo indirizzo + Dettagli Destinatario non puo' eccedere i 41 caratteri.";
                    return false;
                }
                // Example: city 30, postal code 5 and province 2 total 37, within the 42 limit.
                if (mailDestinationInfo.MailAddressInfo.City.Trim().Length
                    + mailDestinationInfo.MailAddressInfo.ZipOrPostalCode.Trim().Length
                    + mailDestinationInfo.MailAddressInfo.StateOrProvince.Trim().Length
                    > 42)
                {
                    pErrorMessage = "Attenzione, la lunghezza massima di Città + Codice Avviamento Postale + Provincia non puo' eccedere i 42 caratteri.";
                    return false;
                }

                //Se non ho inserito ne' Nome, ne' Cognome ne' Ragione Sociale mittente
                if (SenderInfo.FirstName.Trim() == String.Empty
                    && SenderInfo.LastName.Trim() == String.Empty
                    && SenderInfo.Company.Trim() == String.Empty)
                {
                    pErrorMessage = "Inserire tutti i campi obbligatori: \"(Cognome e Nome) o Ragione Sociale\" Mittente";
                    return false;
                }
                //Se non ho inserito ne' Nome, ne' Cognome, oppure oppure non ho inserito una Ragione Sociale mittente
                if (SenderInfo.FirstName.Trim() == String.Empty
                    || SenderInfo.LastName.Trim() == String.Empty)
                {
                    if (SenderInfo.Company.Trim() == String.Empty)
                    {
                        pErrorMessage = "Inserire tutti i campi obbligatori: \"Cognome e Nome\" Mittente";
                        return false;
                    }
                }
                // For the sender the name length checks come before the address presence checks,
                // the reverse of the destination order, so with both kinds of problem a different
                // message is reported first.
                if (SenderInfo.FirstName.Trim().Length + SenderInfo.LastName.Trim().Length > 43)
                {
                    pErrorMessage = "Attenzione, la lunghezza massima di Cognome + Nome Mittente non puo' eccedere i 43 caratteri.";
                    return false;
                }
                if (SenderInfo.Company.Trim().Length > 44)
                {
                    pErrorMessage = "Attenzione, la lunghezza massima di Agione Sociale destiantario non puo' eccedere i 44 caratteri.";
                    return false;
                }
                // Sender address fields are read from SenderInfo directly, not from a separate
                // address object.
                if (SenderInfo.Street.Trim() == String.Empty)
                {
                    pErrorMessage = "Inserire tutti i campi obbligatori: \"Indirizzo\" Mittente";
                    return false;
                }
                if (SenderInfo.AddressNumber.Trim() == String.Empty)
                {
                    pErrorMessage = "Inserire tutti i campi obbligatori: \"Numero Indirizzo\" Mittente";
                    return false;
                }
                if (SenderInfo.City.Trim() == String.Empty)
                {
                    pErrorMessage = "Inserire tutti i campi obbligatori: \"Citta'\" Mittente";
                    return false;
                }
                if (SenderInfo.StateOrProvince.Trim() == String.Empty)
                {
                    pErrorMessage = "Inserire tutti i campi obbligatori: \"Provincia\" Mittente";
                    return false;
                }
                if (SenderInfo.ZipOrPostalCode.Trim() == String.Empty)
                {
                    pErrorMessage = "Inserire tutti i campi obbligatori: \"CAP\" Mittente";
                    return false;
                }
                if (SenderInfo.Street.Trim().Length
                    + SenderInfo.AddressNumber.Trim().Length
                    + SenderInfo.AddressType.Trim().Length
                    + SenderInfo.AddressDetails.Trim().Length
                    > 41)
                {
                    pErrorMessage = "Attenzione, la lunghezza massima di Indirizzo + Numero + Tipo Indirizzo + Dettagli Mittente non puo' eccedere i 41 caratteri.";
                    return false;
                }
                if (SenderInfo.City.Trim().Length
                    + SenderInfo.ZipOrPostalCode.Trim().Length
                    + SenderInfo.StateOrProvince.Trim().Length
                    > 42)
                {
                    pErrorMessage = "Attenzione, la lunghezza massima di Città + Provincia + CAP Mittente non puo' eccedere i 42 caratteri.";
                    return false;
                }
                // Validate requires DocumentPath and never looks at DocumentBytes.
                if (MailMessageContent.DocumentPath.Trim() == String.Empty)
                {
                    pErrorMessage = "Inserire tutti i campi obbligatori: \"Documento\"";
                    return false;
                }
                // The untrimmed path goes to File.Exists, which returns false instead of throwing
                // for a missing file, an invalid path or one the caller cannot access.
                String testo = MailMessageContent.DocumentPath;
                if (!File.Exists(testo))
                {
                    pErrorMessage = "Il Documento specificato non esiste.";
                    return false;
                }

                return true;
            }
        }
    }

    [Serializable]
    public class MailMessageContent
    {
        /// <summary>
        /// Validate does not check it.
        /// </summary>
        public Byte[] DocumentBytes; // valorizzato dalla Invio Raccomandata
        public String DocumentPath = String.Empty;
        /// <summary>
        /// Validate does not check it.
        /// </summary>
        public LetterType Type;

        /// <summary>
        /// Empty when DocumentPath is null or empty; otherwise the last path segment, so
        /// "C:\docs\lettera.pdf" gives "lettera.pdf".
        /// </summary>
        public String DocumentFileName
        {
            get
            {
                if (String.IsNullOrEmpty(DocumentPath))
                {
                    return "";
                }
                return Path.GetFileName(DocumentPath);
            }
        }

        /// <summary>
        /// The same example gives "C:\docs"; Path.GetDirectoryName returns null for a root path
        /// such as "C:\", so this property can still be null.
        /// </summary>
        public String DocumentDirectory
        {
            get
            {
                if (String.IsNullOrEmpty(DocumentPath))
                {
                    return "";
                }
                return Path.GetDirectoryName(DocumentPath);
            }
        }
    }
}
