/*
 * Extends Fase with a state id, studio id, user name and planned and actual start and end times,
 * storing each time as Int64 ticks and converting in its properties. Reset and Clone are hidden
 * with new, not overridden, so the version that runs depends on the static type of the reference.
 * The class lists ICloneable again, so a call through ICloneable maps to this Clone and returns a
 * FaseIstanza. A call on a reference typed Fase runs Fase.Clone and returns a Fase without the
 * extra fields. FaseIstanzaCollection repeats FaseCollection's behaviour for this type.
 */
using System;
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Summary description for FaseIstanza.
    /// </summary>
    [Serializable]
    public class FaseIstanza : Fase, ICloneable
    {
        private string _idStudio = String.Empty;
        private string _username = String.Empty;
        /// <summary>
        /// Has no initializer, so it is null on a new instance but "" after Reset.
        /// </summary>
        private string _idStato;
        /// <summary>
        /// Zero ticks on a new instance, which the properties read as 1 January of year 1; Reset
        /// writes that same value.
        /// </summary>
        private Int64 _dataInizioPrevista;
        private Int64 _dataFinePrevista;
        private Int64 _dataInizioEffettiva;
        private Int64 _dataFineEffettiva;

        public string idStato
        {
            get { return _idStato; }
            set { _idStato = value; }
        }

        /// <summary>
        /// The getter rebuilds a DateTime from ticks, so Kind comes back Unspecified whatever Kind
        /// was set.
        /// </summary>
        public DateTime DataInizioPrevista
        {
            get { return new DateTime(_dataInizioPrevista); }
            set { _dataInizioPrevista = value.Ticks; }
        }

        public DateTime DataFinePrevista
        {
            get { return new DateTime(_dataFinePrevista); }
            set { _dataFinePrevista = value.Ticks; }
        }

        public DateTime DataInizioEffettiva
        {
            get { return new DateTime(_dataInizioEffettiva); }
            set { _dataInizioEffettiva = value.Ticks; }
        }

        public DateTime DataFineEffettiva
        {
            get { return new DateTime(_dataFineEffettiva); }
            set { _dataFineEffettiva = value.Ticks; }
        }

        public string idStudio
        {
            get { return _idStudio; }
            set { _idStudio = value; }
        }

        public string username
        {
            get { return _username; }
            set { _username = value; }
        }

        /// <summary>
        /// Runs only through a FaseIstanza reference; through a Fase reference the base Reset runs
        /// and leaves the extra fields as they were.
        /// </summary>
        public new void Reset()
        {
            Passo = 0;
            Descrizione = "";
            IdAttivita = "";
            Pathprogramma = "";
            Parametri = "";
            _idStato = "";
            _dataInizioPrevista = new DateTime(1, 1, 1).Ticks;
            _dataFinePrevista = new DateTime(1, 1, 1).Ticks;
            _dataInizioEffettiva = new DateTime(1, 1, 1).Ticks;
            _dataFineEffettiva = new DateTime(1, 1, 1).Ticks;
            _idStudio = "";
            _username = "";
        }

        /// <summary>
        /// Copies the base fields through their properties and the extra fields directly; all
        /// values are strings or Int64, so the copy shares nothing that can change.
        /// </summary>
        public new Object Clone()
        {
            FaseIstanza fise = new FaseIstanza();
            fise.Passo = Passo;
            fise.Descrizione = Descrizione;
            fise.IdAttivita = IdAttivita;
            fise.Pathprogramma = Pathprogramma;
            fise.Parametri = Parametri;

            fise._idStato = _idStato;
            fise._dataInizioPrevista = _dataInizioPrevista;
            fise._dataFinePrevista = _dataFinePrevista;
            fise._dataInizioEffettiva = _dataInizioEffettiva;
            fise._dataFineEffettiva = _dataFineEffettiva;
            fise._idStudio = _idStudio;
            fise._username = _username;

            return fise;
        }
    }

    /// <summary>
    /// Summary description for FaseIstanzaCollection.
    /// </summary>
    [Serializable]
    public class FaseIstanzaCollection : CollectionBase
    {
        public FaseIstanza this[int pIndex]
        {
            get { return (FaseIstanza)List[pIndex]; }
        }

        public FaseIstanza Add(FaseIstanza pFase)
        {
            List.Add(pFase);
            return pFase;
        }

        public Int32 AddRange(FaseIstanza[] pFase)
        {
            Int32 count = 0;
            foreach (FaseIstanza fase in pFase)
            {
                Add(fase);
                count++;
            }
            return count;
        }

        public void Insert(int pIndex, FaseIstanza pFase)
        {
            List.Insert(pIndex, pFase);
        }

        /// <summary>
        /// Follows the same remove-then-insert rule as FaseCollection.Move: the destination index
        /// counts positions after the item has been taken out.
        /// </summary>
        public void Move(int pIndexSor, int pIndexDest)
        {
            FaseIstanza mf = new FaseIstanza();
            mf = (FaseIstanza)List[pIndexSor];
            Remove(mf);
            Insert(pIndexDest, mf);
            mf = null;
        }

        public void Remove(FaseIstanza pFase)
        {
            List.Remove(pFase);
        }

        public Boolean Contains(FaseIstanza pFase)
        {
            return List.Contains(pFase);
        }

        public Int32 IndexOf(FaseIstanza pFase)
        {
            return List.IndexOf(pFase);
        }
    }
}
