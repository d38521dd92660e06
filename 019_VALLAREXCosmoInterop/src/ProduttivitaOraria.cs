/*
 * Serializable record holding an Id, a year, a decimal value and a StatusEnum status; each
 * property just reads or writes its backing field.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{

	[System.Serializable]
	public class ProduttivitaOraria 
	{
		private int _id ;
		private int _anno ;
		private decimal _valore ;
		private StatusEnum _status ;


		public int Id
		{
			get { return _id ;}
			set { _id = value ;}
		}
		public int Anno
		{
			get { return _anno ;}
			set { _anno = value ;}
		}
		public decimal Valore
		{
			get { return _valore ;}
			set { _valore = value ;}
		}
		public StatusEnum Status
		{
			get { return _status ;}
			set { _status = value ;}
		}
	}
}
