/*
 * Holds a reminder record: id, description, username, update status, an Avviso warning setting, a
 * retrieval date, and start and end times. Start and end are stored as tick counts, where 0 means
 * no value. ToString renders the description and both times on one line.
 */
using System;
using System.Text;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Classe Reminder 
	/// </summary>
	[Serializable]
	public class Reminder
	{
		private UpdateActionEnum _status = UpdateActionEnum.undefined;
		public UpdateActionEnum Status
		{
			get { return _status;}
			set { _status =value;}
		}
		//Avviso
		private string _descrizione;
		/// <summary>
		/// Ticks of 0 or less read back as null. Storing DateTime.MinValue therefore writes 0, and
		/// it returns as null.
		/// </summary>
		private long _datainizio;
		private long _datafine;
		private string _username;

		public string Username
		{
			get { return _username;}
			set { _username = value;}
		}

		NullableInt _id = new NullableInt();
		public System.Nullable<int> Id
		{
			get { return _id.Get();}
			set { _id.Set( value );}
		}
		public string Descrizione
		{
			get { return _descrizione; }
			set { _descrizione = value; }
		}
		/// <summary>
		/// Starts as an Avviso built with its parameterless constructor, so Tipo holds the enum's
		/// first value, no.
		/// </summary>
		private Avviso _avviso = new Avviso( );
		public Avviso Avviso
		{
			get { return _avviso; }
			set { _avviso = value; }
		}
		NullableDatetime _retrivalDate = new NullableDatetime();
		public DateTime? RetrivalDate
		{
			get { return _retrivalDate.Get();}
			set { _retrivalDate.Set(value);}
		}

		/// <summary>
		/// start date of avviso
		/// </summary>
		public DateTime? DataInizio
		{
			get 
			{
				if( _datainizio > 0 )
					return new DateTime( _datainizio );
				else
					return null;
			}
			set
			{
				if( value.HasValue )
					_datainizio = value.Value.Ticks;
				else
					_datainizio = 0;
			}
		}
		/// <summary>
		/// stop date of avviso
		/// </summary>
		public DateTime? DataFine
		{
			get 
			{
				if( _datafine > 0 )
					return new DateTime( _datafine );
				else
					return null;
			}
			set
			{
				if( value.HasValue )
					_datafine = value.Value.Ticks;
				else
					_datafine = 0;
			}
		}

		public override string ToString()
		{
			StringBuilder rtn = new StringBuilder();
			rtn.Append( Descrizione );
			rtn.Append(" - ");
			// Dates and times use the current culture's short formats, and a missing time prints "
			// ? " in its place.
			rtn.Append( DataInizio.HasValue ? DataInizio.Value.ToShortDateString() + " " + DataInizio.Value.ToShortTimeString() : " ? " );
			rtn.Append(" - ");
			rtn.Append( DataFine.HasValue? DataFine.Value.ToShortDateString() + " " + DataFine.Value.ToShortTimeString() : " ? " );
			return rtn.ToString();
		}
		
	}
}
