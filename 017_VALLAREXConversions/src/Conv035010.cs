/*
 * Repairs stored Italian text for internal level 1 of release 3.50.10: where a word appears as its
 * stem followed by a question mark, or as the bare stem, the accented ending is written in. Update
 * reads the database version and internal level, opens one transaction, runs Upd0001 when needed,
 * sets INTERN and NOTE, commits and then calls base.Update. Upd0001 calls seven table fixes in a
 * fixed order. All but one of them read matching rows into parallel lists, rewrite the text with
 * paired regexes, then update each row by key and throw unless exactly one row changes. Any
 * exception rolls back the whole transaction and is rethrown.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections;
using VALLAREX.DataAccess.Core;

namespace VALLAREX.Conversions
{
	/// <summary>
	/// Descrizione di riepilogo per Conv035010.
	/// </summary>
	internal class Conv035010 : Conversion, IConversion
	{
		/// <summary>
		/// Indica il livello del DB interno di questa conversione
		/// </summary>
		const int INTERNAL_BUILD = 1;
		/// <summary>
		/// Incolla una nota standard in VER_NOTE
		/// </summary>
		const string VER_NOTE = "Aggiornamento release 3.50.10";

		/// <summary>
		/// Default Constructor
		/// </summary>
		public Conv035010() 
		{
			// SetVer runs in both constructors, so INTERN and NOTE hold this conversion's level
			// and note from construction onward.
			SetVer();
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="pDBH">Un riferimento all'oggetto DBHandler</param>
		public Conv035010(DBHandler pDBH, LogWriter pLog) : base(pDBH, pLog) 
		{
			SetVer();
		}


		/// <summary>
		/// Imposta la versione del DB interno in uso
		/// </summary>
		private void SetVer()
		{
			// impostiamo la versione di questo DB 
			INTERN = INTERNAL_BUILD;
			// INTERN and NOTE are not declared in this class, so they are inherited from
			// Conversion; here they get level 1 and the 3.50.10 note.
			NOTE = VER_NOTE;
		}

		public override bool Update()
		{
			bool ret = false;

			try
			{
				CosmoDB cdb = CosmoDB.CreateCosmoDB(_dbh, _log);
				string ver = cdb.GetVersion();
				int intern = cdb.Internal();

				// The version and internal level are read before the transaction starts; every
				// statement run by Upd0001 goes through this transaction.
				_SmartTransaction = _dbh.BeginTransaction();

				// Example: a database at 03.50.09 always runs Upd0001, one at 03.50.10 with
				// internal level 0 runs it, and one at 03.50.10 with internal level 1 skips it, so
				// a second run does not repeat the fixes.
				if(ver != "03.50.10")
				{
					Upd0001();
				}
				else
				{
					if(intern < 1)
						Upd0001();
				}
		
				//impostiamo la versione di questo DB 
				SetVer();

				// The commit happens only after all fixes and SetVer have succeeded; base.Update
				// is called after the commit, outside this transaction.
				_SmartTransaction.Commit();

				base.Update();
			}
			catch(Exception ex)
			{
				// Rolling back undoes every row changed so far by Upd0001; the exception is logged
				// and rethrown so the caller also sees the failure.
				_SmartTransaction.Rollback();
				_log.WriteException(ex);
				throw;
			}

			return ret;
		}
		

		/// <summary>
		/// The fixes run one after another in the transaction opened by Update; an exception in any
		/// of them skips the rest and reaches the catch block in Update.
		/// </summary>
		private void Upd0001()
		{
			_log.WriteMessage("Aggiornamento DB interno 0001...");
			pf_CosmoNetApplicativo();
			pf_cosmonetRuoloDefault();
			pf_cosmonetprivacyfinalitatrattamento();
			pf_stormTipoModello();
			pf_stormTiposottoModello();
			pf_cosmonetsyspac1();
			pf_cosmonetsyspac2();
		}

		/// <summary>
		/// Fixes both descrizione and denominazione in cosmonet.syspac for four words, keyed by the
		/// three columns idservizio, idapplicativo and id.
		/// </summary>
		private void pf_cosmonetsyspac1()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("SELECT idservizio, idapplicativo, id,descrizione, denominazione from cosmonet.syspac ");
			// '%Novit%' also matches rows that already read 'Novità'; those rows are selected, the
			// regexes leave them unchanged, and the update writes the same value back, which still
			// counts as one row.
			sb.Append(@"WHERE 
						 descrizione like '%Novit%' OR descrizione like '%Novit?%' 
					or descrizione like '%responsabilit%' OR descrizione like '%responsabilit?%' 
					or descrizione like '%Attivit%' OR descrizione like '%Attivit?%' 
					or descrizione like '%notoriet%' OR descrizione like '%notoriet?%' 
					or denominazione like '%Novit%' OR denominazione like '%Novit?%' 
					or denominazione like '%responsabilit%' OR denominazione like '%responsabilit?%' 
					or denominazione like '%Attivit%' OR denominazione like '%Attivit?%' 
					or denominazione like '%notoriet%' OR denominazione like '%notoriet?%'");

			
			SmartCommand cmd = _dbh.GetCommand(sb.ToString());

			// The command was created with the same SELECT text, so setting CommandText again
			// leaves the query unchanged.
			cmd.CommandText = sb.ToString();
			SmartDataReader dr = cmd.ExecuteReader();

			// The lists are filled in step, one entry each per row read, so index i in every list
			// refers to the same database row.
			ArrayList al_id = new ArrayList();
			ArrayList al_idservizio = new ArrayList();
			ArrayList al_idapplicativo = new ArrayList();
			ArrayList al_descrizione = new ArrayList();
			ArrayList al_denominazione = new ArrayList();


			// In .NET, à is a word character, so 'Novità' has no boundary after 'Novit' and is
			// left alone, while 'Novit?' becomes 'Novità'. The _q pattern must run before the
			// plain one: otherwise 'Novit?' would first become 'Novità?' and the _q pattern could
			// no longer match.
			Regex regex_utilita_q = new Regex(@"\bNovit\b\?");
			Regex regex_utilita = new Regex(@"\bNovit\b");
			Regex regex_responsabilita_q = new Regex(@"\bresponsabilit\b\?");
			Regex regex_responsabilita = new Regex(@"\bresponsabilit\b");
			Regex regex_attivita_q = new Regex(@"\bAttivit\b\?");
			Regex regex_attivita = new Regex(@"\bAttivit\b");
			Regex regex_notorieta_q = new Regex(@"\bnotoriet\b\?");
			Regex regex_notorieta = new Regex(@"\bnotoriet\b");

			string val = null;
			while(dr.Read())
			{
				al_id.Add((string)dr["id"]);
				al_idservizio.Add((string)dr["idservizio"]);
				al_idapplicativo.Add((string)dr["idapplicativo"]);

				val = dr["descrizione"] as string;
				// Either column may be null, because the WHERE clause needs only one of the eight
				// patterns to match; a null value is kept as null and is written back as it was.
				if(val != null)
				{
				val = regex_utilita_q.Replace(val,"Novità");
				val = regex_utilita.Replace(val,"Novità");
				val = regex_responsabilita_q.Replace(val,"responsabilità");
				val = regex_responsabilita.Replace(val,"responsabilità");
				val = regex_attivita_q.Replace(val,"Attività");
				val = regex_attivita.Replace(val,"Attività");
				val = regex_notorieta_q.Replace(val,"notorietà");
				val = regex_notorieta.Replace(val,"notorietà");
				}
				al_descrizione.Add(val);
					
				val = dr["denominazione"] as string;
				if(val != null)
				{
				val = regex_utilita_q.Replace(val,"Novità");
				val = regex_utilita.Replace(val,"Novità");
				val = regex_responsabilita_q.Replace(val,"responsabilità");
				val = regex_responsabilita.Replace(val,"responsabilità");
				val = regex_attivita_q.Replace(val,"Attività");
				val = regex_attivita.Replace(val,"Attività");
				val = regex_notorieta_q.Replace(val,"notorietà");
				val = regex_notorieta.Replace(val,"notorietà");
				}
				al_denominazione.Add(val);
			}

			// The reader is closed before the same command object is reused for the UPDATE
			// statements.
			dr.Close();


			// The row is identified by all three key columns, matching the three key values
			// collected during the read.
			cmd.CommandText = @"Update cosmonet.syspac 
						SET descrizione=:descrizione, denominazione=:denominazione 
				where id=:id and idservizio=:idservizio and idapplicativo=:idapplicativo";

			// The parameters are created once and only their values change on each pass of the
			// loop below.
			SmartParameter p = cmd.CreateParameter();
			p.ParameterName = "descrizione";
			p.SmartDataType = SmartDbType.VarChar;
			cmd.Parameters.Add(p);

			p = cmd.CreateParameter();
			p.ParameterName = "denominazione";
			p.SmartDataType = SmartDbType.VarChar;
			cmd.Parameters.Add(p);

			p = cmd.CreateParameter();
			p.ParameterName = "id";
			p.SmartDataType = SmartDbType.VarChar;
			cmd.Parameters.Add(p);

			p = cmd.CreateParameter();
			p.ParameterName = "idservizio";
			p.SmartDataType = SmartDbType.VarChar;
			cmd.Parameters.Add(p);

			p = cmd.CreateParameter();
			p.ParameterName = "idapplicativo";
			p.SmartDataType = SmartDbType.VarChar;
			cmd.Parameters.Add(p);

			for(int i=0;i<al_id.Count;i++)
			{
				cmd.Parameters["descrizione"].Value = (string)al_descrizione[i];
				cmd.Parameters["denominazione"].Value = (string)al_denominazione[i];
				cmd.Parameters["id"].Value = (string)al_id[i];
				cmd.Parameters["idservizio"].Value = (string)al_idservizio[i];
				cmd.Parameters["idapplicativo"].Value = (string)al_idapplicativo[i];

				int rows = cmd.ExecuteNonQuery();

				// Zero rows (the key no longer found) and more than one row (the key not unique)
				// both log a warning and throw, which makes Update roll back every fix.
				if(rows!=1)
				{
					string err = "ExecuteNonQuery for id=" + (string)al_id[i] + " and idservizio=" + (string)al_idservizio[i] + " and idapplicativo=" + (string)al_idapplicativo[i] + " returned " + rows.ToString() + " expected 1";
					_log.WriteWarning(err);
					throw(new Exception(err));
				}
			}
		}




		/// <summary>
		/// Sets fixed texts for nine rows of the SERVIZI/TUTMOD group in cosmonet.syspac; each
		/// entry holds idservizio, idapplicativo, id and the new text.
		/// </summary>
		private void pf_cosmonetsyspac2()
		{
			string [][] codes = new string[][]
				{
					new string[]{"SERVIZI","TUTMOD","ARC01","–SC01 - ARCO01"},
					new string[]{"SERVIZI","TUTMOD","ARC02","SC02 - ARCO02"},
					new string[]{"SERVIZI","TUTMOD","ARCVAR","ARCO - Variazione"},
					new string[]{"SERVIZI","TUTMOD","ARCCESS","ARCO - Cessazione"},
					new string[]{"SERVIZI","TUTMOD","GESTSEP","SC04 - Domanda Iscrizione Gestione Separata"},
					new string[]{"SERVIZI","TUTMOD","ASSPART","SC26 - Iscrizione Associati in Partecipazione"},
					new string[]{"SERVIZI","TUTMOD","SEPOCCA","SC27 - Iscrizione Gestione Separata Occasionali"},
					new string[]{"SERVIZI","TUTMOD","DEGOSPE","SR06 - Domanda Indennità x Degenza Ospedaliera"},
					new string[]{"SERVIZI","TUTMOD","MATPAT","SR29 - Domanda Indennità Maternità/Paternità"}
				};

			SmartCommand cmd = null;
			int rows = 0;

			foreach(string[] code in codes)
			{
				// The same text from code[3] is written into both descrizione and denominazione.
				cmd = _dbh.GetCommand("update cosmonet.syspac set descrizione='" + code[3] + "',denominazione='" + code[3] + "' where idservizio='" + code[0] + "' and idapplicativo='" + code[1] + "' and id='" + code[2] + "'");
				rows = cmd.ExecuteNonQuery();
				// The affected row count is only logged, so a code with no matching row does not
				// stop the conversion, unlike the other fixes.
				_log.WriteMessage("Command " + cmd.CommandText + " affected " + rows.ToString() + " rows");
			}
		}

		/// <summary>
		/// Replaces 'Societ?' or a bare 'Societ' with 'Società' in storm.tiposottomodello, keyed by
		/// id and idtipomodello.
		/// </summary>
		private void pf_stormTiposottoModello()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("SELECT id,idtipomodello,descrizione from storm.tiposottomodello ");
			sb.Append("WHERE descrizione like '%Societ%' OR descrizione like '%Societ?%'");

			
			SmartCommand cmd = _dbh.GetCommand(sb.ToString());

			cmd.CommandText = sb.ToString();
			SmartDataReader dr = cmd.ExecuteReader();

			ArrayList al_id = new ArrayList();
			ArrayList al_idtipomodello = new ArrayList();
			ArrayList al_descrizione = new ArrayList();


			Regex regex_societa_q = new Regex(@"\bSociet\b\?");
			Regex regex_societa = new Regex(@"\bSociet\b");

			string val = null;
			while(dr.Read())
			{
				al_id.Add((string)dr["id"]);
				al_idtipomodello.Add((string)dr["idtipomodello"]);

				// The WHERE clause only returns rows whose descrizione matches LIKE, so the value
				// passed to Replace here is never null.
				val = regex_societa_q.Replace(dr["descrizione"] as string,"Società");
				val = regex_societa.Replace(val,"Società");
				al_descrizione.Add(val);
			}

			dr.Close();


			// id together with idtipomodello identifies the row, as in the SELECT.
			cmd.CommandText = @"Update storm.tiposottomodello SET descrizione=:descrizione 
				where id=:id and idtipomodello=:idtipomodello";

			
			SmartParameter p = cmd.CreateParameter();
			p.ParameterName = "descrizione";
			p.SmartDataType = SmartDbType.VarChar;
			cmd.Parameters.Add(p);

			p = cmd.CreateParameter();
			p.ParameterName = "id";
			p.SmartDataType = SmartDbType.VarChar;
			cmd.Parameters.Add(p);

			p = cmd.CreateParameter();
			p.ParameterName = "idtipomodello";
			p.SmartDataType = SmartDbType.VarChar;
			cmd.Parameters.Add(p);


			for(int i=0;i<al_id.Count;i++)
			{
				cmd.Parameters["descrizione"].Value = (string)al_descrizione[i];
				cmd.Parameters["id"].Value = (string)al_id[i];
				cmd.Parameters["idtipomodello"].Value = (string)al_idtipomodello[i];

				int rows = cmd.ExecuteNonQuery();

				if(rows!=1)
				{
					string err = "ExecuteNonQuery for id=" + (string)al_id[i] + " and idtipomodello=" + (string)al_idtipomodello[i] + " returned " + rows.ToString() + " expected 1";
					_log.WriteWarning(err);
					throw(new Exception(err));
				}
			}

		}

		/// <summary>
		/// Applies the same 'Società' fix to storm.TipoModello, where id alone is the key.
		/// </summary>
		private void pf_stormTipoModello()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("SELECT id,descrizione from storm.TipoModello ");
			sb.Append("WHERE descrizione like '%Societ%' OR descrizione like '%Societ?%'");

			
			SmartCommand cmd = _dbh.GetCommand(sb.ToString());

			cmd.CommandText = sb.ToString();
			SmartDataReader dr = cmd.ExecuteReader();

			ArrayList al_id = new ArrayList();
			ArrayList al_descrizione = new ArrayList();


			Regex regex_comunicazioni_q = new Regex(@"\bSociet\b\?");
			Regex regex_comunicazioni = new Regex(@"\bSociet\b");

			string val = null;
			while(dr.Read())
			{
				al_id.Add((string)dr["id"]);

				// As above, descrizione matched the LIKE filter, so it is not null when it reaches
				// the regex.
				val = regex_comunicazioni_q.Replace(dr["descrizione"] as string,"Società");
				val = regex_comunicazioni.Replace(val,"Società");
				al_descrizione.Add(val);
			}

			dr.Close();


			cmd.CommandText = @"Update storm.TipoModello SET descrizione=:descrizione 
				where id=:id";

			
			SmartParameter p = cmd.CreateParameter();
			p.ParameterName = "descrizione";
			p.SmartDataType = SmartDbType.VarChar;
			cmd.Parameters.Add(p);

			p = cmd.CreateParameter();
			p.ParameterName = "id";
			p.SmartDataType = SmartDbType.VarChar;
			cmd.Parameters.Add(p);


			for(int i=0;i<al_id.Count;i++)
			{
				cmd.Parameters["descrizione"].Value = (string)al_descrizione[i];
				cmd.Parameters["id"].Value = (string)al_id[i];

				int rows = cmd.ExecuteNonQuery();

				if(rows!=1)
				{
					string err = "ExecuteNonQuery for id=" + (string)al_id[i] + " returned " + rows.ToString() + " expected 1";
					_log.WriteWarning(err);
					throw(new Exception(err));
				}
			}

		}

		/// <summary>
		/// Replaces 'Finalit?' or a bare 'Finalit' with 'Finalità' in
		/// cosmonet.privacyfinalitatrattamento; here id is an integer.
		/// </summary>
		private void pf_cosmonetprivacyfinalitatrattamento()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("SELECT id,descrizione from cosmonet.privacyfinalitatrattamento ");
			sb.Append("WHERE descrizione like '%Finalit%' OR descrizione like '%Finalit?%'");

			
			SmartCommand cmd = _dbh.GetCommand(sb.ToString());

			cmd.CommandText = sb.ToString();
			SmartDataReader dr = cmd.ExecuteReader();

			ArrayList al_id = new ArrayList();
			ArrayList al_descrizione = new ArrayList();


			Regex regex_comunicazioni_q = new Regex(@"\bFinalit\b\?");
			Regex regex_comunicazioni = new Regex(@"\bFinalit\b");

			string val = null;
			while(dr.Read())
			{
				// id is read as int and bound below as SmartDbType.Int, unlike the string keys
				// used in the other tables.
				al_id.Add((int)dr["id"]);

				val = regex_comunicazioni_q.Replace(dr["descrizione"] as string,"Finalità");
				val = regex_comunicazioni.Replace(val,"Finalità");
				al_descrizione.Add(val);
			}

			dr.Close();


			cmd.CommandText = @"Update cosmonet.privacyfinalitatrattamento SET descrizione=:descrizione 
				where id=:id";

			
			SmartParameter p = cmd.CreateParameter();
			p.ParameterName = "descrizione";
			p.SmartDataType = SmartDbType.VarChar;
			cmd.Parameters.Add(p);

			p = cmd.CreateParameter();
			p.ParameterName = "id";
			p.SmartDataType = SmartDbType.Int;
			cmd.Parameters.Add(p);


			for(int i=0;i<al_id.Count;i++)
			{
				cmd.Parameters["descrizione"].Value = (string)al_descrizione[i];
				cmd.Parameters["id"].Value = (int)al_id[i];

				int rows = cmd.ExecuteNonQuery();

				if(rows!=1)
				{
					string err = "ExecuteNonQuery for id=" + (int)al_id[i] + " returned " + rows.ToString() + " expected 1";
					_log.WriteWarning(err);
					throw(new Exception(err));
				}
			}

		}


		/// <summary>
		/// Fixes two words in cosmonet.ruolodefault, 'Qualit' and 'Contabilit', each in its
		/// question-mark and bare forms, keyed by id.
		/// </summary>
		private void pf_cosmonetRuoloDefault()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("SELECT id,descrizione from cosmonet.ruolodefault ");
			sb.Append(@"WHERE descrizione like '%Qualit%' OR descrizione like '%Qualit?%' 
					OR descrizione like '%Contabilit%' OR descrizione like '%Contabilit?%'");

			
			SmartCommand cmd = _dbh.GetCommand(sb.ToString());

			cmd.CommandText = sb.ToString();
			SmartDataReader dr = cmd.ExecuteReader();

			ArrayList al_id = new ArrayList();
			ArrayList al_descrizione = new ArrayList();


			Regex regex_utilita_q = new Regex(@"\bQualit\b\?");
			Regex regex_utilita = new Regex(@"\bQualit\b");
			Regex regex_nonora_q = new Regex(@"\bContabilit\b\?");
			Regex regex_nonora = new Regex(@"\bContabilit\b");

			string val = null;
			while(dr.Read())
			{
				al_id.Add((string)dr["id"]);

				// The four replacements are chained on the same value, so one description can
				// contain both words. Example: 'Contabilit? e Qualit' becomes 'Contabilità e
				// Qualità'.
				val = regex_utilita_q.Replace(dr["descrizione"] as string,"Qualità");
				val = regex_utilita.Replace(val,"Qualità");
				val = regex_nonora_q.Replace(val,"Contabilità");
				val = regex_nonora.Replace(val,"Contabilità");
				al_descrizione.Add(val);
			}

			dr.Close();


			cmd.CommandText = @"Update cosmonet.ruolodefault SET descrizione=:descrizione 
				where id=:id";

			
			SmartParameter p = cmd.CreateParameter();
			p.ParameterName = "descrizione";
			p.SmartDataType = SmartDbType.VarChar;
			cmd.Parameters.Add(p);

			p = cmd.CreateParameter();
			p.ParameterName = "id";
			p.SmartDataType = SmartDbType.VarChar;
			cmd.Parameters.Add(p);


			for(int i=0;i<al_id.Count;i++)
			{
				cmd.Parameters["descrizione"].Value = (string)al_descrizione[i];
				cmd.Parameters["id"].Value = (string)al_id[i];

				int rows = cmd.ExecuteNonQuery();

				if(rows!=1)
				{
					string err = "ExecuteNonQuery for id=" + (string)al_id[i] + " returned " + rows.ToString() + " expected 1";
					_log.WriteWarning(err);
					throw(new Exception(err));
				}
			}
		}

		/// <summary>
		/// Fixes 'utilit' in both denominazione and descrizione of cosmonet.applicativo, keyed by
		/// id and idservizio.
		/// </summary>
		private void pf_CosmoNetApplicativo()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("SELECT idservizio, id, denominazione,descrizione from cosmonet.applicativo ");
			sb.Append(@"WHERE denominazione like '%utilit%' OR denominazione like '%utilit?%' 
							OR descrizione like '%utilit%' OR descrizione like '%utilit?%' ");

			
			SmartCommand cmd = _dbh.GetCommand(sb.ToString());

			cmd.CommandText = sb.ToString();
			SmartDataReader dr = cmd.ExecuteReader();

			ArrayList al_id = new ArrayList();
			ArrayList al_idservizio = new ArrayList();
			ArrayList al_descrizione = new ArrayList();
			ArrayList al_denominazione = new ArrayList();


			// The regexes are case-sensitive, so only the lower-case stem 'utilit' is rewritten; a
			// capitalised 'Utilit' is left as it is.
			Regex regex_utilita_q = new Regex(@"\butilit\b\?");
			Regex regex_utilita = new Regex(@"\butilit\b");

			string val = null;
			while(dr.Read())
			{
				al_idservizio.Add((string)dr["idservizio"]);
				al_id.Add((string)dr["id"]);

				val = regex_utilita_q.Replace(dr["denominazione"] as string,"utilità");
				val = regex_utilita.Replace(val,"utilità");
				al_denominazione.Add(val);

				val = regex_utilita_q.Replace(dr["descrizione"] as string,"utilità");
				val = regex_utilita.Replace(val,"utilità");
				al_descrizione.Add(val);
			}

			dr.Close();


			// Both text columns are written for each selected row, even when only one of them
			// contained the stem.
			cmd.CommandText = @"Update cosmonet.applicativo SET denominazione=:denominazione
							, descrizione=:descrizione where id=:id and idservizio=:idservizio";

			SmartParameter p = cmd.CreateParameter();
			p.ParameterName = "denominazione";
			p.SmartDataType = SmartDbType.VarChar;
			cmd.Parameters.Add(p);

			p = cmd.CreateParameter();
			p.ParameterName = "descrizione";
			p.SmartDataType = SmartDbType.VarChar;
			cmd.Parameters.Add(p);

			p = cmd.CreateParameter();
			p.ParameterName = "id";
			p.SmartDataType = SmartDbType.VarChar;
			cmd.Parameters.Add(p);

			p = cmd.CreateParameter();
			p.ParameterName = "idservizio";
			p.SmartDataType = SmartDbType.VarChar;
			cmd.Parameters.Add(p);


			for(int i=0;i<al_id.Count;i++)
			{
				cmd.Parameters["denominazione"].Value = (string)al_denominazione[i];
				cmd.Parameters["descrizione"].Value = (string)al_descrizione[i];
				// id and idservizio are passed as the objects stored in the lists; these are the
				// strings read from the row.
				cmd.Parameters["id"].Value = al_id[i];
				cmd.Parameters["idservizio"].Value = al_idservizio[i];

				int rows = cmd.ExecuteNonQuery();

				if(rows!=1)
				{
					string err = "ExecuteNonQuery for id=" + (string)al_id[i] + " and idservizio=" + (string)al_idservizio[i] + " returned " + rows.ToString() + " expected 1";
					_log.WriteWarning(err);
					throw(new Exception(err));
				}
			}
		}
	}
}
