/*
 * Reads company, partner and share data from Jet .mdb databases and from two XML files, and turns
 * single rows into fixed-width text records, most of them padded to 254 characters. A caller first
 * fills _path with SetPathDb, then calls LeggiPathDb (or LeggiDBFisGiur), which copies positions 0
 * to 3 of _path into the TESEO, FEDRA, SIAR and TM path fields that the database query methods
 * read; FEDRA holds the lookup tables for comuni, provinces and states. Each query method opens
 * its own connection and returns a DataTable. Export methods start from a shared identity builder
 * (ExportAnagraficheTM, ExportAnagraficheTS or ExportAnagraficheSIAR), append a two-digit record
 * code and fixed-width fields, and rely on NormalizeString, DeterminaData and FillCharAligned for
 * text, dates and fillers; most return an empty string to mean that no record should be written.
 */
#region System
using System;
using System.Collections;
using System.Data;
using System.Data.Odbc;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;
using System.Xml;
#endregion

namespace VALLAREX.UpdateGraf
{
	/// <summary>
	/// Summary description for dbInterface.
	/// </summary>
	public class dbInterface
	{
		/// <summary>
		/// Selects the source handled by SetPathDb, LeggiPathDb and LeggiDBFisGiur. The FEDRA
		/// lookup database has no member of its own: SetPathDb registers it together with TESEO.
		/// </summary>
		public enum NomeDB {SIAR,TESEO,TM};
        
		/// <summary>
		/// Returns the only table of dsTM_ditte, which LeggiPathDb loads from TM_DITTE.XML. If the
		/// DataSet holds zero tables or more than one, a new empty table is returned instead, so
		/// callers never get null but may get a table with no columns at all.
		/// </summary>
		public DataTable Ditte
		{
			get { return dsTM_ditte.Tables.Count==1?dsTM_ditte.Tables[0]:new DataTable();}
		}

		/// <summary>
		/// Same rule as Ditte, applied to dsTM_soci, which LeggiPathDb loads from TM_SOCI.XML.
		/// </summary>
		public DataTable Soci
		{
			get { return dsTM_soci.Tables.Count==1?dsTM_soci.Tables[0]:new DataTable();}
		}
		
		/// <summary>
		/// Database paths read by the query methods. They stay empty until LeggiPathDb copies them
		/// out of _path (LeggiDBFisGiur sets all of them except PathSIAR); a query made before that
		/// either throws its "non specificato" exception or, in the methods without that check,
		/// skips the query and returns an empty table.
		/// </summary>
		private string PathTESEO =string.Empty;
		private string PathTM=string.Empty;
        private string PathSIAR =string.Empty;
        private string PathFEDRA =string.Empty;

        /// <summary>
        /// Inserted between single quotes into the Jet OLEDB:Database Password part of the SIAR and
        /// TESEO connection strings. FEDRA connections are opened with no password.
        /// </summary>
        private string pswdSIAR = "<SIAR_DB_PASSWORD>";
        private string pswdTESEO = "<TESEO_DB_PASSWORD>";

		private string Ragionesociale=string.Empty;
		private string Codice=string.Empty;
		private string Nome=string.Empty;
		/// <summary>
		/// Code list shared with callers: GetArrayCodici hands out this same instance,
		/// InitArrayCodici empties it in place and PresenzaInLista searches it, so codes a caller
		/// adds through the returned reference are the ones PresenzaInLista later finds.
		/// </summary>
		private System.Collections.ArrayList ArrCodAna=new System.Collections.ArrayList();
		private const string Tabella_Anagrafica_TESEO="Anagrafica";
		private const string Tabella_Anagrafica_TM="";
        private const string Tabella_Anagrafica_SIAR="Anagrafica_clienti";
		private const string Tabella_Anagrafica_Int_SIAR="Anagrafica_Intermediari";

        private const string stringaConnessioneAccess ="";
        private const string stringaConnessioneFox ="";

		private string _dsnFoxPro=string.Empty;
		/// <summary>
		/// Paths registered by SetPathDb, in call order. LeggiPathDb reads them by position as 0 =
		/// TESEO, 1 = FEDRA, 2 = SIAR, 3 = TM, which holds only if, after ClearPath, SetPathDb was
		/// called for TESEO (which adds two entries), then SIAR, then TM.
		/// </summary>
		public ArrayList _path=new ArrayList();

		/// <summary>
		/// Filled from the TM XML files by LeggiPathDb. Both are public, so callers can read or
		/// replace them directly; Ditte and Soci only look at a DataSet that holds exactly one
		/// table.
		/// </summary>
		public DataSet dsTM_ditte= new System.Data.DataSet();
		public DataSet dsTM_soci = new System.Data.DataSet();

		public dbInterface()
		{
		}

		/// <summary>
		/// reset array db path connections 
		/// </summary>
		public void ClearPath()
		{
			// Needed before a new round of SetPathDb calls: entries are only ever appended, so
			// without clearing, the paths of an earlier setup would stay at positions 0 to 3,
			// where LeggiPathDb reads them.
			_path.Clear();
		}

