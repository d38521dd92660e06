/*
 * Records database conversion steps and their error type. Each step derives from Conversion and
 * overrides Update with the same sequence. It opens a transaction on the inherited _dbh and stores
 * it in the inherited _SmartTransaction field. It then runs the embedded delta scripts, calls
 * base.Update and commits. If any of these throws, the exception is logged through _log, the
 * transaction is rolled back and the exception is rethrown. Conv080000 and Conv082000 add
 * version-dependent work read from the inherited _cosmo, recording their own INTERN and NOTE
 * values through an extra base.Update call inside the same try block.
 */
using System;
using System.Diagnostics;
using System.Data.SqlTypes; 
using System.Windows.Forms; 
using VALLAREX.Cosmo.Interop;
using VALLAREX.Utils;
using VALLAREX.Utils.Trace;
using VALLAREX.Configuration;
using VALLAREX.DataAccess.Core;
using VALLAREX.Cosmo.Business;
using System.Xml.Serialization;
using System.Diagnostics.Contracts;
using System.Data.Common;


namespace VALLAREX.Conversions
{
       #region DataConversionException
       /// <summary>
       /// Conversion failure that can carry one of the numeric codes below. Only the constructors
       /// that take pCode set the inherited _code field; the others leave it at its default.
       /// </summary>
       public class DataConversionException : ConversionException
		{
			// Error codes
			public const int AUTHENTICATION_ERROR = 1010;
			public const int SERVER_ERROR = 1020;
			public const int DBMISSING_ERROR = 1030;
			public const int DBBUSY_ERROR = 1040;
			public const int DBCREATE_ERROR = 1050;
			public const int NOPATH_ERROR = 1060;
			public const int DBVERSION_ERROR = 1070;

			// Constructors
			public DataConversionException()
			{
			}
			public DataConversionException(string pMsg)
				: base(pMsg)
			{
			}
			/// <summary>
			/// Pass one of the constants above as pCode so the kind of failure travels with the
			/// exception, separate from its message text.
			/// </summary>
			public DataConversionException(int pCode, string pMsg)
				: base(pMsg)
			{
				this._code = pCode;
			}
			public DataConversionException(string pMsg, Exception pExc)
				: base(pMsg, pExc)
			{
			}
			/// <summary>
			/// Keeps pExc as the inner exception and also records the code.
			/// </summary>
			public DataConversionException(int pCode, string pMsg, Exception pExc)
				: base(pMsg, pExc)
			{
				this._code = pCode;
			}
		}
			#endregion


#region Conv101000 : Conversion
/// <summary>
/// Conversion step with no extra work: delta scripts and the standard version record run inside one
/// transaction.
/// </summary>
internal class Conv101000 : Conversion, IConversion
{
	// Constructor
	public Conv101000()
		: base()
	{
	}
	// Constructor
	public Conv101000(DBHandler pDBH, LogWriter pLog)
		: base(pDBH, pLog)
	{
	}

	#region Update
	/// <summary>
	/// Returns false whenever it completes. A failure surfaces as a rethrown exception, never as a
	/// true or false result.
	/// </summary>
	override public bool Update()
	{
		// The TraceContext is disposed on both the normal return path and the rethrow path.
		using (TraceContext T = new TraceContext(TraceEventType.Information))
		{
			bool Handled = false;
			try
			{
				// Stored in the inherited field rather than a local so the catch block can reach
				// it. It is opened before either update call runs.
				_SmartTransaction = _dbh.BeginTransaction();

					// Aggiornamento internale acorpi
				UpdateViaEmbeddedDeltasScripts();

					// Aggiornamento standard delle versioni
				base.Update();
                
				// Reached only if both update calls returned without throwing, so neither call's
				// work is committed on its own.
				_SmartTransaction.Commit();
			}
			catch (Exception ex)
			{
				_log.WriteException(ex);
				// The null check covers a BeginTransaction that threw before any transaction was
				// stored.
				if (_SmartTransaction != null)
					_SmartTransaction.Rollback();
				// A bare throw keeps the original stack trace, so the caller still sees the
				// failure after it has been logged and rolled back.
				throw;
			}
			return Handled;
		}
	}
	#endregion
}
#endregion

#region Conv100000 : Conversion
/// <summary>
/// Same transaction sequence as Conv101000, with no extra steps.
/// </summary>
internal class Conv100000 : Conversion, IConversion
{
	// Constructor
	public Conv100000()
		: base()
	{
	}
	// Constructor
	public Conv100000(DBHandler pDBH, LogWriter pLog)
		: base(pDBH, pLog)
	{
	}

