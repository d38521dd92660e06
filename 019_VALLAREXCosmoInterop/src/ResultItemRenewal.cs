/*
 * Reports the outcome of one renewal: source and target labels, target id, customer, amount and
 * message.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable]
	public class ResultItemRenewal : ResultItemBase, IResult {
		private string _renewalObjFrom;
		private string _renewalObjTo;
		/// <summary>
		/// Reads -1 until a target id is assigned.
		/// </summary>
		private int _idTo = -1;
		private string _cliente;
		private decimal _importo;
		private string _message;

		public string RenewalObjFrom{get{return _renewalObjFrom;}set{_renewalObjFrom = value;}}
		public string RenewalObjTo{get{return _renewalObjTo;}set{_renewalObjTo = value;}}
		public int IdTo{get{return _idTo;}set{_idTo = value;}}
		public string Cliente{get{return _cliente;}set{_cliente = value;}}
		public decimal Importo{get{return _importo;}set{_importo = value;}}
		public string Message{get{return _message;}set{_message = value;}}
	}
}
