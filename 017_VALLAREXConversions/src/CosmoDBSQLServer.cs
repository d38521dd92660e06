namespace VALLAREX.Conversions
{
	using System;
	using System.Diagnostics;

	using VALLAREX.Utils;
	using VALLAREX.Utils.Trace;
	using VALLAREX.DataAccess;
	using VALLAREX.DataAccess.Core;
	using VALLAREX.DataAccess.Utils;

	/// <summary>
	/// CosmoDB class
	/// This class is able to execute commands according to the target db
	/// The primary goal of this class is to be able to manage SQLServer and PostgreSQL db (independantly)
	/// </summary>
	public class CosmoDBSQLServer : CosmoDB
	{
	    #region private members
	    /// <summary>
	    /// Escape a value used inside a bracketed SQL Server identifier
	    /// </summary>
	    private static string EscapeIdentifier(string pName)
	    {
	        // Doubles each closing bracket so a name like a]b stays inside one bracketed
	        // identifier as [a]]b]. Null is returned unchanged.
	        return pName == null ? pName : pName.Replace("]", "]]");
	    }

	    /// <summary>
	    /// Escape a value used inside a quoted SQL Server string literal
	    /// </summary>
	    private static string EscapeLiteral(string pValue)
	    {
	        // Doubles each single quote so O'Neil becomes O''Neil inside N'...'. Null is returned
	        // unchanged.
	        return pValue == null ? pValue : pValue.Replace("'", "''");
	    }
	    #endregion private members

	    #region constructors
	    /// <summary>
	    /// constructor
	    /// </summary>
	    /// <param name="pDBHandler">DBHandler instance</param>
	    /// <param name="pLog">LogWriter instance</param>
	    internal CosmoDBSQLServer(DBHandler pDBHandler, LogWriter pLog)
	        : base(pDBHandler, pLog)
	    {
	    }
	    #endregion constructors

	    #region public methods
	    /// <summary>
	    /// Build the cosmonet database from the build and initial data sql script files
	    /// </summary>
	    public override void Build()
	    {
	        // Both scripts run in one transaction, so a failure in the initial data also undoes
	        // the schema build.
	        SmartTransaction lSmartTransaction = _dh.BeginTransaction();

	        try
	        {
	            _dh.ExecuteScriptFile("cosmobuildonly.sql");
	            _log.WriteMessage(Locale.COSMODB_MSG_CREATESLSERVERDBOK);
	            // KeepPreProcessData is passed only for the initial data script.
	            _dh.ExecuteScriptFile("initdata.sql", PreProcessSQLOptions.KeepPreProcessData);
	            _log.WriteMessage(Locale.COSMODB_MSG_INSDATIINIZOK);
	            _log.WriteMessage(Locale.COSMODB_MSG_INSDATIINIZSTORMOK);

	            lSmartTransaction.Commit();
	        }
	        catch (Exception lEx)
	        {
	            _log.WriteException(Locale.COSMODB_MSG_CREAZDBKO);
	            _log.WriteException(lEx);

	            // The original exception is logged first, then wrapped in a
	            // DataConversionException that keeps it as the inner exception.
	            if (lSmartTransaction != null)
	                lSmartTransaction.Rollback();
	            throw new DataConversionException(ErrCode.CosmoDbException, Locale.COSMODB_MSG_BPOINTDBKO, lEx);
	        }

	    }

	    /// <summary>
	    /// Create the database and its user
	    /// </summary>
	    /// <param name="pDataBaseName">database to create</param>
	    /// <param name="plogin">login linked to the database user</param>
	    /// <param name="pwd">password</param>
	    public override void CreateDatabase(string pDataBaseName, string plogin, string pwd)
	    {
	        using (TraceContext _tc = new TraceContext(System.Diagnostics.TraceEventType.Information))
	        {
	            _log.WriteMessage("Entering CosmoDBSQLServer.Create with DataBaseName=" + pDataBaseName);

				SmartCommand SCommand = _dh.GetCommand("");

                //on checke si la database existe deja            
                if (_dh.DatabaseExists(pDataBaseName))
                    throw new VALLAREX.Cosmo.Interop.InteropException("Database " + pDataBaseName + " already exists");

                //creation de la base de donnee avec le filegroup principal contenant les tables d'organisation de serveur

                //on recupere le guid (on prend la version sans les accolades) qui est le séparateur de fichier
                string lGuid = Guid.NewGuid().ToString().Replace("{", "").Replace("}", ""); ;

                //On lenonce le modele de commande pour la creation de la base de donne   avec la version imposée
                    string lCreateDBCommandTemplate =
                       "CREATE DATABASE [" + EscapeIdentifier(pDataBaseName) + "] ";

                    // Stays empty for a remote server, so the file clauses are only written when
                    // the host is local. A remote server then places the files itself.
                    string lFilesPart = "";

                    if (SQLUtils.IsDatabaseLocal(_dh.Connection.ConnectionStringInfo.HostName))
                    {
                       // The GUID in each file name keeps new files from clashing with files left
                       // by an earlier database of the same name. #PATH# is a placeholder that is
                       // replaced once the data path is known.
                       lFilesPart =
                    " ON " +
                    " PRIMARY " +
                    "(  " +
                    "NAME = N'" + EscapeLiteral(pDataBaseName) + "', " +
                    "FILENAME = N'#PATH#\\" + EscapeLiteral(pDataBaseName) + "_" + lGuid + ".mdf' , " +
		            "FILEGROWTH = 1024KB  " +
	                ") " +
                    " LOG ON " +
                    "( " +
                    "NAME = N'" + EscapeLiteral(pDataBaseName) + "_log', " +
                    "FILENAME = N'#PATH#\\" + EscapeLiteral(pDataBaseName) + "_" + lGuid + "log.ldf' , " +
		            "FILEGROWTH = 10% " +
	                ") " +
	                "";
                    }

                    // The collation is added whether or not the file clauses are present.
                    // Latin1_General_BIN compares identifiers case-sensitively.
                    lCreateDBCommandTemplate += lFilesPart +
                    " COLLATE Latin1_General_BIN"
                    ;

                _tc.TraceMessage("lCreateDBCommandTemplate=" + lCreateDBCommandTemplate, TraceEventType.Information);

				string ldir = GetDataPath();
				_log.WriteMessage("GetDataPath returned=" + ldir);

                // Only the #PATH# markers inside the file clauses are replaced. Without them this
                // replacement does nothing.
                lCreateDBCommandTemplate = lCreateDBCommandTemplate.Replace("#PATH#", ldir);

                _log.WriteMessage("Creating DB with command " + lCreateDBCommandTemplate);
				SCommand = _dh.GetCommand(lCreateDBCommandTemplate);
				SCommand.ExecuteNonQuery();

				_log.WriteMessage("Database " + pDataBaseName + " created");
				// on positionne le mode recovery model en mode full
				SCommand.CommandText = "ALTER DATABASE [" + EscapeIdentifier(pDataBaseName) + "] SET RECOVERY FULL";
				SCommand.ExecuteNonQuery();
				_log.WriteMessage("Set recovry mode to FULL for " + pDataBaseName);

				// The user and role must be created inside the new database, so the connection
				// switches to it before checking or adding the user.
				SCommand = _dh.GetCommand("USE [" + EscapeIdentifier(pDataBaseName) + "]");
				SCommand.ExecuteNonQuery();
				_log.WriteMessage("Set " + pDataBaseName + " as curent DB");

                // The user is checked in the new database's principals. An existing user is left
                // as it is and is not given db_owner here.
                if (!CheckUserExists(plogin))
                {
                    //creation de l'utilisateur
                    SCommand = _dh.GetCommand("CREATE USER [" + EscapeIdentifier(plogin) + "] FOR LOGIN [" + EscapeIdentifier(plogin) + "]");
                    SCommand.ExecuteNonQuery();
                    _log.WriteMessage("User " + plogin + " created and linked to login " + plogin);

                    //ajout de pouvoir
                    SCommand = _dh.GetCommand("EXEC sp_addrolemember N'db_owner', N'" + EscapeLiteral(plogin) + "'");
                    SCommand.ExecuteNonQuery();
                    _log.WriteMessage("Assigned db_owner role to " + plogin + " user");

                    _log.WriteMessage("Exiting CosmoDBSQLServer.Create");
                }
	        }
	        // Pooled connections opened before the database and user existed are dropped, so later
	        // connections start fresh.
	        ClearConnectionPool(DbEngineType.SQLServer);
	    }

	    /// <summary>
	    /// Create the server login if it does not exist
	    /// </summary>
	    /// <param name="pDataBaseName">database name</param>
	    /// <param name="plogin">login to create</param>
	    /// <param name="pwd">login password</param>
	    public override void CreateLogins(string pDataBaseName, string plogin, string pwd)
	    {
	        using (TraceContext _tc = new TraceContext(System.Diagnostics.TraceEventType.Information))
	        {
	            _log.WriteMessage("Entering CosmoDBSQLServer.Create with DataBaseName=" + pDataBaseName);

	            SmartCommand SCommand;

                //creation du login
                string s1 = "IF NOT EXISTS (SELECT * FROM master.dbo.syslogins WHERE loginname='" + EscapeLiteral(plogin) + "') \r\n\t\t\t\t" +
                    "CREATE LOGIN [" + EscapeIdentifier(plogin) + "] WITH PASSWORD = '" + EscapeLiteral(pwd) + "' , CHECK_POLICY=OFF";
                // The IF NOT EXISTS guard makes a repeat call a no-op for an existing login,
                // although the message below is still logged.
                SCommand = _dh.GetCommand(s1);
                SCommand.ExecuteNonQuery();
                _log.WriteMessage("Login " + plogin + " created");

	            // The pool is cleared so new connections can use the new login.
	            ClearConnectionPool(DbEngineType.SQLServer);
	        }
	    }

	    /// <summary>
	    /// Determine if user login exists
	    /// </summary>
	    /// <param name="pname">username</param>
	    /// <returns>true if the user exists</returns>
	    public override bool CheckUserExists(string pname)
	    {
	        bool bret = false;
	        #region SQL Server

	        // This looks up principals in the current database only, so the answer depends on
	        // which database the connection is in at the time.
	        string v1 = @"SELECT CAST(COUNT(*) as int) FROM sys.database_principals  
        WHERE name='" + EscapeLiteral(pname) + @"'";

	        SmartCommand SCommand;
	        SCommand = _dh.GetCommand(v1);

	        // The CAST to int lets the scalar result be unboxed directly to int.
	        if ((int)SCommand.ExecuteScalar() > 0)
	            bret = true;
	        else
	            bret = false;
	        #endregion
	        return bret;
	    }

	    /// <summary>
	    /// Determine if cosmonet database exists
	    /// </summary>
	    /// <returns>true if the cosmonet db has been created</returns>
	    public override bool CheckDbIntegrity()
	    {
	        bool bret = false;
	        #region SQL Server

	        // Only a user table named cosmonet.version counts, so a view or other object with that
	        // name does not.
	        string v1 = @"SELECT CAST(COUNT(*) as int) FROM sys.objects  
        WHERE object_id = OBJECT_ID(N'cosmonet.version') AND type in (N'U')";

	        SmartCommand SCommand;
	        SCommand = _dh.GetCommand(v1);

	        if ((int)SCommand.ExecuteScalar() > 0)
	            bret = true;
	        else
	            bret = false;
	        #endregion
	        return bret;
	    }
	    #endregion public methods
	}

}