	#region Update
	override public bool Update()
	{
		using (TraceContext T = new TraceContext(TraceEventType.Information))
		{
			bool Handled = false;
			try
			{
				_SmartTransaction = _dbh.BeginTransaction();

					// Aggiornamento internale acorpi
				UpdateViaEmbeddedDeltasScripts();

					// Aggiornamento standard delle versioni
				base.Update();

				_SmartTransaction.Commit();
			}
			catch (Exception ex)
			{
				_log.WriteException(ex);
				if (_SmartTransaction != null)
					_SmartTransaction.Rollback();
				throw;
			}
			return Handled;
		}
	}
	#endregion
}
#endregion

#region Conv051000 : Conversion
/// <summary>
/// Same transaction sequence as Conv101000, with no extra steps.
/// </summary>
internal class Conv051000 : Conversion, IConversion
{
	// Constructor
	public Conv051000()
		: base()
	{
	}
	// Constructor
	public Conv051000(DBHandler pDBH, LogWriter pLog)
		: base(pDBH, pLog)
	{
	}

	#region Update
	override public bool Update()
	{
		using (TraceContext T = new TraceContext(TraceEventType.Information))
		{
			bool Handled = false;
			try
			{
				_SmartTransaction = _dbh.BeginTransaction();

					// Aggiornamento internale acorpi
				UpdateViaEmbeddedDeltasScripts();

					// Aggiornamento standard delle versioni
				base.Update();

				_SmartTransaction.Commit();
			}
			catch (Exception ex)
			{
				_log.WriteException(ex);
				if (_SmartTransaction != null)
					_SmartTransaction.Rollback();
				throw;
			}
			return Handled;
		}
	}
	#endregion
}
#endregion

#region Conv102000 : Conversion
/// <summary>
/// Same transaction sequence as Conv101000, with no extra steps.
/// </summary>
internal class Conv102000 : Conversion, IConversion
{
	// Constructor
	public Conv102000()
		: base()
	{
	}
	// Constructor
	public Conv102000(DBHandler pDBH, LogWriter pLog)
		: base(pDBH, pLog)
	{
	}

	#region Update
	override public bool Update()
	{
		using (TraceContext T = new TraceContext(TraceEventType.Information))
		{
			bool Handled = false;
			try
			{
				_SmartTransaction = _dbh.BeginTransaction();

					// Aggiornamento internale acorpi
				UpdateViaEmbeddedDeltasScripts();

					// Aggiornamento standard delle versioni
				base.Update();

				_SmartTransaction.Commit();
			}
			catch (Exception ex)
			{
				_log.WriteException(ex);
				if (_SmartTransaction != null)
					_SmartTransaction.Rollback();
				throw;
			}
			return Handled;
		}
	}
	#endregion
}
#endregion

#region Conv080000 : Conversion
/// <summary>
/// Runs the standard sequence, then a menu data step for databases reporting version 08.00.00 with
/// an internal number below 6. All of this happens before the single commit.
/// </summary>
internal class Conv080000 : Conversion, IConversion
{
	// Constructor
	public Conv080000()
		: base()
	{
	}
	// Constructor
	public Conv080000(DBHandler pDBH, LogWriter pLog)
		: base(pDBH, pLog)
	{
	}

