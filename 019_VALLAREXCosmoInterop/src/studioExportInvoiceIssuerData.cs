/*
 * Export requests for billing data. A common base holds the studio, operator, operation type, file
 * type and file. Two variants add either an invoice issuer or an invoice issuer customer.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable()]
	public class ExportObjParcDs
	{
		public string Studio;
		public string Operatore;
		public TypeOperationImportExportDs operationType;
		public FileTypeParcellazioneImportExportDs fileType;
		public string file;
	}

	public class ExportObjParcDsInvoiceIssuer : ExportObjParcDs
	{
		public SoggettoFatturante InvoiceIssuer;

		public ExportObjParcDsInvoiceIssuer(string pIdStudio, string pUsername,TypeOperationImportExportDs pOperationType, SoggettoFatturante pInvoiceIssuer)
		{
			operationType = pOperationType;
			// The invoice issuer export always uses file type anaparc; file is not set by this
			// constructor.
			fileType = FileTypeParcellazioneImportExportDs.anaparc;
			Operatore = pUsername;
			Studio = pIdStudio;
			InvoiceIssuer = pInvoiceIssuer;
		}
	}

	public class ExportObjParcDsCustomerInvoiceIssuer : ExportObjParcDs
	{
		public SoggettoFatturanteCliente InvoiceIssuerCustomer;

		public ExportObjParcDsCustomerInvoiceIssuer(string pIdStudio, string pUsername, TypeOperationImportExportDs pOperationType, SoggettoFatturanteCliente pInvoiceIssuerCustomer)
		{
			operationType = pOperationType;
			// The customer export always uses file type parcli; file is not set here either.
			fileType = FileTypeParcellazioneImportExportDs.parcli;
			Operatore = pUsername;
			Studio = pIdStudio;
			InvoiceIssuerCustomer = pInvoiceIssuerCustomer;
			
		}
	}
}
