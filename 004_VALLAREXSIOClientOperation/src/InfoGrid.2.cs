/*
 * Column type codes plus static row and column counters and value lists shared by InfoGrid
 * operations. Because they are static, they persist between separate messages.
 */
using System;
using System.Collections;

namespace VALLAREX.SIO.Client.Operation
{	
	public partial class InfoGrid  : Operation
	{
		protected static String CHARCOL   = "C";
		protected static String NUMCOL    = "N";
		protected static String DECCOL    = "V";
		public    static String BUTTONCOL = "B";
		
		protected static int _numRow  = 0;
		protected static int _numCol  = 0;
		protected static int _currRow = 1;
		protected static int _currCol = 1;
		
		protected static ArrayList _colInfo  = new ArrayList();
		protected static ArrayList _colValue = new ArrayList();
	}
}