	#region Update
	override public bool Update()
	{
		using (TraceContext T = new TraceContext(TraceEventType.Information))
		{
			bool Handled = false;
			try
			{
				_SmartTransaction = _dbh.BeginTransaction();

				// Aggiornamento internale acorpi
				UpdateViaEmbeddedDeltasScripts();

				// Aggiornamento standard delle versioni
				base.Update();

				// Read after the first base.Update call, so the check sees the state left by the
				// delta scripts and that call.
				int pInternaleVecchio = _cosmo.Internal();
				string pVersione = _cosmo.GetVersion();
				T.TraceMessage("ver=" + pVersione + " inter=" + pInternaleVecchio, TraceEventType.Information);

				// Example: version "08.00.00" with internal 4 runs Upd0006 and records internal 6.
				// Internal 6 or 7, or any other version string, skips the block. The comparison is
				// an exact string match.
				if (pVersione == "08.00.00" && pInternaleVecchio < 6)
				{
					Upd0006();
					// These inherited fields are set just before the second base.Update so that
					// call sees the new internal number and note.
					INTERN = 6;
					NOTE = "Agg. release 08.00.00 Internal 6";
					base.Update();
				}

				_SmartTransaction.Commit();
			}
			catch (Exception ex)
			{
				_log.WriteException(ex);
				if (_SmartTransaction != null)
					_SmartTransaction.Rollback();
				throw;
			}
			return Handled;
		}
	}
	#endregion

	#region Upd0006
	/// <summary>
	/// Checks two menu years one after the other, each with its own test and its own delete.
	/// </summary>
	private void Upd0006()
	{
		using (TraceContext T = new TraceContext(TraceEventType.Information))
		{
			pfReimportDupMenuIfRequired(2010);
			pfReimportDupMenuIfRequired(2011);
		}
	}
	/// <summary>
	/// Deletes all submenuitem rows of year panno when the year has rows but none of them has text
	/// matching the LIKE pattern. Otherwise it changes nothing and only traces.
	/// </summary>
	private void pfReimportDupMenuIfRequired(System.Int16 panno)
	{
		using (TraceContext T = new TraceContext(TraceEventType.Information))
		{
			// One command object is reused for all three statements, changing only CommandText.
			// The statements run on _dbh.Connection.
			SmartCommand command = _dbh.Connection.CreateCommand("select cast(count(*) as int) from cosmonet.submenuitem where anno=" + panno.ToString());
			int ltot = Convert.ToInt32(command.ExecuteScalar());
			command.CommandText = "select cast(count(*) as int) from cosmonet.submenuitem where anno=" + panno.ToString() + " and testo like '%DL201/11%'";
			int lIRAP2 = Convert.ToInt32(command.ExecuteScalar());
			T.TraceMessage("Anno=" + panno + " ltot=" + ltot + " lirap2=" + lIRAP2, TraceEventType.Information);
			// Example: 40 rows for the year and 0 matches deletes all 40. 0 rows means nothing to
			// delete. Any matching row means no delete.
			if (ltot > 0 && lIRAP2 == 0)
			{
				T.TraceMessage("Cancellazion submenuitem per riscatenare importazione menu di anno " + panno.ToString(),
					TraceEventType.Information);
				command.CommandText = "delete from cosmonet.submenuitem where anno=" + panno.ToString();
				// ExecuteNonQuery returns the number of affected rows, which is traced.
				int recaff = command.ExecuteNonQuery();
				T.TraceMessage("lrecaff =" + recaff, TraceEventType.Information);
			}
			else
				T.TraceMessage("NON NECESSARIA Reimportazione menu " + panno.ToString(), TraceEventType.Information);
		}
	}

	#endregion
}
#endregion


#region Conv053000 
/// <summary>
/// Same transaction sequence as Conv101000, with no extra steps.
/// </summary>
internal class Conv053000 : Conversion, IConversion
{
	// Constructor
	public Conv053000()
		: base()
	{
	}
	// Constructor
	public Conv053000(DBHandler pDBH, LogWriter pLog)
		: base(pDBH, pLog)
	{
	}

	#region Update
	override public bool Update()
	{
		using (TraceContext T = new TraceContext(TraceEventType.Information))
		{
			bool Handled = false;
			try
			{
				_SmartTransaction = _dbh.BeginTransaction();

					// Aggiornamento internale acorpi
				UpdateViaEmbeddedDeltasScripts();

					// Aggiornamento standard delle versioni
				base.Update();

				_SmartTransaction.Commit();
			}
			catch (Exception ex)
			{
				_log.WriteException(ex);
				if (_SmartTransaction != null)
					_SmartTransaction.Rollback();
				throw;
			}
			return Handled;
		}
	}
	#endregion
}
#endregion



#region Conv052000
/// <summary>
/// Same transaction sequence as Conv101000, with no extra steps.
/// </summary>
internal class Conv052000 : Conversion, IConversion
{
	// Constructor
	public Conv052000()
		: base()
	{
	}
	// Constructor
	public Conv052000(DBHandler pDBH, LogWriter pLog)
		: base(pDBH, pLog)
	{
	}

