using System;
using System.Data;
using Npgsql;
using VALLAREX.DataAccess.Core;
using VALLAREX.DataAccess.Globalization;
using VALLAREX.DataAccess.Interop.SmartDataSet;
using VALLAREX.DataAccess.Utils;
using VALLAREX.Utils;
using Xunit;

namespace VALLAREX.DataAccess.Tests
{
    // The core against the PostgreSQL of this machine (localhost:5432, postgres/postgres, as .ci/run
    // starts it); each test class run makes its own database and drops it at the end.
    public class TestDatabase : IDisposable
    {
        const string Server = "Server=localhost;Port=5432;User ID=postgres;Password=postgres;Database=";
        public readonly string Name = "dataaccess_test_" + Guid.NewGuid().ToString("N").Substring(0, 12);

        public TestDatabase()
        {
            Admin("CREATE DATABASE " + Name);
        }

        public ConnectionStringInfo Info
        {
            get { return new ConnectionStringInfo(Server + Name); }
        }

        public SmartConnection Open()
        {
            SmartConnection conn = new SmartConnection(Info);
            conn.Open();
            return conn;
        }

        void Admin(string sql)
        {
            using (SmartConnection conn = new SmartConnection(new ConnectionStringInfo(Server + "postgres")))
            {
                conn.Open();
                conn.CreateCommand(sql).ExecuteNonQuery();
            }
        }

        public void Dispose()
        {
            SmartConnection.ShutDown(true);
            Admin("DROP DATABASE IF EXISTS " + Name);
        }
    }

    public class CoreTests : IClassFixture<TestDatabase>
    {
        readonly TestDatabase db;

        public CoreTests(TestDatabase db)
        {
            this.db = db;
        }

        static long Count(SmartConnection conn, string table)
        {
            return (long)conn.CreateCommand("select count(*) from " + table).ExecuteScalar();
        }

        [Fact]
        public void NestedTransactionsCommitAndRollBackTheirOwnWork()
        {
            using (SmartConnection conn = db.Open())
            {
                conn.CreateCommand("create table nest (id int)").ExecuteNonQuery();
                SmartCommand insert = conn.CreateCommand("insert into nest values (:id)");
                insert.Parameters.Add(insert.CreateParameter("id", SmartDbType.Int));
                using (SmartTransaction outer = conn.BeginTransaction())
                {
                    insert.Parameters[0].Value = 1;
                    insert.ExecuteNonQuery();
                    SmartTransaction failed = conn.BeginTransaction();
                    insert.Parameters[0].Value = 2;
                    insert.ExecuteNonQuery();
                    // a failing statement aborts only the inner transaction
                    SmartException error = Assert.Throws<SmartException>(() => conn.CreateCommand("select * from missing_table").ExecuteScalar());
                    Assert.Equal("42P01", ((PostgresException)error.InnerException).SqlState);
                    failed.Rollback();
                    using (SmartTransaction inner = conn.BeginTransaction())
                    {
                        insert.Parameters[0].Value = 3;
                        insert.ExecuteNonQuery();
                        inner.Commit();
                    }
                    outer.Commit();
                }
                Assert.Equal(4L, (long)conn.CreateCommand("select sum(id) from nest").ExecuteScalar());
                using (conn.BeginTransaction())
                {
                    insert.Parameters[0].Value = 5;
                    insert.ExecuteNonQuery();
                    conn.BeginTransaction().Commit();
                }
                Assert.Equal(2L, Count(conn, "nest"));
            }
        }

        [Fact]
        public void ParametersReaderAndAdapterSeeTheOpenTransaction()
        {
            using (SmartConnection conn = db.Open())
            {
                conn.CreateCommand("create table param (id varchar(10), n int, note varchar(10))").ExecuteNonQuery();
                using (SmartTransaction tran = conn.BeginTransaction())
                {
                    SmartCommand cmd = conn.CreateCommand("insert into param values (:id, :n, :note)");
                    cmd.Parameters.Add(cmd.CreateParameter("id", SmartDbType.VarChar));
                    cmd.Parameters.Add(cmd.CreateParameter("n", SmartDbType.Int));
                    cmd.Parameters.Add(cmd.CreateParameter("note", SmartDbType.String, null));
                    foreach (string id in new[] { "a'1", "b::2" })
                    {
                        cmd.Parameters["id"].Value = id;
                        cmd.Parameters["n"].Value = id.Length;
                        cmd.ExecuteNonQuery();
                    }
                    cmd.CommandText = "select cast(count(*) as int) from param where n = :n and note is null";
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(cmd.CreateParameter("n", SmartDbType.Int, 4));
                    Assert.Equal(1, (int)cmd.ExecuteScalar());

                    SmartDataReader reader = conn.CreateCommand("select id, n from param order by id").ExecuteReader();
                    Assert.True(reader.Read());
                    Assert.Equal("a'1", (string)reader["id"]);
                    Assert.True(reader.Read());
                    Assert.Equal("b::2", (string)reader["id"]);
                    Assert.False(reader.Read());
                    reader.Close();

                    DataTable table = new DataTable();
                    using (SmartDataAdapter adapter = conn.CreateDataAdapter("select id, n from param where n > 3"))
                        adapter.Fill(table);
                    Assert.Single(table.Rows);
                    Assert.Equal(4, table.Rows[0]["n"]);
                }
                Assert.Equal(0L, Count(conn, "param"));
            }
        }

