/*
 * Holds a set of parameters and tracks, for each one, whether it has been changed since the last
 * reset. Each value lives in a private field paired with a Boolean flag. A property setter stores
 * a new value and raises the flag only when the value differs from the stored one. Reset lowers
 * every flag without touching the values, and Clone copies the values into a fresh instance whose
 * flags all start false.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable()]
    public class CAsParam : ICloneable
    {
        #region Variabli locali
        /// <summary>
        /// Each value field is followed by its flag field, and the flag starts false because a new
        /// instance has set nothing yet.
        /// </summary>
        private string _pathScambio;
        private Boolean _pathScambioChanged;
        private string _pathComped;
        private Boolean _pathCompedChanged;
        private Boolean _avvisoScadenze;
        private Boolean _avvisoScadenzeChanged;
        private Int32 _ggAvvisoScadenze;
        private Boolean _ggAvvisoScadenzeChanged;
        private Int32 _idSupporto;
        private Boolean _idSupportoChanged;
        private Int32 _maxDimVol;
        private Boolean _maxDimVolChanged;
        private Int32 _idResp;
        private Boolean _idRespChanged;
        private Int32 _idOperatore;
        private Boolean _idOperatoreChanged;
        #endregion

        #region Proprietà

        /// <summary>
        /// The comparison uses string value equality, so assigning an equal string, or null when
        /// the field is already null, leaves the flag untouched.
        /// </summary>
        public string PathScambio
        {
            get { return _pathScambio; }
            set
            {
                if (value != _pathScambio)
                {
                    _pathScambio = value;
                    // The flag stays true until Reset, even if a later assignment restores the old
                    // value.
                    _pathScambioChanged = true;
                }
            }
        }
        /// <summary>
        /// Read-only, so the only ways to clear it are Reset or taking a Clone.
        /// </summary>
        public Boolean PathScambioChanged
        {
            get { return _pathScambioChanged; }
        }

        public string PathComped
        {
            get { return _pathComped; }
            set
            {
                if (value != _pathComped)
                {
                    _pathComped = value;
                    _pathCompedChanged = true;
                }
            }
        }
        public Boolean PathCompedChanged
        {
            get { return _pathCompedChanged; }
        }

        /// <summary>
        /// Same pattern as the string properties: assigning the current Boolean again does not mark
        /// it changed.
        /// </summary>
        public Boolean AvvisoScadenze
        {
            get { return _avvisoScadenze; }
            set
            {
                if (value != _avvisoScadenze)
                {
                    _avvisoScadenze = value;
                    _avvisoScadenzeChanged = true;
                }
            }
        }

        public Boolean AvvisoScadenzeChanged
        {
            get { return _avvisoScadenzeChanged; }
        }

        /// <summary>
        /// No range check is made, so zero and negative day counts are stored as given.
        /// </summary>
        public Int32 GGAvvisoScadenze
        {
            get { return _ggAvvisoScadenze; }
            set
            {
                if (value != _ggAvvisoScadenze)
                {
                    _ggAvvisoScadenze = value;
                    _ggAvvisoScadenzeChanged = true;
                }
            }
        }

        public Boolean GGAvvisoScadenzeChanged
        {
            get { return _ggAvvisoScadenzeChanged; }
        }

        public Int32 IdSupporto
        {
            get { return _idSupporto; }
            set
            {
                if (value != _idSupporto)
                {
                    _idSupporto = value;

                    _idSupportoChanged = true;
                }
            }
        }

        public Boolean IdSupportoChanged
        {
            get { return _idSupportoChanged; }
        }

        /// <summary>
        /// Any Int32 is accepted as is, and the flag rises on every distinct value.
        /// </summary>
        public Int32 MaxDimVol
        {
            get { return _maxDimVol; }
            set
            {
                if (value != _maxDimVol)
                {
                    _maxDimVol = value;
                    _maxDimVolChanged = true;
                }
            }
        }

        public Boolean MaxDimVolChanged
        {
            get { return _maxDimVolChanged; }
        }

        public Int32 IdResp
        {
            get { return _idResp; }
            set
            {
                if (value != _idResp)
                {
                    _idResp = value;
                    _idRespChanged = true;
                }
            }
        }

        public Boolean IdRespChanged
        {
            get { return _idRespChanged; }
        }

        public Int32 IdOperatore
        {
            get { return _idOperatore; }
            set
            {
                if (value != _idOperatore)
                {
                    _idOperatore = value;
                    _idOperatoreChanged = true;
                }
            }
        }

        public Boolean IdOperatoreChanged
        {
            get { return _idOperatoreChanged; }
        }
        #endregion

        #region Funzioni Private
        /// <summary>
        /// Lowers all eight flags and keeps the current values, so afterwards the object reports no
        /// changes until a setter stores a different value.
        /// </summary>
        public void Reset()
        {
            _pathScambioChanged = false;
            _pathCompedChanged = false;
            _avvisoScadenzeChanged = false;
            _ggAvvisoScadenzeChanged = false;
            _idSupportoChanged = false;
            _maxDimVolChanged = false;

            _idRespChanged = false;
            _idOperatoreChanged = false;
        }
        #endregion

        #region Interfaccia ICloneable

        /// <summary>
        /// Copies only the eight value fields through the backing fields, bypassing the setters, so
        /// no flag is raised.
        /// </summary>
        public object Clone()
        {
            // The new instance starts with every flag false, so a clone of a modified object
            // reports no changes regardless of the source's flags.
            CAsParam obj = new CAsParam();
            obj._pathScambio = this._pathScambio;
            obj._pathComped = this._pathComped;
            obj._avvisoScadenze = this._avvisoScadenze;
            obj._ggAvvisoScadenze = this._ggAvvisoScadenze;
            obj._idSupporto = this._idSupporto;
            obj._maxDimVol = this._maxDimVol;

            obj._idResp = this._idResp;
            obj._idOperatore = this._idOperatore;
              
            return obj;
        }

        #endregion
    }
}
