using System;

namespace VALLAREX.Utils
{
    /// <summary>
    /// Splits a text at any of the delimiter characters; empty tokens are skipped. NextToken gives
    /// null once no token is left.
    /// </summary>
    public class StringTokenizer
    {
        private readonly string[] m_Tokens;
        private int m_Next;

        public StringTokenizer(string pText, string pDelimiters)
        {
            m_Tokens = pText.Split(pDelimiters.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
        }

        public bool HasMoreTokens()
        {
            return m_Next < m_Tokens.Length;
        }

        public string NextToken()
        {
            return HasMoreTokens() ? m_Tokens[m_Next++] : null;
        }
    }
}
