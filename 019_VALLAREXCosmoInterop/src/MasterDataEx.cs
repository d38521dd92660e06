/*
 * Extends MasterData with a subject's personal and registry details: optional keys and dates sit
 * in NullableInt and NullableDatetime wrappers exposed as int? and DateTime?, alongside a
 * processing status, a link to another IMasterDataEx record and an extended-property table.
 * UpdateFactListPositionGet finds this record's MasterDataId in the attached update-fact list and
 * reports where its entry sits. CopyTo copies a fixed set of interface properties between two
 * records, Clone builds an independent copy by serialization, and ToString appends this class's
 * section after the base text, nesting the linked record inside it.
 */
using System;
using System.Collections;

using System.Text;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class MasterDataEx : MasterData, IMasterDataEx
    {
        /// <summary>
        /// Each wrapper is created with the object, so the int? and DateTime? properties call Set
        /// and Get without a null check; setters pass the value, null included, to Set instead of
        /// replacing the wrapper.
        /// </summary>
        private NullableInt _id = new NullableInt();
        private NullableDatetime _birthDate = new NullableDatetime();
        private NullableInt _birthPlaceId = new NullableInt();
        private NullableInt _birthCountryId = new NullableInt();
        private string _emailaddress = null;
        /// <summary>
        /// Starts as an empty Appellation, but the AppellationComplete setter accepts any value,
        /// null included.
        /// </summary>
        private Appellation _appellationcomplete = new Appellation();
        private NullableInt _appellationId = new NullableInt();
        private NullableInt _citizenshipId = new NullableInt();
        private NullableInt _birthHamletId = new NullableInt();
        private string _sign = null;
        /// <summary>
        /// ToString descends into this linked record, and CopyTo copies the reference itself, so
        /// two records can end up sharing one linked object.
        /// </summary>
        private IMasterDataEx _linkedmasterdata = null;
        private IMasterDataEx _firstoccurrencemasterdata = null;
        private string _subjecttypeandcodeSaved;
        private string _birthHamletName;
        private bool _notcommercial = false;
        /// <summary>
        /// Protected and defaulted to unchanged, so a freshly built record counts as unmodified;
        /// SoggettoFatturante reads this field directly in its IsModified.
        /// </summary>
        protected StatusEnum _status = StatusEnum.unchanged;
        private NullableInt _naturagiuridicaid = new NullableInt();
        private string _nationality;

        protected string _group;

        private MasterData.GenderEnum _gender = GenderEnum.unspecified;

        /// <summary>
        /// Stays null until UpdateFactList is set, and UpdateFactListPositionGet reports notLoaded
        /// while it is null.
        /// </summary>
        private DataUpdateFactList _masterDataList = null;

        /// <summary>
        /// Created once and exposed only through a getter, so callers fill it in place; CopyTo does
        /// not carry it over.
        /// </summary>
        Hashtable _extendedProperties = new Hashtable(); //proprietà estese

        public string Group {
            get {
                return _group;
            }
            set {
                _group = value;
            }
        }

        /// <summary>
        /// Nazionalità
        /// </summary>
        public string Nationality {
            set { _nationality = value; }
            get { return _nationality; }
        }

        /// <summary>
        /// Cittadinanza
        /// </summary>
        public int? CitizenshipId
        {
            set { _citizenshipId.Set(value); }
            get { return _citizenshipId.Get(); }
        }

        /// <summary>
        /// Chiave del luogo di nascita
        /// </summary>
        public int? BirthHamletId
        {
            set { _birthHamletId.Set(value); }
            get { return _birthHamletId.Get(); }
        }

        /// <summary>
        /// Nome del luogo di nascita
        /// </summary>
        public string BirthHamletName
        {
            set { _birthHamletName = value; }
            get { return _birthHamletName; }
        }

        /// <summary>
        /// Sesso
        /// </summary>
        public Cosmo.Interop.MasterData.GenderEnum Gender
        {
            set { _gender = value; }
            get { return _gender; }
        }

        /// <summary>
        /// Chiave
        /// </summary>
        public int? MasterDataId
        {
            set { _id.Set(value); }
            get { return _id.Get(); }
        }

        /// <summary>
        /// subjectTypeAndCode del soggetto collegato salvato su db
        /// </summary>
        public string SubjectTypeAndCodeSaved
        {
            set { _subjecttypeandcodeSaved = value; }
            get { return _subjecttypeandcodeSaved; }
        }

        /// <summary>
        /// Indirizzo email
        /// </summary>
        public string EmailAddress
        {
            set { _emailaddress = value; }
            get { return _emailaddress; }
        }

        /// <summary>
        /// Data di nascita
        /// </summary>
        public DateTime? BirthDate
        {
            set { _birthDate.Set(value); }
            get { return _birthDate.Get(); }
        }

        /// <summary>
        /// Chiave della natura giuridica
        /// </summary>
        public int? NaturaGiuridicaId
        {
            set { _naturagiuridicaid.Set(value); }
            get { return _naturagiuridicaid.Get(); }
        }

        /// <summary>
        /// Chiave del paese di nascita
        /// </summary>
        public int? BirthCountryId
        {
            set { _birthCountryId.Set(value); }
            get { return _birthCountryId.Get(); }
        }

        /// <summary>
        /// Chiave del luogo di nascita
        /// </summary>
        public int? BirthPlaceId
        {
            set { _birthPlaceId.Set(value); }
            get { return _birthPlaceId.Get(); }
        }

        /// <summary>
        /// Read-only view of the inherited _validity object; CopyTo fills it in place through
        /// Initialize rather than replacing it.
        /// </summary>
        public ValidityRange ValidityRange
        {
            get { return _validity; }
        }

        /// <summary>
        /// MasterData collegato di cui fa parte
        /// </summary>
        public IMasterDataEx LinkedMasterData
        {
            set { _linkedmasterdata = value; }
            get { return _linkedmasterdata; }
        }

        /// <summary>
        /// Lista informazioni di aggiornamento fatti e provvedimenti
        /// </summary>
        public DataUpdateFactList UpdateFactList
        {
            // The list is stored by reference, not copied.
            set { _masterDataList = value; }
            get { return _masterDataList; }
        }

        /// <summary>
        /// Enumerazione delle posizioni di questa occorrenza del singolo soggetto all'interno della lista dei fatti e dei provvedimenti
        /// </summary>
        public enum UpdateFactListPostionEnum
        {
            /// <summary>
            /// notLoaded means no list or an empty one; unique, first, last and inner tell where
            /// this record's entry sits; undefined means the list has entries but none for this
            /// MasterDataId.
            /// </summary>
            notLoaded,
            unique,
            first,
            last,
            inner,
            undefined
        }

        /// <summary>
        /// Restituisce la posizione dell'elemento all'interno della lista
        /// </summary>
        public UpdateFactListPostionEnum UpdateFactListPositionGet()
        {
            UpdateFactListPostionEnum updateFactListPostion = UpdateFactListPostionEnum.notLoaded;

            // A non-empty list requires MasterDataId to have a value, because .Value on a null
            // int? throws InvalidOperationException.
            if ((_masterDataList != null) && (_masterDataList.Count > 0))
            {
                DataUpdateFactElement df = _masterDataList.FindById(MasterDataId.Value);
                if (df != null)
                {
                    // The single-entry test comes first, so a one-entry list gives unique rather
                    // than first. Example with three entries: a match at index 0 gives first, at
                    // index 2 last, at index 1 inner.
                    if (_masterDataList.Count == 1)
                    {
                        updateFactListPostion = UpdateFactListPostionEnum.unique;
                    }
                    else if (df == _masterDataList[0])
                    {
                        updateFactListPostion = UpdateFactListPostionEnum.first;
                    }
                    else if (df == _masterDataList[_masterDataList.Count - 1])
                    {
                        updateFactListPostion = UpdateFactListPostionEnum.last;
                    }
                    else
                    {
                        updateFactListPostion = UpdateFactListPostionEnum.inner;
                    }
                }
                else
                {
                    // Entries exist, but FindById returned null for this MasterDataId.
                    updateFactListPostion = UpdateFactListPostionEnum.undefined;
                }
            }

            return updateFactListPostion;

        }

        /// <summary>
        /// Sigla del professionista
        /// </summary>
        public string Sign
        {
            set { _sign = value; }
            get { return _sign; }
        }

        /// <summary>
        /// Store Id dell'appellativo
        /// </summary>
        public int? AppellationId
        {
            set { _appellationId.Set(value); }
            get { return _appellationId.Get(); }
        }

        /// <summary>
        /// Indica se il soggetto viene trattato come un soggetto professionista, riducendo le funzionalità non presenti per 
        /// soggetti non professionisti
        /// </summary>
        public bool NotCommercialEntity
        {
            set { _notcommercial = value; }
            get { return _notcommercial; }
        }

        /// <summary>
        /// Descrizione dell'appellativo
        /// </summary>
        public Appellation AppellationComplete
        {
            set { _appellationcomplete = value; }
            get { return _appellationcomplete; }
        }

        /// <summary>
        /// Restituisce o imposta l'indicatore di stato della riga di database
        /// </summary>
        public StatusEnum Status
        {
            // Any value is accepted; SoggettoFatturante.IsModified treats anything other than
            // undefined or unchanged as a change.
            set { _status = value; }
            get { return _status; }
        }

        #region ICloneable Members

        public object Clone()
        {
            // Serializes the whole reachable graph, including the linked record, update-fact list,
            // extended properties and inherited state, then deserializes it into a new object, so
            // the copy shares no references with this one; every object in that graph must be
            // serializable or Serialize throws.
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter ichkListingBifForm = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            System.IO.MemoryStream ibichkListingMemStream = new System.IO.MemoryStream();
            ichkListingBifForm.Serialize(ibichkListingMemStream, this);
            ibichkListingMemStream.Flush();
            ibichkListingMemStream.Position = 0;
            return (MasterDataEx)ichkListingBifForm.Deserialize(ibichkListingMemStream);
        }

        #endregion

        /// <summary>
        /// Copies only the properties listed below; Status, Group, Nationality, CitizenshipId,
        /// BirthHamletId, BirthHamletName, AppellationComplete, NotCommercialEntity, UpdateFactList
        /// and ExtendedProperties keep dest's values. Both arguments must be non-null, and dest's
        /// ValidityRange must already exist because it is filled in place.
        /// </summary>
        public static void CopyTo(IMasterDataEx source, IMasterDataEx dest)
        {
            dest.AppellationId = source.AppellationId;
            dest.BirthCountryId = source.BirthCountryId;
            dest.BirthDate = source.BirthDate;
            dest.BirthPlaceId = source.BirthPlaceId;
            dest.DataFineValidita = source.DataFineValidita;
            dest.DataInizioValidita = source.DataInizioValidita;
            dest.Denominazione = source.Denominazione;
            dest.Denominazione2 = source.Denominazione2;
            dest.EmailAddress = source.EmailAddress;
            dest.FiscalCode = source.FiscalCode;
            dest.Gender = source.Gender;
            dest.LinkedMasterDataSubjectTypeAndCode = source.LinkedMasterDataSubjectTypeAndCode;
            dest.LinkedMasterData = source.LinkedMasterData;
            dest.MasterDataId = source.MasterDataId;
            dest.MnemonicCode = source.MnemonicCode;
            dest.Name = source.Name;
            dest.NaturaGiuridicaId = source.NaturaGiuridicaId;
            dest.Sign = source.Sign;
            dest.SubjectType = source.SubjectType;
            dest.SubjectTypeAndCodeSaved = source.SubjectTypeAndCodeSaved;
            dest.SubjectTypeDetail = source.SubjectTypeDetail;
            dest.Surname = source.Surname;

            // ValidityRange has no setter, so dest's existing range is filled from source's range.
            dest.ValidityRange.Initialize(source.ValidityRange);

            dest.Vat = source.Vat;
        }

        public override string ToString()
        {
            // The base MasterData text comes first, then this class's section opens.
            StringBuilder sb = new StringBuilder(base.ToString());
            sb.Append(ToStringFormatter.ClassBegin("MasterDataEx"));
            sb.Append(ToStringFormatter.Item("MasterDataId", MasterDataId));
            sb.Append(ToStringFormatter.Item("BirthDate", BirthDate));
            sb.Append(ToStringFormatter.Item("BirthPlaceId", BirthPlaceId));
            // Male renders as M, female as F, and any other value, unspecified included, as an
            // empty string.
            string sesso = "";
            switch (Gender)
            {
                case GenderEnum.female:
                    sesso = @"F";
                    break;
                case GenderEnum.male:
                    sesso = @"M";
                    break;
                default:
                    break;
            }
            sb.Append(ToStringFormatter.Item("Gender", sesso));

            sb.Append(ToStringFormatter.Item("Status", Status));

            // A linked record is written as a nested section through its own ToString, which may
            // in turn include its own linked record.
            if (_linkedmasterdata != null)
            {
                sb.Append(ToStringFormatter.ClassBegin("Linkedmasterdata"));
                sb.Append(_linkedmasterdata.ToString());
                sb.Append(ToStringFormatter.ClassEnd());
            }

            sb.Append(ToStringFormatter.ClassEnd());
            return sb.ToString();
        }

        /// <summary>
        /// Proprietà estese del soggetto
        /// </summary>
        public Hashtable ExtendedProperties
        {
            // Returns the same table each time; entries added by callers persist on this object
            // and are carried along by Clone.
            get { return _extendedProperties; }
        }
    }
}