        [Fact]
        public void EmbeddedScriptRunsStatementByStatement()
        {
            using (SmartConnection conn = db.Open())
            {
                using (SmartTransaction tran = conn.BeginTransaction())
                {
                    SmartExecuteScriptFile.ExecuteEmbeddedScriptFile("VALLAREX.DataAccess.Tests.scripts", "demo.sql", PreProcessSQLOptions.DoReplace, true, GetType().Assembly, conn);
                    tran.Commit();
                }
                Assert.Equal(2L, (long)conn.CreateCommand("select demo_count()").ExecuteScalar());
                Assert.Equal("a;b", conn.CreateCommand("select note from demo where id = 1").ExecuteScalar());
                Assert.Equal("it's", conn.CreateCommand("select note from demo where extra = 'x'").ExecuteScalar());
                Assert.Throws<SmartException>(() => SmartExecuteScriptFile.ExecuteEmbeddedScriptFile("VALLAREX.DataAccess.Tests.scripts", "nothere.sql", PreProcessSQLOptions.None, false, GetType().Assembly, conn));
            }
        }

        [Fact]
        public void OpenReportsTheProviderErrorUnwrapped()
        {
            SmartConnection conn = new SmartConnection(new ConnectionStringInfo(
                ConnectionStringInfo.ReplaceUserNameAndPwdInCnString(db.Info.ProvidedCnString, "postgres", "wrong")));
            PostgresException error = Assert.Throws<PostgresException>(() => conn.Open());
            Assert.Equal("28P01", error.SqlState);
            Assert.Equal(ConnectionState.Closed, conn.State);
        }
    }

    public class NoDatabaseTests
    {
        [Fact]
        public void ConnectionStringInfoParsesAndReplaces()
        {
            ConnectionStringInfo info = new ConnectionStringInfo("dbengine=SQLServer;dbstack=SQLClient;Data Source=srv\\inst,1433;Initial Catalog=cosmo;uid=sa;pwd=x;");
            Assert.Equal(DbEngineType.SQLServer, info.DbEngineType);
            Assert.Equal(DbStackType.SQLClient, info.DbStackType);
            Assert.Equal("srv", info.HostName);
            Assert.Equal(1433, info.Port);
            Assert.Equal("cosmo", info.DataBase);
            Assert.Equal("sa", info.User);
            Assert.Equal("Data Source=srv\\inst,1433;Database=cosmo;User ID=sa;Password=x;Integrated Security=false", info.ActualCnstring);

            string pg = "Server=h;Port=5433;User Id=wkiadmin;Password=p;Database=cosmo";
            ConnectionStringInfo sa = new ConnectionStringInfo(ConnectionStringInfo.ReplaceUserNameAndPwdInCnString(pg, "root", "s"));
            Assert.Equal(DbStackType.PostgreSQLNpgsql, sa.DbStackType);
            Assert.Equal("root", sa.User);
            Assert.Equal("s", sa.Pwd);
            Assert.Equal(5433, sa.Port);
            Assert.Equal("template1", new ConnectionStringInfo(ConnectionStringInfo.ReplaceDatabaseInCnString(pg, "template1")).DataBase);
            Assert.Throws<Exception>(() => new ConnectionStringInfo("Server=h;Database").DataBase);
        }