	#region Update
	override public bool Update()
	{
		using (TraceContext T = new TraceContext(TraceEventType.Information))
		{
			bool Handled = false;
			try
			{
				_SmartTransaction = _dbh.BeginTransaction();

					// Aggiornamento internale acorpi
				UpdateViaEmbeddedDeltasScripts();

					// Aggiornamento standard delle versioni
				base.Update();

				_SmartTransaction.Commit();
			}
			catch (Exception ex)
			{
				_log.WriteException(ex);
				if (_SmartTransaction != null)
					_SmartTransaction.Rollback();
				throw;
			}
			return Handled;
		}
	}
	#endregion
}
#endregion

#region Conv104000 : Conversion
/// <summary>
/// Same transaction sequence as Conv101000, with no extra steps.
/// </summary>
internal class Conv104000 : Conversion, IConversion
{
	// Constructor
	public Conv104000()
		: base()
	{
	}
	// Constructor
	public Conv104000(DBHandler pDBH, LogWriter pLog)
		: base(pDBH, pLog)
	{
	}

	#region Update
	override public bool Update()
	{
		using (TraceContext T = new TraceContext(TraceEventType.Information))
		{
			bool Handled = false;
			try
			{
				_SmartTransaction = _dbh.BeginTransaction();

					// Aggiornamento internale acorpi
				UpdateViaEmbeddedDeltasScripts();

					// Aggiornamento standard delle versioni
				base.Update();

				_SmartTransaction.Commit();
			}
			catch (Exception ex)
			{
				_log.WriteException(ex);
				if (_SmartTransaction != null)
					_SmartTransaction.Rollback();
				throw;
			}
			return Handled;
		}
	}
	#endregion
}
#endregion


#region Conv082000
/// <summary>
/// Checks the version before the delta scripts, so its extra step comes first inside the
/// transaction.
/// </summary>
internal class Conv082000 : Conversion, IConversion
{
	// Constructor
	public Conv082000()
		: base()
	{
	}
	// Constructor
	public Conv082000(DBHandler pDBH, LogWriter pLog)
		: base(pDBH, pLog)
	{
	}
	#region Update
	override public bool Update()
	{
		using (TraceContext T = new TraceContext(TraceEventType.Information))
		{
			bool Handled = false;
			try
			{
				_SmartTransaction = _dbh.BeginTransaction();

					// Aggiornamento internale accorpi
				int pInternaleVecchio = _cosmo.Internal();
				string pVersione = _cosmo.GetVersion();
				// Any version string other than exactly "08.20.00" enters this branch, whether
				// older or newer. The branch records internal 1 with its own base.Update before
				// the delta scripts run.
				if (pVersione != "08.20.00")
				{
					Upd0001();
					INTERN = 1; 
					NOTE = "Aggiornamento release 08.20.00";
					base.Update();
				}

				// Runs whether or not the branch above was taken.
				UpdateViaEmbeddedDeltasScripts();

					// Aggiornamento standard delle versioni
				base.Update();

				_SmartTransaction.Commit();
			}
			catch (Exception ex)
			{
				_log.WriteException(ex);
				if (_SmartTransaction != null)
					_SmartTransaction.Rollback();
				throw;
			}
			return Handled;
		}
	}
	#endregion

	#region Upd0001

	private void Upd0001()
	{
	}
	#endregion
        
}
#endregion


#region Conv054000 
/// <summary>
/// Same transaction sequence as Conv101000, with no extra steps.
/// </summary>
internal class Conv054000 : Conversion, IConversion
{
	// Constructor
	public Conv054000()
		: base()
	{
	}
	// Constructor
	public Conv054000(DBHandler pDBH, LogWriter pLog)
		: base(pDBH, pLog)
	{
	}

