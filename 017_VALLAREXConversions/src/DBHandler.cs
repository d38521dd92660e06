/*
 * Opens a connection to either a PostgreSQL or a SQL Server database and offers schema helpers for
 * checking and changing that database. The DotNet stack branches run PostgreSQL catalog SQL and
 * handle Npgsql errors, and the OleDb branches run SQL Server SQL and handle SqlException. The
 * constructor opens the connection at once and turns known open failures into numbered
 * DataConversionException values, logging each failure before rethrowing it. Every later helper
 * switches on the connection's DbStackType and runs text SQL through GetCommand on the same
 * SmartConnection. Existence checks return true when a count(*) is nonzero, and the DDL helpers
 * execute directly. The static DataBaseExists connects to the engine's system database, so the
 * target does not need to exist.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Text;
using Npgsql;
using VALLAREX.DataAccess.Core;
using VALLAREX.DataAccess.Utils;
using VALLAREX.Utils.Trace;

namespace VALLAREX.Conversions
{
	/// <summary>
	/// Helper che gestisce il collegamento al DB e guida
	/// l'utente all'installazione
	/// </summary>
	public class DBHandler : IDisposable
	{
		
		/// <summary>
		/// Choices for the ON DELETE clause that pfTranslatedelete turns into SQL; on the OleDb
		/// stack doNothing and restrict both give an empty clause.
		/// </summary>
		public  enum DeleteCascadeAction
			{
				doNothing,deleteCascade, setNull,restrict
			}

		/// <summary>
		/// Choices for the ON UPDATE clause that pfTranslateupdate turns into SQL; on the OleDb
		/// stack doNothing and restrict both give an empty clause.
		/// </summary>
		public enum UpdateCascadeAction
			{
				doNothing, updateCascade,restrict
			}

		/// <summary>
		/// System database names that DataBaseExists connects to, template1 for PostgreSQL and
		/// master for SQL Server, so that the existence check never needs the database being
		/// checked.
		/// </summary>
		public const string		DB_TEMP1    = "template1";
		public const string     DB_MASTER   = "master";

		/// <summary>
		/// Assigned by the constructor before the open is tried and used by every helper; only
		/// BeginTransaction and Dispose test it for null.
		/// </summary>
		private SmartConnection	_conn;
		/// <summary>
		/// Set by the constructor and replaceable through Log; the constructor's catch, the
		/// finalizer and ExecuteScriptFile write to it.
		/// </summary>
		private LogWriter		_log;

		/// <summary>
		/// Lightweight utility that checks that a database exists on the connected instance.
		/// </summary>
		/// <param name="p_ConnectionStringInfo">Connection string information for the instance to check.</param>
		/// <param name="p_DatabaseNameToCheck">Database name to look for.</param>
		/// <param name="p_log">Log writer to track details from this function.</param>
		/// <returns>True if exists, false otherwise.</returns>
		public static bool DataBaseExists(ConnectionStringInfo p_ConnectionStringInfo, string p_DatabaseNameToCheck, LogWriter p_log)
		{
			using (TraceContext tc = new TraceContext(TraceEventType.Information))
			{
				string l_DatabaseNameToConnectTo = "";
				// The system database is chosen from DbEngineType, while the rest of the class
				// switches on DbStackType.
				switch(p_ConnectionStringInfo.DbEngineType)
				{
					case DbEngineType.PostgreSQL:
						l_DatabaseNameToConnectTo = DBHandler.DB_TEMP1;
						break;
					case DbEngineType.SqlServer:
						l_DatabaseNameToConnectTo = DBHandler.DB_MASTER;
						break;
					default:
						// Unsupported engines fail here, before any connection is made.
						throw new Exception("DbEngineType=" + p_ConnectionStringInfo.DbEngineType.ToString() + " not supported in CosmoDB.Create");
				} // end of switch


				// create a connection to the system db in order to run the check
				DBHandler l_IntermediaryDBHandler = new DBHandler(p_log,p_ConnectionStringInfo,l_DatabaseNameToConnectTo);
				// The try/finally closes the temporary connection even when the count query
				// throws.
				try
				{ 
					// Runs the instance check on the system-database connection. The answer comes
					// from that instance's catalog, so it covers databases other than the one
					// connected to.
					return l_IntermediaryDBHandler.DatabaseExists(p_DatabaseNameToCheck);
				}
				finally
				{
					if (l_IntermediaryDBHandler!=null)
					{
						l_IntermediaryDBHandler.Dispose();
					}
				} // end of finally
			} // using
		} // end of DataBaseExists
		
		/// <summary>
		/// Apre la connessione al database indicato dalla <paramref name="p_ConnectionStringInfo"/>
		/// </summary>
		/// <param name="p_LogWriter">il log su cui scrivere</param>
		/// <param name="p_ConnectionStringInfo">la info per avere la connection string</param>
		public DBHandler(LogWriter p_LogWriter, ConnectionStringInfo p_ConnectionStringInfo) : this(p_LogWriter,p_ConnectionStringInfo,null)
		{
		}// end of the constr

		/// <summary>
		/// Apre la connessione al database indicato dalla <paramref name="p_ConnectionStringInfo"/>,
		/// eventualmente sostituendo il database con <paramref name="p_DataBaseTooVerrideInConnectionStringInfo"/>
		/// </summary>
		/// <param name="p_LogWriter">il log su cui scrivere</param>
		/// <param name="p_ConnectionStringInfo">la info per avere la connection string</param>
		/// <param name="p_DataBaseTooVerrideInConnectionStringInfo">string di connesione ove sostituire il database</param>
		public DBHandler(LogWriter p_LogWriter, ConnectionStringInfo p_ConnectionStringInfo,string p_DataBaseTooVerrideInConnectionStringInfo)
		{
			using(TraceContext l_tc = new TraceContext(TraceEventType.Information))
			{
				// Set to false just before the expected failures (bad credentials, missing
				// database) are thrown, so the outer catch logs them without a stack trace. Every
				// other failure keeps true.
				bool l_ShowCallstack = true;
					
				try
				{ 
					// A log writer is required, because the outer catch and later helpers write to
					// _log.
					if (p_LogWriter==null)
					{
						throw new Exception("Provided LogWriter is null");
					}

					// Assigned before anything else in the constructor can fail, so the outer
					// catch can log.
					_log = p_LogWriter ;


						
					// (re) create to avoi side effects
					ConnectionStringInfo l_WorkingConnectionStringInfo = p_ConnectionStringInfo.Clone();

					// A null or empty override keeps the cloned info. Otherwise a new info is
					// built from the provided connection string with the database swapped, as
					// DataBaseExists does with template1 or master.
					if (!string.IsNullOrEmpty(p_DataBaseTooVerrideInConnectionStringInfo))
					{
						_log.WriteMessage("replacing database name with " + p_DataBaseTooVerrideInConnectionStringInfo);
						l_WorkingConnectionStringInfo = new ConnectionStringInfo(ConnectionStringInfo.ReplaceDatabaseInCnString(l_WorkingConnectionStringInfo.ProvidedCnString,p_DataBaseTooVerrideInConnectionStringInfo));
					}

					_log.WriteMessage("Opening db with engine=" + l_WorkingConnectionStringInfo.DbEngineType.ToString());
					// Creating the SmartConnection does not open it; each stack branch below opens
					// it itself.
					_conn = new SmartConnection(l_WorkingConnectionStringInfo);
					

					switch(_conn.ConnectionStringInfo.DbStackType)
					{ 
						case DbStackType.DotNet:
							// On the DotNet stack Npgsql errors are matched by SqlState and become
							// DataConversionException codes 1010, 1030 or 1040.
							try
							{
								_conn.Open();
							}
							catch(PostgresException l_NpgsqlException)
							{
								// The raw SqlState is traced before matching so that states with
								// no mapping can still be seen in the trace.
								l_tc.TraceMessage("NpgsqlException.Code=" + l_NpgsqlException.SqlState,TraceEventType.Information);
								// These two states become error 1010 with the admin authentication
								// message.
								if ((l_NpgsqlException.SqlState == "28000")
									|| (l_NpgsqlException.SqlState == "28P01"))
								{
									l_ShowCallstack = false;
									throw new DataConversionException(1010, Locale.DBHANDLER_MSG_AUTADMINDBKO, l_NpgsqlException); 
								}
								else if (l_NpgsqlException.SqlState == "3D000")
								{
									// pg db non esistente
									l_ShowCallstack = false;
									// The database name read from _conn.Database is formatted into
									// the localized message for error 1030.
									StringBuilder l_StringBuilder = new StringBuilder(string.Format(Locale.DBHANDLER_MSG_DBKO, _conn.Database));
									throw new DataConversionException(1030, l_StringBuilder.ToString(), l_NpgsqlException);
								}
								else if (l_NpgsqlException.SqlState == "55006")
								{			
									// This state becomes error 1040 with the template1 message;
									// unlike the cases above, the stack trace stays enabled.
									throw new DataConversionException(1040, Locale.DBHANDLER_MSG_DBTEMPL1,l_NpgsqlException); 
								}
									
								else
								{
									l_tc.TraceMessage("NpgsqlException without match in code value. Rethrow Exception",TraceEventType.Warning);					
									// A bare throw rethrows unmapped states with their original
									// stack trace.
									throw;
								}
							}
							catch(System.Net.Sockets.SocketException l_SocketException)
							{
								l_tc.TraceMessage("Eccezione di tipo System.Net.Sockets.SocketException " + l_SocketException.ToString(),TraceEventType.Warning);					
								// A socket failure while opening becomes error 1020 with the
								// cannot-connect message.
								throw new DataConversionException(1020, Locale.DBHANDLER_MSG_IMPCONNDB, l_SocketException);
							}
							catch(System.IO.IOException l_IOException)
							{
								l_tc.TraceMessage("Eccezione di tipo System.IO.IOException ToString()=" + l_IOException.ToString(),TraceEventType.Warning);					
								// An IO failure also becomes error 1020, but the message names the
								// database instead.
								StringBuilder l_StringBuilder = new StringBuilder(string.Format(Locale.DBHANDLER_MSG_DBKO, _conn.Database));
								throw new DataConversionException(1020, l_StringBuilder.ToString(), l_IOException);
							}
							catch(Exception l_Exception)
							{
								l_tc.TraceMessage("Eccezione di tipo " + l_Exception.GetType().Name,TraceEventType.Warning);
								// ToString is traced inside its own try, so a failure while
								// formatting cannot replace the exception rethrown below.
								try
								{ 
									l_tc.TraceMessage("ToString()=" + l_Exception.ToString(),TraceEventType.Warning);					
								}
								catch{/*do nothing*/}
								throw;
							}
							break;
						case DbStackType.OleDb:
							try
							{
								_conn.Open();
							}
							catch(SqlException l_SqlException)
							{
								// SqlException Number -1, marked as unable to connect, becomes
								// error 1020 and keeps the stack trace.
								if(l_SqlException.Number == -1) // impossbile connessione
								{
									throw new DataConversionException(1020, Locale.DBHANDLER_MSG_IMPCONNDB, l_SqlException); 
								}
								// Number 4060 becomes error 1030, with the database name formatted
								// into the message.
								if(l_SqlException.Number == 4060)  //Attenzione: SQL Server non ha un messaggio specifico
								{
									l_ShowCallstack = false;
									string  message = string.Format(Locale.DBHANDLER_MSG_DBKO, _conn.Database);
									throw new DataConversionException(1030, message.ToString(), l_SqlException) ; 
								}
								// Number 18456 becomes error 1010, the same authentication error
								// as the PostgreSQL branch.
								if(l_SqlException.Number == 18456) 
								{
									l_ShowCallstack = false;
									throw new DataConversionException(1010, Locale.DBHANDLER_MSG_AUTADMINDBKO, l_SqlException) ; 
								}
								// Other SQL Server numbers are rethrown unchanged.
								throw;
							}
							catch(Exception)
							{
								throw;
							}		
							break;
						default:
							// Stack types other than DotNet and OleDb are rejected after the
							// connection object has been created.
							throw new Exception("UnHandled dbStracktype " + _conn.ConnectionStringInfo.DbStackType);
					} // end of switch

				}// end of try
				catch(Exception l_Exception)
				{
					// Any exception from the try, including the mapped ones above, is logged here
					// once and then rethrown to the caller. The flag decides whether the call
					// stack is written.
					_log.WriteException(l_Exception,l_ShowCallstack);
					throw;
				} // end of catch
			} // using
		} // end of constructor
			
		/// <summary>
		/// The finalizer reuses Dispose. Any exception it raises is logged when a log is set and is
		/// never rethrown, since an exception escaping a finalizer would end the process.
		/// </summary>
		~DBHandler()
		{
			try
			{
				Dispose();
			}
			catch(Exception exc)
			{
				if (_log != null)
				{
					_log.WriteException(exc);					
				}
			}
		}

		/// <summary>
		/// Gives callers the connection opened by the constructor; AlterTableAddColumns also
		/// creates its command through it.
		/// </summary>
		public SmartConnection Connection
		{
			get
			{
				return _conn;
			}
		}

		/// <summary>
		/// Replaces the log writer used by ExecuteScriptFile and the finalizer.
		/// </summary>
		public void Log(LogWriter pLogwriter)
		{
			_log = pLogwriter;
		}


		/// <summary>
		/// Apre la transazione sul db
		/// </summary>
		/// <returns>la transazione</returns>
		public SmartTransaction BeginTransaction()
		{
			// A transaction can start only on a connection that exists and is open; otherwise a
			// plain Exception is thrown.
			if((_conn != null) && (_conn.State == ConnectionState.Open))
				return _conn.BeginTransaction();
			else
				throw new Exception("Connection is not Open");
		}

		/// <summary>
		/// Every query helper builds its command here, so all of them run on _conn.
		/// </summary>
		public SmartCommand GetCommand(string pCommandText)
		{					
			return _conn.CreateCommand(pCommandText);

		}

		/// <summary>
		/// raddoppia gli apici per poter inserire il valore in un letterale SQL
		/// </summary>
		private static string pfEscapeLiteral(string pValue)
		{
			// Doubles single quotes so a value can sit inside a SQL literal, for example O'Brien
			// becomes O''Brien. Null stays null, and string concatenation then turns it into an
			// empty literal.
			return pValue == null ? null : pValue.Replace("'", "''");
		}

		public bool DatabaseExists(string p_DatabaseName)
		{
			using (new TraceContext(TraceEventType.Information))
			{
				SmartCommand l_SmartCommand = null;
				string l_SQLString = "";
				// Both branches cast count(*) to int. PostgreSQL's count is bigint, and unboxing a
				// boxed long with (int) would throw InvalidCastException.
				switch(_conn.ConnectionStringInfo.DbStackType)
				{
					case DbStackType.OleDb:	
						l_SQLString = "select cast(count(*) as int) FROM sys.databases WHERE name='" + pfEscapeLiteral(p_DatabaseName) + "'";
						l_SmartCommand = GetCommand(l_SQLString);
						int l_Result = (int)l_SmartCommand.ExecuteScalar();
						// Any nonzero count means the database exists.
						if (l_Result==0) return false; else return true;

					case DbStackType.DotNet:						
						// The name is compared with datname in the PostgreSQL catalog.
						l_SQLString = "select cast(count(*) as int) from pg_catalog.pg_database where datname = '" + pfEscapeLiteral(p_DatabaseName) + "'";
						l_SmartCommand = GetCommand(l_SQLString );
						int l_Result2 = (int)l_SmartCommand.ExecuteScalar();
						if (l_Result2==0) return false; else return true;
					default: throw new Exception("UnHandled StackType in GetDataBaseSpecificScriptPrefix " + _conn.ConnectionStringInfo.DbStackType);
				}
			}
		} // end of DatabaseExists

		/// <summary>
		/// Both stacks run the same INFORMATION_SCHEMA.TABLES query. Schema and table are matched
		/// exactly as stored, so the caller must pass the engine's casing.
		/// </summary>
		public bool TableExists(string p_NameSpace,string p_TableName)
		{
			SmartCommand l_SmartCommand = null;
			string l_SQLString = "";
			switch(_conn.ConnectionStringInfo.DbStackType)
			{
				case DbStackType.DotNet:						
					l_SQLString = @"SELECT CAST(count(*) as int) FROM INFORMATION_SCHEMA.TABLES  
							WHERE TABLE_SCHEMA = '" + pfEscapeLiteral(p_NameSpace) + "' AND TABLE_NAME = '" + pfEscapeLiteral(p_TableName) + "'";
					l_SmartCommand = GetCommand(l_SQLString );
					int l_Result2 = (int)l_SmartCommand.ExecuteScalar();
					if (l_Result2==0) return false; else return true;
				case DbStackType.OleDb:	
					l_SQLString = @"SELECT CAST(count(*) as int) FROM INFORMATION_SCHEMA.TABLES  
							WHERE TABLE_SCHEMA = '" + pfEscapeLiteral(p_NameSpace) + "' AND TABLE_NAME = '" + pfEscapeLiteral(p_TableName) + "'";
					l_SmartCommand = GetCommand(l_SQLString);
					int l_Result = (int)l_SmartCommand.ExecuteScalar();
					if (l_Result==0) return false; else return true;


				default: throw new Exception("UnHandled StackType in GetDataBaseSpecificScriptPrefix "+ _conn.ConnectionStringInfo.DbStackType);
			}
		}
		/// <summary>
		/// Traduce la UpdateCascadeAction nella clausola ON UPDATE adatta al motore del db.
		/// </summary>
		/// <param name="pUpdateCascadeAction"></param>
		/// <returns></returns>
		private string pfTranslateupdate(UpdateCascadeAction pUpdateCascadeAction)
		{
			// Returns a padded fragment that CreateFK appends after its REFERENCES list. doNothing
			// gives whitespace only, so the statement stays valid without a clause.
			switch(_conn.ConnectionStringInfo.DbStackType)
			{
				case DbStackType.DotNet:						
					switch(pUpdateCascadeAction)
					{
						case UpdateCascadeAction.updateCascade:
							return " ON UPDATE CASCADE ";
						case UpdateCascadeAction.doNothing:
							return "  " ;
						case UpdateCascadeAction.restrict:
							return " ON UPDATE RESTRICT ";
						default: 
							throw new Exception("Unknown pUpdateCascadeAction=" + pUpdateCascadeAction);
					} // end of switch
				// On SQL Server only updateCascade produces a clause; restrict is dropped, like
				// doNothing.
				case DbStackType.OleDb:	
					switch(pUpdateCascadeAction)
					{
						case UpdateCascadeAction.updateCascade:
							return " ON UPDATE CASCADE ";
						case UpdateCascadeAction.doNothing:
						case UpdateCascadeAction.restrict:
							return "  " ;
						default: 
							throw new Exception("Unknown pUpdateCascadeAction=" + pUpdateCascadeAction);
					} // end of switch
				default: 
					throw new Exception("UnHandled StackType in GetDataBaseSpecificScriptPrefix "+ _conn.ConnectionStringInfo.DbStackType);
			}
		}
		/// <summary>
		/// Traduce la DeleteCascadeAction nella clausola ON DELETE adatta al motore del db.
		/// </summary>
		/// <param name="pDeleteCascadeAction"></param>
		/// <returns></returns>
		private string pfTranslatedelete(DeleteCascadeAction pDeleteCascadeAction)
		{
			// Same pattern as pfTranslateupdate, for the ON DELETE clause. setNull gives SET NULL
			// on both stacks.
			switch(_conn.ConnectionStringInfo.DbStackType)
			{
				case DbStackType.DotNet:						
					switch(pDeleteCascadeAction)
					{
						case DeleteCascadeAction.deleteCascade:
							return " ON DELETE CASCADE " ;
						case DeleteCascadeAction.setNull:
							return " ON DELETE SET NULL " ;
						case DeleteCascadeAction.doNothing:
							return " " ;
						case DeleteCascadeAction.restrict:
							return " ON DELETE RESTRICT " ;
						default: throw new Exception("Unknown DeleteCascadeAction=" + pDeleteCascadeAction);
					} // end of switch


				// On SQL Server restrict gives no clause, the same as doNothing.
				case DbStackType.OleDb:	
					switch(pDeleteCascadeAction)
					{
						case DeleteCascadeAction.deleteCascade:
							return " ON DELETE CASCADE ";
						case DeleteCascadeAction.setNull:
							return " ON DELETE SET NULL " ;
						case DeleteCascadeAction.doNothing:
						case DeleteCascadeAction.restrict:
							return " " ;
						default: throw new Exception("Unknown DeleteCascadeAction=" + pDeleteCascadeAction);
					} // end of switch

				default: throw new Exception("UnHandled StackType in GetDataBaseSpecificScriptPrefix "+ _conn.ConnectionStringInfo.DbStackType);
			}
		}



		/// <summary>
		/// permette di aggiungere colonne alle tabelle
		/// </summary>
		/// <param name="pSkeleton">bisogna usare la sintassi #ADD# che viene tradotta nel corretto comando</param>
		public void AlterTableAddColumns(string pSkeleton)
		{
			
			// The command is created without text; the text is set from the translated skeleton in
			// each branch.
			SmartCommand l_SmartCommand = this.Connection.CreateCommand();

			switch(_conn.ConnectionStringInfo.DbStackType)
			{
				// For example "ALTER TABLE s.t #ADD# #ADD COLUMN# c #nvarchar#(10)" becomes "ALTER
				// TABLE s.t  ADD COLUMN c varchar(10)" here. The n-types lose their n prefix.
				case DbStackType.DotNet:						
					pSkeleton = pSkeleton.Replace("#ADD COLUMN#","ADD COLUMN");
					pSkeleton = pSkeleton.Replace("#ADD#","");
					pSkeleton = pSkeleton.Replace("#nvarchar#","varchar");
					pSkeleton = pSkeleton.Replace("#varchar#","varchar");
					pSkeleton = pSkeleton.Replace("#nchar#","char");
					pSkeleton = pSkeleton.Replace("#char#","char");
					l_SmartCommand.CommandText = pSkeleton;
					l_SmartCommand.ExecuteNonQuery();
					break;
				// The same skeleton becomes "ALTER TABLE s.t ADD  c nvarchar(10)" here, where #ADD
				// COLUMN# is dropped and the n-types are kept.
				case DbStackType.OleDb:	
					pSkeleton = pSkeleton.Replace("#ADD COLUMN#","");
					pSkeleton = pSkeleton.Replace("#ADD#","ADD");
					pSkeleton = pSkeleton.Replace("#nvarchar#","nvarchar");
					pSkeleton = pSkeleton.Replace("#varchar#","varchar");
					pSkeleton = pSkeleton.Replace("#nchar#","nchar");
					pSkeleton = pSkeleton.Replace("#char#","char");
					l_SmartCommand.CommandText = pSkeleton;
					l_SmartCommand.ExecuteNonQuery();
					break;
							
				default: throw new Exception("UnHandled StackType in GetDataBaseSpecificScriptPrefix "+ _conn.ConnectionStringInfo.DbStackType);
			}
		}
		/// <summary>
		/// crea un chiave esterna sul db
		/// </summary>
		/// <param name="pchildschema"></param>
		/// <param name="pchildtable"></param>
		/// <param name="pCommaSeparatedChildFieldsColNames"></param>
		/// <param name="pparentschema"></param>
		/// <param name="pParenttable"></param>
		/// <param name="pCommaSeparatedParentFieldsColNames"></param>
		/// <param name="pFKName"></param>
		/// <param name="pDeleteCascadeAction"></param>
		/// <param name="pUpdateCascadeAction"></param>
		public void CreateFK(string pchildschema, string pchildtable, string pCommaSeparatedChildFieldsColNames, string pparentschema, string pParenttable, string pCommaSeparatedParentFieldsColNames,string pFKName,DeleteCascadeAction pDeleteCascadeAction, UpdateCascadeAction pUpdateCascadeAction)
		{
			// Both stacks build the same statement. Schema, table, column and constraint names are
			// inserted as given, with no escaping, so any quoting is up to the caller.
			SmartCommand l_SmartCommand = null;
			string l_SQLString ="";
		    switch(_conn.ConnectionStringInfo.DbStackType)
			{
				case DbStackType.DotNet:						
					// For example child s.c(a), parent s.p(id), name fk, deleteCascade and
					// doNothing give "ALTER TABLE s.c ADD CONSTRAINT fk FOREIGN KEY (a) REFERENCES
					// s.p (id) ON DELETE CASCADE" followed by blanks.
					l_SQLString = @"ALTER TABLE " + pchildschema + "."+ pchildtable +" ADD CONSTRAINT " + pFKName + " FOREIGN KEY (" + pCommaSeparatedChildFieldsColNames + ") REFERENCES " + pparentschema + "." + pParenttable + " (" + pCommaSeparatedParentFieldsColNames + ")" + pfTranslatedelete(pDeleteCascadeAction) + " " +pfTranslateupdate(pUpdateCascadeAction);
					l_SmartCommand = GetCommand(l_SQLString);
					l_SmartCommand.ExecuteNonQuery();
					break;
				case DbStackType.OleDb:	
					l_SQLString = @"ALTER TABLE " + pchildschema + "."+ pchildtable +" ADD CONSTRAINT " + pFKName + " FOREIGN KEY (" + pCommaSeparatedChildFieldsColNames + ") REFERENCES " + pparentschema + "." + pParenttable + " (" + pCommaSeparatedParentFieldsColNames + ")" + pfTranslatedelete(pDeleteCascadeAction) + " " + pfTranslateupdate(pUpdateCascadeAction);
					l_SmartCommand = GetCommand(l_SQLString);
					l_SmartCommand.ExecuteNonQuery();
					break;
				default: throw new Exception("UnHandled StackType in GetDataBaseSpecificScriptPrefix "+ _conn.ConnectionStringInfo.DbStackType);
			}
		}

		/// <summary>
		/// Indica se una specifica unike key è presente 
		/// </summary>
		/// <param name="pSchema"></param>
		/// <param name="p_ukName"></param>
		/// <returns></returns>
		public bool UK_Exists(string  p_ukName,string pSchema,string pTable)
		{
			// Only the DotNet stack is supported; OleDb throws.
			SmartCommand l_SmartCommand = null;
			string l_SQLString ="";
		    switch(_conn.ConnectionStringInfo.DbStackType)
			{
			    case DbStackType.DotNet:						
				    // Joins namespace, constraint and table, and counts constraints with this name
				    // on that table. There is no contype filter, so a constraint of any kind with
				    // that name counts.
				    l_SQLString = @"SELECT cast(count(*) as int) FROM pg_namespace s INNER JOIN pg_constraint c ON s.oid = c.connamespace 
			INNER JOIN pg_class g ON g.oid = c.conrelid 
			 WHERE nspname = '" + pfEscapeLiteral(pSchema) + "' AND relname='" + pfEscapeLiteral(pTable) + "' AND conname = '" + pfEscapeLiteral(p_ukName) + @"'";
				    l_SmartCommand = GetCommand(l_SQLString);
				    if((int)l_SmartCommand.ExecuteScalar()==0)
					    return false;else return true; 

				    case DbStackType.OleDb:	
				    throw new Exception("UK_Exists non implemented in SQLServer");
				default: throw new Exception("UnHandled StackType in GetDataBaseSpecificScriptPrefix "+ _conn.ConnectionStringInfo.DbStackType);
			}
		}

		/// <summary>
		/// Indica se un ck  è presente 
		/// </summary>
		/// <param name="pSchema"></param>
		/// <param name="p_ckName"></param>
		/// <returns></returns>
		public bool ck_Exists(string  p_ckName,string pSchema,string pTable)
		{
			// Only the DotNet stack is supported; OleDb throws.
			SmartCommand l_SmartCommand = null;
			string l_SQLString ="";
		    switch(_conn.ConnectionStringInfo.DbStackType)
			{
			    case DbStackType.DotNet:						
				    // The contype='c' filter limits the count to check constraints on the named
				    // schema and table.
				    l_SQLString = @"select  cast(count(*) as int)
						from pg_constraint , pg_namespace tschema , pg_class tbl 
						 where (contype='c') and 
						 tschema.oid = pg_constraint.connamespace
						 and pg_constraint.conrelid = tbl.oid
 						 and tschema.nspname = '" + pfEscapeLiteral(pSchema) + "' and tbl.relname = '" + pfEscapeLiteral(pTable) + "' and pg_constraint.conname  = '" + pfEscapeLiteral(p_ckName) +  @"'";
				    l_SmartCommand = GetCommand(l_SQLString);
				    if((int)l_SmartCommand.ExecuteScalar()==0)
					    return false;else return true; 

				    case DbStackType.OleDb:	
				    throw new Exception("ck_Exists non implemented in SQLServer");
				default: throw new Exception("UnHandled StackType in GetDataBaseSpecificScriptPrefix "+ _conn.ConnectionStringInfo.DbStackType);
			}
		}

		/// <summary>
		/// Permette di rinomiare una chiave esterna da un nome ad un altro
		/// </summary>
		/// <param name="p_FKOldName"></param>
		/// <param name="p_FKNewName"></param>
		public void RenameFK(string p_FKOldName,string p_FKNewName)
		{
			// The reverse of the existence helpers: only the OleDb stack is supported, and DotNet
			// throws.
			SmartCommand l_SmartCommand = null;
			string l_SQLString ="";
			switch(_conn.ConnectionStringInfo.DbStackType)
			{
				case DbStackType.DotNet:						
					throw new Exception("Rename FK non supported in PostgreSQL");						
				case DbStackType.OleDb:	
					// Calls sp_rename with N'' literals and the OBJECT type, so the old name is
					// looked up as an object name.
					l_SQLString = @"sp_rename N'" + pfEscapeLiteral(p_FKOldName) + @"', N'" + pfEscapeLiteral(p_FKNewName) + @"', N'OBJECT'";
					l_SmartCommand = GetCommand(l_SQLString);
					l_SmartCommand.ExecuteNonQuery();
					break;
				default: throw new Exception("UnHandled StackType in GetDataBaseSpecificScriptPrefix "+ _conn.ConnectionStringInfo.DbStackType);
			}
		} // end of RenameFK
		/// <summary>
		/// indica se una chiave esterna esiste o meno
		/// </summary>
		/// <param name="p_FKName"></param>
		/// <param name="pChildSchema"></param>
		/// <param name="pChildTable"></param>
		/// <param name="pParentSchema"></param>
		/// <param name="pParentTable"></param>
		/// <returns>True se esiste false altrimenti</returns>
		public bool FKExists(string p_FKName,string pChildSchema,string pChildTable,string pParentSchema,string pParentTable)
		{
			// The stacks check different things. PostgreSQL matches the name plus both schemas and
			// tables, while SQL Server matches the name alone.
			SmartCommand l_SmartCommand = null;
			string l_SQLString ="";
			switch(_conn.ConnectionStringInfo.DbStackType)
			{
				case DbStackType.DotNet:						
					// Two aliases each of pg_class and pg_namespace tie conrelid to the child and
					// confrelid to the parent, and contype='f' keeps only foreign keys.
					l_SQLString = @"SELECT cast(count(*) as int) FROM pg_constraint, pg_class parent, pg_class child, pg_namespace childn, pg_namespace parentn
						WHERE child.relnamespace = childn.oid and parent.relnamespace = parentn.oid and
						pg_constraint.conrelid = child.oid and pg_constraint.confrelid = parent.oid 
						and contype='f' and 
						pg_constraint.conname = '" + pfEscapeLiteral(p_FKName) + @"' and parentn.nspname ='" + pfEscapeLiteral(pParentSchema) + @"' and parent.relname='" + pfEscapeLiteral(pParentTable) +
						@"'  and childn.nspname='" + pfEscapeLiteral(pChildSchema) + @"' and child.relname='" + pfEscapeLiteral(pChildTable) + @"'";
					l_SmartCommand = GetCommand(l_SQLString);
					if((int)l_SmartCommand.ExecuteScalar()==0)
						return false;else return true; 
				case DbStackType.OleDb:	
					// Only the constraint name is compared on this branch; the schema and table
					// arguments are not used.
					l_SQLString = @"select  cast(count(*) as int) from sys.foreign_keys
						where sys.foreign_keys.name ='" + pfEscapeLiteral(p_FKName) + @"'";
					l_SmartCommand = GetCommand(l_SQLString);
					if((int)l_SmartCommand.ExecuteScalar()==0)
						return false;else return true; 

					
				default: throw new Exception("UnHandled StackType in GetDataBaseSpecificScriptPrefix "+ _conn.ConnectionStringInfo.DbStackType);
			}
		}
		/// <summary>
		/// controlla se il campo specificato è presente nella tabella specificata
		/// </summary>
		/// <param name="p_NameSpace">schema "public" oppure "dbo"</param>
		/// <param name="p_TableName"></param>
		/// <param name="p_ColumnName"></param>
		/// <returns>true se esiste altrimenti false</returns>
		public bool ColumnExists(string p_NameSpace, string p_TableName,string p_ColumnName)
		{
			// Both stacks run the same INFORMATION_SCHEMA.COLUMNS query, with exact matches on
			// schema, table and column.
			SmartCommand l_SmartCommand = null;
			string l_SQLString = "";
			switch(_conn.ConnectionStringInfo.DbStackType)
			{
				case DbStackType.DotNet:						
					l_SQLString = @"SELECT CAST(count(*) as int) FROM INFORMATION_SCHEMA.COLUMNS  
							WHERE TABLE_SCHEMA = '" + pfEscapeLiteral(p_NameSpace) + "' AND TABLE_NAME = '" + pfEscapeLiteral(p_TableName) + "' AND COLUMN_NAME='" + pfEscapeLiteral(p_ColumnName) + "'";
					l_SmartCommand = GetCommand(l_SQLString );
					if((int)l_SmartCommand.ExecuteScalar()==0)
						return false;else return true; 
				case DbStackType.OleDb:	
					l_SQLString = @"SELECT CAST(count(*) as int) FROM INFORMATION_SCHEMA.COLUMNS  
							WHERE TABLE_SCHEMA = '" + pfEscapeLiteral(p_NameSpace) + "' AND TABLE_NAME = '" + pfEscapeLiteral(p_TableName) + "' AND COLUMN_NAME='" + pfEscapeLiteral(p_ColumnName) + "'";
					l_SmartCommand = GetCommand(l_SQLString);
					if((int)l_SmartCommand.ExecuteScalar()==0)
						return false;else return true; 


				default: throw new Exception("UnHandled StackType in GetDataBaseSpecificScriptPrefix "+ _conn.ConnectionStringInfo.DbStackType);
			}
		}

		/// <summary>
		/// Only closes the connection and does not clear _conn, so the finalizer calls Close again
		/// later on the same object.
		/// </summary>
		public void Dispose()
		{
			if(_conn != null)
				_conn.Close();
		}
		
		/// <summary>
		/// Runs with default preprocessing options and the end flag false.
		/// </summary>
		internal void ExecuteScriptFile(string p)
		{
			ExecuteScriptFile(p,default(PreProcessSQLOptions));
		}

		/// <summary>
		/// The end flag is passed as false.
		/// </summary>
		internal void ExecuteScriptFile(string p, PreProcessSQLOptions p_PreProcessSQLOptions)
		{
			ExecuteScriptFile(p,p_PreProcessSQLOptions,false);
		}

		/// <summary>
		/// Scripts are read as embedded resources under VALLAREX.Conversions.scripts in this
		/// assembly and run on this handler's connection.
		/// </summary>
		internal void ExecuteScriptFile(string pfilename, PreProcessSQLOptions preProcessSQLOptions, bool pdbflagatend)
		{
			_log.WriteMessage("Executing Script " + pfilename);
			// Uses the fixed resource prefix and the assembly of this object's runtime type. The
			// script runs on _conn with the given options and end flag.
			SmartExecuteScriptFile.ExecuteEmbeddedScriptFile("VALLAREX.Conversions.scripts",pfilename,preProcessSQLOptions,pdbflagatend,this.GetType().Assembly,this._conn); 

		}
	}
}
