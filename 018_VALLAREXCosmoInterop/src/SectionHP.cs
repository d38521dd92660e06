using System;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Summary description for SectionHP.
    /// Descrive una tab dell'user
    /// </summary>
    [Serializable()]
    public class SectionHP
    {
        #region Private
        private string _descr;
        private string _sname;
        private int _xValue, _yValue;
        private bool _visible;
        private int _id;
        private int _r, _g, _b;
        /// <summary>
        /// Logical resource file name, following the pattern given on Risorsa.
        /// </summary>
        private string _risorsa;
        private int _interval;
        // lista dei nomi interni di tutti i tabs
        private TABSectionList _tabnamelist;
        private bool _extended;
        #endregion
        #region Public

        public int Id
        {
            get { return this._id; }
            set { _id = value; }
        }

        /// <summary>
        /// Nome del file delle risorse compilate =<codazienda>_<lingua>.dll
        /// È un nome logico
        /// </summary>
        public string Risorsa
        {
            get { return _risorsa; }
            set { _risorsa = value; }
        }

        /// <summary>
        /// Nome della tab
        /// È un nome logico
        /// </summary>
        public string SectionName
        {
            get { return _sname; }
            set { _sname = value; }
        }

        /// <summary>
        /// Descrizione della tab
        /// È un nome logico
        /// </summary>
        public string Descrizione
        {
            get { return _descr; }
            set { _descr = value; }
        }
        /// <summary>
        /// Poszione dislay
        /// </summary>
        public int XValue
        {
            get { return _xValue; }
            set { _xValue = value; }
        }
        /// <summary>
        /// Paired with XValue as the display position of the tab.
        /// </summary>
        public int YValue
        {
            get { return _yValue; }
            set { _yValue = value; }
        }
        /// <summary>
        /// Colori nelle 3 componenti RGB
        /// </summary>
        public int R
        {
            get { return _r; }
            set { _r = value; }
        }

        public int B
        {
            get { return this._b; }
            set { _b = value; }
        }

        public int G
        {
            get { return this._g; }
            set { _g = value; }
        }
        /// <summary>
        /// Visualizzazione in tempo reale
        /// </summary>
        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; }
        }

        /// <summary>
        /// Linked objects visualizzate nella tab?
        /// </summary>
        public bool Extended
        {
            get { return _extended; }
            set { _extended = value; }
        }


        public TABSectionList TabNamelist
        {
            get { return _tabnamelist; }
            set { _tabnamelist = value; }
        }
        /// <summary>
        /// Intervallo delle letture di rccgb x la tab corrente in secondi
        /// </summary>

        public int NetUpReadDataInterval
        {
            get { return _interval; }
            set { _interval = value; }
        }
        #endregion
    }
}
