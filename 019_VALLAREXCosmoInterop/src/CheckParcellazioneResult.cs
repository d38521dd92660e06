/*
 * Carries the outcome of a parcellazione check as a ResultItem and renders it as text or XML. Its
 * Data table mixes CheckRigo entries, one per checked row, with string entries that name a file
 * and hold its error message, and ToXml sorts them into two child lists under the root. CheckRigo
 * records a row's external id, its data, a caller-supplied draft row id, a list of draft row ids
 * and a three-value result code.
 */
using System;
using System.Collections;
using System.Xml;
using System.Text;
using static VALLAREX.Cosmo.Interop.StudioClassesUtils;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable]
	public class CheckParcellazioneResult : ResultItem
	{
		public const string KEY_DATA_INTEGRATIONNAME = "integrationname";
		public string XML_ROOT = "CheckParcellazioneResult";
		public string XML_CHECKRIGOLIST = "CheckTigoList";
		public string XML_FILEERRORS = "fileerrors";
		public string XML_FILEERROR = "fileerror";
		public string XML_ATT_fileerrName = "name";
		public string XML_ATT_fileerrMessage = "message";
		public CheckParcellazioneResult()
		{
		}

		/// <summary>
		/// Builds the check result from a generic ResultItem by assigning each of its properties,
		/// so a result produced elsewhere can be rendered with this class's ToString and ToXml.
		/// </summary>
		public CheckParcellazioneResult(ResultItem pResult)
		{
			this.Data = pResult.Data;
			this.Exception = pResult.Exception;
			this.Id = pResult.Id;
			this.Key = pResult.Key;
			this.List = pResult.List;
			this.Message = pResult.Message;
			this.Result = pResult.Result;
			this.ResultCode = pResult.ResultCode;
			this.Type = pResult.Type;
			this.Warnings = pResult.Warnings;
		}			
		
		/// <summary>
		/// Writes one 'Name: value' line per scalar field, then a key line and a value line for
		/// each entry of IdList and Data, writing 'null' for empty values. If any step throws, the
		/// empty catch swallows it and the text built so far is returned.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			try
			{
				sb.Append("Key: " + Key);
				sb.Append(Environment.NewLine);
				sb.Append("Description: " + Description);
				sb.Append(Environment.NewLine);
				sb.Append("Result: " + Result.ToString());
				sb.Append(Environment.NewLine);
				sb.Append("ResultCode: " + (ResultCode == null ? "null" : ResultCode.ToString()));
				sb.Append(Environment.NewLine);
				sb.Append("Message: " + Message);
				sb.Append(Environment.NewLine);				
				sb.Append("-Id-");
				sb.Append(Environment.NewLine);
				foreach (object key in IdList.Keys)
				{
					sb.Append(key.ToString() + ":");
					sb.Append(Environment.NewLine);	
					if (IdList[key] != null)
						sb.Append(IdList[key].ToString());
					else
						sb.Append("null");
					sb.Append(Environment.NewLine);	
				}
				sb.Append(Environment.NewLine);
				sb.Append("-Data-");
				sb.Append(Environment.NewLine);
				foreach (object key in Data.Keys)
				{
					sb.Append(key.ToString() + ":");
					sb.Append(Environment.NewLine);
					if (Data[key] != null)
						sb.Append(Data[key].ToString());
					else
						sb.Append("null");
					sb.Append(Environment.NewLine);	
				}
			}
			catch {}
			return sb.ToString();
		}

		public XmlNode ToXml(XmlDocument d)
		{
			// The root is filled by the two-argument ToXml overload first. Both child containers
			// are then appended even when no entry of their kind exists, so a reader always finds
			// them.
			XmlNode result = d.CreateElement(XML_ROOT);
			this.ToXml(d, result);

			XmlNode ndrl = d.CreateElement(XML_CHECKRIGOLIST);
			result.AppendChild(ndrl);

			XmlNode ndfer = d.CreateElement(XML_FILEERRORS);
			result.AppendChild(ndfer);

			// A string value is the error message for the file named by its key, e.g.
			// Data["a.txt"] holding a message. Other value types are skipped.
			foreach (object k in Data.Keys)
			{
				object o = Data[k];
				// A CheckRigo serializes itself and goes under the check-row list.
				if (o is CheckRigo)
				{
					CheckRigo rigo = (CheckRigo)o;
					XmlNode ndrigo = rigo.ToXml(d);
					ndrl.AppendChild(ndrigo);
				}
				else if (o is string)
				{
					XmlNode ndfericer = d.CreateElement(XML_FILEERROR);
					ndfer.AppendChild(ndfericer);
					XMLHelper.AttributeAppend(d, ndfericer, XML_ATT_fileerrName, k.ToString());
					XMLHelper.AttributeAppend(d, ndfericer, XML_ATT_fileerrMessage, (string)o);
				}
			}
			return result;
		}

		[Serializable]
		public class CheckRigo
		{
			public string XML_ROOT = "CheckRigo";
			public string XML_ATT_Result = "Result";
			public string XML_ATT_ExternalId = "ExternalId";
			public string XML_ATT_Data = "Data";
			public string XML_ATT_IdRigoBozza = "IdRigoBozza";
			public string XML_ATT_StatoDb = "StatoDb";

			public enum ResultCodeEnum
			{
				success = 0,
				nodatafound = 1,
				foundmore = 2,
			}

			/// <summary>
			/// Stays at success, the enum's zero value, until it is set.
			/// </summary>
			public ResultCodeEnum Result;
			public string ExternalId;
			public string Data;
			public string StatoDb;

			/// <summary>
			/// Holds the draft row id supplied with the check, separately from the IdRigoBozza
			/// list. CheckRigo.ToXml writes the list and does not write this value.
			/// </summary>
			private NullableInt _providedIdRigoBozza = new NullableInt();
			
			public ArrayList IdRigoBozza = new ArrayList();
			
			public CheckRigo()
			{
			}

			public CheckRigo(string pExternalId, int? idRigoBozza, string pData)
			{
				ExternalId = pExternalId;
				Data = pData;
				_providedIdRigoBozza.Set(idRigoBozza);
			}

			public int? IdRigoBozzaProvided
			{
				get { return _providedIdRigoBozza.Get(); }
				set { _providedIdRigoBozza.Set(value); }
			}

			/// <summary>
			/// Example: success, ExternalId X1, no provided id and IdRigoBozza holding 4 and 7 give
			/// 'Code: success; ExternalId: X1; IdRigoBozzaProvided: null; IdRigoBozza: 4,7'. With
			/// an empty list, the text ends at '; '.
			/// </summary>
			public override string ToString()
			{
				StringBuilder sb = new StringBuilder();
				sb.Append("Code: " + Result.ToString());
                sb.Append("; ");
				sb.Append("ExternalId: " + ExternalId);
                sb.Append("; IdRigoBozzaProvided: " + (IdRigoBozzaProvided.HasValue ? IdRigoBozzaProvided.Value.ToString() : "null"));
                sb.Append("; ");
				if (IdRigoBozza.Count > 0)
				{
					sb.Append("IdRigoBozza: ");
					string sep = string.Empty;
					foreach (int id in IdRigoBozza)
					{
						sb.Append(sep);
						sb.Append(id.ToString());
						sep = ",";
					}
				}
				return sb.ToString();
			}
			/// <summary>
			/// Writes every field except the provided id as an attribute of one element. The
			/// ArrayList of ids becomes a single attribute value through AttributeALintWrite.
			/// </summary>
			public XmlNode ToXml(XmlDocument d)
			{
				XmlNode n = d.CreateElement(this.XML_ROOT);
				XMLHelper.AttributeAppend(d, n, this.XML_ATT_Result, XMLHelper.AttributeEnumWrite(this.Result));
				XMLHelper.AttributeAppend(d, n, this.XML_ATT_ExternalId, this.ExternalId);
				XMLHelper.AttributeAppend(d, n, this.XML_ATT_Data, this.Data);
				XMLHelper.AttributeAppend(d, n, this.XML_ATT_IdRigoBozza, XMLHelper.AttributeALintWrite(this.IdRigoBozza));
				XMLHelper.AttributeAppend(d, n, this.XML_ATT_StatoDb, this.StatoDb);
				return n;
			}
		}
	}
}
