/*
 * Holds one master-data search: a subject type, seven string conditions, an optional
 * IdNaturaGiuridica, a FieldConditionSum flag and an optional help query. The seven conditions are
 * created with the object and exposed read-only, so callers fill them in place instead of
 * replacing them. InitFromSubjectQuery copies another query into this shape field by field.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    // Master data query chunk.
    [Serializable]
    public class SubjectQuery : ISubjectQuery
    {
        private MasterDataQry.MasterDataTypeEnum _subjectType;
        public MasterDataQry.MasterDataTypeEnum SubjectTypeQry
        {
            get { return _subjectType; }

            set { _subjectType = value; }
        }

        /// <summary>
        /// Each condition object exists from construction, so a caller can set Code's value at once
        /// without a null check; there is no setter to swap it out.
        /// </summary>
        private SingleFieldQry _code = new SingleFieldQry();
        public SingleFieldQry Code
        {
            get { return _code; }
        }
        
        private SingleFieldQry _fiscalCode = new SingleFieldQry();
        public SingleFieldQry FiscalCode
        {
            get { return _fiscalCode; }
        }
        
        private SingleFieldQry _vatNumber = new SingleFieldQry();
        public SingleFieldQry VatNumber
        {
            get { return _vatNumber; }
        }
        
        private SingleFieldQry _name = new SingleFieldQry();
        public SingleFieldQry Name
        {
            get { return _name; }
        }

        private SingleFieldQry _surname = new SingleFieldQry();
        public SingleFieldQry Surname
        {
            get { return _surname; }
        }
        

        private SingleFieldQry _companyName = new SingleFieldQry();
        public SingleFieldQry CompanyName
        {
            get { return _companyName; }
        }

        private SingleFieldQry _denomination = new SingleFieldQry();
        public SingleFieldQry Denomination
        {
            get { return _denomination; }
        }

        /// <summary>
        /// The int? property reads and writes through this holder's Get and Set rather than through
        /// a plain field.
        /// </summary>
        private NullableInt _idNaturaGiuridica = new NullableInt();

        /// <summary>
        /// nullable
        /// </summary>
        public int? IdNaturaGiuridica
        {
            get
            {
                return _idNaturaGiuridica.Get();
            }
            set
            {
                _idNaturaGiuridica.Set(value);
            }
        }

        
        private bool _fieldConditionSum;
        
        public bool FieldConditionSum
        {
            get { return _fieldConditionSum; }
            set { _fieldConditionSum = value; }
        }
        
        
        /// <summary>
        /// Copies into this instance, using the static overload below.
        /// </summary>
        public void InitFromSubjectQuery(ISubjectQuery pQuery)
        {
            InitFromSubjectQuery(pQuery, this);
        }

        /// <summary>
        /// Does nothing if either side is null. Each destination condition is updated through its
        /// Init with the matching source condition, while the subject type and IdNaturaGiuridica
        /// are assigned directly. HelpQuery and FieldConditionSum are not copied.
        /// </summary>
        public static void InitFromSubjectQuery(ISubjectQuery pQuerySource, ISubjectQuery pQueryDest)
        {
            if((pQuerySource!=null) && (pQueryDest!=null))
            {
                pQueryDest.Code.Init(pQuerySource.Code);
                pQueryDest.CompanyName.Init(pQuerySource.CompanyName);
                pQueryDest.SubjectTypeQry = pQuerySource.SubjectTypeQry;
                pQueryDest.FiscalCode.Init(pQuerySource.FiscalCode);
                pQueryDest.Name.Init(pQuerySource.Name);
                pQueryDest.Surname.Init(pQuerySource.Surname);
                pQueryDest.VatNumber.Init(pQuerySource.VatNumber);
                pQueryDest.Denomination.Init(pQuerySource.Denomination);
                pQueryDest.IdNaturaGiuridica = pQuerySource.IdNaturaGiuridica;
            }
        }

        private HelpQueryClass _helpQuery;
        
        public HelpQueryClass HelpQuery
        {
            get { return _helpQuery; }
            set { _helpQuery = value; }
        }
            
        /// <summary>
        /// The values are fixed from 1 to 7, so 0 is not a member and any stored or compared number
        /// stays the same if members are reordered.
        /// </summary>
        public enum HelpQueryClassFieldEnum
        {
            /// <summary>
            /// Campo
            /// </summary>
            code = 1,

            /// <summary>
            /// Campo
            /// </summary>
            fiscalCode = 2,

            /// <summary>
            /// Campo
            /// </summary>
            vatNumber = 3,

            /// <summary>
            /// Campo
            /// </summary>
            name = 4,

            /// <summary>
            /// Campo
            /// </summary>
            surname = 5,

            /// <summary>
            /// Campo
            /// </summary>
            companyName = 6,
            
            /// <summary>
            /// Campo
            /// </summary>
            denomination = 7
        }
    }

}
