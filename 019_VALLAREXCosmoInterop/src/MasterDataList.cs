/*
 * Holds MasterData records in an untyped ArrayList and converts them to and from ADO.NET tables.
 * CreateNew maps one DataRow to a MasterData by the column-name constants, and GetTable plus
 * AddRow do the reverse; GetDataSet and GetAsTable are built on those two. Every lookup scans the
 * list in order and casts each item to MasterData, so the list must hold only MasterData objects
 * or the loops throw InvalidCastException. The subject-type value given to the constructor decides
 * which table GetDataSet puts each record into.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable()]
    public class MasterDataList : ArrayList
    {
        public const string ANAG_NOTCLASSIFIED = "NC";
        /// <summary>
        /// TIPO through DATAFINE are the column names that CreateNew reads and that GetTable and
        /// AddRow write, so changing one affects both directions.
        /// </summary>
        public const string TIPO = "tipo";
        public const string DETTAGLIOTIPO = "dettagliotipo";
        public const string CODICE = "codice";
        public const string DENOMINAZIONE = "ragsoc";
        public const string DENOMINAZIONE2 = "denominazione2";
        public const string CODFIS = "codfis";
        public const string PIVA = "piva";
        public const string COGNOME = "cognome";
        public const string NOME = "nome";
        public const string DATAINIZIO = "datainiziovalidita";
        public const string DATAFINE = "datafinevalidita";
        private string _physicalPersonSubjectType = "2";
        /// <summary>
        /// GetDataSet compares each record's SubjectType only with _physicalPersonSubjectType,
        /// which defaults to "2" unless the one-argument constructor replaces it; records that do
        /// not match go to the other table whatever this value is.
        /// </summary>
        private string _otherSubjectType = "1";

        public MasterDataList()
            : base()
        {
        }
        public MasterDataList(string pPhysicalPersonSubject)
            : base()
        {
            _physicalPersonSubjectType = pPhysicalPersonSubject;
        }

        public string PhysicalPersonSubjectType
        {
            get
            {
                return _physicalPersonSubjectType;
            }
        }
        public string OtherSubjectType
        {
            get
            {
                return _otherSubjectType;
            }
        }

        /// <summary>
        /// Returns a plain ArrayList, not a MasterDataList, so the lookups and GetDataSet are not
        /// available on the result. An empty table gives an empty list, and a row that CreateNew
        /// cannot read aborts the whole conversion.
        /// </summary>
        public static ICollection CreateNewFromTable(DataTable t)
        {
            ArrayList myColl = new ArrayList();
            foreach (DataRow r in t.Rows)
            {
                myColl.Add(CreateNew(r));
            }
            return myColl;
        }

        public static MasterData CreateNew(DataRow r)
        {
            MasterData md = new MasterData();
            // codice, tipo and dettagliotipo are read with no Contains or DBNull check, so these
            // columns must exist and hold strings, or the indexer or the cast throws.
            md.MnemonicCode = (string) r[CODICE];
            md.SubjectType = (string) r[TIPO];
            md.SubjectTypeDetail = (string) r[DETTAGLIOTIPO];

            // For the optional columns, a missing column or a DBNull value leaves the property at
            // its default. The name fields are trimmed, while codfis and piva are copied as
            // stored.
            if (r.Table.Columns.Contains(DENOMINAZIONE) && (r[DENOMINAZIONE] != System.DBNull.Value))
                md.Denominazione = ((string)r[DENOMINAZIONE]).Trim();

            if (r.Table.Columns.Contains(DENOMINAZIONE2) && (r[DENOMINAZIONE2] != System.DBNull.Value))
                md.Denominazione2 = ((string)r[DENOMINAZIONE2]).Trim();

            // codfis may be DBNull, but unlike the optional columns it must be present in the
            // table.
            if (r[CODFIS] != System.DBNull.Value)
                md.FiscalCode = (string)r[CODFIS];

            if (r.Table.Columns.Contains(PIVA) && (r[PIVA] != System.DBNull.Value))
                md.Vat = (string)r[PIVA];

            if (r.Table.Columns.Contains(COGNOME) && (r[COGNOME] != System.DBNull.Value))
                md.Surname = ((string)r[COGNOME]).Trim();

            if (r.Table.Columns.Contains(NOME) && (r[NOME] != System.DBNull.Value))
                md.Name = ((string)r[NOME]).Trim();

            if (r.Table.Columns.Contains(DATAINIZIO) && (r[DATAINIZIO] != System.DBNull.Value))
                md.DataInizioValidita = (DateTime)r[DATAINIZIO];

            if (r.Table.Columns.Contains(DATAFINE) && (r[DATAFINE] != System.DBNull.Value))
                md.DataFineValidita = (DateTime)r[DATAFINE];
            
            return md;
        }

        /// <summary>
        /// Uses the same matching as FindAll, then keeps only the records for which IsValidAt
        /// returns true for today's local date at midnight (DateTime.Now.Date). An empty result is
        /// an empty list, never null.
        /// </summary>
        public ArrayList Find(string pCode, string pSubjectType)
        {
            ArrayList ris = new ArrayList();
            ArrayList l = this.FindAll(pCode, pSubjectType);

            DateTime today = DateTime.Now.Date;

            foreach(MasterData m in l)
            {
                if(m.IsValidAt(today))
                {
                    ris.Add(m);
                }
            }
            return ris;
        }

        /// <summary>
        /// The code match is exact, case-sensitive string equality, and a null or empty
        /// pSubjectType turns off the subject-type filter. Example: FindAll("A01", null) returns
        /// every "A01" record, and FindAll("A01", "1") returns only those whose SubjectType is "1".
        /// </summary>
        public ArrayList FindAll(string pCode, string pSubjectType)
        {
            ArrayList ris = new ArrayList();

            foreach (MasterData m in this)
            {
                if (m.MnemonicCode == pCode)
                {
                    if (string.IsNullOrEmpty(pSubjectType) == false)
                    {
                        if (m.SubjectType == pSubjectType)
                        {
                            ris.Add(m);
                        }
                    }
                    else
                    {
                        ris.Add(m);
                    }
                }
            }
            return ris;
        }


        /// <summary>
        /// Returns the first record whose SubjectTypeAndCode equals the argument after both sides
        /// are trimmed, or null when none matches. A null argument, or a record with a null
        /// SubjectTypeAndCode, throws NullReferenceException as soon as one record is compared.
        /// </summary>
        public MasterData FindBySubjectTypeAndCode( string subjectTypeAndCode)
        {
            int count = 0;

            bool found = false;

            // count stops moving at the match, so base[count] after the loop is the matching
            // record.
            while ((count < base.Count) && (found == false))
            {
                MasterData m = (MasterData) base[count];
                if(m.SubjectTypeAndCode.Trim() == subjectTypeAndCode.Trim())
                {
                    found = true;
                }
                else
                {
                    count++;
                }
            }

            if (found == true)
                return (MasterData)base[count];

            return null;
        }

        /// <summary>
        /// Unlike FindBySubjectTypeAndCode, this compares the key without trimming, and the record
        /// must also pass IsValidAt(d). The first such record wins, and the result is null if none
        /// qualifies.
        /// </summary>
        public MasterData GetByValidity(string subjectTypeAndeCode, DateTime d)
        {
            MasterData m = null;
            foreach (MasterData md in this)
            {
                if (md.SubjectTypeAndCode == subjectTypeAndeCode && md.IsValidAt(d))
                {
                    m = md;
                    break;
                }
            }
            return m;
        }

        /// <summary>
        /// Builds an empty table named "dt1" with eleven columns, all strings except the two
        /// validity dates, which are typed DateTime. CreateNew can read its rows back.
        /// </summary>
        public static DataTable GetTable()
        {
            DataTable dt1 = new DataTable("dt1");

            dt1.Columns.Add(TIPO, typeof(System.String));
            dt1.Columns.Add(DETTAGLIOTIPO, typeof(System.String));
            dt1.Columns.Add(CODICE, typeof(System.String));
            dt1.Columns.Add(DENOMINAZIONE, typeof(System.String));
            dt1.Columns.Add(DENOMINAZIONE2, typeof(System.String));
            dt1.Columns.Add(CODFIS, typeof(System.String));
            dt1.Columns.Add(PIVA, typeof(System.String));
            dt1.Columns.Add(COGNOME, typeof(System.String));
            dt1.Columns.Add(NOME, typeof(System.String));
            dt1.Columns.Add(DATAINIZIO, typeof(System.DateTime));
            dt1.Columns.Add(DATAFINE, typeof(System.DateTime));
            return dt1;
        }

        /// <summary>
        /// pTable must have the GetTable columns, or the indexer throws. A date that boxes to null
        /// is stored as DBNull.Value, so the DateTime columns never receive a null reference.
        /// </summary>
        public static void AddRow(DataTable pTable, MasterData pMasterData)
        {
            DataRow r = pTable.NewRow();
            r[TIPO] = pMasterData.SubjectType;
            r[DETTAGLIOTIPO] = pMasterData.SubjectTypeDetail;
            r[CODICE] = pMasterData.MnemonicCode;
            r[DENOMINAZIONE] = pMasterData.Denominazione;
            r[DENOMINAZIONE2] = pMasterData.Denominazione2;
            r[CODFIS] = pMasterData.FiscalCode;
            r[PIVA] = pMasterData.Vat;
            r[COGNOME] = pMasterData.Surname;
            r[NOME] = pMasterData.Name;
            r[DATAINIZIO] = (object)pMasterData.DataInizioValidita ?? DBNull.Value;
            r[DATAFINE] = (object)pMasterData.DataFineValidita ?? DBNull.Value;
            pTable.Rows.Add(r);
        }

        /// <summary>
        /// otherPerson keeps the name "dt1" and is added first, so it is Tables[0] and
        /// physicalPerson ("dt2") is Tables[1]. A record goes to dt2 only when its SubjectType
        /// exactly equals PhysicalPersonSubjectType; all others go to dt1.
        /// </summary>
        public DataSet GetDataSet()
        {
            DataSet ds = new DataSet();
            DataTable physicalPerson = MasterDataList.GetTable();
            DataTable otherPerson = MasterDataList.GetTable();
            physicalPerson.TableName = "dt2";
            ds.Tables.Add(otherPerson);
            ds.Tables.Add(physicalPerson);

            foreach (MasterData m in this)
            {
                if (m.SubjectType == this.PhysicalPersonSubjectType)
                {
                    MasterDataList.AddRow(physicalPerson, m);
                }
                else
                {
                   MasterDataList.AddRow(otherPerson, m);
                }
            }
            return ds;
        }
        /// <summary>
        /// Puts every record into a single "dt1" table regardless of subject type; despite its
        /// name, physicalPerson is not filtered.
        /// </summary>
        public DataTable GetAsTable()
        {
            DataTable physicalPerson = MasterDataList.GetTable();
            foreach (MasterData m in this)
            {
                MasterDataList.AddRow(physicalPerson, m);
            }
            return physicalPerson;
        }
    }
}