	#region Update
	override public bool Update()
	{
		using (TraceContext T = new TraceContext(TraceEventType.Information))
		{
			bool Handled = false;
			try
			{
				_SmartTransaction = _dbh.BeginTransaction();

					// Aggiornamento internale acorpi
				UpdateViaEmbeddedDeltasScripts();

					// Aggiornamento standard delle versioni
				base.Update();

				_SmartTransaction.Commit();
			}
			catch (Exception ex)
			{
				_log.WriteException(ex);
				if (_SmartTransaction != null)
					_SmartTransaction.Rollback();
				throw;
			}
			return Handled;
		}
	}
	#endregion
}
#endregion

#region Conv060200
/// <summary>
/// Same transaction sequence as Conv101000; Update runs the delta scripts and base.Update only.
/// </summary>
internal class Conv060200 : Conversion, IConversion
{
	// Constructor
	public Conv060200()
		: base()
	{
	}
	// Constructor
	public Conv060200(DBHandler pDBH, LogWriter pLog)
		: base(pDBH, pLog)
	{
	}

	#region Update
	override public bool Update()
	{
		using (TraceContext T = new TraceContext(TraceEventType.Information))
		{
			bool Handled = false;
			try
			{
				_SmartTransaction = _dbh.BeginTransaction();

				// Aggiornamento internale acorpi
				UpdateViaEmbeddedDeltasScripts();
                
				base.Update();

				_SmartTransaction.Commit();
			}
			catch (Exception ex)
			{
				_log.WriteException(ex);
				if (_SmartTransaction != null)
					_SmartTransaction.Rollback();
				throw;
			}
			return Handled;
		}
	}
	#endregion

	#region Upd0001
	private void Upd0001()
	{
		using (TraceContext T = new TraceContext(TraceEventType.Information))
		{
            VALLAREX.Cosmo.Business.SystemServices objSystem = new SystemServices();
            System.Int16 panno = 2010;
            objSystem.DuplicaAmbiente(panno);
		}
	}
	#endregion
        
}
#endregion



#region Conv084000
/// <summary>
/// Same transaction sequence as Conv101000, with no extra steps.
/// </summary>
internal class Conv084000 : Conversion, IConversion
{
	// Constructor
	public Conv084000()
		: base()
	{
	}
	// Constructor
	public Conv084000(DBHandler pDBH, LogWriter pLog)
		: base(pDBH, pLog)
	{
	}

	#region Update
	override public bool Update()
	{
		using (TraceContext T = new TraceContext(TraceEventType.Information))
		{
			bool Handled = false;
			try
			{
				_SmartTransaction = _dbh.BeginTransaction();

					// Aggiornamento internale acorpi
				UpdateViaEmbeddedDeltasScripts();

					// Aggiornamento standard delle versioni
				base.Update();

				_SmartTransaction.Commit();
			}
			catch (Exception ex)
			{
				_log.WriteException(ex);
				if (_SmartTransaction != null)
					_SmartTransaction.Rollback();
				throw;
			}
			return Handled;
		}
	}
	#endregion
        
}
#endregion


#region Conv083000
/// <summary>
/// Same transaction sequence as Conv101000, with no extra steps.
/// </summary>
internal class Conv083000 : Conversion, IConversion
{
	// Constructor
	public Conv083000()
		: base()
	{
	}
	// Constructor
	public Conv083000(DBHandler pDBH, LogWriter pLog)
		: base(pDBH, pLog)
	{
	}

	#region Update
	override public bool Update()
	{
		using (TraceContext T = new TraceContext(TraceEventType.Information))
		{
			bool Handled = false;
			try
			{
				_SmartTransaction = _dbh.BeginTransaction();

					// Aggiornamento internale acorpi
				UpdateViaEmbeddedDeltasScripts();

					// Aggiornamento standard delle versioni
				base.Update();

				_SmartTransaction.Commit();
			}
			catch (Exception ex)
			{
				_log.WriteException(ex);
				if (_SmartTransaction != null)
					_SmartTransaction.Rollback();
				throw;
			}
			return Handled;
		}
	}
	#endregion
        
}
#endregion
}// End of namespace