        [Fact]
        public void ConnectionStringInfoReadsTrailingEngineKeysPasswordsWithEqualsAndSspi()
        {
            ConnectionStringInfo pg = new ConnectionStringInfo("Server=h;User ID=wkiadmin;Password=a=b;Database=cosmo;dbengine=PostgreSQL");
            Assert.Equal("a=b", pg.Pwd);
            Assert.Equal("Server=h;User ID=wkiadmin;Password=a=b;Database=cosmo", pg.ActualCnstring);

            string sspi = "Data Source=srv;Initial Catalog=cosmo;Integrated Security=SSPI;dbstack=SQLClient";
            Assert.True(new ConnectionStringInfo(sspi).IntegratedSecurity);
            Assert.Equal("", new ConnectionStringInfo(sspi).User);
            ConnectionStringInfo sa = new ConnectionStringInfo(ConnectionStringInfo.ReplaceUserNameAndPwdInCnString(sspi, "sa", "s"));
            Assert.False(sa.IntegratedSecurity);
            Assert.Equal("sa", sa.User);
        }

        [Fact]
        public void LocalizedValueFollowsTheContextCulture()
        {
            ProductLanguagesInfo languages = new ProductLanguagesInfo();
            languages.AddLanguageInfo(new LanguageInfo("it-IT", 0, true));
            languages.AddLanguageInfo(new LanguageInfo("en-US", 1, true));
            languages.AddLanguageInfo(new LanguageInfo("de-DE", 2, false));
            languages.DefaultLanguage = "it-IT";
            SmartContext context = SmartContext.CreateSmartContext(true);
            try
            {
                context.UICulture = "en-US";
                Assert.Equal("hello", ProductLanguagesInfoHelper.GetCurrentLanguageValueFromLocalizedConcatString(languages, "ciao##hello"));
                context.UICulture = "fr-FR";
                Assert.Equal("ciao", ProductLanguagesInfoHelper.GetCurrentLanguageValueFromLocalizedConcatString(languages, "ciao##hello"));
            }
            finally
            {
                SmartContext.SetSmartContext(null);
            }
        }

        [Fact]
        public void SmartDSRejectsARowBreakingAColumnRule()
        {
            SmartDS ds = new SmartDS();
            DataTable table = ds.Tables.Add("cliente");
            table.Columns.Add("codice", typeof(string)).ExtendedProperties["maxlength"] = "3";
            table.Columns.Add("tipo", typeof(string)).ExtendedProperties["list"] = "A,B";
            table.Rows.Add("abc", "a");
            SmartDSValidationException error = Assert.Throws<SmartDSValidationException>(() => table.Rows.Add("abcd", "A"));
            Assert.Equal("codice", error.ColumnName);
            Assert.Contains("abcd", error.Message);
            error = Assert.Throws<SmartDSValidationException>(() => table.Rows[0]["tipo"] = "C");
            Assert.Equal("tipo", error.ColumnName);
            Assert.Single(table.Rows);
        }

        [Fact]
        public void SmartDSTakesARowLeavingOptionalRuleColumnsEmpty()
        {
            SmartDS ds = new SmartDS();
            DataTable table = ds.Tables.Add("cliente");
            table.Columns.Add("codice", typeof(string));
            table.Columns.Add("cap", typeof(string)).ExtendedProperties["regexpconstraint"] = @"^\d{5}$";
            table.Columns.Add("tipo", typeof(string)).ExtendedProperties["list"] = "A,B";
            table.Rows.Add("abc");
            table.Rows.Add("abd", "00100", "B");
            Assert.Equal(2, table.Rows.Count);
            SmartDSValidationException error = Assert.Throws<SmartDSValidationException>(() => table.Rows.Add("abe", "001"));
            Assert.Equal("cap", error.ColumnName);
        }

        // A typed set as its schema makes it: the derived constructor adds the tables, after SmartDS's own.
        class Ordine : SmartDS
        {
            public Ordine()
            {
                DataTable righe = new DataTable("righe");
                righe.Columns.Add("articolo", typeof(string)).ExtendedProperties["required"] = "true";
                righe.ExtendedProperties["genrows"] = "3";
                Tables.Add(righe);
            }
        }

        [Fact]
        public void TypedSmartDSStartsWithTheRowsItsTablesAskFor()
        {
            Ordine ordine = new Ordine();
            DataTable righe = ordine.Tables["righe"];
            Assert.Equal(3, righe.Rows.Count);
            Assert.Throws<SmartDSValidationException>(() => righe.Rows.Add(""));
            righe.Rows[0]["articolo"] = "A1";
            Assert.Equal(3, ordine.GetFullChanges("righe", false).Tables["righe"].Rows.Count);
        }
    }
}
