/*
 * Models a step with a number, description, activity id, program path and parameters, plus a typed
 * list of steps built on CollectionBase. Clone copies every field into a new Fase; the fields are
 * an int and strings, so the copy shares nothing that can change. FaseCollection forwards to the
 * inner list and casts on read, and Move relocates an item by removing it and inserting it again.
 */
using System;
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Summary description for Fase.
    /// </summary>
    [Serializable]
    public class Fase : ICloneable
    {
        private int _passo;
        public int Passo
        {
            get { return _passo; }
            set { _passo = value; }
        }

        private string _descrizione = String.Empty;
        public string Descrizione
        {
            get { return _descrizione; }
            set { _descrizione = value; }
        }

        private string _idattivita = String.Empty;
        public string IdAttivita
        {
            get { return _idattivita; }
            set { _idattivita = value; }
        }

        private string _pathprogramma = String.Empty;
        public string Pathprogramma
        {
            get { return _pathprogramma; }
            set { _pathprogramma = value; }
        }

        private string _parametri = String.Empty;
        public string Parametri
        {
            get { return _parametri; }
            set { _parametri = value; }
        }

        /// <summary>
        /// Returns every field to the value a new Fase has.
        /// </summary>
        public void Reset()
        {
            _passo = 0;
            _passo = 0;
            _descrizione = "";
            _idattivita = "";
            _pathprogramma = "";
            _parametri = "";
        }

        /// <summary>
        /// Also reached through ICloneable. FaseIstanza hides this method with its own Clone, so on
        /// a FaseIstanza held as a Fase this returns a plain Fase with only the base fields.
        /// </summary>
        public Object Clone()
        {
            Fase fase = new Fase();
            fase._passo = _passo;
            fase._descrizione = _descrizione;
            fase._idattivita = _idattivita;
            fase._pathprogramma = _pathprogramma;
            fase._parametri = _parametri;

            return fase;
        }
    }

    /// <summary>
    /// Summary description for FaseCollection.
    /// </summary>
    [Serializable]
    public class FaseCollection : CollectionBase
    {
        public Fase this[int pIndex]
        {
            get { return (Fase)List[pIndex]; }
        }

        /// <summary>
        /// Returns the same instance it stored, not a copy.
        /// </summary>
        public Fase Add(Fase pFase)
        {
            List.Add(pFase);
            return pFase;
        }

        /// <summary>
        /// Counts every element, nulls included; a null array throws NullReferenceException in the
        /// foreach.
        /// </summary>
        public Int32 AddRange(Fase[] pFase)
        {
            Int32 count = 0;
            foreach (Fase fase in pFase)
            {
                Add(fase);
                count++;
            }
            return count;
        }

        public void Insert(int pIndex, Fase pFase)
        {
            List.Insert(pIndex, pFase);
        }

        /// <summary>
        /// The destination index applies to the list after removal. Example: [A, B, C] with Move(0,
        /// 2) removes A, leaving [B, C], and inserts at 2, giving [B, C, A]; Move(0, 3) fails
        /// because only two items remain. Remove matches by Equals, which Fase does not override,
        /// so if the same instance also sits earlier in the list, that earlier occurrence is
        /// removed instead.
        /// </summary>
        public void Move(int pIndexSor, int pIndexDest)
        {
            Fase mf = new Fase();
            mf = (Fase)List[pIndexSor];
            Remove(mf);
            Insert(pIndexDest, mf);
            mf = null;
        }

        public void Remove(Fase pFase)
        {
            List.Remove(pFase);
        }

        public Boolean Contains(Fase pFase)
        {
            return List.Contains(pFase);
        }

        public Int32 IndexOf(Fase pFase)
        {
            return List.IndexOf(pFase);
        }
    }
}
