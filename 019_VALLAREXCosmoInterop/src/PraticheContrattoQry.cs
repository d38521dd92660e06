/*
 * Plain set of query values with no logic: ContrattoId is an int that defaults to 0, while
 * PraticaId and RigoContrattoId are nullable ints kept in NullableInt wrappers. NrPratica and
 * IdStudio stay null and PlaceHolder stays false unless set.
 */
using System;

namespace VALLAREX.Cosmo.Interop
	{
	/// <remarks>Query utilizzata per la lettura delle pratiche da contratto studio/cliente</remarks>
	[Serializable()]
	public class PraticheContrattoQry
		{
		private string	_idstudio;
		public string IdStudio
			{
			get { return (_idstudio); }
			set { _idstudio=value; }
			}

		private NullableInt _praticaId = new NullableInt();
		public int? PraticaId
			{
			get { return (_praticaId.Get()); }
			set { _praticaId.Set(value); }
			}

		private int _contrattoId;
		public int ContrattoId
			{
			get { return (_contrattoId); }
			set { _contrattoId=value; }
			}

		private NullableInt _rigocontrattoId = new NullableInt();
		public int? RigoContrattoId
			{
			get { return (_rigocontrattoId.Get()); }
			set { _rigocontrattoId.Set(value); }
			}

		private AnnoNr _nrPratica;
		public AnnoNr NrPratica
			{
			get { return (_nrPratica); }
			set { _nrPratica=value; }
			}

		private bool _placeholder;
		public bool PlaceHolder
			{
			get { return (_placeholder); }
			set { _placeholder=value; }
			}
		}
	}
