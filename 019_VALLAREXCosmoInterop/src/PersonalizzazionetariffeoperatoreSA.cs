/*
 * Serializable record mixing two plain string properties, IdStudio and Username, with seven
 * properties backed by NullableInt, NullableDecimal and NullableDatetime wrappers. The string
 * fields start null, while each wrapper is created inline so its Get and Set can be called on a
 * new object. Unlike PersonalizzazionetariffeclienteSA, it has Livello and the two strings but no
 * IdCliente, IdAnagrafica or AddebitoCliente. PersTarOpeSA pairs one instance with a
 * TypeOperationImportExportDs value.
 */
using System;
using VALLAREX.Cosmo.Interop.Plugins;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class PersonalizzazionetariffeoperatoreSA
    {
        #region PROPERTIES

        public int? Id
        {
            get { return _id.Get(); }
            set { _id.Set( value); }
        }

        /// <summary>
        /// IdStudio is a string, although its name starts with Id like the int keys. It is stored
        /// as given, with no parsing.
        /// </summary>
        public string IdStudio
        {
            get { return _idstudio; }
            set { _idstudio = value; }
        }

        public string Username
        {
            get { return _username; }
            set { _username = value; }
        }

        public int? IdPrestazione
        {
            get 
            {
                return _idprestazione.Get();
            }
            set 
            {
                _idprestazione.Set( value);
            }
        }

        public decimal? Sconto
        {
            get 
            { 
                return _sconto.Get(); 
            }
            set 
            { 
                _sconto.Set( value); 
            }
        }

        /// <summary>
        /// Sconto and PrezzoImporto are separate wrappers with no rule tying them together, so
        /// both, one or neither may be set.
        /// </summary>
        public decimal? PrezzoImporto
        {
            get 
            { 
                return _prezzoimporto.Get();
            }
            set 
            {
                _prezzoimporto.Set( value);
            }
        }

        public DateTime? Datainiziovalidita
        {
            get 
            { 
                return _datainiziovalidita.Get(); 
            }
            set 
            {
                _datainiziovalidita.Set( value);
            }
        }

        public DateTime? Datafinevalidita
        {
            get { return _datafinevalidita.Get(); }
            set { _datafinevalidita.Set( value); }
        }

        /// <summary>
        /// Livello matches the int Livello on LivelloPrezzoSA and LivelloScontoSA in type only;
        /// nothing here links them.
        /// </summary>
        public int? Livello
        {
            get
            {
                return _livello.Get();
            }
            set
            {
                _livello.Set( value);
            }
        }

        #endregion
        #region MEMBERS
        private NullableInt _id = new NullableInt();
        private string _idstudio;
        private string _username;
        private NullableInt _idprestazione = new NullableInt();
        private NullableDecimal _sconto = new NullableDecimal();
        private NullableDecimal _prezzoimporto = new NullableDecimal();
        private NullableDatetime _datainiziovalidita = new NullableDatetime();
        private NullableDatetime _datafinevalidita = new NullableDatetime();
        private NullableInt _livello = new NullableInt();

        #endregion
    }
}
