/*
 * Compares two versions of a customer address field by field and returns the differences as a
 * FieldList tagged "Indirizzi". It uses the BaseComparer helpers for strings, nullable ints and
 * nullable dates.
 */
using VALLAREX.Utils;

namespace VALLAREX.Cosmo.Interop {
	public class IndirizzoComparer : BaseComparer {
		/// <summary>
		/// These keys become the Key of each DataUpdateFactValue, so consumers can tell which
		/// address field changed.
		/// </summary>
		public enum FieldKeyEnum {
			Tipoindirizzo,
			Via,
			NrCivico,
			Provincia,
			Cap,
			IdLocalita,
			IdFrazione,
			IdPaese,
			Cellulare,
			Fax,
			NrTelefonico,
			Email,
			NrTelPrefissoInt,
			NrTelPefissoNaz,
			NrCellPrefissoNaz,
			NrCellPrefissoInt,
			NrFaxPrefissoInt,
			NrFaxPrefissoNaz,
			Datainizio,
			Datafine,
			DescrizioneTipoIndirizzo,
			Tipologia
		}

		/// <summary>
		/// Becomes the DataTypeKey of every list that Compare returns.
		/// </summary>
		public const string DATATYPEKEY = "Indirizzi";

		/// <summary>
		/// Both arguments must be non-null, since their properties are read without checks. The
		/// list keeps entries in call order, for example type first and dates last. For example,
		/// Via "Roma" against "ROMA" adds nothing because of the case-insensitive compare, while a
		/// different Cap adds a Cap entry.
		/// </summary>
		public static FieldList Compare(IndirizzoCliente pFirst, IndirizzoCliente pSecond) {
			FieldList vResult = new FieldList(DATATYPEKEY);
			// The address type, locality, country and hamlet ids use the nullable-int comparison.
			// The text fields use the case-insensitive string comparison.
			CompareNInt(vResult, FieldKeyEnum.Tipoindirizzo, pFirst.TipoIndirizzo, pSecond.TipoIndirizzo);
			CompareStr(vResult, FieldKeyEnum.Tipologia, pFirst.Tipologia, pSecond.Tipologia);
			CompareStr(vResult, FieldKeyEnum.Via, pFirst.Via, pSecond.Via);
			CompareStr(vResult, FieldKeyEnum.NrCivico, pFirst.NumeroCivico, pSecond.NumeroCivico);
			CompareStr(vResult, FieldKeyEnum.Provincia, pFirst.Provincia, pSecond.Provincia);
			CompareStr(vResult, FieldKeyEnum.Cap, pFirst.Cap, pSecond.Cap);
			CompareNInt(vResult, FieldKeyEnum.IdLocalita, pFirst.IdLocalita, pSecond.IdLocalita);
			CompareNInt(vResult, FieldKeyEnum.IdPaese, pFirst.IdPaese, pSecond.IdPaese);
			CompareNInt(vResult, FieldKeyEnum.IdFrazione, pFirst.IdFrazione, pSecond.IdFrazione);
			CompareStr(vResult, FieldKeyEnum.Cellulare, pFirst.Cellulare, pSecond.Cellulare);
			CompareStr(vResult, FieldKeyEnum.Fax, pFirst.Fax, pSecond.Fax);
			CompareStr(vResult, FieldKeyEnum.NrTelefonico, pFirst.Telefono, pSecond.Telefono);
			CompareStr(vResult, FieldKeyEnum.Email, pFirst.Email, pSecond.Email);
			CompareStr(vResult, FieldKeyEnum.NrTelPrefissoInt, pFirst.NrTelefonoPrefissoInt, pSecond.NrTelefonoPrefissoInt);
			CompareStr(vResult, FieldKeyEnum.NrTelPefissoNaz, pFirst.NrTelefonoPrefissoNaz, pSecond.NrTelefonoPrefissoNaz);
			CompareStr(vResult, FieldKeyEnum.NrCellPrefissoNaz, pFirst.NrCellularePrefissoNaz, pSecond.NrCellularePrefissoNaz);
			CompareStr(vResult, FieldKeyEnum.NrCellPrefissoInt, pFirst.NrCellularePrefissoInt, pSecond.NrCellularePrefissoInt);
			CompareStr(vResult, FieldKeyEnum.NrFaxPrefissoInt, pFirst.NrFaxPrefissoInt, pSecond.NrFaxPrefissoInt);
			CompareStr(vResult, FieldKeyEnum.NrFaxPrefissoNaz, pFirst.NrFaxPrefissoNaz, pSecond.NrFaxPrefissoNaz);
			// Only the date part of the validity dates counts, so a time-only change is not
			// reported.
			CompareNDate(vResult, FieldKeyEnum.Datainizio, pFirst.DataInizioValidita, pSecond.DataInizioValidita);
			CompareNDate(vResult, FieldKeyEnum.Datafine, pFirst.DataFineValidita, pSecond.DataFineValidita);
			return vResult;
		}
	}

}
