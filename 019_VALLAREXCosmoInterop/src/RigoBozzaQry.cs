/*
 * Query for draft rows by draft id, year, number, row id, date, external id and transfer state.
 * Numeric and date values are held in nullable wrappers behind int? or DateTime? properties. It
 * has no base class or Clone and is not marked Serializable.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	public class RigoBozzaQry
	{
		private NullableInt _bozzaid= new NullableInt();
		private NullableInt _bozzaanno= new NullableInt();
		private NullableInt _bozzanr= new NullableInt();
		private NullableInt _rigobozzaid= new NullableInt();
		private NullableDatetime _rigobozzadata = new NullableDatetime();
		private string _externalid;

		/// <summary>
		/// Reuses the row transfer enum of BozzaMovQryBase and starts at tutti.
		/// </summary>
		private BozzaMovQryBase.StatoTravasoRigoEnum _statoTravaso;
		#region Properties
		public  int? BozzaId
		{
			get {return _bozzaid.Get();}
			set {_bozzaid.Set(value);}
		}
		public  int? BozzaAnno
		{
			get {return _bozzaanno.Get();}
			set {_bozzaanno.Set(value);}
		}
		
		public  int? BozzaNr
		{
			get {return _bozzanr.Get();}
			set {_bozzanr.Set(value);}
		}
		public  int? RigoBozzaid
		{
			get {return _rigobozzaid.Get();}
			set {_rigobozzaid.Set(value);}
		} 
		public  DateTime? BozzaData
		{
			get {return _rigobozzadata.Get();}
			set {_rigobozzadata.Set(value);}
		}
		public string ExternalId 
		{
			get { return _externalid; }
			set { _externalid = value; }
		} 
		public BozzaMovQryBase.StatoTravasoRigoEnum StatoTravaso
		{
			get {return _statoTravaso;}
			set {_statoTravaso = value;}
		}
		#endregion
		public RigoBozzaQry()
		{ }
	}
}
