/*
 * Holds the numeric codes that SispacField compares its closing, sign, species and type values
 * against.
 */
namespace  VALLAREX.SIO.Client.Layout
{
	/// <summary>
	/// Summary description for Costanti.
	/// </summary>
	public class Costanti
	{
		public Costanti()
		{
		}

		public enum CHIUSURA
		{
			ESPLICITA = 0,
			AUTOMATICA = 1
		};

		public enum SEGNO
		{
			NOS = 0,
			SDX = 1,
			SSX = 2
		};

		/// <summary>
		/// The two groups of names share the values 0–2, so, for example, NOC and NCA both equal 0.
		/// </summary>
		public enum SPECIE
		{
			NOC = 0,
			CVR = 1,
			NOI = 2,

			NCA = 0,
			NED = 1,
			PUN = 2,
			BAR = 3,
			BAS = 4
		}; 

		public enum TIPO
		{
			GRAFICO = 1,
			ALFANUMERICO = 2,
			ALFABETICO = 3,
			NUMERICO = 4,
			NUMERICO_COMP3 = 5,
			NUMERICO_VALUTA = 6,
			NUMERICO_COMP3_VALUTA = 7
		};
	  }
	}
