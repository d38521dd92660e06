using System;
using System.Windows.Forms;



namespace VALLAREX.Utils
{
    public class Check
    {
        /// <summary>
        /// Verifica il testo passatogli per parametro. 
        /// </summary>
        /// <param name="pText">Stringa</param>
        /// <param name="pFieldName">Nome del campo a cui fa riferimento la stringa</param>
        /// <param name="pReport">Eventuale report di errore</param>
        /// <returns>False se la stringa passata è nulla o vuota.</returns>
        public static bool CheckMandatory(string pText, string pFieldName, ref string pReport)
        {
            bool lResult = true;

            // Text made only of whitespace counts as missing.
            if (pText == null || pText.Trim() == string.Empty)
            {
                lResult = false;
                pReport = pReport + "» il campo [" + pFieldName + "] è obbligatorio\r\n";
            }

            return lResult;
        }

        /// <summary>
        /// Verifica il testo passatogli per parametro. 
        /// </summary>
        /// <param name="pText">Stringa</param>
        /// <param name="pFieldName">Nome del campo a cui fa riferimento la stringa</param>
        /// <param name="pReport">Eventuale report di errore</param>
        /// <returns>False se la stringa passata non è vuota e ha una lunghezza diversa da 11 e da 16.</returns>
        public static bool CheckCodFisc(string pText, string pFieldName, ref string pReport)
        {
            bool lResult = true;

            // Empty or null passes here, so pair this with CheckMandatory when the field is
            // required. Only the trimmed length is checked: 16 or 11 characters, with no check on
            // the characters themselves.
            if (pText != null && pText.Trim() != string.Empty && pText.Trim().Length != 16 && pText.Trim().Length != 11)
            {
                lResult = false;
                pReport = pReport + "» il campo [" + pFieldName + "] non è corretto\r\n";
            }

            return lResult;
        }

        /// <summary>
        /// Verifica il testo passatogli per parametro. 
        /// </summary>
        /// <param name="pText">Stringa</param>
        /// <param name="pFieldName">Nome del campo a cui fa riferimento la stringa</param>
        /// <param name="pReport">Eventuale report di errore</param>
        /// <returns>False se la stringa passata non è vuota e ha una lunghezza diversa da 11.</returns>
        public static bool CheckPIva(string pText, string pFieldName, ref string pReport)
        {
            bool lResult = true;

            // Only the trimmed length of 11 is checked, and empty input passes.
            if (pText != null && pText.Trim() != string.Empty && pText.Trim().Length != 11)
            {
                lResult = false;
                pReport = pReport + "» il campo [" + pFieldName + "] non è corretto\r\n";
            }

            return lResult;
        }

        /// <summary>
        /// Verifica che il numero di caratteri di pText sia inferiore alla lunghezza massima.
        /// </summary>
        /// <param name="pText">Stringa</param>
        /// <param name="pFieldName">Nome del campo a cui fa riferimento la stringa</param>
        /// <param name="pMaxLen">Lunghezza massima.</param>
        /// <param name="pReport">Eventuale report di errore</param>
        /// <returns>False se il numero di caratteri eccede la lunghezza massima.</returns>
        public static bool CheckMaxLen(string pText, string pFieldName, int pMaxLen, ref string pReport)
        {
            bool lResult = true;

            // The trimmed length is compared, so surrounding spaces do not count toward the limit.
            // Null passes.
            if (pText != null && pText.Trim().Length > pMaxLen)
            {
                lResult = false;
                pReport = pReport + "» il campo [" + pFieldName + "] eccede la lunghezza massima [" + pMaxLen + "]\r\n";
            }

            return lResult;
        }

        /// <summary>
        /// Verifica che il numero di caratteri di pText sia superiore alla lunghezza minima.
        /// </summary>
        /// <param name="pText">Stringa</param>
        /// <param name="pFieldName">Nome del campo a cui fa riferimento la stringa</param>
        /// <param name="pMinLen">Lunghezza minima.</param>
        /// <param name="pReport">Eventuale report di errore</param>
        /// <returns>False se il numero di caratteri è inferiore alla lunghezza minima.</returns>
        public static bool CheckMinLen(string pText, string pFieldName, int pMinLen, ref string pReport)
        {
            bool lResult = true;

            // Null passes, but an empty or whitespace-only value fails when pMinLen is greater
            // than 0.
            if (pText != null && pText.Trim().Length < pMinLen)
            {
                lResult = false;
                pReport = pReport + "» il campo [" + pFieldName + "] non raggiunge la lunghezza minima [" + pMinLen + "]\r\n";
            }

            return lResult;
        }

        /// <summary>
        /// Verifica dell'indirizzo e-mail: nessun controllo, il valore è sempre accettato.
        /// </summary>
        /// <param name="pText">Stringa</param>
        /// <param name="pFieldName">Nome del campo a cui fa riferimento la stringa</param>
        /// <param name="pReport">Eventuale report di errore</param>
        /// <returns>Sempre true.</returns>
        public static bool CheckMailAddress(string pText, string pFieldName, ref string pReport)
        {
            bool lResult = true;

                 return lResult;
        }

        /// <summary>
        /// Verifica del numero di telefono: nessun controllo, il valore è sempre accettato.
        /// </summary>
        /// <param name="pText">Stringa</param>
        /// <param name="pFieldName">Nome del campo a cui fa riferimento la stringa</param>
        /// <param name="pReport">Eventuale report di errore</param>
        /// <returns>Sempre true.</returns>
        public static bool CheckNumTel(string pText, string pFieldName, ref string pReport)
        {
            bool lResult = true;

            return lResult;
        }

        /// <summary>
        /// Verifica dell'indirizzo web: nessun controllo, il valore è sempre accettato.
        /// </summary>
        /// <param name="pText">Stringa</param>
        /// <param name="pFieldName">Nome del campo a cui fa riferimento la stringa</param>
        /// <param name="pReport">Eventuale report di errore</param>
        /// <returns>Sempre true.</returns>
        public static bool CheckWebUrl(string pText, string pFieldName, ref string pReport)
        {
            bool lResult = true;

            return lResult;
        }

    }
}
