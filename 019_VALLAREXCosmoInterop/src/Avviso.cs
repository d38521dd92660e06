using System;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Avviso
	/// </summary>
	[Serializable()]
	public class Avviso : System.ICloneable
	{
		#region enums
		
		public enum TipoAvvisoEnum
		{
			no,  //camelCase to avoid conflict with C# keywords
			data,
			preavviso
		}
		public enum PreavvisoEnum
		{
			min0,
			min5,
			min10,
			min15,
			min30,
			ora1,
			ore2,
			ore4,
			gio1,
			gio2,
			gio5,
			sett1,
			sett2,
			mese
		}
		#endregion
		//rep date
		/// <summary>
		/// bound for serialization of an interval of differences of 'Avviso'
		/// </summary>
		/// <returns></returns>
		private static System.DateTime GetBoundIntervalDateTime()
		{
			// Preavviso values are stored as 1900-01-01 plus the lead time, and the longest lead
			// time of 30 days stays far below this bound, so dates before it can be read as
			// intervals and not as real dates.
			return new DateTime(1910, 12, 31, 23, 59, 59, 999);
		}
		/// <summary>
		/// calculate a base for calculation
		/// </summary>
		/// <returns></returns>
		private static System.DateTime GetBaseIntervalDateTime()
		{
			return new DateTime(1900, 1, 1, 0, 0, 0, 0);
		}

		private NullableDatetime _avvisoData = new NullableDatetime();

		/// <summary>
		/// default constructor for no warnings
		/// </summary>
		public Avviso()
		{
		}
		/// <summary>
		/// constructor with a datetime, if null its equivalent to default not warnings
		/// </summary>
		/// <param name="pAvvisoData">byte version of datetime</param>
		public Avviso(System.Nullable<System.DateTime> pAvvisoData)
		{
			if( pAvvisoData.HasValue )
				InitDate(this, pAvvisoData.Value, null );
			else
				InitNo( this );
		}
		//tipo avviso
		private TipoAvvisoEnum _tipoAvviso;
		/// <summary>
		/// 
		/// </summary>
		public TipoAvvisoEnum Tipo
		{
			get { return _tipoAvviso;}
			set { _tipoAvviso  = value;}
		}

		/// <summary>
		/// get warning date as number
		/// </summary>
		public System.Nullable<System.DateTime> Data
		{
			get { return _avvisoData.Get();}
			set { _avvisoData.Set( value );}
		}

		//Specify the Preavviso interval for the Preavviso Type
		private PreavvisoEnum _avvisoIntervallo;
		public PreavvisoEnum Intervallo
		{
			get { return _avvisoIntervallo;}
			set { _avvisoIntervallo = value;}
		}
		//avviso testo, per la visualizzazione 
		private string _testoAvviso;
		public string Testo
		{
			get { return _testoAvviso;}
			set { _testoAvviso = value;}
		}

		/// <summary>
		/// Private method for init to a specified date
		/// </summary>
		/// <param name="pAvviso"></param>
		/// <param name="pDate"></param>
		/// <param name="pTestoAvviso"></param>
		private static void InitDate( Avviso pAvviso, DateTime pDate, String pTestoAvviso )
		{
			pAvviso.Tipo = TipoAvvisoEnum.data;
			pAvviso.Testo = pTestoAvviso;
			pAvviso.Data = pDate;
			pAvviso.Intervallo = PreavvisoEnum.min0;
		}
		/// <summary>
		/// init for no warnings
		/// </summary>
		/// <param name="pAvviso"></param>
		private static void InitNo( Avviso pAvviso )
		{
			// Testo is left unchanged here, unlike InitDate and InitPreavviso, which overwrite it.
			pAvviso.Tipo = TipoAvvisoEnum.no;
			pAvviso.Data = null;
			pAvviso.Intervallo = PreavvisoEnum.min0;
		}
		/// <summary>
		/// init for an interval of dates
		/// </summary>
		/// <param name="pAvviso"></param>
		/// <param name="pInterval"></param>
		/// <param name="pTestoAvviso"></param>
		private static void InitPreavviso( Avviso pAvviso, System.TimeSpan pInterval, string pTestoAvviso )
		{
			//init
			pAvviso.Tipo = TipoAvvisoEnum.preavviso;
			pAvviso.Data = null;
			//idx to closest interval mesaurement is a wrapper where we assign the
			//measurement execession
			pAvviso.Intervallo = GetPreavvisoEnum( pInterval );
			//assign text
			pAvviso.Testo = pTestoAvviso ;
		}
		/// <summary>
		/// derivate timespan from the measurement gibt to the enumerator
		/// </summary>
		/// <param name="pPreavvisoEnum"></param>
		/// <returns></returns>
		public static System.TimeSpan GetTimeSpanPreavviso( PreavvisoEnum pPreavvisoEnum )
		{
			// min0 and any unlisted value fall through to a zero TimeSpan; mese is taken as a
			// fixed 30 days.
			System.TimeSpan rtn = new TimeSpan();
			switch( pPreavvisoEnum )
			{
				case PreavvisoEnum.gio1:  
					rtn =  new TimeSpan( 1, 0, 0, 0 ) ;
					break;
				case PreavvisoEnum.gio2: 
					rtn =  new TimeSpan( 2, 0, 0, 0 ) ;
					break;
				case PreavvisoEnum.gio5:
					rtn =  new TimeSpan( 5, 0, 0, 0 ) ;
					break;
				case PreavvisoEnum.min10: 
					rtn =  new TimeSpan( 0, 10, 0 ) ;
					break;
				case PreavvisoEnum.min15: 
					rtn =  new TimeSpan( 0, 15, 0 ) ;
					break;
				case PreavvisoEnum.min30:  
					rtn =  new TimeSpan( 0, 30, 0 ) ;
					break;
				case PreavvisoEnum.min5:  
					rtn =  new TimeSpan( 0, 5, 0 ) ;
					break;
				case PreavvisoEnum.ora1: 
					rtn =  new TimeSpan( 1, 0, 0 ) ;
					break;
				case PreavvisoEnum.ore2:
					rtn =  new TimeSpan( 2, 0, 0 ) ;
					break;
				case PreavvisoEnum.ore4: 
					rtn =  new TimeSpan( 4, 0, 0 ) ;
					break;
				case PreavvisoEnum.sett1: 
					rtn =  new TimeSpan( 1 * 7, 0, 0, 0 ) ;
					break;
				case PreavvisoEnum.sett2: 
					rtn =  new TimeSpan( 2 * 7, 0, 0, 0 ) ;
					break;
				case PreavvisoEnum.mese: 
					rtn =  new TimeSpan( 30, 0, 0, 0 ) ;
					break;
			}
			return rtn;
		}

		/// <summary>
		/// calculate the closest Enumerator measurement enumerator of 'Preavviso' 
		/// </summary>
		/// <param name="pTimeSpan"></param>
		/// <returns></returns>
		public static PreavvisoEnum GetPreavvisoEnum( System.TimeSpan pTimeSpan )
		{
			PreavvisoEnum rtn ;
			// The checks must stay in descending order, because the first threshold that is
			// reached wins. For example, 3 hours maps to ore2 and 29 days maps to sett2.
			if( pTimeSpan >= new TimeSpan( 30, 0, 0, 0 ) )  //30gg
				rtn = PreavvisoEnum.mese;
			else if( pTimeSpan >= new TimeSpan( 14, 0, 0, 0 ) ) //2s
				rtn = PreavvisoEnum.sett2;
			else if( pTimeSpan >= new TimeSpan( 7, 0, 0, 0 ) ) //1w
				rtn = PreavvisoEnum.sett1;
			else if( pTimeSpan >= new TimeSpan( 5, 0, 0, 0 ) ) //5d
				rtn = PreavvisoEnum.gio5;
			else if( pTimeSpan >= new TimeSpan( 2, 0, 0, 0 ) ) //2d
				rtn = PreavvisoEnum.gio2;
			else if( pTimeSpan >= new TimeSpan( 1, 0, 0, 0 ) ) //1d
				rtn = PreavvisoEnum.gio1;
			else if( pTimeSpan >= new TimeSpan( 0, 4, 0, 0 ) ) //4h
				rtn = PreavvisoEnum.ore4;
			else if( pTimeSpan >= new TimeSpan( 0, 2, 0, 0 ) ) //2h
				rtn = PreavvisoEnum.ore2;
			else if( pTimeSpan >= new TimeSpan( 0, 1, 0, 0 ) ) //1h
				rtn = PreavvisoEnum.ora1;
			else if( pTimeSpan >= new TimeSpan( 0, 30, 0 ) ) //30m
				rtn = PreavvisoEnum.min30;
			else if( pTimeSpan >= new TimeSpan( 0, 15, 0 ) ) //15m
				rtn = PreavvisoEnum.min15;
			else if( pTimeSpan >= new TimeSpan( 0, 10, 0 ) ) //10m
				rtn = PreavvisoEnum.min10;
			else if( pTimeSpan >= new TimeSpan( 0, 5, 0 ) ) //5m
				rtn = PreavvisoEnum.min5;
			else
				rtn = PreavvisoEnum.min0;
			return rtn;
		}

		/// <summary>
		/// calculate the bound interval in order to order of the 'Avviso' object
		/// </summary>
		/// <param name="pAvviso"></param>
		/// <returns></returns>
		public static System.Nullable<System.DateTime> GetInterval(Avviso pAvviso)
		{
			DateTime? rtn = null;
			switch( pAvviso.Tipo )
			{
				case TipoAvvisoEnum.no:
					rtn = null;
					break;
				case TipoAvvisoEnum.data:
					rtn = pAvviso.Data ;
					break;
				case TipoAvvisoEnum.preavviso:
					System.DateTime baseDate = GetBaseIntervalDateTime();
					rtn = new DateTime( baseDate.Ticks + GetTimeSpanPreavviso( pAvviso.Intervallo).Ticks );
					break;
				default:
					break;
			}
			return rtn;
		}
		/// <summary>
		/// public method to init for a specified date
		/// </summary>
		/// <param name="pData"></param>
		/// <param name="pTestoAvviso"></param>
		public void SetAsDate( DateTime pDate, String pTestoAvviso )
		{
			InitDate( this, pDate, pTestoAvviso );
		}
		/// <summary>
		/// deep copy to clone of the object
		/// </summary>
		/// <returns></returns>
		public object Clone()
		{
			Avviso instance = new Avviso();
			instance.Tipo = Tipo;
			instance.Data = Data;
			instance.Intervallo = Intervallo;
			instance.Testo = Testo;
			return instance;
		}


	}
}