		/// <summary>
		/// initialize Array Db Path 
		/// array for SIAR || TESEO || TM 
		/// </summary>
		/// <param name="_dbname">SIAR = 0 TESEO = 1 TM = 2 </param>
		public string SetPathDb(NomeDB _dbname,string _pathname)
		{
			
			// Each source appends to _path rather than filling a fixed slot, so a path's position
			// depends on call order. With root X: TESEO adds X\TESEO\DTB\AnaTelBil.mdb at 0 and
			// X\TESEO\DTB\FEDRALKP.mdb at 1, SIAR then adds X\SIAR2003\DATABASE\DBSiar.mdb at 2,
			// and TM adds X\OUTPUT at 3.
			if(_dbname==dbInterface.NomeDB.SIAR)
			{
				//SIAR
				_path.Add(_pathname +@"\SIAR2003\DATABASE\DBSiar.mdb");
			}

			if(_dbname==dbInterface.NomeDB.TESEO)
			{
				//TESEO
				_path.Add(_pathname+@"\TESEO\DTB\AnaTelBil.mdb");
                //FEDRA
                _path.Add(_pathname + @"\TESEO\DTB\FEDRALKP.mdb");
			}

			if(_dbname==dbInterface.NomeDB.TM)
			{
				//TM
				_path.Add(_pathname+@"\OUTPUT");
			}


			// Returns the last entry, which is the path just added (for TESEO, the FEDRA path). A
			// value outside the three enum members adds nothing, so the call returns whatever
			// entry was already last, or throws ArgumentOutOfRangeException when the list is
			// empty.
			return _path[_path.Count-1].ToString();	
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public System.Collections.ArrayList GetArrayCodici()
		{
			// Returns the live ArrCodAna list, not a copy, so changes made by the caller are
			// visible to this class.
			return ArrCodAna;
		}

        /// <summary>
        /// 
        /// </summary>
        public void InitArrayCodici()
        {
            // Clears the list in place, so any reference obtained earlier from GetArrayCodici also
            // sees it empty.
            ArrCodAna.Clear();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="_pv"></param>
        /// <returns></returns>
        public string GetProvincia(string _pv)
        {
            
            // Looks up a province code in FEDRA's TABELLA_PRV and returns the second column of the
            // first matching row. ExportUffici uses it to turn ProvCCIAA into the text it writes.
            OleDbConnection odbcConnFox = new OleDbConnection();
            OleDbCommand odbcSelectCommFox = new OleDbCommand();
            DataTable odbcTableFox = new DataTable();
            string ret = string.Empty;


            try
            {
                // PathFEDRA is set only by LeggiPathDb or LeggiDBFisGiur; a call made before
                // either of them throws here.
                if (PathFEDRA != string.Empty)
                {
                    // FEDRA is opened through the Jet 4.0 provider with no password, unlike TESEO
                    // and SIAR.
                    odbcConnFox.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + PathFEDRA;
                    odbcSelectCommFox.CommandText = "SELECT * FROM TABELLA_PRV  WHERE Codice  = ? ";
                    // OleDb binds ? placeholders by position, not by name, so parameters must be
                    // added in the order their placeholders appear. A null code is bound as an
                    // empty string.
                    odbcSelectCommFox.Parameters.AddWithValue("?", _pv ?? string.Empty);
                }
                else
                    throw (new Exception("Path database FEDRA non specificato."));

                // Apre la connessione
                if (odbcConnFox.ConnectionString != string.Empty)
                {
                    odbcConnFox.Open();
                    odbcSelectCommFox.Connection = odbcConnFox;
                    OleDbDataAdapter OleDbDataAdapterFox = new OleDbDataAdapter(odbcSelectCommFox);
                    OleDbDataAdapterFox.Fill(odbcTableFox);
                    // Rows[0][1] assumes at least one match and that the text sits in the second
                    // column. With no match the indexer throws and the catch passes the exception
                    // on to the caller, whereas GetComune checks the row count first.
                    ret = odbcTableFox.Rows[0][1].ToString();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            odbcConnFox.Close();

            return ret;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="codana"></param>
        /// <returns></returns>
        public DataTable GetSoggettiTrasferimento(string codana, string NrProgrVariazione, string DanteAvente)
        {
            // Reads the SOGGETTI_TRASF rows of one company (TipoAnaAzienda '1') for one variation
            // number and one TipoRuolo value. ExportTrasferimento calls it twice, with 'DA' and
            // with 'AV'.
            OleDbConnection odbcConnTeseo = new OleDbConnection();
            OleDbCommand odbcSelectCommTeseo = new OleDbCommand();
            DataTable odbcTableTeseo = new DataTable();

            try
            {
                if (PathTESEO != string.Empty)
                {
                    // Every TESEO query builds the same Jet connection string from PathTESEO and
                    // pswdTESEO; only the command text and its parameters change between methods.
                    odbcConnTeseo.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + PathTESEO + "; Jet OLEDB:Database Password='" + pswdTESEO + "'";
                    odbcSelectCommTeseo.CommandText =   "SELECT * FROM SOGGETTI_TRASF WHERE CodAzienda = ? AND TipoAnaAzienda = '1' AND NrProgrVariazione = ? AND TipoRuolo = ?";
                    odbcSelectCommTeseo.Parameters.AddWithValue("?", codana ?? string.Empty);
                    odbcSelectCommTeseo.Parameters.AddWithValue("?", Convert.ToDouble(NrProgrVariazione));
                    odbcSelectCommTeseo.Parameters.AddWithValue("?", DanteAvente ?? string.Empty);
                }
                else
                    throw (new Exception("Path database TESEO non specificato."));

                // Apre la connessione
                if (odbcConnTeseo.ConnectionString != string.Empty)
                {
                    odbcConnTeseo.Open();
                    odbcSelectCommTeseo.Connection = odbcConnTeseo;
                    OleDbDataAdapter OleDbDataAdapterTeseo = new OleDbDataAdapter(odbcSelectCommTeseo);
                    OleDbDataAdapterTeseo.Fill(odbcTableTeseo);
                    odbcConnTeseo.Close();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return odbcTableTeseo;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="codana"></param>
        /// <returns></returns>
        public DataTable GetTitolariAzioniLotto(string codana, string NrProgrOrdine)
        {
            // Reads the TITOLARI_AZIONI rows of one company lot, selected by NrProgrOrdine.
            // ExportTrasferimento passes the transfer's variation number here and counts the rows
            // to choose between S and C.
            OleDbConnection odbcConnTeseo = new OleDbConnection();
            OleDbCommand odbcSelectCommTeseo = new OleDbCommand();
            DataTable odbcTableTeseo = new DataTable();

            try
            {
                if (PathTESEO != string.Empty)
                {
                    odbcConnTeseo.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + PathTESEO + "; Jet OLEDB:Database Password='" + pswdTESEO + "'";
                    odbcSelectCommTeseo.CommandText = "SELECT * FROM TITOLARI_AZIONI WHERE CodAzienda = ? AND TipoAnaAzienda = '1' AND NrProgrOrdine = ?";
                    odbcSelectCommTeseo.Parameters.AddWithValue("?", codana ?? string.Empty);
                    odbcSelectCommTeseo.Parameters.AddWithValue("?", Convert.ToDouble(NrProgrOrdine));
                }
                else
                    throw (new Exception("Path database TESEO non specificato."));

                // Apre la connessione
                if (odbcConnTeseo.ConnectionString != string.Empty)
                {
                    odbcConnTeseo.Open();
                    odbcSelectCommTeseo.Connection = odbcConnTeseo;
                    OleDbDataAdapter OleDbDataAdapterTeseo = new OleDbDataAdapter(odbcSelectCommTeseo);
                    OleDbDataAdapterTeseo.Fill(odbcTableTeseo);
                    odbcConnTeseo.Close();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return odbcTableTeseo;
        }

		/// <summary>
		/// 
		/// </summary>
		/// <param name="codana"></param>
		/// <returns></returns>
		public DataTable LeggiAnagraficaTM(string codana,string tipo,string idditta)
		{
			// Filters the in-memory TM companies instead of querying a database, so LeggiPathDb
			// with NomeDB.TM must have loaded TM_DITTE.XML first. codana matches as a prefix:
			// codana 12 builds codice LIKE '12*', which keeps 12, 120 and 12A.
			DataTable odbcTableTM = new DataTable();

			// Any exception is swallowed and an empty table returned: a null argument, a missing
			// id_ditta column when Ditte is the column-less fallback table, or a single quote
			// inside a value that breaks the filter expression.
			try
			{
                // DefaultView belongs to the table, so this filter is seen by every other user of
                // Ditte.DefaultView until it is cleared below.
                System.Data.DataView dv = Ditte.DefaultView;
                dv.RowFilter = "id_ditta = '" + idditta.Trim() + "' AND tipo_ditta = '" + tipo.Trim() + "' AND codice LIKE '" + codana.Trim() + "*'";
                // ToTable builds a new table from the filtered rows, so the result no longer
                // depends on the view once the filter is cleared.
                odbcTableTM = dv.ToTable().Copy();
                // Clearing restores the full view for LeggiSociTM and any later user of the same
                // shared view.
                dv.RowFilter = string.Empty;
			}
			catch 
			{
			}
			
			return odbcTableTM;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="codana"></param>
		/// <returns></returns>
		public DataTable LeggiSociTM(string codana,string tipo)
		{
			// Returns the TM partners of one company: it finds the company by exact tipo_ditta and
			// codice, and only when exactly one company matches does it filter Soci by that
			// company's id_ditta. No match, several matches or any exception give an empty table.
			DataTable odbcTableTM = new DataTable();
			string dir = string.Empty;

			try
			{
                System.Data.DataView dv = Ditte.DefaultView;
                dv.RowFilter = "tipo_ditta = '" + tipo.Trim() + "' AND codice = '" + codana.Trim() + "'";
                // dv[0] is read while the Ditte filter is still active; clearing the filter first
                // would make index 0 the first row of the whole table.
                if (dv.Count == 1)
                {
                    System.Data.DataView dvs = Soci.DefaultView;
                    dvs.RowFilter = "id_ditta = '" + dv[0]["id_ditta"].ToString().Trim() + "'";
                    odbcTableTM = dvs.ToTable().Copy();
                    dvs.RowFilter = string.Empty;
                }
                // Cleared only after the Soci lookup, so the id_ditta used above belonged to the
                // matched company; on success both shared views are left unfiltered.
                dv.RowFilter = string.Empty;
			}
			catch
			{
			}
			
			
			return odbcTableTM;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="_drTM"></param>
		/// <param name="_dtTM"></param>
		/// <returns></returns>
		public string ExportSociTM(DataRow _drTM, DataRow _dtTM,string tipo)
		{
			// Builds record 51 from a company row _drTM and a partner row _dtTM. tipo 'A' reads
			// the plain partner columns and any other value reads the columns ending in 1, with a
			// different tail. An empty string comes back when the partner has no identifying data,
			// or when any column is missing, because the catch swallows the exception.
			string StringTM = string.Empty;
			string value = string.Empty;

			try
			{
                if (tipo == "A")
                {
                    // Skip rule for 'A': with no personal tax code, VAT number, surname or company
                    // name there is no record.
                    if (_dtTM["cod_fisc_p"].ToString().Trim() == string.Empty &&
                        _dtTM["Part_iva"].ToString().Trim() == string.Empty &&
                        _dtTM["Cognome"].ToString().Trim() == string.Empty &&
                        _dtTM["Denom"].ToString().Trim() == string.Empty)
                        StringTM = string.Empty;
                    else
                    {

                        // Identity block from ExportAnagraficheTM without All: 1, tax code 16, VAT
                        // 11 and name 50, 78 characters when each value fits its width.
                        StringTM = ExportAnagraficheTM(_drTM, false);
                        StringTM = StringTM + "51";

                        // tipo_sogg '3' is written with the person layout (kind 2, tax code,
                        // surname and name, birthplace, birth date, sex); any other value is
                        // written as kind 1 with cod_fisc_s, VAT and a 50-character name, then 35
                        // blanks, an all-zero date and a blank in the slots a person's birth data
                        // would fill.
                        if (_dtTM["tipo_sogg"].ToString() != "3")
                        {
                            StringTM = StringTM + "1";
                            StringTM = StringTM + _dtTM["cod_fisc_s"].ToString().PadRight(16, ' ');
                            StringTM = StringTM + _dtTM["Part_iva"].ToString().PadRight(11, ' ');
                            // Padding before NormalizeString provides the trailing blanks that
                            // absorb accent expansion, and Substring then cuts the result back to
                            // exactly 50 characters.
                            StringTM = StringTM + NormalizeString(_dtTM["Denom"].ToString().PadRight(50, ' ')).Substring(0, 50);
                            StringTM = StringTM + " ".PadRight(35, ' ');
                            StringTM = StringTM + "00000000";
                            StringTM = StringTM + " ";
                        }
                        else
                        {
                            StringTM = StringTM + "2";
                            if (_dtTM["cod_fisc_p"].ToString().Trim() == string.Empty && _dtTM["Cognome"].ToString().PadRight(30, ' ').Trim() == string.Empty)
                                StringTM = string.Empty;
                            else
                            {
                                StringTM = StringTM + _dtTM["cod_fisc_p"].ToString().PadRight(16, ' ');
                                StringTM = StringTM + " ".PadRight(11, ' ');
                                // Surname 30, one blank and first name 19 make a 50-character name
                                // slot. PadRight never shortens, so a longer surname or first name
                                // widens the record and moves every later field.
                                StringTM = StringTM + NormalizeString(_dtTM["Cognome"].ToString().PadRight(30, ' ') + " " + _dtTM["nome"].ToString().PadRight(19, ' '));
                                StringTM = StringTM + _dtTM["NATO_A"].ToString().PadRight(35, ' ').Substring(0, 35);
                                // DeterminaData writes ddMMyyyy, or 00000000 for an empty value or
                                // a year up to 1900.
                                StringTM = StringTM + DeterminaData(_dtTM["NATO_IL"].ToString());
                                StringTM = StringTM + _dtTM["SESSO"].ToString();
                            }
                        }

                        // A DataRow indexer returns DBNull.Value, not null, for an empty cell, so
                        // this test passes for any existing column; DBNull converts to an empty
                        // string, which reaches the default branch and writes a blank.
                        if (_dtTM["tipo_car"] != null)
                        {
                            // Role codes become one letter: A, AD and AU give A, SS gives S, SIE
                            // gives E, and anything else gives a blank.
                            switch (_dtTM["tipo_car"].ToString().ToUpper().Trim())
                            {
                                case "A": StringTM = StringTM + "A"; break;
                                case "AD": StringTM = StringTM + "A"; break;
                                case "AU": StringTM = StringTM + "A"; break;
                                case "SS": StringTM = StringTM + "S"; break;
                                case "SIE": StringTM = StringTM + "E"; break;
                                default: StringTM = StringTM + " "; break;
                            }
                        }
                        else
                        {
                            StringTM = StringTM + " ";
                        }
                        // The role letter is followed by a fixed S and a blank, then the start and
                        // end dates as ddMMyyyy.
                        StringTM = StringTM + "S";
                        StringTM = StringTM + " ";
                        StringTM = StringTM + DeterminaData(_dtTM["DATA_INIZ"].ToString());
                        StringTM = StringTM + DeterminaData(_dtTM["DATA_CESS"].ToString());


                        StringTM = StringTM + "0";
                        // PadLeft pads on the left, so this appends thirty 0 characters followed
                        // by one blank, 31 characters in all.
                        StringTM = StringTM + " ".PadLeft(31, '0');

                        // Pads to the fixed 254-character record length; a record that is already
                        // longer is left unchanged.
                        StringTM = StringTM.PadRight(254, ' ');
                    }
                }
                else
                {
                    // Skip rule for the columns ending in 1: no tax code, surname or company name.
                    // The VAT column takes no part in this test, unlike in the 'A' branch.
                    if (_dtTM["cod_fisc_p1"].ToString().Trim() == string.Empty &&
                        _dtTM["COGNOME1"].ToString().Trim() == string.Empty && 
                        _dtTM["Denom1"].ToString().Trim() == string.Empty)
                        StringTM = string.Empty;
                    else
                    {

                        StringTM = ExportAnagraficheTM(_drTM, false);
                        StringTM = StringTM + "51";

                        if (_dtTM["tipo_sogg1"].ToString() != "3")
                        {
                            StringTM = StringTM + "1";
                            // The kind-1 branch takes cod_fisc_p1 in the tax-code slot, where the
                            // 'A' branch takes cod_fisc_s, and leaves the VAT slot blank.
                            StringTM = StringTM + _dtTM["cod_fisc_p1"].ToString().PadRight(16, ' ');
                            StringTM = StringTM + " ".PadRight(11, ' ');
                            StringTM = StringTM + NormalizeString(_dtTM["Denom1"].ToString().PadRight(50, ' ')).Substring(0, 50);
                            StringTM = StringTM + " ".PadRight(35, ' ');
                            StringTM = StringTM + "00000000";
                            StringTM = StringTM + " ";
                        }
                        else
                        {
                            StringTM = StringTM + "2";
                            if (_dtTM["cod_fisc_p1"].ToString().Trim() == string.Empty && _dtTM["Cognome1"].ToString().PadRight(30, ' ').Trim() == string.Empty)
                                StringTM = string.Empty;
                            else
                            {
                                StringTM = StringTM + _dtTM["cod_fisc_p1"].ToString().PadRight(16, ' ');
                                StringTM = StringTM + " ".PadRight(11, ' ');
                                StringTM = StringTM + NormalizeString(_dtTM["Cognome1"].ToString().PadRight(30, ' ') + " " + _dtTM["nome1"].ToString().PadRight(19, ' '));
                                StringTM = StringTM + _dtTM["NATO_A1"].ToString().PadRight(35, ' ').Substring(0, 35);
                                StringTM = StringTM + DeterminaData(_dtTM["NATO_IL1"].ToString());
                                StringTM = StringTM + _dtTM["SESSO1"].ToString();
                            }
                        }
                        // In this branch the slot the 'A' branch fills with the mapped role letter
                        // holds a fixed S, and the following flag is N instead of S.
                        StringTM = StringTM + "S";
                        StringTM = StringTM + "N";
                        StringTM = StringTM + " ";
                        StringTM = StringTM + DeterminaData(_dtTM["DATA_INIZ1"].ToString());
                        StringTM = StringTM + DeterminaData(_dtTM["DATA_CESS1"].ToString());


                        StringTM = StringTM + "0";


                        // The amount is a constant: 000.00 loses its separators and becomes 00000,
                        // five characters, so the length check below leaves it as it is.
                        value = "000.00";

                        value = value.Replace(",", "");
                        value = value.Replace(".", "");

                        if (value.Length > 5)
                            value = value.Substring(value.Length - 5, 5);

                        StringTM = StringTM + value;

                        // Three more constant zero fields of 12, 7 and 7 digits follow the
                        // five-digit amount.
                        value = "000000000000";

                        StringTM = StringTM + value;

                        value = "0000000";

                        StringTM = StringTM + value;
                        StringTM = StringTM + "0000000";

                        StringTM = StringTM.PadRight(254, ' ');
                    }
                }
			}
			catch
			{
				StringTM = string.Empty;
			}
			
			return StringTM;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="_drTM"></param>
		/// <param name="_dtTM"></param>
		/// <param name="progr"></param>
		/// <returns></returns>
		public string ExportLottoSociTM(DataRow _drTM, DataRow _dtTM,int progr)
		{
			// Builds record 55 from a company row and a TM partner row: identity, 55, the lot
			// number progr as five digits, a 30-character name, a share-type digit, a right-type
			// character, 20 blanks and a 15-digit quantity. An empty string is returned when the
			// partner has no identifying data or any step throws.
			string StringTM = string.Empty;
			string value = string.Empty;

			try
			{
				if (_dtTM["cod_fisc_p"].ToString().Trim() == string.Empty && _dtTM["Part_iva"].ToString().Trim()== string.Empty && _dtTM["Cognome"].ToString().Trim()== string.Empty && _dtTM["Denom"].ToString().Trim()== string.Empty)
					StringTM = string.Empty;
				else
				{

                    StringTM = ExportAnagraficheTM(_drTM, false);
					StringTM = StringTM + "55";
					// progr 7 becomes 00007; a number with more than five digits keeps all of
					// them.
					StringTM = StringTM + progr.ToString().PadLeft(5,'0');
					if (_dtTM["tipo_sogg"].ToString() != "3")
					{
						StringTM = StringTM + NormalizeString(_dtTM["Denom"].ToString().PadRight(30, ' ')).Substring(0,30);
					}
					else
					{
						// Trimmed surname and first name joined by one blank, cut or padded to 30:
						// AB and CD give "AB CD" followed by 25 blanks.
						string cognome = _dtTM["Cognome"].ToString().Trim() + " " + _dtTM["nome"].ToString().Trim();
						if (cognome.Length > 30)
							StringTM = StringTM + NormalizeString(cognome.Substring(0,30));
						else
							StringTM = StringTM + NormalizeString(cognome.PadRight(30, ' ')); 
					}
					
					if (_dtTM["tipoazioni"] != null)
					{
						// Share type: 01 gives 1, 02 gives 2, 03 gives 4; any other value,
						// including an empty cell, gives 3.
						switch (_dtTM["tipoazioni"].ToString().ToUpper().Trim())
						{
							case "01": StringTM = StringTM + "1"; break;
							case "02": StringTM = StringTM + "2"; break;
							case "03": StringTM = StringTM + "4"; break;
							default: StringTM = StringTM + "3"; break;
						}
					}
					else
						StringTM = StringTM + "3";


					if (_dtTM["tipdiritto"] != null)
					{
						// Right type: 01 gives 1, 02 gives 4, 03 gives 2, 05 gives 5, 09 gives 3;
						// any other value, including an empty cell, gives A.
						switch (_dtTM["tipdiritto"].ToString().ToUpper().Trim())
						{
							case "01": StringTM = StringTM + "1"; break;
							case "02": StringTM = StringTM + "4"; break;
							case "03": StringTM = StringTM + "2"; break;
							case "05": StringTM = StringTM + "5"; break;
							case "09": StringTM = StringTM + "3"; break;
							default: StringTM = StringTM + "A"; break;
						}
					}
					else
						StringTM = StringTM + "A" ;


					StringTM = StringTM + " ".PadLeft(20,' ');
					// The quantity starts as fifteen zeros and stays so when NRAZSOC is empty or
					// cannot be parsed.
					value = "000000000000000";
					if (_dtTM["NRAZSOC"] != null)
					{
						value = _dtTM["NRAZSOC"].ToString();
						double NRAZSOC;
						try
						{
							// Commas become dots before parsing, which follows the current
							// culture; a parse failure falls back to 0.
							NRAZSOC = System.Convert.ToDouble(value.Replace(',','.'));
						}
						catch
						{
						NRAZSOC= 0.0;
						}
						// The custom format rounds to a whole number written in 15 digits: 1200
						// gives 000000000001200.
						value = NRAZSOC.ToString("000000000000000");

					}
					// A zero share count falls back to the nominal value: PARNOMSOC and PARNOMSDEC
					// are joined with a comma, parsed, rounded and written as 14 digits plus a
					// trailing 0, so a parsed value of 50 gives 000000000000500.
					if (value == "000000000000000")
					{
						//0000050.0000
						if (_dtTM["PARNOMSOC"] != null)
						{
							value = _dtTM["PARNOMSOC"].ToString().Trim() + "," + _dtTM["PARNOMSDEC"].ToString().Trim();
							double PARNOMSOC;
							try
							{
								PARNOMSOC = System.Convert.ToDouble(value.Replace(',','.'));
							}
							catch
							{
								PARNOMSOC= 0.0;
							}
							value = PARNOMSOC.ToString("00000000000000") + "0";
						}
						else
							value = "000000000000000";
					}

					StringTM = StringTM + value;
					StringTM = StringTM.PadRight(254,' ');
				}
			}
			catch
			{
				StringTM = string.Empty;
			}
			
			return StringTM;
		}


		/// <summary>
		/// 
		/// </summary>
		/// <param name="_drTM"></param>
		/// <param name="_dtTM"></param>
		/// <returns></returns>
		public string ExportTitoliSociTM(DataRow _drTM, DataRow _dtTM,int progr)
		{
			// Builds record 56 from a company row and a TM partner row: identity, 56, progr as
			// five digits, 1, the partner's kind and identity, and a share ratio fixed at 1/1. An
			// empty string comes back when the partner has no identifying data or any column is
			// missing.
			string StringTM = string.Empty;
			string value = string.Empty;

			try
			{
				if (_dtTM["cod_fisc_p"].ToString().Trim() == string.Empty && _dtTM["Part_iva"].ToString().Trim() == string.Empty && _dtTM["Cognome"].ToString().Trim() == string.Empty && _dtTM["Denom"].ToString().Trim() == string.Empty)
					StringTM = string.Empty;
				else
				{

                    StringTM = ExportAnagraficheTM(_drTM, false);
					StringTM = StringTM + "56";
					StringTM = StringTM + progr.ToString().PadLeft(5, '0');
					StringTM = StringTM + "1";

					// Unlike ExportSociTM, the kind-1 branch takes cod_fisc_p in the tax-code
					// slot, leaves VAT blank and writes no birth filler after the name.
					if (_dtTM["tipo_sogg"].ToString() != "3")
					{
						StringTM = StringTM + "1";
						StringTM = StringTM + _dtTM["cod_fisc_p"].ToString().PadRight(16, ' ');
						StringTM = StringTM + " ".PadRight(11, ' ');
						StringTM = StringTM + NormalizeString(_dtTM["Denom"].ToString().PadRight(50, ' ')).Substring(0,50);
					}
					else
					{
						StringTM = StringTM + "2";
						
						if (_dtTM["cod_fisc_p"].ToString().Trim() == string.Empty && _dtTM["Cognome"].ToString().PadRight(30, ' ').Trim() == string.Empty)
							StringTM = string.Empty;
						else
						{
							StringTM = StringTM + _dtTM["cod_fisc_p"].ToString().PadRight(16, ' ');
							StringTM = StringTM + " ".PadRight(11, ' ');
							StringTM = StringTM + NormalizeString(_dtTM["Cognome"].ToString().PadRight(30, ' ') + " " + _dtTM["nome"].ToString().PadRight(19, ' '));
							StringTM = StringTM + _dtTM["NATO_A"].ToString().PadRight(35, ' ').Substring(0,35);
							StringTM = StringTM + DeterminaData(_dtTM["NATO_IL"].ToString());
							StringTM = StringTM + _dtTM["SESSO"].ToString();
						}
					
					}
					// The ratio slot is seven characters wide: 1/1 followed by four blanks.
					StringTM = StringTM + "1/1".PadRight(7,' ');
					StringTM = StringTM.PadRight(254,' ');
				}
			}
			catch(Exception ex)
			{
				string mex = ex.Message;
				StringTM = string.Empty;
			}
			
			return StringTM;
		}

		/// <summary>
		/// Elenco Esponenti aziendali
		/// </summary>
		/// <param name="_drTM"></param>
		/// <returns></returns>
		public string ExportLegaleRappTM(DataRow _drTM)
		{
			// Builds record 34 for a TM company row from the R_ columns: identity, 34, tax code
			// 16, surname 30, name 20, birthplace 35, birth date, sex, a two-character R_CARICA
			// and R_DATA. Any missing column makes the result empty.
			string StringTM = string.Empty;
			bool bCfOk=false;

			try
			{
				StringTM = "1";
                // The tax-code slot takes T_CF when tipo_ditta is 3, as in ExportAnagraficheTM,
                // but the VAT slot below is filled from PIVA for every kind.
                if (_drTM["tipo_ditta"].ToString() != "3") { StringTM = StringTM + _drTM["COD_FISC"].ToString().PadRight(16, ' '); }
                else { StringTM = StringTM + _drTM["T_CF"].ToString().PadRight(16, ' '); }
				StringTM = StringTM + _drTM["PIVA"].ToString().PadRight(11, ' ');

                StringTM = StringTM + NormalizeString(_drTM["DENOM"].ToString().PadRight(50, ' ')).Substring(0, 50); 
				StringTM = StringTM + "34";//TIPO CARICA
				bCfOk = false;
				// PadRight followed by Trim gives the same result as Trim alone, so this only
				// checks that R_CF or R_COGNOME is non-blank.
				if (_drTM["R_CF"].ToString().PadRight(16, ' ').Trim() != string.Empty || _drTM["R_COGNOME"].ToString().PadRight(11, ' ').Trim() != string.Empty)
					bCfOk=true;
				StringTM = StringTM + _drTM["R_CF"].ToString().PadRight(16, ' ');

                StringTM = StringTM + NormalizeString(_drTM["R_COGNOME"].ToString().PadRight(30, ' '));
                StringTM = StringTM + NormalizeString(_drTM["R_NOME"].ToString().PadRight(20, ' '));
                StringTM = StringTM + NormalizeString(_drTM["R_NATOA"].ToString().PadRight(35, ' ')).Substring(0, 35);
				StringTM = StringTM + DeterminaData(_drTM["R_NATOIL"].ToString());
				StringTM = StringTM + _drTM["R_SEX"].ToString();
				// R_CARICA is filled on the right with zeros: 3 becomes 30.
				StringTM = StringTM + _drTM["R_CARICA"].ToString().PadRight(2,'0');
				StringTM = StringTM + DeterminaData(_drTM["R_DATA"].ToString());
				// Together with the test above, only a non-blank R_COGNOME keeps the record; a tax
				// code on its own is not enough.
				if (_drTM["R_COGNOME"].ToString().Trim() == string.Empty)
					bCfOk=false;
				if (!bCfOk)
					StringTM = string.Empty;
				StringTM = StringTM.PadRight(254,' ');
			}
			catch
			{
				StringTM = string.Empty;
			}
			
			return StringTM;
		}
		
		/// <summary>
		/// 
		/// </summary>
		/// <param name="_drTM"></param>
		/// <returns></returns>
		public string ExportTitolareTM(DataRow _drTM)
		{
			// Builds record 32 for a TM company row from the T_ columns: identity written as in
			// ExportLegaleRappTM, 32, tax code, surname 30, name 20, birthplace 35, birth date,
			// sex and citizenship 35. Padding happens before the surname check here, so a blank
			// T_COGNOME returns an empty string.
			string StringTM = string.Empty;
			bool bCfOk=false;

			try
			{
                StringTM = "1";
                bCfOk = false;
                // Same shape of test as in ExportLegaleRappTM; the surname check further down
                // decides in the end.
                if (_drTM["T_CF"].ToString().PadRight(16, ' ').Trim() != string.Empty || _drTM["T_COGNOME"].ToString().PadRight(11, ' ').Trim() != string.Empty)
                    bCfOk = true;
                if (_drTM["tipo_ditta"].ToString() != "3") { StringTM = StringTM + _drTM["COD_FISC"].ToString().PadRight(16, ' '); }
                else { StringTM = StringTM + _drTM["T_CF"].ToString().PadRight(16, ' '); }
				StringTM = StringTM + _drTM["PIVA"].ToString().PadRight(11,' ');

                StringTM = StringTM + NormalizeString(_drTM["DENOM"].ToString().PadRight(50, ' ')).Substring(0, 50); 
				StringTM = StringTM + "32";//TIPO CARICA
				StringTM = StringTM + _drTM["T_CF"].ToString().PadRight(16,' ');

                StringTM = StringTM + NormalizeString(_drTM["T_COGNOME"].ToString().PadRight(30, ' '));
                StringTM = StringTM + NormalizeString(_drTM["T_NOME"].ToString().PadRight(20, ' '));
                StringTM = StringTM + NormalizeString(_drTM["T_NATOA"].ToString().PadRight(35, ' ')).Substring(0, 35);
				StringTM = StringTM + DeterminaData(_drTM["T_NATOIL"].ToString());
				StringTM = StringTM + _drTM["T_SEX"].ToString();
                StringTM = StringTM + NormalizeString(_drTM["T_CITTAD"].ToString().PadRight(35, ' '));
				StringTM = StringTM.PadRight(254,' ');
				if (_drTM["T_COGNOME"].ToString().Trim() == string.Empty )
					bCfOk=false;
				if (!bCfOk)
					StringTM = string.Empty;
			}
			catch
			{
				StringTM = string.Empty;
			}
		
			return StringTM;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="_drTM"></param>
		/// <returns></returns>
		public string ExportUfficiTM(DataRow _drTM)
		{
			// Builds record 23 for a TM company: fixed blanks and zero dates, the office text
			// UFF_RI with DATA_RI, then DATA_REA and a 12-character ISC_REA. The slot widths match
			// ExportUffici, so TM and TESEO rows give the same layout. No ISC_REA means no record.
			string StringTM = string.Empty;

			try
			{
				StringTM = "1";

                if (_drTM["tipo_ditta"].ToString() != "3") { StringTM = StringTM + _drTM["COD_FISC"].ToString().PadRight(16, ' '); }
                else { StringTM = StringTM + _drTM["T_CF"].ToString().PadRight(16, ' '); }
				StringTM = StringTM + _drTM["PIVA"].ToString().PadRight(11,' ');

                // DENOM does not go through NormalizeString here, so accented letters are written
                // as stored.
                StringTM = StringTM + _drTM["DENOM"].ToString().PadRight(50, ' ').Substring(0, 50); 
				
				StringTM = StringTM + "23";//TIPO UFFICIO ISCRIZIONE
				StringTM = StringTM + " ".PadRight(12,' ');
				StringTM = StringTM + "00000000";
				StringTM = StringTM + "00000000";
				StringTM = StringTM + " ".PadRight(8,' ');
				StringTM = StringTM + " ".PadRight(5,' ');
				StringTM = StringTM + " ".PadRight(12,' ');
				StringTM = StringTM + " ".PadRight(8,' ');
                StringTM = StringTM + NormalizeString(_drTM["UFF_RI"].ToString().PadRight(35, ' '));
				StringTM = StringTM + DeterminaData(_drTM["DATA_RI"].ToString());
				StringTM = StringTM + " ".PadRight(12,' ');
				StringTM = StringTM + "00000000";
				StringTM = StringTM + " ".PadRight(8,' ');
				StringTM = StringTM + DeterminaData(_drTM["DATA_REA"].ToString());
				StringTM = StringTM + _drTM["ISC_REA"].ToString().PadRight(12,' ');

				StringTM = StringTM.PadRight(254,' ');
				if (_drTM["ISC_REA"].ToString().Trim() == string.Empty )
					StringTM = string.Empty;
			}
			catch
			{
				StringTM = string.Empty;
			}
		
			return StringTM;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="_drTM"></param>
		/// <returns></returns>
		public string ExportAttivitaTM(DataRow _drTM)
		{
			// Builds record 14 for a TM company: zero codes of 2, 4 and 3 digits, the 5-character
			// ISTAT code, ISTAT_DESC and ATT_ISTAT at 50 characters each, and two zero dates. The
			// record is dropped only when all three ISTAT columns are blank.
			string StringTM = string.Empty;

			try
			{
				StringTM = "1";

                if (_drTM["tipo_ditta"].ToString() != "3") { StringTM = StringTM + _drTM["COD_FISC"].ToString().PadRight(16, ' '); }
                else { StringTM = StringTM + _drTM["T_CF"].ToString().PadRight(16, ' '); }
				StringTM = StringTM + _drTM["PIVA"].ToString().PadRight(11,' ');

                StringTM = StringTM + _drTM["DENOM"].ToString().PadRight(50, ' ').Substring(0, 50); 

				StringTM = StringTM + "14";
				StringTM = StringTM + "00";
				StringTM = StringTM + "0000";
				StringTM = StringTM + "000";
				StringTM = StringTM + _drTM["ISTAT"].ToString().PadRight(5,' '); 
                StringTM = StringTM + NormalizeString(_drTM["ISTAT_DESC"].ToString().PadRight(50, ' ')).Substring(0, 50);
                StringTM = StringTM + NormalizeString(_drTM["ATT_ISTAT"].ToString().PadRight(50, ' ')).Substring(0, 50);
				StringTM = StringTM + "00000000";
				StringTM = StringTM + "00000000";

				StringTM = StringTM.PadRight(254,' ');
				if (_drTM["ISTAT"].ToString().Trim() == string.Empty  && _drTM["ISTAT_DESC"].ToString().Trim() == string.Empty  && _drTM["ATT_ISTAT"].ToString().Trim() == string.Empty  )
					StringTM = string.Empty;
			}
			catch
			{
				StringTM = string.Empty;
			}
		
			return StringTM;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="_drTM"></param>
		/// <returns></returns>
		public string ExportCapSocialeTM(DataRow _drTM)
		{
			// Builds record 12 for a TM company with the layout of ExportCapSociale: NG, four
			// zeros, 59 blanks (14 + 15 + 30), four 15-character amounts, a 9-digit share count, a
			// 15-character nominal value and E. Any exception, such as a non-numeric NRAZIONI,
			// makes the result empty.
			string StringTM = string.Empty;
			double xncu;
			string sInt,sDec;

			try
			{
				StringTM = "1";
                if (_drTM["tipo_ditta"].ToString() != "3") { StringTM = StringTM + _drTM["COD_FISC"].ToString().PadRight(16, ' '); }
                else { StringTM = StringTM + _drTM["T_CF"].ToString().PadRight(16, ' '); }
				StringTM = StringTM + _drTM["PIVA"].ToString().PadRight(11,' ');

                StringTM = StringTM + _drTM["DENOM"].ToString().PadRight(50, ' ').Substring(0, 50); 

				StringTM = StringTM + "12";//BILANCIO
				// NG is left-padded with zeros, so 5 becomes 05; a longer value is kept whole.
				StringTM = StringTM + _drTM["NG"].ToString().PadLeft(2, '0');//NUMERO GIORNI ESERCIZIO
				StringTM = StringTM + "0000";
				StringTM = StringTM + " ".PadRight(14,' ');
				StringTM = StringTM + " ".PadRight(15,' ');
				StringTM = StringTM + " ".PadRight(30,' ');

				// The first dot, or if there is none the first comma, splits CAP_SOCIAL into
				// integer and decimal text. 10000.5 gives 000000010000 and 500; 10000 gives
				// 000000010000 and 000. A decimal part longer than three digits is not cut.
				int idx = _drTM["CAP_SOCIAL"].ToString().IndexOf(".");
				
				if (idx < 0) //cerco virgola
					idx= _drTM["CAP_SOCIAL"].ToString().IndexOf(",");

				if (idx < 0)
				{
					sInt = _drTM["CAP_SOCIAL"].ToString();
					sDec = "000";
				}
				else
				{
					sInt = _drTM["CAP_SOCIAL"].ToString().Substring(0,idx);
					sDec = _drTM["CAP_SOCIAL"].ToString().Substring(idx+1);
				}

				string s1 = sInt.PadLeft(12,'0') + sDec.PadRight(3,'0');
				StringTM = StringTM + s1;
				// The same amount fills the first two of the four amount slots.
				StringTM = StringTM + s1;
				
				s1 = "000000000000000"; //DELIBERATO
				StringTM = StringTM + s1;
				s1 = "000000000000000"; //DELIBERATO
				StringTM = StringTM + s1;

				// The share count is formatted with 13 integer digits and 3 decimals, and
				// Substring(4, 9) keeps the last nine integer digits: 1000 gives 0000000001000.000
				// and then 000001000. A count of a billion or more loses its leading digits.
				xncu = System.Convert.ToDouble(_drTM["NRAZIONI"].ToString());
				s1=xncu.ToString("0000000000000.000");

				s1 = s1.Substring(4,9);
				StringTM = StringTM + s1;

				s1 = "000000000000000"; //NOMINALE
				StringTM = StringTM + s1;

				StringTM = StringTM + "E";
				StringTM = StringTM.PadRight(254,' ');

			}
			catch
			{
				StringTM = string.Empty;
			}
		
			return StringTM;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="_drTM"></param>
		/// <returns></returns>
		public string ExportIndirizziFiscaleTM(DataRow _drTM,string tipo)
		{
			// Builds record 03 from the F_ columns of a TM company, with the address type supplied
			// by the caller in tipo. Kept only when F_via or F_SEDE is non-blank; any exception
			// gives an empty string.
			string StringTM = string.Empty;
			bool bEsputo=false;

			try
			{
				StringTM = ExportAnagraficheTM(_drTM,false);
				StringTM = StringTM + "03";
                StringTM = StringTM + tipo;
				bEsputo = false;
				if (_drTM["F_via"].ToString().Trim() != string.Empty ||_drTM["F_SEDE"].ToString().Trim() != string.Empty)
					bEsputo = true;
				
                StringTM = StringTM + NormalizeString(_drTM["F_via"].ToString().PadRight(28, ' ')).Substring(0, 28); 
                StringTM = StringTM + NormalizeString(_drTM["F_N_VIA"].ToString().PadRight(7, ' ')).Substring(0, 7); 
                StringTM = StringTM + NormalizeString(_drTM["F_SEDE"].ToString().PadRight(35, ' ')).Substring(0, 35);
				// CAP is trimmed and left-padded with zeros: 123 becomes 00123.
				StringTM = StringTM + _drTM["F_CAP"].ToString().Trim().PadLeft(5,'0'); 
				StringTM = StringTM + _drTM["F_PROV"].ToString().PadRight(2,' '); 
				StringTM = StringTM + _drTM["TEL"].ToString().PadRight(20,' '); 
				StringTM = StringTM + _drTM["FAX"].ToString().PadRight(20,' '); 

				StringTM = StringTM.PadRight(254,' ');
				if (!bEsputo)
					StringTM = string.Empty;

			}
			catch
			{
				StringTM = string.Empty;
			}		

			return StringTM;
		}


		/// <summary>
		/// 
		/// </summary>
		/// <param name="_drTM"></param>
		/// <returns></returns>
		public string ExportIndirizziTM(DataRow _drTM)
		{
			// Builds record 03 with address type 03 from the plain address columns of a TM
			// company. No final padding is applied: 78 identity characters, 4 code characters and
			// 28 + 7 + 35 + 5 + 2 + 20 + 20 + 20 + 35 add up to 254 when every field fits its
			// width.
			string StringTM = string.Empty;
			bool bEsputo=false;

			try
			{
				StringTM = ExportAnagraficheTM(_drTM,false);
				StringTM = StringTM + "03";
				StringTM = StringTM + "03";
				


				bEsputo = false;
				// TEL and FAX alone do not make a record; via or SEDE must be non-blank.
				if (_drTM["via"].ToString().Trim() != string.Empty ||_drTM["SEDE"].ToString().Trim() != string.Empty)
					bEsputo = true;
				
                StringTM = StringTM + NormalizeString(_drTM["via"].ToString().PadRight(28, ' ')).Substring(0, 28);
                StringTM = StringTM + NormalizeString(_drTM["N_VIA"].ToString().PadRight(7, ' ')).Substring(0, 7);
                StringTM = StringTM + NormalizeString(_drTM["SEDE"].ToString().PadRight(35, ' ')).Substring(0, 35);
				StringTM = StringTM + _drTM["CAP"].ToString().Trim().PadLeft(5,'0'); 
				StringTM = StringTM + _drTM["PROV"].ToString().PadRight(2,' '); 
				StringTM = StringTM + _drTM["TEL"].ToString().PadRight(20,' '); 
				StringTM = StringTM + _drTM["FAX"].ToString().PadRight(20,' '); 
				StringTM = StringTM + " ".PadRight(20,' '); 
				StringTM = StringTM + " ".PadRight(35,' '); 

				if (!bEsputo)
					StringTM = string.Empty;

			}
			catch 
			{
				StringTM = string.Empty;
			}		

			return StringTM;
		}


		/// <summary>
		/// 
		/// </summary>
		/// <param name="_drTM"></param>
		/// <param name="All"></param>
		/// <returns></returns>
		public string ExportAnagraficheTM(DataRow _drTM,bool All)
		{
			// Builds the TM identity block that the other TM exports start with. With All false it
			// returns 1, tax code 16, VAT 11 and name 50, 78 characters when each value fits. With
			// All true it adds 01, a kind letter and the codice, then pads to 254. Any missing
			// column gives an empty string.
			string StringTM = string.Empty;
			string value = string.Empty;

			try
			{
                // tipo_ditta 3 puts T_CF in the tax-code slot and leaves the VAT slot blank; every
                // other value uses COD_FISC and PIVA. Both branches start with 1.
                if (_drTM["tipo_ditta"].ToString() != "3")
                {
                    if (All == false)
                    {
                        StringTM = "1";
                        StringTM = StringTM + _drTM["COD_FISC"].ToString().PadRight(16, ' ');
                        StringTM = StringTM + _drTM["PIVA"].ToString().PadRight(11, ' ');

                        StringTM = StringTM + NormalizeString(_drTM["DENOM"].ToString().PadRight(50, ' ')).Substring(0, 50);
                    }
                    else
                    {
                        StringTM = "1";
                        StringTM = StringTM + _drTM["COD_FISC"].ToString().PadRight(16, ' ');
                        StringTM = StringTM + _drTM["PIVA"].ToString().PadRight(11, ' ');

                        StringTM = StringTM + NormalizeString(_drTM["DENOM"].ToString().PadRight(50, ' ')).Substring(0, 50); 
                        StringTM = StringTM + "01";
                        // tipo_ditta 1 gives D; any other value apart from 3 gives S.
                        if (_drTM["tipo_ditta"].ToString() == "1")
                            StringTM = StringTM + "D";
                        else
                            StringTM = StringTM + "S";//società di capitali
                        StringTM = StringTM + _drTM["codice"].ToString().PadRight(6, ' ').Substring(0, 6);
                        StringTM = StringTM.PadRight(254, ' ');
                    }
                }
                else
                {
                    if (All == false)
                    {
                        StringTM = "1";
                        StringTM = StringTM + _drTM["T_CF"].ToString().PadRight(16, ' ');
                        StringTM = StringTM + " ".PadRight(11, ' ');
                        StringTM = StringTM + NormalizeString(_drTM["DENOM"].ToString().PadRight(50, ' ')).Substring(0, 50);
                    }
                    else
                    {
                        StringTM = "1";
                        StringTM = StringTM + _drTM["T_CF"].ToString().PadRight(16, ' ');
                        StringTM = StringTM + " ".PadRight(11, ' ');
                        StringTM = StringTM + NormalizeString(_drTM["DENOM"].ToString().PadRight(50, ' ')).Substring(0, 50); 
                        StringTM = StringTM + "01";
                        StringTM = StringTM + "P";//persona fisica
                        // Here codice is padded to six characters but not cut, unlike the other
                        // branch.
                        StringTM = StringTM + _drTM["codice"].ToString().PadRight(6, ' ');
                        StringTM = StringTM.PadRight(254, ' ');
                    }                  
                }                
			}
			catch
			{
				StringTM = string.Empty;
			}

			
			return StringTM;
		}	

		/// <summary>
		/// 
		/// </summary>
		/// <param name="_cod"></param>
		/// <returns></returns>
		public string GetComune(string _cod,string _pv)
		{
			
			// Turns a comune code and a province code into the second column of FEDRA's
			// TABELLA_COM, or an empty string when nothing matches. Callers split a five-character
			// birthplace code, first three characters as comune and last two as province: 12345
			// gives 123 and 45.
			OleDbConnection odbcConnFox = new OleDbConnection();
			OleDbCommand odbcSelectCommFox = new OleDbCommand();
			DataTable odbcTableFox = new DataTable();
			string ret = string.Empty;


			try
			{
				if (PathFEDRA != string.Empty)
				{
						odbcConnFox.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source="+PathFEDRA;
						odbcSelectCommFox.CommandText = "SELECT * FROM TABELLA_COM  WHERE Codice  = ? AND CodicePV = ? ";
						// Comune code first, province code second, matching the order of the
						// placeholders.
						odbcSelectCommFox.Parameters.AddWithValue("?", _cod ?? string.Empty);
						odbcSelectCommFox.Parameters.AddWithValue("?", _pv ?? string.Empty);
				}
				else
					throw (new Exception("Path database FEDRA non specificato."));

				// Apre la connessione
				if (odbcConnFox.ConnectionString != string.Empty)
				{
					odbcConnFox.Open();
					odbcSelectCommFox.Connection = odbcConnFox;
					OleDbDataAdapter OleDbDataAdapterFox = new OleDbDataAdapter(odbcSelectCommFox);
					OleDbDataAdapterFox.Fill(odbcTableFox);
					// Unlike GetProvincia and GetStato, an unmatched code returns an empty string
					// here, and the callers then write 35 blanks in its place.
					if (odbcTableFox.Rows.Count > 0)
						ret = odbcTableFox.Rows[0][1].ToString();
					else
						ret=string.Empty;
				}
			}
			catch (OleDbException ex)
			{
				throw ex;
			}
			
			// Chiude la connessione
			odbcConnFox.Close();

			return ret;
		}


		/// <summary>
		/// 
		/// </summary>
		/// <param name="_cod"></param>
		/// <returns></returns>
		public string GetStato(string _cod)
		{
			
			// Turns a citizenship code into the second column of FEDRA's TABELLA_STA.
			OleDbConnection odbcConnFox = new OleDbConnection();
			OleDbCommand odbcSelectCommFox = new OleDbCommand();
			DataTable odbcTableFox = new DataTable();
			string ret = string.Empty;


			try
			{
				if (PathFEDRA != string.Empty)
				{
						odbcConnFox.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source="+PathFEDRA;
					
						odbcSelectCommFox.CommandText = "SELECT * FROM TABELLA_STA  WHERE Codice  = ?";
						odbcSelectCommFox.Parameters.AddWithValue("?", _cod ?? string.Empty);
				}
				else
					throw (new Exception("Path database FEDRA non specificato."));

				// Apre la connessione
				if (odbcConnFox.ConnectionString != string.Empty)
				{
					odbcConnFox.Open();
					odbcSelectCommFox.Connection = odbcConnFox;
					OleDbDataAdapter OleDbDataAdapterFox = new OleDbDataAdapter(odbcSelectCommFox);
					OleDbDataAdapterFox.Fill(odbcTableFox);
					// With no match Rows[0] throws and the exception reaches the caller; the
					// export methods that call it inside a try then return an empty record.
					ret = odbcTableFox.Rows[0][1].ToString();
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			
			// Chiude la connessione
			odbcConnFox.Close();

			return ret;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="tipo"></param>
		/// <param name="codana"></param>
		/// <returns></returns>
		public DataTable LeggiIndirizziTS(string tipo,string codana)
		{
			// Reads every TESEO address of one subject, selected by CodAnagrafica and TIPOANA;
			// ExportIndirizziTS formats one such row.
			OleDbConnection odbcConnTeseo = new OleDbConnection();
			OleDbCommand odbcSelectCommTeseo = new OleDbCommand();
			DataTable odbcTableTeseo = new DataTable();

			try
			{
				if (PathTESEO != string.Empty)
				{
                    odbcConnTeseo.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + PathTESEO + "; Jet OLEDB:Database Password='" + pswdTESEO + "'";
                    odbcSelectCommTeseo.CommandText = "SELECT * FROM INDIRIZZI   WHERE CodAnagrafica = ? AND TIPOANA = ?";
                    // Parameters follow placeholder order, codana first and tipo second, the
                    // reverse of the method's argument order.
                    odbcSelectCommTeseo.Parameters.AddWithValue("?", codana ?? string.Empty);
                    odbcSelectCommTeseo.Parameters.AddWithValue("?", tipo ?? string.Empty);
				}
				else
					throw (new Exception("Path database TESEO non specificato."));
				
				// Apre la connessione
				if (odbcConnTeseo.ConnectionString != string.Empty)
				{
					odbcConnTeseo.Open();
					odbcSelectCommTeseo.Connection = odbcConnTeseo;
					OleDbDataAdapter OleDbDataAdapterTeseo = new OleDbDataAdapter(odbcSelectCommTeseo);
					OleDbDataAdapterTeseo.Fill(odbcTableTeseo);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			
			// Chiude la connessione
			odbcConnTeseo.Close();

			return odbcTableTeseo;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="codana"></param>
		/// <returns></returns>
		public DataTable LeggiCapSociale(string codana)
		{
			// Reads the CAP_SOCIALE rows of one company (TipoAnaAzienda '1'); ExportCapSociale and
			// ExportCapSocialeA format one such row.
			OleDbConnection odbcConnTeseo = new OleDbConnection();
			OleDbCommand odbcSelectCommTeseo = new OleDbCommand();
			DataTable odbcTableTeseo = new DataTable();

			try
			{
				if (PathTESEO != string.Empty)
				{
                    odbcConnTeseo.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + PathTESEO + "; Jet OLEDB:Database Password='" + pswdTESEO + "'";
                    odbcSelectCommTeseo.CommandText = "SELECT * FROM CAP_SOCIALE WHERE CodAzienda  = ? AND TipoAnaAzienda = '1'";
                    odbcSelectCommTeseo.Parameters.AddWithValue("?", codana ?? string.Empty);
				}
				else
					throw (new Exception("Path database TESEO non specificato."));
				
				// Apre la connessione
				if (odbcConnTeseo.ConnectionString != string.Empty)
				{
					odbcConnTeseo.Open();
					odbcSelectCommTeseo.Connection = odbcConnTeseo;
					OleDbDataAdapter OleDbDataAdapterTeseo = new OleDbDataAdapter(odbcSelectCommTeseo);
					OleDbDataAdapterTeseo.Fill(odbcTableTeseo);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			
			// Chiude la connessione
			odbcConnTeseo.Close();

			return odbcTableTeseo;
		}


		/// <summary>
		/// 
		/// </summary>
		/// <param name="codana"></param>
		/// <returns></returns>
		public DataTable LeggiUffici(string codana)
		{
			// Reads the UFFICI rows of one company (TipoAnaAzienda '1'); ExportUffici formats one
			// such row.
			OleDbConnection odbcConnTeseo = new OleDbConnection();
			OleDbCommand odbcSelectCommTeseo = new OleDbCommand();
			DataTable odbcTableTeseo = new DataTable();

			try
			{
				if (PathTESEO != string.Empty)
				{
                    odbcConnTeseo.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + PathTESEO + "; Jet OLEDB:Database Password='" + pswdTESEO + "'";
                    odbcSelectCommTeseo.CommandText = "SELECT * FROM UFFICI  WHERE CodAzienda  = ? AND TipoAnaAzienda = '1'";
                    odbcSelectCommTeseo.Parameters.AddWithValue("?", codana ?? string.Empty);
				}
				else
					throw (new Exception("Path database TESEO non specificato."));
				
				// Apre la connessione
				if (odbcConnTeseo.ConnectionString != string.Empty)
				{
					odbcConnTeseo.Open();
					odbcSelectCommTeseo.Connection = odbcConnTeseo;
					OleDbDataAdapter OleDbDataAdapterTeseo = new OleDbDataAdapter(odbcSelectCommTeseo);
					OleDbDataAdapterTeseo.Fill(odbcTableTeseo);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			
			// Chiude la connessione
			odbcConnTeseo.Close();

			return odbcTableTeseo;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="codana"></param>
		/// <returns></returns>
		public DataTable LeggiTitolare(string codana)
		{
			// Joins ANAGRAFICA with TITOLARE on code and type, so each TITOLARE row of the company
			// comes with the identity and birth columns of the subject it points to.
			OleDbConnection odbcConnTeseo = new OleDbConnection();
			OleDbCommand odbcSelectCommTeseo = new OleDbCommand();
			DataTable odbcTableTeseo = new DataTable();

			try
			{
				if (PathTESEO != string.Empty)
				{
                    odbcConnTeseo.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + PathTESEO + "; Jet OLEDB:Database Password='" + pswdTESEO + "'";
                    odbcSelectCommTeseo.CommandText = "SELECT ANAGRAFICA.*, TITOLARE.* FROM ANAGRAFICA INNER JOIN TITOLARE ON (ANAGRAFICA.CodAnagrafica = TITOLARE.CodTitolare_LegaleRapp) AND (ANAGRAFICA.TipoAnagrafica = TITOLARE.TipoAnaTitolare) WHERE CodAzienda  = ?";
                    odbcSelectCommTeseo.Parameters.AddWithValue("?", codana ?? string.Empty);
				}
				else
					throw (new Exception("Path database TESEO non specificato."));
				
				// Apre la connessione
				if (odbcConnTeseo.ConnectionString != string.Empty)
				{
					odbcConnTeseo.Open();
					odbcSelectCommTeseo.Connection = odbcConnTeseo;
					OleDbDataAdapter OleDbDataAdapterTeseo = new OleDbDataAdapter(odbcSelectCommTeseo);
					OleDbDataAdapterTeseo.Fill(odbcTableTeseo);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			
			// Chiude la connessione
			odbcConnTeseo.Close();

			return odbcTableTeseo;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="codana"></param>
		/// <returns></returns>
		public DataTable LeggiSoggettiAzienda(string codana)
		{
			// Joins each SOGGETTI_AZIENDA row of one company to its ANAGRAFICA row by code and
			// type. There is no path check here: with PathTESEO empty the connection string stays
			// empty, the query is skipped and an empty table is returned.
			OleDbConnection odbcConnTeseo = new OleDbConnection();
			OleDbCommand odbcSelectCommTeseo = new OleDbCommand();
			DataTable odbcTableTeseo = new DataTable();

			try
			{
				if (PathTESEO != string.Empty)
				{
                   odbcConnTeseo.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + PathTESEO + "; Jet OLEDB:Database Password='" + pswdTESEO + "'";
                    odbcSelectCommTeseo.CommandText = "SELECT ANAGRAFICA.*, SOGGETTI_AZIENDA.* FROM ANAGRAFICA INNER JOIN SOGGETTI_AZIENDA ";
					odbcSelectCommTeseo.CommandText = odbcSelectCommTeseo.CommandText + " ON (ANAGRAFICA.CodAnagrafica = SOGGETTI_AZIENDA.CodSoggetto) AND (ANAGRAFICA.TipoAnagrafica = SOGGETTI_AZIENDA.TipoAnaSoggetto) ";
					odbcSelectCommTeseo.CommandText = odbcSelectCommTeseo.CommandText + "  WHERE SOGGETTI_AZIENDA.TipoAnaAzienda ='1' AND  SOGGETTI_AZIENDA.CodAzienda  = ?";
					odbcSelectCommTeseo.Parameters.AddWithValue("?", codana ?? string.Empty);
				}
				
				// Apre la connessione
				if (odbcConnTeseo.ConnectionString != string.Empty)
				{
					odbcConnTeseo.Open();
					odbcSelectCommTeseo.Connection = odbcConnTeseo;
					OleDbDataAdapter OleDbDataAdapterTeseo = new OleDbDataAdapter(odbcSelectCommTeseo);
					OleDbDataAdapterTeseo.Fill(odbcTableTeseo);
				}
			}
			catch (OleDbException ex)
			{
				throw ex;
			}
			
			// Chiude la connessione
			odbcConnTeseo.Close();

			return odbcTableTeseo;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="codana"></param>
		/// <returns></returns>
		public DataTable LeggiAzioni(string codana)
		{
			// Lists the share lots of one company together with their holders' TipoDiritto,
			// ordered by NrProgrOrdine. GROUP BY over every selected column gives one row per
			// distinct lot and right type, so a lot whose holders have two different TipoDiritto
			// values appears twice.
			OleDbConnection odbcConnTeseo = new OleDbConnection();
			OleDbCommand odbcSelectCommTeseo = new OleDbCommand();
			DataTable odbcTableTeseo = new DataTable();

			try
			{
				if (PathTESEO != string.Empty)
				{
                    odbcConnTeseo.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + PathTESEO + "; Jet OLEDB:Database Password='" + pswdTESEO + "'";
                    // Same empty-path rule as LeggiSoggettiAzienda: without PathTESEO no query
                    // runs and the table comes back empty.
                    odbcSelectCommTeseo.CommandText = " SELECT DISTINCTROW AZIONI.TipoAzione, AZIONI.NrAzioni, AZIONI.ValNominale, AZIONI.ValNominaleDec, AZIONI.DescAltroTipoAzioni, ";
					odbcSelectCommTeseo.CommandText = odbcSelectCommTeseo.CommandText + "  AZIONI.NrProgrOrdine, TITOLARI_AZIONI.TipoDiritto ";
					odbcSelectCommTeseo.CommandText = odbcSelectCommTeseo.CommandText + "  FROM AZIONI INNER JOIN TITOLARI_AZIONI ON (AZIONI.TipoAnaAzienda = TITOLARI_AZIONI.TipoAnaAzienda) AND (AZIONI.CodAzienda = TITOLARI_AZIONI.CodAzienda) AND (AZIONI.NrProgrOrdine = TITOLARI_AZIONI.NrProgrOrdine) ";
					odbcSelectCommTeseo.CommandText = odbcSelectCommTeseo.CommandText + "  WHERE (((AZIONI.TipoAnaAzienda)='1') AND ((AZIONI.CodAzienda)=?)) ";
					odbcSelectCommTeseo.CommandText = odbcSelectCommTeseo.CommandText + "  GROUP BY AZIONI.TipoAzione, AZIONI.NrAzioni, AZIONI.ValNominale, AZIONI.ValNominaleDec, AZIONI.DescAltroTipoAzioni, AZIONI.NrProgrOrdine, TITOLARI_AZIONI.TipoDiritto ";
					odbcSelectCommTeseo.CommandText = odbcSelectCommTeseo.CommandText + "  ORDER BY AZIONI.NrProgrOrdine";
					odbcSelectCommTeseo.Parameters.AddWithValue("?", codana ?? string.Empty);
				}
				
				// Apre la connessione
				if (odbcConnTeseo.ConnectionString != string.Empty)
				{
					odbcConnTeseo.Open();
					odbcSelectCommTeseo.Connection = odbcConnTeseo;
					OleDbDataAdapter OleDbDataAdapterTeseo = new OleDbDataAdapter(odbcSelectCommTeseo);
					OleDbDataAdapterTeseo.Fill(odbcTableTeseo);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			
			// Chiude la connessione
			odbcConnTeseo.Close();

			return odbcTableTeseo;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="codana"></param>
		/// <returns></returns>
		public DataTable LeggiSoggettiTrasf(string codana)
		{
			// Reads the SOGGETTI_TRASF rows with TipoRuolo 'AV' for every transfer of one company,
			// joined to their ANAGRAFICA identity; ExportSoggettiTrasf formats one row and fetches
			// the transfer itself by NrProgrVariazione.
			OleDbConnection odbcConnTeseo = new OleDbConnection();
			OleDbCommand odbcSelectCommTeseo = new OleDbCommand();
			DataTable odbcTableTeseo = new DataTable();

			try
			{
				if (PathTESEO != string.Empty)
				{
                    odbcConnTeseo.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + PathTESEO + "; Jet OLEDB:Database Password='" + pswdTESEO + "'";
                    odbcSelectCommTeseo.CommandText = "SELECT SOGGETTI_TRASF.*, ANAGRAFICA.*, SOGGETTI_TRASF.TipoAnaAzienda, SOGGETTI_TRASF.TipoRuolo ";
					odbcSelectCommTeseo.CommandText = odbcSelectCommTeseo.CommandText + " FROM SOGGETTI_TRASF INNER JOIN ANAGRAFICA ON (SOGGETTI_TRASF.CodAnaSocio = ANAGRAFICA.CodAnagrafica) AND (SOGGETTI_TRASF.TipoAnaSocio = ANAGRAFICA.TipoAnagrafica) ";
					odbcSelectCommTeseo.CommandText = odbcSelectCommTeseo.CommandText + " WHERE SOGGETTI_TRASF.TipoAnaAzienda='1' AND SOGGETTI_TRASF.TipoRuolo='AV'AND SOGGETTI_TRASF.CodAzienda =?";
					odbcSelectCommTeseo.Parameters.AddWithValue("?", codana ?? string.Empty);
				}
				
				// Apre la connessione
				if (odbcConnTeseo.ConnectionString != string.Empty)
				{
					odbcConnTeseo.Open();
					odbcSelectCommTeseo.Connection = odbcConnTeseo;
					OleDbDataAdapter OleDbDataAdapterTeseo = new OleDbDataAdapter(odbcSelectCommTeseo);
					OleDbDataAdapterTeseo.Fill(odbcTableTeseo);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			
			// Chiude la connessione
			odbcConnTeseo.Close();

			return odbcTableTeseo;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="codana"></param>
		/// <returns></returns>
		public DataTable LeggiTitolariAzioni(string codana)
		{
			// Reads every TITOLARI_AZIONI row of one company across all lots, joined to the
			// holder's ANAGRAFICA identity, for ExportTitolariAzioni.
			OleDbConnection odbcConnTeseo = new OleDbConnection();
			OleDbCommand odbcSelectCommTeseo = new OleDbCommand();
			DataTable odbcTableTeseo = new DataTable();

			try
			{
				if (PathTESEO != string.Empty)
				{
                    odbcConnTeseo.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + PathTESEO + "; Jet OLEDB:Database Password='" + pswdTESEO + "'";
                    odbcSelectCommTeseo.CommandText = " SELECT ANAGRAFICA.*, TITOLARI_AZIONI.* FROM ANAGRAFICA INNER JOIN TITOLARI_AZIONI ON (ANAGRAFICA.CodAnagrafica = TITOLARI_AZIONI.CodSoggetto) ";
					odbcSelectCommTeseo.CommandText = odbcSelectCommTeseo.CommandText + "  AND (ANAGRAFICA.TipoAnagrafica = TITOLARI_AZIONI.TipoAnaSoggetto)";
					odbcSelectCommTeseo.CommandText = odbcSelectCommTeseo.CommandText + " WHERE ";
					odbcSelectCommTeseo.CommandText = odbcSelectCommTeseo.CommandText + " TITOLARI_AZIONI.CodAzienda=?";
					odbcSelectCommTeseo.Parameters.AddWithValue("?", codana ?? string.Empty);
				}
				
				// Apre la connessione
				if (odbcConnTeseo.ConnectionString != string.Empty)
				{
					odbcConnTeseo.Open();
					odbcSelectCommTeseo.Connection = odbcConnTeseo;
					OleDbDataAdapter OleDbDataAdapterTeseo = new OleDbDataAdapter(odbcSelectCommTeseo);
					OleDbDataAdapterTeseo.Fill(odbcTableTeseo);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			
			// Chiude la connessione
			odbcConnTeseo.Close();

			return odbcTableTeseo;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="codana"></param>
		/// <param name="NrProgrVariazione"></param>
		/// <returns></returns>
		public DataTable LeggiTrasferimento(string codana,string NrProgrVariazione)
		{
			// Reads the TRASFERIMENTO rows of one company, narrowed to one variation when
			// NrProgrVariazione is not empty.
			OleDbConnection odbcConnTeseo = new OleDbConnection();
			OleDbCommand odbcSelectCommTeseo = new OleDbCommand();
			DataTable odbcTableTeseo = new DataTable();

			try
			{
				if (PathTESEO != string.Empty)
				{
                    odbcConnTeseo.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + PathTESEO + "; Jet OLEDB:Database Password='" + pswdTESEO + "'";
                    odbcSelectCommTeseo.CommandText = "SELECT * FROM TRASFERIMENTO ";
					odbcSelectCommTeseo.CommandText = odbcSelectCommTeseo.CommandText + " WHERE TRASFERIMENTO.TipoAnaAzienda ='1' AND TRASFERIMENTO.CodAzienda=?";
					odbcSelectCommTeseo.Parameters.AddWithValue("?", codana ?? string.Empty);
					if (NrProgrVariazione != string.Empty)
					{
						odbcSelectCommTeseo.CommandText = odbcSelectCommTeseo.CommandText + " AND TRASFERIMENTO.NrProgrVariazione= ?";
						odbcSelectCommTeseo.Parameters.AddWithValue("?", Convert.ToDouble(NrProgrVariazione));
					}
				}
				
				// Apre la connessione
				if (odbcConnTeseo.ConnectionString != string.Empty)
				{
					odbcConnTeseo.Open();
					odbcSelectCommTeseo.Connection = odbcConnTeseo;
					OleDbDataAdapter OleDbDataAdapterTeseo = new OleDbDataAdapter(odbcSelectCommTeseo);
					OleDbDataAdapterTeseo.Fill(odbcTableTeseo);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			
			// Chiude la connessione
			odbcConnTeseo.Close();

			return odbcTableTeseo;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="codana"></param>
		/// <param name="tipo"></param>
		/// <param name="tipoAnagrafica">Clienti o Intermediari</param>
		/// <returns></returns>
		public DataTable LeggiAnagraficaSIAR(string codana,string tipo,string tipoAnagrafica)
		{
			// Reads one current SIAR subject by Tipo and Codice. RIGHT JOINs add the birth comune
			// name, province and CAP and the residence comune fields from Tab005, and the birth
			// state from Tab001, keeping the subject even when a lookup has no match; those
			// columns are then null. Rows whose Storico is anything but a single blank or null are
			// left out.
			OleDbConnection odbcConnSIAR = new OleDbConnection();
			OleDbCommand odbcSelectCommSIAR = new OleDbCommand();
			DataTable odbcTableSIAR = new DataTable();


			try
			{
				if (PathSIAR != string.Empty)
				{
					// 'C' selects Anagrafica_Clienti; every other value selects
					// Anagrafica_Intermediari.
					if(tipoAnagrafica=="C")
					{
                        odbcConnSIAR.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + PathSIAR + "; Jet OLEDB:Database Password='" + pswdSIAR + "'";
                        odbcSelectCommSIAR.CommandText = " SELECT Anagrafica_Clienti.*, Tab005.Descrizione as ComuneN, Tab005.Pv as PvN, Tab005.Cap as CapN, Tab001.Descrizione as Stato, Tab005_1.Descrizione as ComuneRes, Tab005_1.Pv as PvRes, Tab005_1.Cap as CapRes ";
						odbcSelectCommSIAR.CommandText = odbcSelectCommSIAR.CommandText + " FROM Tab001 RIGHT JOIN (Tab005 AS Tab005_1 RIGHT JOIN (Tab005 RIGHT JOIN Anagrafica_Clienti ON Tab005.Cab = Anagrafica_Clienti.ComuneN) ON Tab005_1.Cab = Anagrafica_Clienti.ComuneR) ON Tab001.Codice = Anagrafica_Clienti.StatoN ";
						odbcSelectCommSIAR.CommandText = odbcSelectCommSIAR.CommandText + " WHERE (((Anagrafica_Clienti.Storico)=' ' Or (Anagrafica_Clienti.Storico) Is Null) AND ((Anagrafica_Clienti.Tipo)=?) AND ((Anagrafica_Clienti.Codice)= ?))";
					}
					else
					{
                        odbcConnSIAR.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + PathSIAR + "; Jet OLEDB:Database Password='" + pswdSIAR + "'";
                        odbcSelectCommSIAR.CommandText = " SELECT Anagrafica_Intermediari.*, Tab005.Descrizione as ComuneN, Tab005.Pv as PvN, Tab005.Cap as CapN, Tab001.Descrizione as Stato, Tab005_1.Descrizione as ComuneRes, Tab005_1.Pv as PvRes, Tab005_1.Cap as CapRes ";
						odbcSelectCommSIAR.CommandText = odbcSelectCommSIAR.CommandText + " FROM Tab001 RIGHT JOIN (Tab005 AS Tab005_1 RIGHT JOIN (Tab005 RIGHT JOIN Anagrafica_Intermediari ON Tab005.Cab = Anagrafica_Intermediari.ComuneN) ON Tab005_1.Cab = Anagrafica_Intermediari.ComuneR) ON Tab001.Codice = Anagrafica_Intermediari.StatoN ";
						odbcSelectCommSIAR.CommandText = odbcSelectCommSIAR.CommandText + " WHERE (((Anagrafica_Intermediari.Storico)=' ' Or (Anagrafica_Intermediari.Storico) Is Null) AND ((Anagrafica_Intermediari.Tipo)=?) AND ((Anagrafica_Intermediari.Codice)= ?))";
					}
					
				}
				
				// Apre la connessione
				if (odbcConnSIAR.ConnectionString != string.Empty)
				{
					// Parameters are added only once a connection string exists, and bind by
					// position: tipo to the first placeholder, codana to the second. With PathSIAR
					// empty nothing is queried and the table comes back empty.
					odbcSelectCommSIAR.Parameters.AddWithValue("tipo", tipo ?? string.Empty);
					odbcSelectCommSIAR.Parameters.Add(new OleDbParameter("codanagraf",System.Data.DbType.String));
					odbcSelectCommSIAR.Parameters[1].Value = codana;
					odbcConnSIAR.Open();
					odbcSelectCommSIAR.Connection = odbcConnSIAR;
					OleDbDataAdapter OleDbDataAdapterSIAR = new OleDbDataAdapter(odbcSelectCommSIAR);
					OleDbDataAdapterSIAR.Fill(odbcTableSIAR);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			
			// Chiude la connessione
			odbcConnSIAR.Close();

			return odbcTableSIAR;
		}


		/// <summary>
		/// 
		/// </summary>
		/// <param name="nomedb"></param>
		/// <returns></returns>
		public DataTable LeggiAnagraficaTS(dbInterface.NomeDB nomedb,string tipo,string codana)
		{
			// Reads one TESEO ANAGRAFICA row by code and type; the result is the _dtTeseo table
			// whose first row the TS export methods read.
			OleDbConnection odbcConnTeseo = new OleDbConnection();
			OleDbCommand odbcSelectCommTeseo = new OleDbCommand();
			DataTable odbcTableTeseo = new DataTable();

			try
			{
				if (PathTESEO != string.Empty)
				{
                    odbcConnTeseo.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + PathTESEO + "; Jet OLEDB:Database Password='" + pswdTESEO + "'";
                    odbcSelectCommTeseo.CommandText = "SELECT * FROM Anagrafica  WHERE CodAnagrafica = ? AND TipoAnagrafica =? ORDER BY TipoAnagrafica,CodAnagrafica";
                    odbcSelectCommTeseo.Parameters.AddWithValue("?", codana ?? string.Empty);
                    odbcSelectCommTeseo.Parameters.AddWithValue("?", tipo ?? string.Empty);
				}
				
				// Apre la connessione
				if (odbcConnTeseo.ConnectionString != string.Empty)
				{
					odbcConnTeseo.Open();
					odbcSelectCommTeseo.Connection = odbcConnTeseo;
					OleDbDataAdapter OleDbDataAdapterTeseo = new OleDbDataAdapter(odbcSelectCommTeseo);
					OleDbDataAdapterTeseo.Fill(odbcTableTeseo);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			
			
			// Chiude la connessione
			odbcConnTeseo.Close();

			return odbcTableTeseo;
		}


		/// <summary>
		/// 
		/// </summary>
		/// <param name="_dtTeseo"></param>
		/// <param name="All"></param>
		/// <returns></returns>
		public string ExportAnagraficheTS(DataTable _dtTeseo,bool All)
		{
			// Builds the TESEO identity block from the first row of _dtTeseo. There is no try, so
			// an empty table or a failed lookup throws to the caller. Type 1 gives 78 characters:
			// 1, tax code 16, VAT 11, name 50. Type 2 gives 159: 2, tax code 16, 11 blanks, name
			// parts 30 and 20, then 02, birthplace 35, birth date 8, sex 1 and citizenship 35. Any
			// other type gives an empty string.
			string StringTeseo = string.Empty;
			string sTmp = string.Empty;
			string sStringCom = string.Empty;

			if (_dtTeseo.Rows[0]["TipoAnagrafica"].ToString() == "1")
			{
				StringTeseo = _dtTeseo.Rows[0]["TipoAnagrafica"].ToString();
				StringTeseo = StringTeseo + _dtTeseo.Rows[0]["Codfiscale"].ToString().PadRight(16,' ');
				StringTeseo = StringTeseo + _dtTeseo.Rows[0]["PartitaIva"].ToString().PadRight(11,' ');
				StringTeseo = StringTeseo + NormalizeString(_dtTeseo.Rows[0]["denominazione1"].ToString().PadRight(50,' ').Substring(0,50));
				if (All)
				{
					StringTeseo = StringTeseo + "01";
					StringTeseo = StringTeseo + "S";
					// CodAnagrafica is appended without padding, then the whole line is padded to
					// 254.
					StringTeseo = StringTeseo + _dtTeseo.Rows[0]["CodAnagrafica"].ToString();
					StringTeseo = StringTeseo.PadRight(254,' ');
				}
			}
			if (_dtTeseo.Rows[0]["TipoAnagrafica"].ToString() == "2")
			{
				StringTeseo = _dtTeseo.Rows[0]["TipoAnagrafica"].ToString();
				StringTeseo = StringTeseo + _dtTeseo.Rows[0]["Codfiscale"].ToString().PadRight(16,' ');
				
				// The VAT slot is left blank for type 2.
				StringTeseo = FillCharAligned(StringTeseo,' ',11,true);
				StringTeseo = StringTeseo + NormalizeString(_dtTeseo.Rows[0]["denominazione1"].ToString().PadRight(30,' ').Substring(0,30) + _dtTeseo.Rows[0]["denominazione2"].ToString().PadRight(20,' ').Substring(0,20));
				StringTeseo = StringTeseo + "02";

				//Ricava il comune di nascita
				if (_dtTeseo.Rows[0]["codlocalitanascita"].ToString().Trim() != string.Empty)
				{
					// Needs a code of at least five characters, or Substring throws; each call
					// queries FEDRA, so every type-2 header costs up to two lookups.
					sStringCom = GetComune(_dtTeseo.Rows[0]["codlocalitanascita"].ToString().Substring(0,3),_dtTeseo.Rows[0]["codlocalitanascita"].ToString().Substring(3,2));
					if (sStringCom != string.Empty)
					{
						StringTeseo = StringTeseo + NormalizeString(sStringCom.PadRight(35,' '));
					}
					else
						StringTeseo = FillCharAligned(StringTeseo,' ',35,true);
				}
				else
					StringTeseo = FillCharAligned(StringTeseo,' ',35,true);

				StringTeseo = StringTeseo + DeterminaData(_dtTeseo.Rows[0]["Datanascita"].ToString());
				StringTeseo = StringTeseo + _dtTeseo.Rows[0]["Sesso"].ToString().PadRight(1,' ');

				//Ricava la cittadinanza
				if (_dtTeseo.Rows[0]["codcittadinanza"].ToString().Trim() != string.Empty)
				{
					// GetStato throws when the code has no match, and with no try here the failure
					// passes to the method that asked for the header.
					sStringCom = GetStato(_dtTeseo.Rows[0]["codcittadinanza"].ToString());
					if (sStringCom != string.Empty)
					{
						StringTeseo = StringTeseo + NormalizeString(sStringCom.PadRight(35,' '));
					}
					else
						StringTeseo = FillCharAligned(StringTeseo,' ',35,true);
				}
				else
					StringTeseo = FillCharAligned(StringTeseo,' ',35,true);

				if (All)
				{
					// With All, 10 blanks and the unpadded code follow the 159-character block
					// before padding to 254.
					StringTeseo = FillCharAligned(StringTeseo,' ',10,true);
					StringTeseo = StringTeseo + _dtTeseo.Rows[0]["CodAnagrafica"].ToString();
					StringTeseo = StringTeseo.PadRight(254,' ');
				}
			}
			return StringTeseo;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="_dtTeseo"></param>
		/// <param name="_dtLegaleRapp"></param>
		/// <returns></returns>
		public string ExportAnagraficheRappSIAR(DataTable _dtTeseo,DataRow _dtLegaleRapp)
		{
			// Builds record 34 from a SIAR subject table and one representative row: the subject's
			// SIAR identity without All, then 34, tax code 16, surname 30, name 20, birth comune
			// 35, birth date, sex and ten zeros, padded to 254. No try here, so a missing column
			// throws to the caller.
			string StringSIAR = string.Empty;
			string sStringCom = string.Empty;
			string sTmp = string.Empty;

			StringSIAR = ExportAnagraficheSIAR(_dtTeseo,false,false);
			StringSIAR = StringSIAR + "34";//Tipo carica - legale rappresentante

			StringSIAR = StringSIAR + _dtLegaleRapp["Cod_Fisc"].ToString().PadRight(16,' ');
			// Only the surname goes through NormalizeString; the first name is written as stored.
			StringSIAR = StringSIAR + NormalizeString(_dtLegaleRapp["Cognome_Ragione"].ToString().Trim().PadRight(30,' ')) +  _dtLegaleRapp["Nome"].ToString().Trim().PadRight(20,' ');

			sStringCom = _dtLegaleRapp["ComuneN"].ToString().Trim();
			if (sStringCom != string.Empty)
			{
				StringSIAR = StringSIAR + NormalizeString(sStringCom.PadRight(35,' '));
			}
			else
				StringSIAR = FillCharAligned(StringSIAR,' ',35,true);

			StringSIAR = StringSIAR + DeterminaData(_dtLegaleRapp["DataN"].ToString());
			StringSIAR = StringSIAR + _dtLegaleRapp["Sesso"].ToString();
			// Ten zeros close the fixed part before padding.
			StringSIAR = FillCharAligned(StringSIAR,'0',10,true);

			StringSIAR = StringSIAR.PadRight(254,' ');
			return StringSIAR;

		}


		/// <summary>
		/// 
		/// </summary>
		/// <param name="_dtTeseo"></param>
		/// <param name="All"></param>
		/// <returns></returns>
		public string ExportAnagraficheSIAR(DataTable _dtTeseo,bool All,bool legaleRapp)
		{
			// Builds the SIAR identity block from the first row. tipo 'S' gives 1, tax code 16,
			// VAT (or Codice when VAT is empty) 11 and a 50-character name. tipo 'P' gives 2, tax
			// code (or Codice), 11 blanks, surname 30, name 20, 34 or 02 chosen by legaleRapp,
			// birth comune 35, birth date, sex and birth state 35. Any other tipo gives an empty
			// string; All adds the code and pads to 254.
			string StringSIAR = string.Empty;
			string sStringCom = string.Empty;
			string sTmp = string.Empty;


			if (_dtTeseo.Rows[0]["tipo"].ToString() == "S")
			{
				StringSIAR = "1";
				StringSIAR = StringSIAR + _dtTeseo.Rows[0]["Cod_Fisc"].ToString().PadRight(16,' ');
				if (_dtTeseo.Rows[0]["PartitaIva"].ToString() != string.Empty)
					StringSIAR = StringSIAR + _dtTeseo.Rows[0]["PartitaIva"].ToString().PadRight(11,' ');
				else
					StringSIAR = StringSIAR + _dtTeseo.Rows[0]["Codice"].ToString().PadRight(11,' ');

				// A value longer than 50 is trimmed and then cut to 50; a shorter one is trimmed
				// and padded to 50.
				if (_dtTeseo.Rows[0]["Cognome_Ragione"].ToString().Length >50)
					StringSIAR = StringSIAR + _dtTeseo.Rows[0]["Cognome_Ragione"].ToString().Trim().Substring(0,50);
				else
					StringSIAR = StringSIAR + _dtTeseo.Rows[0]["Cognome_Ragione"].ToString().Trim().PadRight(50,' ');

				if (All)
				{
					StringSIAR = StringSIAR + "01";
					StringSIAR = StringSIAR + "S";
					StringSIAR = StringSIAR + _dtTeseo.Rows[0]["Codice"].ToString().PadRight(6,' ');
					StringSIAR = StringSIAR.PadRight(254,' ');
				}
			}
			if (_dtTeseo.Rows[0]["tipo"].ToString() == "P")
			{
				StringSIAR = "2";
				// DataRow column lookup falls back to a case-insensitive match, so COd_Fisc reads
				// the Cod_Fisc column.
				if (_dtTeseo.Rows[0]["COd_Fisc"].ToString() != string.Empty)
					StringSIAR = StringSIAR + _dtTeseo.Rows[0]["Cod_Fisc"].ToString().PadRight(16,' ');
				else
					StringSIAR = StringSIAR + _dtTeseo.Rows[0]["Codice"].ToString().PadRight(16,' ');

				
				StringSIAR = FillCharAligned(StringSIAR,' ',11,true);

				// Surname and name are not cut, so values longer than 30 or 20 widen the block.
				StringSIAR = StringSIAR + _dtTeseo.Rows[0]["Cognome_Ragione"].ToString().Trim().PadRight(30,' ') +  _dtTeseo.Rows[0]["Nome"].ToString().Trim().PadRight(20,' ');
				if (legaleRapp)//Tipo carica
					StringSIAR = StringSIAR + "34";
				else
					StringSIAR = StringSIAR + "02";

				#region "Comune di Nascita"
				sStringCom = _dtTeseo.Rows[0]["ComuneN"].ToString().Trim();
				if (sStringCom != string.Empty)
				{
					StringSIAR = StringSIAR + sStringCom.PadRight(35,' ');
				}
				else
					StringSIAR = FillCharAligned(StringSIAR,' ',35,true);
				#endregion

				#region "Data di Nascita"
				StringSIAR = StringSIAR + DeterminaData(_dtTeseo.Rows[0]["DataN"].ToString());
				#endregion
				StringSIAR = StringSIAR + _dtTeseo.Rows[0]["Sesso"].ToString();

				#region "Stato di Nascita"
				// Stato comes from the Tab001 join in LeggiAnagraficaSIAR.
				sStringCom = _dtTeseo.Rows[0]["Stato"].ToString().Trim();
				if (sStringCom != string.Empty)
				{
					StringSIAR = StringSIAR + sStringCom.PadRight(35,' ');
				}
				else
					StringSIAR = FillCharAligned(StringSIAR,' ',35,true);
				#endregion
				
				if (All)
				{
					StringSIAR = FillCharAligned(StringSIAR,' ',10,true);
					StringSIAR = StringSIAR + _dtTeseo.Rows[0]["Codice"].ToString().PadRight(6,' ');
					StringSIAR = StringSIAR.PadRight(254,' ');
				}
			}
			return StringSIAR;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="_dtTeseo"></param>
		/// <param name="TipoAnagrafica"></param>
		/// <returns></returns>
		public string ExportIndirizziSIAR(DataTable _dtTeseo,string TipoAnagrafica)
		{
			// Builds record 03 with address type 01 from the first row of a table read by
			// LeggiAnagraficaSIAR. TipoAnagrafica 'Clienti' writes CapR after the comune;
			// 'Intermediari' writes CapRes there and adds Telefono and Fax at the end; any other
			// value writes neither CAP. Any exception gives an empty string.
			string StringSIAR = string.Empty;
			string sStringCom = string.Empty;
			string sTmp = string.Empty;

			try
			{
				// A tipo other than S or P leaves out the leading kind character, so every later
				// field starts one place earlier.
				if (_dtTeseo.Rows[0]["tipo"].ToString() == "S")
				{
					StringSIAR = "1";
				}

				if (_dtTeseo.Rows[0]["tipo"].ToString() == "P")
				{
					StringSIAR = "2";
				}

				StringSIAR = StringSIAR + _dtTeseo.Rows[0]["Cod_Fisc"].ToString().PadRight(16,' ');
				if (_dtTeseo.Rows[0]["PartitaIva"].ToString() != string.Empty)
					StringSIAR = StringSIAR + _dtTeseo.Rows[0]["PartitaIva"].ToString().PadRight(11,' ');
				else
					StringSIAR = StringSIAR + _dtTeseo.Rows[0]["Codice"].ToString().PadRight(11,' ');

				if (_dtTeseo.Rows[0]["tipo"].ToString() == "S")
				{
					if (_dtTeseo.Rows[0]["Cognome_Ragione"].ToString().Length >50)
						StringSIAR = StringSIAR + _dtTeseo.Rows[0]["Cognome_Ragione"].ToString().Trim().Substring(0,50);
					else
						StringSIAR = StringSIAR + _dtTeseo.Rows[0]["Cognome_Ragione"].ToString().Trim().PadRight(50,' ');
				}
				if (_dtTeseo.Rows[0]["tipo"].ToString() == "P")
				{
					StringSIAR = StringSIAR + _dtTeseo.Rows[0]["Cognome_Ragione"].ToString().Trim().PadRight(30,' ') +  _dtTeseo.Rows[0]["Nome"].ToString().Trim().PadRight(20,' ');
				}

				StringSIAR = StringSIAR + "03";
				StringSIAR = StringSIAR + "01";

				StringSIAR = StringSIAR + _dtTeseo.Rows[0]["Indirizzo"].ToString().PadRight(28,' ').Substring(0,28);
				// The seven-character house-number slot is left blank.
				StringSIAR = FillCharAligned(StringSIAR,' ',7,true);

				#region "Comune di Residenza"
				sStringCom = _dtTeseo.Rows[0]["ComuneRes"].ToString().Trim();
				if (sStringCom != string.Empty)
				{
					StringSIAR = StringSIAR + sStringCom.PadRight(35,' ');
					// CapRes is appended as stored, with no padding or cutting.
					if (TipoAnagrafica=="Intermediari") 
						StringSIAR = StringSIAR + _dtTeseo.Rows[0]["CapRes"].ToString();
				}
				else
				
				{
					StringSIAR = FillCharAligned(StringSIAR,' ',35,true);
					if (TipoAnagrafica=="Intermediari") 
						StringSIAR = FillCharAligned(StringSIAR,'0',5,true);
				}
				#endregion
				// Customers take CAP from their own CapR column rather than from the residence
				// lookup.
				if (TipoAnagrafica=="Clienti")
				{
					StringSIAR = StringSIAR + _dtTeseo.Rows[0]["CapR"].ToString().PadRight(5,' '); 
				}
				StringSIAR = StringSIAR + _dtTeseo.Rows[0]["PvR"].ToString().PadRight(2,' ');
				
				if (TipoAnagrafica=="Intermediari") 
				{
					StringSIAR = StringSIAR + _dtTeseo.Rows[0]["Telefono"].ToString().PadRight(20,' '); 
					StringSIAR = StringSIAR + _dtTeseo.Rows[0]["Fax"].ToString().PadRight(20,' '); 
				}
 
				StringSIAR = StringSIAR.PadRight(254,' ');
			}
			catch
			{
				StringSIAR = string.Empty;
			}

			return StringSIAR;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="_dtTeseo"></param>
		/// <param name="_dtIndirizzi"></param>
		/// <returns></returns>
		public string ExportIndirizziTS(DataTable _dtTeseo,DataRow _dtIndirizzi)
		{
			// Builds record 03 from a TESEO subject table and one INDIRIZZI row. The identity is
			// written inline: the VAT slot is filled for both types and the name is not
			// normalized. Then 03, tipoindirizzo as two digits (1 gives 01), street 28, number 7,
			// locality 35, CAP 5, province 2, and phone and fax at 20 each.
			string StringTeseo = string.Empty;

			try
			{
				StringTeseo = _dtTeseo.Rows[0]["TipoAnagrafica"].ToString();
				StringTeseo = StringTeseo + _dtTeseo.Rows[0]["Codfiscale"].ToString().PadRight(16,' ');
				StringTeseo = StringTeseo + _dtTeseo.Rows[0]["PartitaIva"].ToString().PadRight(11,' ');

				if (_dtTeseo.Rows[0]["TipoAnagrafica"].ToString() == "1")
					StringTeseo = StringTeseo + _dtTeseo.Rows[0]["denominazione1"].ToString().PadRight(50,' ').Substring(0,50);

				if (_dtTeseo.Rows[0]["TipoAnagrafica"].ToString() == "2")
					StringTeseo = StringTeseo + _dtTeseo.Rows[0]["denominazione1"].ToString().PadRight(30,' ').Substring(0,30) + _dtTeseo.Rows[0]["denominazione2"].ToString().PadRight(20,' ').Substring(0,20);

				StringTeseo = StringTeseo + "03";
				StringTeseo = StringTeseo + _dtIndirizzi["tipoindirizzo"].ToString().PadLeft(2,'0');
				StringTeseo = StringTeseo + _dtIndirizzi["Via"].ToString().PadRight(28,' ').Substring(0,28);
				StringTeseo = StringTeseo + _dtIndirizzi["numerocivico"].ToString().PadRight(7,' ');
				StringTeseo = StringTeseo + _dtIndirizzi["desclocalita"].ToString().PadRight(35,' ');
				StringTeseo = StringTeseo + _dtIndirizzi["Cap"].ToString().PadRight(5,' ');
				StringTeseo = StringTeseo + _dtIndirizzi["provincia"].ToString().PadRight(2,' ');
				StringTeseo = StringTeseo + _dtIndirizzi["Telefono"].ToString().PadRight(20,' ');
				StringTeseo = StringTeseo + _dtIndirizzi["telefax"].ToString().PadRight(20,' ');
				StringTeseo = StringTeseo.PadRight(254,' ');
			}
			catch
			{
				StringTeseo = string.Empty;
			}
			return StringTeseo;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="_dtTeseo"></param>
		/// <returns></returns>
		public string ExportAzioni(DataTable _dtTeseo,DataRow _dtAzioni)
		{
			// Builds record 55 from a TESEO company and one LeggiAzioni row: identity, 55,
			// NrProgrOrdine as five digits, a 30-character description, a share-type character, a
			// right-type character, 20 blanks and a 15-character quantity.
			string StringTeseo = string.Empty;

			try
			{
				StringTeseo = ExportAnagraficheTS(_dtTeseo,false);
				StringTeseo = StringTeseo + "55";
				StringTeseo = StringTeseo + _dtAzioni["NrProgrOrdine"].ToString().PadLeft(5,'0');
				StringTeseo = StringTeseo + _dtAzioni["DescAltroTipoAzioni"].ToString().PadRight(30,' ').Substring(0,30);
			
				string sTipoAzione = string.Empty;
				// TipoAzione is left-padded to two digits before mapping, so 1 and 01 both give 1;
				// an empty value becomes 00 and falls to the default S.
				sTipoAzione = _dtAzioni["TipoAzione"].ToString().PadLeft(2,'0');
				switch (sTipoAzione)
				{
					case "01" : StringTeseo = StringTeseo + "1";break;
					case "02" : StringTeseo = StringTeseo + "2";break;
					case "99" : StringTeseo = StringTeseo + "3";break;
					case "03" : StringTeseo = StringTeseo + "4";break;
					case "07" : StringTeseo = StringTeseo + "5";break;
					case "05" : StringTeseo = StringTeseo + "6";break;
					case "06" : StringTeseo = StringTeseo + "7";break;
					case "04" : StringTeseo = StringTeseo + "8";break;
					default : StringTeseo = StringTeseo + "S";break;
				}
		
				// Right-type map shared with ExportTrasferimento and ExportTitolariAzioni. It is
				// many-to-one: 12 and 16 give C, 08 and 17 give 8, 15, 18 and 19 give A; 04 is not
				// listed and, like any unknown code, gives G.
				switch (_dtAzioni["TipoDiritto"].ToString().PadLeft(2,'0'))
				{
					case "01" : StringTeseo = StringTeseo + "1"; break;
					case "02" : StringTeseo = StringTeseo + "4"; break;
					case "03" : StringTeseo = StringTeseo + "2"; break;        
					case "05" : StringTeseo = StringTeseo + "5"; break;        
					case "06" : StringTeseo = StringTeseo + "6"; break;        
					case "07" : StringTeseo = StringTeseo + "7"; break;        
					case "08" : StringTeseo = StringTeseo + "8"; break;        
					case "09" : StringTeseo = StringTeseo + "3"; break;        
					case "10" : StringTeseo = StringTeseo + "9"; break;        
					case "11" : StringTeseo = StringTeseo + "B"; break;        
					case "12" : StringTeseo = StringTeseo + "C"; break;        
					case "13" : StringTeseo = StringTeseo + "D"; break;        
					case "14" : StringTeseo = StringTeseo + "E"; break;        
					case "15" : StringTeseo = StringTeseo + "A"; break;        
					case "16" : StringTeseo = StringTeseo + "C"; break;        
					case "17" : StringTeseo = StringTeseo + "8"; break;        
					case "18" : StringTeseo = StringTeseo + "A"; break;        
					case "19" : StringTeseo = StringTeseo + "A"; break;
					case "20" : StringTeseo = StringTeseo + "F"; break;        
					default   : StringTeseo = StringTeseo + "G"; break;
				}

				StringTeseo = FillCharAligned(StringTeseo,' ',20,true);

				// Without a share type the quantity is the nominal value, 12 integer digits plus 3
				// decimal digits; otherwise it is NrAzioni as 12 digits plus 000, so 250 shares
				// give 000000000250000.
				if (_dtAzioni["TipoAzione"].ToString() == string.Empty)
					StringTeseo = StringTeseo +_dtAzioni["ValNominale"].ToString().PadLeft(12,'0') + _dtAzioni["valnominaledec"].ToString().PadRight(3,'0');
				else
					StringTeseo = StringTeseo + _dtAzioni["NrAzioni"].ToString().PadLeft(12,'0') + "000";

				StringTeseo = StringTeseo.PadRight(254,' ');
			}
			catch
			{
				StringTeseo = string.Empty;
			}
			
			return StringTeseo;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="_dtTeseo"></param>
		/// <returns></returns>
		public string ExportCapSociale(DataTable _dtTeseo,DataRow _dtCapsociale)
		{
			// Builds record 12 from a TESEO company and one CAP_SOCIALE row: identity, 12,
			// CodFormaGiuridica 2, four zeros, 59 blanks, then the four amounts at 15 characters
			// each, NrAzioni as 9 digits, the nominal value at 15, E and DataSottoscrizione.
			string StringTeseo = string.Empty;

			try
			{
				
				StringTeseo = ExportAnagraficheTS(_dtTeseo,false);

				StringTeseo = StringTeseo + "12";
				StringTeseo = StringTeseo + _dtTeseo.Rows[0]["CodFormaGiuridica"].ToString().PadRight(2,' ');
				StringTeseo = FillCharAligned(StringTeseo,'0',4,true);
				// Each amount below is the integer column left-padded to 12 zeros followed by the
				// decimal column right-padded to 3: 1500 and 5 give 000000001500500.
				StringTeseo = FillCharAligned(StringTeseo,' ',59,true);
				// capitale sociale
				StringTeseo = StringTeseo + _dtCapsociale["CapSociale"].ToString().PadLeft(12,'0') + _dtCapsociale["CapSocialeDecimale"].ToString().PadRight(3,'0');
				// capitale deliberato
				StringTeseo = StringTeseo + _dtCapsociale["CapDeliberato"].ToString().PadLeft(12,'0') + _dtCapsociale["CapDeliberatoDecimale"].ToString().PadRight(3,'0');
				// capitale sottoscritto
				StringTeseo = StringTeseo + _dtCapsociale["CapSottoscritto"].ToString().PadLeft(12,'0') + _dtCapsociale["CapSottoscrittoDecimale"].ToString().PadRight(3,'0');
				//capitale versato
				StringTeseo = StringTeseo + _dtCapsociale["CapVersato"].ToString().PadLeft(12,'0') + _dtCapsociale["CapVersatoDecimale"].ToString().PadRight(3,'0');
				//nr.azioni
				StringTeseo = StringTeseo + _dtCapsociale["NrAzioni"].ToString().PadLeft(9,'0');
				//Valore Nominale
				StringTeseo = StringTeseo + _dtCapsociale["ValNominale"].ToString().PadLeft(12,'0') + _dtCapsociale["ValNominaleDecimale"].ToString().PadRight(3,'0');
				
				StringTeseo = StringTeseo + "E";
				StringTeseo = StringTeseo + DeterminaData(_dtCapsociale["DataSottoscrizione"].ToString());
				StringTeseo = StringTeseo.PadRight(254,' ');
			}
			catch
			{
				StringTeseo = string.Empty;
			}
			
			return StringTeseo;
		}


		/// <summary>
		/// 
		/// </summary>
		/// <param name="Str"></param>
		/// <param name="fillChar"></param>
		/// <param name="Width"></param>
		/// <param name="LeftAlign"></param>
		/// <returns></returns>
		private string FillCharAligned(string Str,char fillChar,int Width,bool LeftAlign)
		{
			// Adds Width copies of fillChar after Str when LeftAlign is true and before it
			// otherwise; a Width of zero or less returns Str unchanged. Example: ab, '0', 3, true
			// gives ab000. Every call in the class passes true, so in practice it appends fillers.
			string ret =Str;

			if (LeftAlign) 
			{
				for (int i=0; i<Width;i++) 
					ret = ret + fillChar;
			} 
			else 
			{
				for (int i=0; i<Width;i++) 
					ret = fillChar + ret;
			}
			return ret;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="_dtTeseo"></param>
		/// <returns></returns>
		public string ExportCapSocialeA(DataTable _dtTeseo,DataRow _dtCapsociale)
		{
			// Builds record 21 from a TESEO company and a CAP_SOCIALE row: fixed blanks and zeros
			// around two dates, DataApprovBilancio and DataApprovBilancioEsPrec, each written as
			// ddMMyyyy.
			string StringTeseo = string.Empty;

			try
			{
				
				StringTeseo = ExportAnagraficheTS(_dtTeseo,false);

				StringTeseo = StringTeseo + "21";
				//date di riporto a nuovo
				StringTeseo = FillCharAligned(StringTeseo,' ',1,true);
				StringTeseo = FillCharAligned(StringTeseo,'0',8,true);
				//capitale sociale odine importo decimali
				StringTeseo = FillCharAligned(StringTeseo,' ',1,true);
				StringTeseo = FillCharAligned(StringTeseo,'0',14,true);
				//date di riporto a nuovo data
				StringTeseo = StringTeseo + DeterminaData(_dtCapsociale["DataApprovBilancio"].ToString());
				//data ultimo aggiornamento
				StringTeseo = FillCharAligned(StringTeseo,'0',8,true);
				StringTeseo = FillCharAligned(StringTeseo,' ',79,true);
				//data ultimo aggiornamento data
				StringTeseo = StringTeseo + DeterminaData(_dtCapsociale["DataApprovBilancioEsPrec"].ToString());
				//data ultimo aggiornamento
				StringTeseo = FillCharAligned(StringTeseo,'0',8,true);

				StringTeseo = StringTeseo.PadRight(254,' ');
			}
			catch
			{
				StringTeseo = string.Empty;
			}
			return StringTeseo;
		}


		/// <summary>
		/// 
		/// </summary>
		/// <param name="_dtTeseo"></param>
		/// <returns></returns>
		public string ExportUffici(DataTable _dtTeseo,DataRow _dtUffici)
		{
			// Builds record 23 from a TESEO company and a UFFICI row, with the same slot widths as
			// ExportUfficiTM. numregimprese is padded to 20 and split: its first 8 characters, 5
			// blanks, then characters 8 to 19; anything beyond 20 characters is dropped.
			string StringTeseo = string.Empty;
			string sTmp = string.Empty;

			try
			{
				StringTeseo = ExportAnagraficheTS(_dtTeseo,false);
				StringTeseo = StringTeseo + "23";
				StringTeseo = FillCharAligned(StringTeseo,' ',12,true);
				// These 16 zeros sit where ExportUfficiTM writes its two zero dates.
				StringTeseo = FillCharAligned(StringTeseo,'0',16,true);
				StringTeseo = StringTeseo + _dtUffici["numregimprese"].ToString().PadRight(20,' ').Substring(0,8);
				StringTeseo = FillCharAligned(StringTeseo,' ',5,true);
				// Substring(8, 12) relies on the 20-character padding above; without it a short
				// number would make Substring throw.
				StringTeseo = StringTeseo + _dtUffici["numregimprese"].ToString().PadRight(20,' ').Substring(8,12); 
				StringTeseo = FillCharAligned(StringTeseo,' ',8,true);
                if (_dtUffici["ProvCCIAA"].ToString() != string.Empty)
                {
                    // GetProvincia throws when no province matches, and the catch below then drops
                    // the whole record.
                    sTmp = GetProvincia(_dtUffici["ProvCCIAA"].ToString());
                    if (sTmp != string.Empty)
                        StringTeseo = StringTeseo + sTmp.PadRight(35, ' ');
                    else
                        StringTeseo = FillCharAligned(StringTeseo, ' ', 35, true);
                }
                else
                    StringTeseo = FillCharAligned(StringTeseo, ' ', 35, true);
                StringTeseo = FillCharAligned(StringTeseo,'0',8,true);
				StringTeseo = FillCharAligned(StringTeseo,' ',12,true);
				StringTeseo = FillCharAligned(StringTeseo,'0',8,true);
				StringTeseo = FillCharAligned(StringTeseo,' ',8,true);
				StringTeseo = FillCharAligned(StringTeseo,'0',8,true);
				StringTeseo = StringTeseo + _dtUffici["NumREA"].ToString().PadRight(12,' ');
				StringTeseo = StringTeseo.PadRight(254,' ');
			}
			catch
			{
				StringTeseo = string.Empty;
			}
					
			return StringTeseo;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		private string DeterminaData(string value)
		{
			// Converts date text to ddMMyyyy; Convert.ToDateTime parses with the current culture.
			// An empty string or a year of 1900 or earlier gives 00000000, and text that does not
			// parse throws FormatException, which in the export methods means an empty record.
			// Example: a value parsed as 5 March 1987 gives 05031987.
			string ret = "00000000";

			if (value != string.Empty)
			{
				// Only years after 1900 are written, so a stored 01/01/1900 also gives 00000000.
				if (System.Convert.ToDateTime(value).Year>1900)
					ret = System.Convert.ToDateTime(value).Day.ToString("00") + System.Convert.ToDateTime(value).Month.ToString("00") + System.Convert.ToDateTime(value).Year.ToString();
			}
			return ret;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="_dtTeseo"></param>
		/// <param name="_dtSoggAz"></param>
		/// <returns></returns>
		public string ExportSoggettiAzienda(DataTable _dtTeseo,DataRow _dtSoggAz)
		{
			// Builds record 51 from a TESEO company and one LeggiSoggettiAzienda row: identity,
			// 51, the subject's kind, tax code, VAT and name, birthplace, birth date, sex, letters
			// for FlagAmmSindaco, FlagSocio and CodTipoSocio, entry and exit dates, a
			// CodLimitazione digit, 31 zeros and a blank.
			string StringTeseo = string.Empty;
			string sTmp = string.Empty;


			try
			{
				StringTeseo = ExportAnagraficheTS(_dtTeseo,false);
				StringTeseo = StringTeseo + "51";
				StringTeseo = StringTeseo + _dtSoggAz["TipoAnaSoggetto"].ToString();
				StringTeseo = StringTeseo + _dtSoggAz["CodFiscale"].ToString().PadRight(16,' ');
				// A DataRow cell is never null (an empty one is DBNull), so this branch always
				// appends the VAT column, as empty text when the cell is DBNull.
				if (_dtSoggAz["PartitaIva"] != null)
					StringTeseo = StringTeseo + _dtSoggAz["PartitaIva"].ToString().PadRight(11,' ');
				else
					StringTeseo = StringTeseo.PadRight(11,' ');

				// The name follows TipoAnagrafica from the joined ANAGRAFICA row; any other value
				// writes no name at all.
				if (_dtSoggAz["TipoAnagrafica"].ToString() == "1")
					StringTeseo = StringTeseo + _dtSoggAz["Denominazione1"].ToString().PadRight(50,' ').Substring(0,50);

				if (_dtSoggAz["TipoAnagrafica"].ToString() == "2")
					StringTeseo = StringTeseo + _dtSoggAz["Denominazione1"].ToString().PadRight(30,' ').Substring(0,30) + _dtSoggAz["Denominazione2"].ToString().PadRight(20,' ').Substring(0,20);
                
				#region "Comune di Nascita"
				// The birthplace code must hold at least five characters, three for the comune and
				// two for the province, or Substring throws and the record is dropped.
				if (_dtSoggAz["CodLocalitaNascita"].ToString().Trim() != string.Empty)
				{
					sTmp = GetComune(_dtSoggAz["CodLocalitaNascita"].ToString().Substring(0,3),_dtSoggAz["CodLocalitaNascita"].ToString().Substring(3,2));
					if (sTmp != string.Empty)
						StringTeseo = StringTeseo + sTmp.PadRight(35,' ');
					else
						StringTeseo = FillCharAligned(StringTeseo,' ',35,true);
				}
				else
					StringTeseo = FillCharAligned(StringTeseo,' ',35,true);
				#endregion
				StringTeseo = StringTeseo + DeterminaData(_dtSoggAz["Datanascita"].ToString());
				StringTeseo = StringTeseo + _dtSoggAz["Sesso"].ToString().PadRight(1,' ');

				#region "Carica Societaria"
				string CaricaSoc = _dtSoggAz["FlagAmmSindaco"].ToString();
				// Only A, E and S pass through; anything else is written as a blank.
				if (CaricaSoc == "A" || CaricaSoc == "E" || CaricaSoc == "S")
					StringTeseo = StringTeseo + CaricaSoc;
				else
					StringTeseo = FillCharAligned(StringTeseo,' ',1,true);
				#endregion

				StringTeseo = StringTeseo + _dtSoggAz["FlagSocio"].ToString().PadRight(1,' ');

				#region "Tipo Socio"
				string TipoSocio = _dtSoggAz["CodTipoSocio"].ToString();
				// SOR gives A, SOC gives B, anything else a blank.
				if (TipoSocio == "SOR")
					StringTeseo = StringTeseo + "A";
				else if (TipoSocio == "SOC")
					StringTeseo = StringTeseo + "B";
				else
					StringTeseo = FillCharAligned(StringTeseo,' ',1,true);				
				#endregion

				StringTeseo = StringTeseo + DeterminaData(_dtSoggAz["DataIngresso"].ToString());
				StringTeseo = StringTeseo + DeterminaData(_dtSoggAz["DataUscita"].ToString());

				#region "Flag Carica"
				string CodLimitazione = _dtSoggAz["CodLimitazione"].ToString();
				// MI, MC, IN and IT give 1 to 4 in that order; anything else gives 0.
				if (CodLimitazione == "MI")
					StringTeseo = StringTeseo + "1";
				else if (CodLimitazione == "MC")
					StringTeseo = StringTeseo + "2";
				else if (CodLimitazione == "IN")
					StringTeseo = StringTeseo + "3";
				else if (CodLimitazione == "IT")
					StringTeseo = StringTeseo + "4";
				else
					StringTeseo = StringTeseo + "0";
				#endregion

				// 31 zeros and a final blank close the fixed part before padding.
				StringTeseo = FillCharAligned(StringTeseo,'0',31,true);
				StringTeseo = FillCharAligned(StringTeseo,' ',1,true);
				StringTeseo = StringTeseo.PadRight(254,' ');

			}
			catch
			{
				StringTeseo = string.Empty;
			}
			
			return StringTeseo;
		}


		/// <summary>
		/// 
		/// </summary>
		/// <param name="_dtTeseo"></param>
		/// <param name="_dtSoggTrasf"></param>
		/// <returns></returns>
		public string ExportSoggettiTrasf(DataTable _dtTeseo,DataRow _dtSoggTrasf)
		{
			// Builds record 57 from a TESEO company and one LeggiSoggettiTrasf row: identity, 57,
			// NrProgrDanteCausa and DataTrasferimento of the matching transfer, the variation
			// number as three digits, the subject's kind, tax code, VAT, name and birth data, and
			// a 15-character ratio.
			string StringTeseo = string.Empty;
			string sTmp = string.Empty;
			string sTmp1 = string.Empty;

			try
			{
				StringTeseo = ExportAnagraficheTS(_dtTeseo,false);
				StringTeseo = StringTeseo + "57";
				DataTable dtTrasferimento;
				// One extra TESEO query per subject; when no transfer is found the next two fields
				// are zero-filled, 5 and 8 characters.
				dtTrasferimento = LeggiTrasferimento(_dtTeseo.Rows[0]["CodAnagrafica"].ToString(),_dtSoggTrasf["NrProgrVariazione"].ToString());
				if (dtTrasferimento.Rows.Count > 0)
					StringTeseo = StringTeseo + dtTrasferimento.Rows[0]["NrProgrDanteCausa"].ToString().PadLeft(5,'0');
				else
					StringTeseo = FillCharAligned(StringTeseo,'0',5,true);

				if (dtTrasferimento.Rows.Count > 0)
					StringTeseo = StringTeseo + DeterminaData(dtTrasferimento.Rows[0]["DataTrasferimento"].ToString());
				else
					StringTeseo = FillCharAligned(StringTeseo,'0',8,true);
				// Variation number as three digits: 4 gives 004.
				StringTeseo = StringTeseo + _dtSoggTrasf["NrProgrVariazione"].ToString().PadLeft(3,'0');
				StringTeseo = StringTeseo + _dtSoggTrasf["TipoAnaSocio"].ToString();
				StringTeseo = StringTeseo + _dtSoggTrasf["Codfiscale"].ToString().PadRight(16,' ');
				if (_dtSoggTrasf["PartitaIva"] != null)
					StringTeseo = StringTeseo + _dtSoggTrasf["PartitaIva"].ToString().PadRight(11,' ');
				else
					StringTeseo = FillCharAligned(StringTeseo,' ',11,true);

				if (_dtSoggTrasf["TipoAnagrafica"].ToString() == "1")
					StringTeseo = StringTeseo + _dtSoggTrasf["denominazione1"].ToString().PadRight(50,' ').Substring(0,50);

				if (_dtSoggTrasf["TipoAnagrafica"].ToString() == "2")
					StringTeseo = StringTeseo + _dtSoggTrasf["denominazione1"].ToString().PadRight(30,' ').Substring(0,30) + _dtSoggTrasf["denominazione2"].ToString().PadRight(20,' ').Substring(0,20);

				#region "Comune di Nascita"
				if (_dtSoggTrasf["codlocalitanascita"].ToString().TrimEnd() != string.Empty)
				{
					sTmp = GetComune(_dtSoggTrasf["codlocalitanascita"].ToString().Substring(0,3),_dtSoggTrasf["codlocalitanascita"].ToString().Substring(3,2));
					if (sTmp != string.Empty)
						StringTeseo = StringTeseo + sTmp.PadRight(35,' ');
					else
						StringTeseo = FillCharAligned(StringTeseo,' ',35,true);
				}
				else
					StringTeseo = FillCharAligned(StringTeseo,' ',35,true);
				#endregion

				StringTeseo = StringTeseo + DeterminaData(_dtSoggTrasf["Datanascita"].ToString());
				StringTeseo = StringTeseo + _dtSoggTrasf["Sesso"].ToString().PadRight(1,' ');

				string sInRagione = string.Empty;
				// Ratio rules: 0 and 0 give blanks; numerator 1 with denominator 0 gives 1/1; any
				// other pair is written as stored, 2 and 3 giving 2/3. Every case is padded to 15
				// below.
				if (_dtSoggTrasf["InRagioneNumeratore"].ToString() == "0" && _dtSoggTrasf["InRagioneDenominatore"].ToString() == "0")
					sInRagione = sInRagione.PadRight(7,' ');
				else if (_dtSoggTrasf["InRagioneNumeratore"].ToString() == "1" && _dtSoggTrasf["InRagioneDenominatore"].ToString() == "0")
				{
					sInRagione = "1/1";
					sInRagione = FillCharAligned(sInRagione,' ',12,true);
				}
				else
					sInRagione = _dtSoggTrasf["InRagioneNumeratore"].ToString() + "/" + _dtSoggTrasf["InRagioneDenominatore"].ToString();

				StringTeseo = StringTeseo + sInRagione.PadRight(15,' '); //In ragione di

				StringTeseo = StringTeseo.PadRight(254,' ');
			}
			catch
			{
				StringTeseo = string.Empty;
			}
			
			return StringTeseo;
		}

        /// <summary>
        /// 
        /// </summary>
        /// <param name="_dtTeseo"></param>
        /// <param name="_dtTrasf"></param>
        /// <returns></returns>
        public string ExportTrasferimento(DataTable _dtTeseo, DataRow _dtTrasf)
        {
            // Builds record 54 from a TESEO company and one TRASFERIMENTO row. Besides the row it
            // queries the 'DA' subjects for the right type, the first subject's kind, code and
            // ratio, the lot's holders, and the 'AV' subjects to choose S or C and to count them.
            // Any exception, including the absence of a 'DA' subject, gives an empty string.
            string StringTeseo = string.Empty;
            string sTmp = string.Empty;
            string sTmp1 = string.Empty;

            double xcu;

            try
            {
                // After this identity block come 54, NrProgrDanteCausa as five digits, the date
                // (DataAnnotazioneLibroSoci when DataTrasferimento gives 00000000), the variation
                // number as three digits, and a TipoTrasferimento letter: 01 to 06 give A to F, 00
                // gives G, anything else H.
                StringTeseo = ExportAnagraficheTS(_dtTeseo, false);
                //codice 54
                StringTeseo = StringTeseo + "54";
                //progr. causale api più recente => nrprogr. fittizio
                StringTeseo = StringTeseo + _dtTrasf["NrProgrDanteCausa"].ToString().PadLeft(5, '0');
                //data trasferimento
                if (DeterminaData(_dtTrasf["DataTrasferimento"].ToString()) == "00000000")
                    StringTeseo = StringTeseo + DeterminaData(_dtTrasf["DataAnnotazioneLibroSoci"].ToString());
                else
                    StringTeseo = StringTeseo + DeterminaData(_dtTrasf["DataTrasferimento"].ToString());

                //nrprogr. apertura/variazione (serve per la chiave)
                StringTeseo = StringTeseo + _dtTrasf["NrProgrVariazione"].ToString().PadLeft(3, '0');
                //tipo trasferimento
                if (_dtTrasf["TipoTrasferimento"].ToString() == "01")
                    StringTeseo = StringTeseo + "A";
                else if (_dtTrasf["TipoTrasferimento"].ToString() == "02")
                    StringTeseo = StringTeseo + "B";
                else if (_dtTrasf["TipoTrasferimento"].ToString() == "03")
                    StringTeseo = StringTeseo + "C";
                else if (_dtTrasf["TipoTrasferimento"].ToString() == "04")
                    StringTeseo = StringTeseo + "D";
                else if (_dtTrasf["TipoTrasferimento"].ToString() == "05")
                    StringTeseo = StringTeseo + "E";
                else if (_dtTrasf["TipoTrasferimento"].ToString() == "06")
                    StringTeseo = StringTeseo + "F";
                else if (_dtTrasf["TipoTrasferimento"].ToString() == "00")
                    StringTeseo = StringTeseo + "G";
                else if (_dtTrasf["TipoTrasferimento"].ToString() == "99")
                    StringTeseo = StringTeseo + "H";
                else
                    StringTeseo = StringTeseo + "H";

                DataTable dtSoggettiTrasferimento;
                // 'DA' selects one role of subject; only the first row's TipoDiritto,
                // TipoAnaSocio, CodAnaSocio and ratio are written.
                dtSoggettiTrasferimento = GetSoggettiTrasferimento(_dtTeseo.Rows[0]["CodAnagrafica"].ToString(), _dtTrasf["NrProgrVariazione"].ToString(), "DA");

                //tipo diritto
                string sTipoDiritto = string.Empty;
                // With no 'DA' row a blank goes in the right-type slot, but the Rows[0] reads
                // further down then throw and the record is dropped.
                if (dtSoggettiTrasferimento.Rows.Count > 0)
                {
                    sTipoDiritto = dtSoggettiTrasferimento.Rows[0]["TipoDiritto"].ToString().PadLeft(2, '0');
                    switch (sTipoDiritto)
                    {
                        case "01": StringTeseo = StringTeseo + "1"; break;
                        case "02": StringTeseo = StringTeseo + "4"; break;
                        case "03": StringTeseo = StringTeseo + "2"; break;
                        case "05": StringTeseo = StringTeseo + "5"; break;
                        case "06": StringTeseo = StringTeseo + "6"; break;
                        case "07": StringTeseo = StringTeseo + "7"; break;
                        case "08": StringTeseo = StringTeseo + "8"; break;
                        case "09": StringTeseo = StringTeseo + "3"; break;
                        case "10": StringTeseo = StringTeseo + "9"; break;
                        case "11": StringTeseo = StringTeseo + "B"; break;
                        case "12": StringTeseo = StringTeseo + "C"; break;
                        case "13": StringTeseo = StringTeseo + "D"; break;
                        case "14": StringTeseo = StringTeseo + "E"; break;
                        case "15": StringTeseo = StringTeseo + "A"; break;
                        case "16": StringTeseo = StringTeseo + "C"; break;
                        case "17": StringTeseo = StringTeseo + "8"; break;
                        case "18": StringTeseo = StringTeseo + "A"; break;
                        case "19": StringTeseo = StringTeseo + "A"; break;
                        case "20": StringTeseo = StringTeseo + "F"; break;
                        default: StringTeseo = StringTeseo + "G"; break;
                    }
                }
                else
                    StringTeseo = StringTeseo + " ";

                //annotazione
                StringTeseo = FillCharAligned(StringTeseo, ' ', 20, true);
                // Share count as nine digits, the nominal value as 12 plus 3 digits, then the
                // annotation date.
                StringTeseo = StringTeseo + _dtTrasf["NrAzioni"].ToString().PadLeft(9, '0');
                StringTeseo = StringTeseo + _dtTrasf["ValNominale"].ToString().PadLeft(12, '0') + _dtTrasf["ValNominaleDecimale"].ToString().PadRight(3, '0');

                StringTeseo = StringTeseo + DeterminaData(_dtTrasf["DataAnnotazioneLibroSoci"].ToString());

                // First character of the subject's kind and the first six characters of its code,
                // padded if shorter.
                StringTeseo = StringTeseo + dtSoggettiTrasferimento.Rows[0]["TipoAnaSocio"].ToString().Substring(0, 1);
                StringTeseo = StringTeseo + dtSoggettiTrasferimento.Rows[0]["CodAnaSocio"].ToString().PadRight(6, ' ').Substring(0, 6);

                if (dtSoggettiTrasferimento.Rows[0]["InragioneNumeratore"] != null)
                {
                    xcu = Convert.ToDouble(dtSoggettiTrasferimento.Rows[0]["InragioneNumeratore"].ToString());
                    sTmp = xcu.ToString("0000000000000.000");
                    sTmp = sTmp.Substring(9, 4);
                    if (sTmp == "0000")
                        sTmp = "0001";
                    StringTeseo = StringTeseo + sTmp;
                }
                else
                    StringTeseo = StringTeseo + "0001";

                if (dtSoggettiTrasferimento.Rows[0]["InragioneDenominatore"] != null)
                {
                    xcu = Convert.ToDouble(dtSoggettiTrasferimento.Rows[0]["InragioneDenominatore"].ToString());
                    sTmp = xcu.ToString("0000000000000.000");
                    sTmp = sTmp.Substring(9, 4);
                    if (sTmp == "0000")
                        sTmp = "0001";
                    StringTeseo = StringTeseo + sTmp;
                }
                else
                    StringTeseo = StringTeseo + "0001";

                DataTable dtTitolariAzioniLotto;
                // The variation number is passed as the lot's NrProgrOrdine.
                dtTitolariAzioniLotto = GetTitolariAzioniLotto(_dtTeseo.Rows[0]["CodAnagrafica"].ToString(), _dtTrasf["NrProgrVariazione"].ToString());
                DataTable dtSoggettiTrasferimentoAVE;
                dtSoggettiTrasferimentoAVE = GetSoggettiTrasferimento(_dtTeseo.Rows[0]["CodAnagrafica"].ToString(), _dtTrasf["NrProgrVariazione"].ToString(), "AV");
                // S only when the lot has exactly one holder and there is exactly one 'AV' and one
                // 'DA' subject; otherwise C.
                if (dtTitolariAzioniLotto.Rows.Count == 1 && dtSoggettiTrasferimentoAVE.Rows.Count == 1 && dtSoggettiTrasferimento.Rows.Count == 1)
                    StringTeseo = StringTeseo + "S";
                else
                    StringTeseo = StringTeseo + "C";

                // Number of 'AV' subjects as two digits: 3 gives 03.
                StringTeseo = StringTeseo + dtSoggettiTrasferimentoAVE.Rows.Count.ToString().PadLeft(2, '0');
                // PadLeft then Substring(0, 5) keeps the first five characters: 42 gives 00042,
                // while 1234567 gives 12345.
                StringTeseo = StringTeseo + _dtTrasf["NrLottoarrivo"].ToString().PadLeft(5,'0').Substring(0,5);
                
                StringTeseo = StringTeseo.PadRight(254,' ');
            }
            catch
            {
                StringTeseo = string.Empty;
            }
			
            return StringTeseo;
        }

		/// <summary>
		/// 
		/// </summary>
		/// <param name="_dtTeseo"></param>
		/// <param name="_dtTitolare"></param>
		/// <returns></returns>
		public string ExportTitolare(DataTable _dtTeseo,DataRow _dtTitolare)
		{
			// Builds record 32 from a TESEO company and one row with the holder's columns:
			// identity, 32, tax code, name parts 30 and 20, birth comune and citizenship looked up
			// in FEDRA at 35 characters each, birth date, sex and 10 blanks.
			string StringTeseo =string.Empty;
			string sTmp = string.Empty;
			string sTmp1 = string.Empty;

			try
			{
				StringTeseo = ExportAnagraficheTS(_dtTeseo,false);
				StringTeseo = StringTeseo + "32";
				StringTeseo = StringTeseo + _dtTitolare["Codfiscale"].ToString().PadRight(16,' ');
				StringTeseo = StringTeseo + _dtTitolare["Denominazione1"].ToString().PadRight(30,' ').Substring(0,30);
				StringTeseo = StringTeseo + _dtTitolare["Denominazione2"].ToString().PadRight(20,' ').Substring(0,20);
				
				#region "Comune di Nascita"
				if (_dtTitolare["CodLocalitaNascita"].ToString().Trim() != string.Empty)
				{
					sTmp1 = GetComune(_dtTitolare["CodLocalitaNascita"].ToString().Substring(0,3),_dtTitolare["CodLocalitaNascita"].ToString().Substring(3,2));
					if (sTmp1 != string.Empty)
						StringTeseo = StringTeseo + sTmp1.PadRight(35,' ');
					else
						StringTeseo = FillCharAligned(StringTeseo,' ',35,true);
				}
				else
					StringTeseo = FillCharAligned(StringTeseo,' ',35,true);
				#endregion

				StringTeseo = StringTeseo + DeterminaData(_dtTitolare["Datanascita"].ToString());
				StringTeseo = StringTeseo + _dtTitolare["Sesso"].ToString();

				#region "Cittadinanza"
				if (_dtTitolare["codcittadinanza"].ToString().Trim() != string.Empty)
				{
					sTmp1 = GetStato(_dtTitolare["codcittadinanza"].ToString());
					if (sTmp1 != string.Empty)
						StringTeseo = StringTeseo + sTmp1.PadRight(35,' ');
					else
						StringTeseo = FillCharAligned(StringTeseo,' ',35,true);
				}
				else
					StringTeseo = FillCharAligned(StringTeseo,' ',35,true);
				#endregion

				StringTeseo = FillCharAligned(StringTeseo,' ',10,true);
				StringTeseo = StringTeseo.PadRight(254,' ');
			}
			catch
			{
				StringTeseo = string.Empty;
			}
			return StringTeseo;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="_dtTeseo"></param>
		/// <param name="_dtLegaleRapp"></param>
		/// <returns></returns>
		public string ExportLegaleRapp(DataTable _dtTeseo,DataRow _dtLegaleRapp)
		{
			// Builds record 34 from a TESEO company and one row with Codfiscale, name parts and
			// birth columns: as in ExportTitolare up to sex, then 00 and an all-zero date where
			// ExportTitolare writes citizenship.
			string StringTeseo = string.Empty;
			string sTmp = string.Empty;
			string sTmp1 = string.Empty;

			try
			{
				
				StringTeseo = ExportAnagraficheTS(_dtTeseo,false);
				StringTeseo = StringTeseo + "34";
				StringTeseo = StringTeseo + _dtLegaleRapp["Codfiscale"].ToString().PadRight(16,' ');

				StringTeseo = StringTeseo + _dtLegaleRapp["Denominazione1"].ToString().PadRight(30,' ').Substring(0,30);
				StringTeseo = StringTeseo + _dtLegaleRapp["Denominazione2"].ToString().PadRight(20,' ').Substring(0,20);
				if (_dtLegaleRapp["CodLocalitaNascita"].ToString().Trim() != string.Empty)
				{
					sTmp1 = GetComune(_dtLegaleRapp["CodLocalitaNascita"].ToString().Substring(0,3),_dtLegaleRapp["CodLocalitaNascita"].ToString().Substring(3,2));
					if (sTmp1 != string.Empty)
						StringTeseo = StringTeseo + sTmp1.PadRight(35,' ');
					else
						StringTeseo = FillCharAligned(StringTeseo,' ',35,true);
				}
				else
					StringTeseo = FillCharAligned(StringTeseo,' ',35,true);

				StringTeseo = StringTeseo + DeterminaData(_dtLegaleRapp["Datanascita"].ToString());
				StringTeseo = StringTeseo + _dtLegaleRapp["Sesso"].ToString();
				StringTeseo = StringTeseo + "00"; //cariche
				StringTeseo = StringTeseo + "00000000";
				StringTeseo = StringTeseo.PadRight(254,' ');
			}
			catch
			{
				StringTeseo = string.Empty;
			}
			
			return StringTeseo;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="_dtTeseo"></param>
		/// <param name="_dtTitAz"></param>
		/// <returns></returns>
		public string ExportTitolariAzioni(DataTable _dtTeseo,DataRow _dtTitAz)
		{
			// Builds record 56 from a TESEO company and one LeggiTitolariAzioni row: identity, 56,
			// NrProgrOrdine as five digits, 1, the holder's kind, tax code, VAT, name, birth data,
			// a 15-character ratio and a right-type character.
			string StringTeseo = string.Empty;
			string sTmp = string.Empty;

			try
			{
				StringTeseo = ExportAnagraficheTS(_dtTeseo,false);

				StringTeseo = StringTeseo + "56";
				StringTeseo = StringTeseo + _dtTitAz["NrProgrOrdine"].ToString().PadLeft(5,'0');
				StringTeseo = StringTeseo + "1";//titolarita
				StringTeseo = StringTeseo + _dtTitAz["TipoAnaSoggetto"].ToString();
				StringTeseo = StringTeseo + _dtTitAz["CodFiscale"].ToString().PadRight(16,' ');
				if (_dtTitAz["PartitaIva"] != null)
					StringTeseo = StringTeseo + _dtTitAz["PartitaIva"].ToString().PadRight(11,' ');
				else
					StringTeseo = StringTeseo.PadRight(11,' ');

				if (_dtTitAz["TipoAnagrafica"].ToString() == "1")
					StringTeseo = StringTeseo + _dtTitAz["Denominazione1"].ToString().PadRight(50,' ').Substring(0,50);

				if (_dtTitAz["TipoAnagrafica"].ToString() == "2")
					StringTeseo = StringTeseo + _dtTitAz["Denominazione1"].ToString().PadRight(30,' ').Substring(0,30) + _dtTitAz["Denominazione2"].ToString().PadRight(20,' ').Substring(0,20);

				#region "Comune di Nascita"
				if (_dtTitAz["CodLocalitaNascita"].ToString().Trim() != string.Empty)
				{
					sTmp = GetComune(_dtTitAz["CodLocalitaNascita"].ToString().Substring(0,3),_dtTitAz["CodLocalitaNascita"].ToString().Substring(3,2));
					if (sTmp != string.Empty)
						StringTeseo = StringTeseo + sTmp.PadRight(35,' ');
					else
						StringTeseo = FillCharAligned(StringTeseo,' ',35,true);
				}
				else
					StringTeseo = FillCharAligned(StringTeseo,' ',35,true);
				#endregion

				StringTeseo = StringTeseo + DeterminaData(_dtTitAz["Datanascita"].ToString());
				StringTeseo = StringTeseo + _dtTitAz["Sesso"].ToString().PadRight(1,' ');

				string sTmp1 = string.Empty;
                // Ratio rules as in ExportSoggettiTrasf: 0 and 0 give 15 blanks, 1 and 0 give 1/1,
                // any other pair numerator/denominator.
                if (_dtTitAz["InRagioneNumeratore"].ToString() == "0" && _dtTitAz["InRagioneDenominatore"].ToString() == "0")
					sTmp1 = sTmp1.PadRight(15,' ');
                else if (_dtTitAz["InRagioneNumeratore"].ToString() == "1" && _dtTitAz["InRagioneDenominatore"].ToString() == "0")
				{
					sTmp1 = "1/1";
					sTmp1 = FillCharAligned(sTmp1,' ',12,true);
				}
				else
					sTmp1 = _dtTitAz["InRagioneNumeratore"].ToString() + "/" + _dtTitAz["InRagioneDenominatore"].ToString();

				StringTeseo = StringTeseo + sTmp1.PadRight(15,' '); //In ragione di


				// TipoDiritto is padded to two digits and mapped as in ExportAzioni.
				string sTipoDiritto = string.Empty;
				sTipoDiritto = _dtTitAz["TipoDiritto"].ToString().PadLeft(2,'0');
				switch (sTipoDiritto)
				{
					case "01" : StringTeseo = StringTeseo + "1"; break;
					case "02" : StringTeseo = StringTeseo + "4"; break;
					case "03" : StringTeseo = StringTeseo + "2"; break;        
					case "05" : StringTeseo = StringTeseo + "5"; break;        
					case "06" : StringTeseo = StringTeseo + "6"; break;        
					case "07" : StringTeseo = StringTeseo + "7"; break;        
					case "08" : StringTeseo = StringTeseo + "8"; break;        
					case "09" : StringTeseo = StringTeseo + "3"; break;        
					case "10" : StringTeseo = StringTeseo + "9"; break;        
					case "11" : StringTeseo = StringTeseo + "B"; break;        
					case "12" : StringTeseo = StringTeseo + "C"; break;        
					case "13" : StringTeseo = StringTeseo + "D"; break;        
					case "14" : StringTeseo = StringTeseo + "E"; break;        
					case "15" : StringTeseo = StringTeseo + "A"; break;        
					case "16" : StringTeseo = StringTeseo + "C"; break;        
					case "17" : StringTeseo = StringTeseo + "8"; break;        
					case "18" : StringTeseo = StringTeseo + "A"; break;        
					case "19" : StringTeseo = StringTeseo + "A"; break;
					case "20" : StringTeseo = StringTeseo + "F"; break;        
					default   : StringTeseo = StringTeseo + "G"; break;
				}
				StringTeseo = StringTeseo.PadRight(254,' ');
			}
			catch
			{
				StringTeseo = string.Empty;
			}
			
			return StringTeseo;
		}
		
		/// <summary>
		/// 
		/// </summary>
		/// <param name="codice"></param>
		/// <returns></returns>
		private bool PresenzaInLista(string codice)
		{
			// True when codice appears in ArrCodAna, compared with Equals; an empty list gives
			// false.
			bool ret = false;

			for (int i = 0;i<ArrCodAna.Count;i++)
			{
				if (ArrCodAna.IndexOf(codice)!=-1) //trovato
					ret = true;
			}
			return ret;
		}

		/// <summary>
		/// lettura sicura di un file XML in un DataSet
		/// </summary>
		/// <param name="ds"></param>
		/// <param name="file"></param>
		private void LeggiXmlSicuro(DataSet ds, string file)
		{
			// Reads an XML file into ds through an XmlReader that prohibits DTDs and has no
			// resolver, so a file with a DOCTYPE throws XmlException and no external resource is
			// fetched. XmlReadMode.Auto lets ReadXml use an embedded schema or infer one. The
			// using block disposes the reader even when ReadXml throws.
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.DtdProcessing = DtdProcessing.Prohibit;
			settings.XmlResolver = null;
			using (XmlReader reader = XmlReader.Create(file, settings))
			{
				ds.ReadXml(reader, XmlReadMode.Auto);
			}
		}

		public DataTable LeggiPathDb(NomeDB nomedb,string Tipo)
		{
			// Sets the four path fields from _path by position, then reads the main list of one
			// source: current SIAR Clienti or Intermediari, TESEO subjects of TipoAnagrafica '1',
			// or for TM the two XML files, returning Ditte. Fewer than four entries in _path make
			// the indexing throw, and the exception reaches the caller.
			OleDbConnection odbcConn = new OleDbConnection();
          	OdbcConnection odbcConnFox = new OdbcConnection();
			OleDbCommand odbcSelectComm = new OleDbCommand();
			DataTable odbcTable= new DataTable();
			OdbcDataAdapter odbcTableAdap = new OdbcDataAdapter(new OdbcCommand());
		

			try
			{
				// These assignments run on every call, whichever source is asked for, so the last
				// call decides the paths all other methods use.
				PathTESEO = _path[0].ToString();
                PathFEDRA = _path[1].ToString();
				PathSIAR = _path[2].ToString();
				PathTM	 = _path[3].ToString();

				if (nomedb == dbInterface.NomeDB.SIAR)
				{
					if (PathSIAR != string.Empty)
					{
                        odbcConn.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + PathSIAR + "; Jet OLEDB:Database Password='" + pswdSIAR + "'";
                        // A Tipo other than Clienti or Intermediari leaves the command text empty,
                        // and the Fill below then throws.
                        if (Tipo == "Clienti")
						{
							odbcSelectComm.CommandText = "SELECT *  FROM Anagrafica_clienti WHERE Storico = '' OR  Storico is null ORDER BY Tipo,Codice";
						}
						if (Tipo == "Intermediari")
						{
							odbcSelectComm.CommandText = "SELECT *  FROM Anagrafica_Intermediari WHERE Storico = '' OR  Storico is null ORDER BY Tipo,Codice";
						}

					}
					else
						throw (new Exception("Path database SIAR non specificato."));
				}
				
				if (nomedb == dbInterface.NomeDB.TESEO)
				{
					if (PathTESEO != string.Empty)
					{
                        odbcConn.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + PathTESEO + "; Jet OLEDB:Database Password='" + pswdTESEO + "'";
                        odbcSelectComm.CommandText = "SELECT * FROM Anagrafica WHERE TipoAnagrafica = '1' ORDER BY TipoAnagrafica,CodAnagrafica";
					}
					else
						throw (new Exception("Path database SIAR non specificato."));
				}


				if (nomedb == dbInterface.NomeDB.TM)
				{
					// Each file is read only if it exists; a missing TM_DITTE.XML on a first load
					// leaves Ditte as an empty table.
					if (System.IO.File.Exists(PathTM + @"\TM_DITTE.XML"))
						LeggiXmlSicuro(dsTM_ditte, PathTM + @"\TM_DITTE.XML");
					if (System.IO.File.Exists(PathTM + @"\TM_SOCI.XML"))
						LeggiXmlSicuro(dsTM_soci, PathTM + @"\TM_SOCI.XML");
				}

				
				// The database branch runs only for SIAR and TESEO, and only when a connection
				// string was set above.
				if ((nomedb == dbInterface.NomeDB.SIAR || nomedb == dbInterface.NomeDB.TESEO) && odbcConn.ConnectionString != string.Empty)
				{
					odbcConn.Open();
					odbcSelectComm.Connection = odbcConn;
					OleDbDataAdapter odbcTableAdap1 = new OleDbDataAdapter(odbcSelectComm);
					odbcTableAdap1.Fill(odbcTable);
				}
				// For TM the return value is the Ditte table itself, not a copy, so RowFilter
				// changes made by LeggiAnagraficaTM and LeggiSociTM on its DefaultView affect it.
				if (nomedb == dbInterface.NomeDB.TM)
				{
					odbcTable = Ditte;
				}

			}

			catch (Exception ex)
			{
				throw ex;
			}
			

			return odbcTable;
		}

		/// <summary>
		/// eliminazione caratteri accentati 
		/// </summary>
		/// <param name="sinput"></param>
		/// <returns></returns>
		private string NormalizeString(string sinput)
		{
			// Replaces each accented vowel in sAcc, and the degree sign, with its plain letter;
			// when the text has leading or trailing whitespace the letter is followed by an
			// apostrophe (the degree sign by ^ and a blank). A padded field holding città becomes
			// citta' with one trailing blank fewer; città without surrounding blanks becomes
			// citta.
			string sAcc = @"éàèìÉòùáíóúÁÀÈÍÌÓÒÚÙ°";
			string Sno = @"e'a'e'i'E'o'u'a'i'o'u'A'A'E'I'I'O'O'U'U'^ ";
			string  sOut = sinput;
			int l = sOut.Length;

            for (int i = 0; i < sAcc.Length; i++)
            {
                if (sOut.Contains(sAcc[i].ToString()))
                { if (sOut.Trim().Length < sOut.Length) sOut = sOut.Replace(sAcc[i].ToString(), Sno.Substring(i * 2, 2)); else sOut = sOut.Replace(sAcc[i].ToString(), Sno.Substring(i * 2, 1)); }

            }
            // Replacements never shorten the text, so l is always in range; cutting back to the
            // input length keeps padded fields at their width.
            return sOut.Substring(0, l);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="nomedb"></param>
		/// <param name="tipoanag"></param>
		/// <returns></returns>
		public DataTable LeggiDBFisGiur(NomeDB nomedb,string tipoanag)
		{
			// Reads TESEO ANAGRAFICA rows of the type in tipoanag, ordered by type and code, after
			// setting the TESEO, FEDRA and TM paths from _path; PathSIAR is left as it was, but
			// _path still needs four entries. Any other source, or an empty TESEO path, returns an
			// empty table.
			OleDbConnection odbcConn = new OleDbConnection();
			OdbcConnection odbcConnFox = new OdbcConnection();
			OleDbCommand odbcSelectComm = new OleDbCommand();
			DataTable odbcTable= new DataTable();
			OdbcDataAdapter odbcTableAdap = new OdbcDataAdapter(new OdbcCommand());
		

			try
			{
				PathTESEO = _path[0].ToString();
                PathFEDRA = _path[1].ToString();
				PathTM	 = _path[3].ToString();

				if (nomedb == dbInterface.NomeDB.TESEO && PathTESEO != string.Empty)
				{
                    odbcConn.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + PathTESEO + "; Jet OLEDB:Database Password='" + pswdTESEO + "'";
                    odbcSelectComm.CommandText = "SELECT * FROM Anagrafica WHERE TipoAnagrafica = ? ORDER BY TipoAnagrafica,CodAnagrafica";
                    odbcSelectComm.Parameters.AddWithValue("?", tipoanag ?? string.Empty);
				}


				if (nomedb != dbInterface.NomeDB.TM && odbcConn.ConnectionString != string.Empty)
				{
					odbcConn.Open();
					odbcSelectComm.Connection = odbcConn;
					OleDbDataAdapter odbcTableAdap1 = new OleDbDataAdapter(odbcSelectComm);
					odbcTableAdap1.Fill(odbcTable);
				}
				if (nomedb == dbInterface.NomeDB.TM && odbcConnFox.ConnectionString != string.Empty)
				{
					odbcTable = Ditte;
				}


			}

			catch (Exception ex)
			{
				throw ex;
			}
	
			// Chiude la connessione
			odbcConn.Close();
			odbcConnFox.Close();

			return odbcTable;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="_drTM"></param>
		/// <param name="titrapp">titolare o rappr</param>
		/// <returns></returns>
		public string ExportTitRappTM(DataRow _drTM,string titrapp)
		{
			// Builds a kind-2 identity record for the T_ columns when titrapp is 'T' and the R_
			// columns otherwise: tax code 16, 11 blanks, surname 30, name 20, 02, birthplace 35,
			// birth date, sex, citizenship 35 and 16 blanks, the positions ExportAnagraficheTS
			// uses for persons with All but with a blank code. A blank surname gives an empty
			// string.
			string StringTM =string.Empty;
			string sTmp = string.Empty;
			string sTmp1 = string.Empty;

			try
			{
				StringTM = "2";
				if (titrapp == "T")
				{
					StringTM = StringTM + _drTM["T_CF"].ToString().PadRight(16,' ');
					StringTM = FillCharAligned(StringTM,' ',11,true);
					StringTM = StringTM + _drTM["T_COGNOME"].ToString().PadRight(30,' ');
					StringTM = StringTM + _drTM["T_NOME"].ToString().PadRight(20,' ');
					StringTM = StringTM + "02"; //titolare o rappr
					StringTM = StringTM + _drTM["T_NATOA"].ToString().PadRight(35,' ');
					StringTM = StringTM + DeterminaData(_drTM["T_NATOIL"].ToString());                
					StringTM = StringTM + _drTM["T_SEX"].ToString().PadRight(1,' ');
					StringTM = StringTM + _drTM["T_CITTAD"].ToString().PadRight(35,' ');
					StringTM = StringTM + " ".PadRight(10,' ');
					StringTM = StringTM + " ".PadRight(6,' ');
					StringTM = StringTM.PadRight(254,' ');
					if (_drTM["T_COGNOME"].ToString().Trim() == string.Empty)
						StringTM=string.Empty;
				}
				else
				{
					StringTM = StringTM + _drTM["R_CF"].ToString().PadRight(16,' ');
					StringTM = FillCharAligned(StringTM,' ',11,true);
					StringTM = StringTM + _drTM["R_COGNOME"].ToString().PadRight(30,' ');
					StringTM = StringTM + _drTM["R_NOME"].ToString().PadRight(20,' ');
					StringTM = StringTM + "02"; //titolare o rappr
					StringTM = StringTM + _drTM["R_NATOA"].ToString().PadRight(35,' ').Substring(0,35);
					StringTM = StringTM + DeterminaData(_drTM["R_NATOIL"].ToString());                
					StringTM = StringTM + _drTM["R_SEX"].ToString().PadRight(1,' ');
					StringTM = StringTM + _drTM["R_CITTAD"].ToString().PadRight(35,' ');
					StringTM = StringTM + " ".PadRight(10,' ');
					StringTM = StringTM + " ".PadRight(6,' ');
					StringTM = StringTM.PadRight(254,' ');
					if (_drTM["R_COGNOME"].ToString().Trim() == string.Empty)
						StringTM=string.Empty;
				}
			}
			catch
			{
				StringTM = string.Empty;
			}	
			return StringTM;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="_drTM"></param>
		/// <param name="titrapp"></param>
		/// <returns></returns>
		public string ExportIndirTitRappTM(DataRow _drTM,string titrapp)
		{
			// Builds record 03 with address type 01 for the T_ or R_ columns, chosen as in
			// ExportTitRappTM: 78-character identity, street 28, number 7, locality 35, CAP 5,
			// province 2, phone 20 and two blank 20-character slots. Empty when street, number and
			// locality are all blank.
			string StringTM =string.Empty;
			string sTmp = string.Empty;
			string sTmp1 = string.Empty;

			try
			{
				StringTM = "2";
				if (titrapp == "T")
				{
					if (_drTM["T_VIA"].ToString().Trim() == string.Empty && _drTM["T_N_VIA"].ToString().Trim() == string.Empty &&_drTM["T_SEDE"].ToString().PadRight(35,' ').Trim() == string.Empty)
						StringTM = string.Empty;
					else
					{
						StringTM = StringTM + _drTM["T_CF"].ToString().PadRight(16,' ');
						StringTM = FillCharAligned(StringTM,' ',11,true);
						StringTM = StringTM + _drTM["T_COGNOME"].ToString().PadRight(30,' ');
						StringTM = StringTM + _drTM["T_NOME"].ToString().PadRight(20,' ');
						StringTM = StringTM + "03";
						StringTM = StringTM + "01";
						StringTM = StringTM + _drTM["T_VIA"].ToString().PadRight(28,' ').Substring(0,28);
						StringTM = StringTM + _drTM["T_N_VIA"].ToString().PadRight(7,' ').Substring(0,7);
						StringTM = StringTM + _drTM["T_SEDE"].ToString().PadRight(35,' ').Substring(0,35);
						StringTM = StringTM + _drTM["T_CAP"].ToString().Trim().PadLeft(5,'0');
						StringTM = StringTM + _drTM["T_PROV"].ToString().Trim().PadRight(2,' ');
						StringTM = StringTM + _drTM["T_TEL"].ToString().PadRight(20,' ');
						StringTM = StringTM + " ".PadRight(20,' ');
						StringTM = StringTM + " ".PadRight(20,' ');
						StringTM = StringTM.PadRight(254,' ');
					}
				}
				else
				{
					if (_drTM["R_VIA"].ToString().Trim() == string.Empty && _drTM["R_N_VIA"].ToString().Trim() == string.Empty &&_drTM["R_SEDE"].ToString().PadRight(35,' ').Trim() == string.Empty)
						StringTM = string.Empty;
					else
					{
						StringTM = StringTM + _drTM["R_CF"].ToString().PadRight(16,' ');
						StringTM = FillCharAligned(StringTM,' ',11,true);
						StringTM = StringTM + _drTM["R_COGNOME"].ToString().PadRight(30,' ');
						StringTM = StringTM + _drTM["R_NOME"].ToString().PadRight(20,' ');
						StringTM = StringTM + "03";
						StringTM = StringTM + "01";
						StringTM = StringTM + _drTM["R_VIA"].ToString().PadRight(28,' ').Substring(0,28);
						StringTM = StringTM + _drTM["R_N_VIA"].ToString().PadRight(7,' ').Substring(0,7);
						StringTM = StringTM + _drTM["R_SEDE"].ToString().PadRight(35,' ').Substring(0,35);
						StringTM = StringTM + _drTM["R_CAP"].ToString().Trim().PadLeft(5,'0');
						StringTM = StringTM + _drTM["R_PROV"].ToString().Trim().PadRight(2,' ');
						StringTM = StringTM + _drTM["R_TEL"].ToString().PadRight(20,' ');
						StringTM = StringTM + " ".PadRight(20,' ');
						StringTM = StringTM + " ".PadRight(20,' ');
						StringTM = StringTM.PadRight(254,' ');
					}
				}
			}
			catch
			{
				StringTM = string.Empty;
			}	
			return StringTM;
		}

		public string ExportAnagSocioTM(DataRow _drTM,string tipo)
		{
			// Builds a kind-2 identity record for a TM partner row with the same layout as
			// ExportTitRappTM: tipo 'A' reads COD_FISC_P, COGNOME, NOME and the other plain
			// columns, any other tipo the columns ending in 1. Empty when the surname is blank or
			// a column is missing.
			string StringTM =string.Empty;

			try
			{
				StringTM = "2";
				if (tipo == "A")
				{
					StringTM = StringTM + _drTM["COD_FISC_P"].ToString().PadRight(16,' ');
					StringTM = FillCharAligned(StringTM,' ',11,true);
					StringTM = StringTM + _drTM["COGNOME"].ToString().PadRight(30,' ');
					StringTM = StringTM + _drTM["NOME"].ToString().PadRight(20,' ');
					StringTM = StringTM + "02";
					StringTM = StringTM + _drTM["NATO_A"].ToString().PadRight(35,' ').Substring(0,35);
					StringTM = StringTM + DeterminaData(_drTM["NATO_IL"].ToString());                
					StringTM = StringTM + _drTM["SESSO"].ToString().PadRight(1,' ');
					StringTM = StringTM + _drTM["CITTAD"].ToString().PadRight(35,' ');
					StringTM = StringTM + " ".PadRight(10,' ');
					StringTM = StringTM + " ".PadRight(6,' ');
					StringTM = StringTM.PadRight(254,' ');
					if (_drTM["COGNOME"].ToString().Trim() == string.Empty)
						StringTM=string.Empty;
				}
				else
				{
					StringTM = StringTM + _drTM["COD_FISC_P1"].ToString().PadRight(16,' ');
					StringTM = FillCharAligned(StringTM,' ',11,true);
					StringTM = StringTM + _drTM["COGNOME1"].ToString().PadRight(30,' ');
					StringTM = StringTM + _drTM["NOME1"].ToString().PadRight(20,' ');
					StringTM = StringTM + "02";
					StringTM = StringTM + _drTM["NATO_A1"].ToString().PadRight(35,' ').Substring(0,35);
					StringTM = StringTM + DeterminaData(_drTM["NATO_IL1"].ToString());                
					StringTM = StringTM + _drTM["SESSO1"].ToString().PadRight(1,' ');
					StringTM = StringTM + _drTM["CITTAD1"].ToString().PadRight(35,' ');
					StringTM = StringTM + " ".PadRight(10,' ');
					StringTM = StringTM + " ".PadRight(6,' ');
					StringTM = StringTM.PadRight(254,' ');
					if (_drTM["COGNOME1"].ToString().Trim() == string.Empty)
						StringTM=string.Empty;
				}
			}
			catch
			{
				StringTM = string.Empty;
			}	
			return StringTM;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="_drTM"></param>
		/// <param name="tipo"></param>
		/// <returns></returns>
		public string ExportIndSocioTM(DataRow _drTM,string tipo)
		{
			// Builds record 03 with address type 01 for a person partner: INDIRIZZO, a blank
			// number slot, NATO_A_RS as locality, CAP_RS, PROV_RS, TEL and FAX, or the columns
			// ending in 1 when tipo is not 'A'. There is no blank-address check, so a record comes
			// back whenever the columns exist.
			string StringTM =string.Empty;
			string sTmp = string.Empty;
			string sTmp1 = string.Empty;

			try
			{
				StringTM = "2";
				if (tipo== "A")
				{
						StringTM = StringTM + _drTM["COD_FISC_P"].ToString().PadRight(16,' ');
						StringTM = FillCharAligned(StringTM,' ',11,true);
						StringTM = StringTM + _drTM["COGNOME"].ToString().PadRight(30,' ');
						StringTM = StringTM + _drTM["NOME"].ToString().PadRight(20,' ');
						StringTM = StringTM + "03";
						StringTM = StringTM + "01";
						StringTM = StringTM + _drTM["INDIRIZZO"].ToString().PadRight(28,' ').Substring(0,28);
						StringTM = StringTM + " ".PadRight(7,' ');
						StringTM = StringTM + _drTM["NATO_A_RS"].ToString().PadRight(35,' ').Substring(0,35);
						StringTM = StringTM + _drTM["CAP_RS"].ToString().Trim().PadLeft(5,'0');
						StringTM = StringTM + _drTM["PROV_RS"].ToString().Trim().PadRight(2,' ');
						StringTM = StringTM + _drTM["TEL"].ToString().PadRight(20,' ');
						StringTM = StringTM + _drTM["FAX"].ToString().PadRight(20,' ');
						StringTM = StringTM + " ".PadRight(20,' ');
						StringTM = StringTM.PadRight(254,' ');
				}
				else
				{

					StringTM = StringTM + _drTM["COD_FISC_P1"].ToString().PadRight(16,' ');
					StringTM = FillCharAligned(StringTM,' ',11,true);
					StringTM = StringTM + _drTM["COGNOME1"].ToString().PadRight(30,' ');
					StringTM = StringTM + _drTM["NOME1"].ToString().PadRight(20,' ');
					StringTM = StringTM + "03";
					StringTM = StringTM + "01";
					StringTM = StringTM + _drTM["INDIRIZZO1"].ToString().PadRight(28,' ').Substring(0,28);
					StringTM = StringTM + " ".PadRight(7,' ');
					StringTM = StringTM + _drTM["NATO_A_RS1"].ToString().PadRight(35,' ').Substring(0,35);
					StringTM = StringTM + _drTM["CAP_RS1"].ToString().Trim().PadLeft(5,'0');
					StringTM = StringTM + _drTM["PROV_RS1"].ToString().Trim().PadRight(2,' ');
					StringTM = StringTM + _drTM["TEL1"].ToString().PadRight(20,' ');
					StringTM = StringTM + _drTM["FAX1"].ToString().PadRight(20,' ');
					StringTM = StringTM + " ".PadRight(20,' ');
					StringTM = StringTM.PadRight(254,' ');
				}
			}
			catch
			{
				StringTM = string.Empty;
			}	
			return StringTM;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="_drTM"></param>
		/// <returns></returns>
		public string ExportAnagSocioTMG(DataRow _drTM,string tipo)
		{
			// Builds a kind-1 identity record for a TM partner: tipo 'A' gives COD_FISC_S,
			// PART_IVA and DENOM; any other tipo gives COD_FISC_P1, a blank VAT slot and DENOM1.
			// Then 01, S and a blank six-character code, padded to 254, with no skip check.
			string StringTM =string.Empty;

			try
			{
				StringTM = "1";
				if (tipo== "A")
				{
					StringTM = StringTM + _drTM["COD_FISC_S"].ToString().PadRight(16,' ');
					    StringTM = StringTM + _drTM["PART_IVA"].ToString().PadRight(11,' ');
					StringTM = StringTM + _drTM["DENOM"].ToString().PadRight(50,' ').Substring(0,50);
					StringTM = StringTM + "01";
					StringTM = StringTM + "S";
					StringTM = StringTM + " ".PadRight(6,' ');
					StringTM = StringTM.PadRight(254,' ');
				}
				else
				{

					StringTM = StringTM + _drTM["COD_FISC_P1"].ToString().PadRight(16,' ');
					StringTM = FillCharAligned(StringTM,' ',11,true);
					StringTM = StringTM + _drTM["DENOM1"].ToString().PadRight(50,' ').Substring(0,50);
					StringTM = StringTM + "01";
					StringTM = StringTM + "S";
					StringTM = StringTM + " ".PadRight(6,' ');
					StringTM = StringTM.PadRight(254,' ');
				}
			}
			catch
			{
				StringTM = string.Empty;
			}	
			return StringTM;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="_drTM"></param>
		/// <param name="tipo"></param>
		/// <returns></returns>
		public string ExportIndSocioTMG(DataRow _drTM,string tipo)
		{
			// Builds record 03 with address type 01 for a partner with the kind-1 identity of
			// ExportAnagSocioTMG in front and the address slots of ExportIndSocioTM; here the
			// locality is padded to 35 but not cut.
			string StringTM =string.Empty;
			string sTmp = string.Empty;
			string sTmp1 = string.Empty;

			try
			{
				StringTM = "1";
				if (tipo== "A")
				{
						StringTM = StringTM + _drTM["COD_FISC_S"].ToString().PadRight(16,' ');
					    StringTM = StringTM + _drTM["PART_IVA"].ToString().PadRight(11,' ');
					StringTM = StringTM + _drTM["DENOM"].ToString().PadRight(50,' ').Substring(0,50);
					StringTM = StringTM + "03";
					StringTM = StringTM + "01";
					StringTM = StringTM + _drTM["INDIRIZZO"].ToString().PadRight(28,' ').Substring(0,28);
					StringTM = StringTM + " ".PadRight(7,' ');
					StringTM = StringTM + _drTM["NATO_A_RS"].ToString().PadRight(35,' ');
					StringTM = StringTM + _drTM["CAP_RS"].ToString().Trim().PadLeft(5,'0');
					StringTM = StringTM + _drTM["PROV_RS"].ToString().Trim().PadRight(2,' ');
					StringTM = StringTM + _drTM["TEL"].ToString().PadRight(20,' ');
					StringTM = StringTM + _drTM["FAX"].ToString().PadRight(20,' ');
					StringTM = StringTM + " ".PadRight(20,' ');
					StringTM = StringTM.PadRight(254,' ');
				}
				else
				{

					StringTM = StringTM + _drTM["COD_FISC_P1"].ToString().PadRight(16,' ');
					StringTM = FillCharAligned(StringTM,' ',11,true);
					StringTM = StringTM + _drTM["DENOM1"].ToString().PadRight(50,' ').Substring(0,50);
					StringTM = StringTM + "03";
					StringTM = StringTM + "01";
					StringTM = StringTM + _drTM["INDIRIZZO1"].ToString().PadRight(28,' ').Substring(0,28);
					StringTM = StringTM + " ".PadRight(7,' ');
					StringTM = StringTM + _drTM["NATO_A_RS1"].ToString().PadRight(35,' ');
					StringTM = StringTM + _drTM["CAP_RS1"].ToString().Trim().PadLeft(5,'0');
					StringTM = StringTM + _drTM["PROV_RS1"].ToString().Trim().PadRight(2,' ');
					StringTM = StringTM + _drTM["TEL1"].ToString().PadRight(20,' ');
					StringTM = StringTM + _drTM["FAX1"].ToString().PadRight(20,' ');
					StringTM = StringTM + " ".PadRight(20,' ');
					StringTM = StringTM.PadRight(254,' ');
				}
			}
			catch
			{
				StringTM = string.Empty;
			}	
			return StringTM;
		}
	}
}
