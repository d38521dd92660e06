/*
 * Turns exceptions into text. ExceptionUtils joins the messages along an inner-exception chain.
 * ExceptionManager returns the runtime's ToString text, and if that throws it builds its own
 * layout of types, messages and stack traces by recursing through the inner exceptions.
 */
using System;
using System.Text;
using VALLAREX.Utils.Configuration;

namespace VALLAREX.Utils.Exceptions
{
	public static class ExceptionUtils
	{
		/// <summary>
		/// Walks from the outer exception inward. For example, "A" wrapping "B" gives "A -&gt; B",
		/// and a null exception gives an empty string.
		/// </summary>
		public static String ExtractMessagesOfExceptionChain(Exception ex )
		{
			StringBuilder builder = new StringBuilder();
			string l_lvl = "";
			while (ex != null)
			{
				builder.Append(l_lvl + ex.Message);
				l_lvl = " -> ";
				ex = ex.InnerException;
			}
			return builder.ToString();
		}
	}


	public static class ExceptionManager
	{
		static ExceptionManager()
		{

		}

		public static string FormatException(Exception ex)
		{
			try
			{
				return ex != null ? ex.ToString() : "";
			}
			catch (Exception)
			{
				StringBuilder message = new StringBuilder();
				FormatException(ex, message);

				// Silently consume exceptions
				return message != null ? message.ToString() : "";
			}
		}

		/// <summary>
		/// The fallback recurses into the inner exception before appending this exception's stack
		/// trace. As a result, stack traces come out innermost first, and each outer trace follows
		/// its inner one.
		/// </summary>
		private static void FormatException(Exception ex, StringBuilder message)
		{
			message.Append(ex.GetType());
			message.Append(": '");
			message.Append(ex.Message);
			message.Append("'");
			if (ex.InnerException == null)
			{
				AppendStackTrace(ex, message);
			}
			else
			{
				message.Append(System.Environment.NewLine);
				message.Append("-> ");
				FormatException(ex.InnerException, message);
				AppendStackTrace(ex, message);
			}
		}

		private static void AppendStackTrace(Exception ex, StringBuilder message)
		{
			message.Append(System.Environment.NewLine);
			message.Append("---------------------");
			message.Append(System.Environment.NewLine);

			message.Append(ex.StackTrace);

			message.Append(System.Environment.NewLine);
		}
	}
}
