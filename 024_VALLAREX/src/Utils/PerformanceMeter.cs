using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace VALLAREX.Utils
{
    /// <summary>
    /// Classe de mesure de temps utilisée pour mesurer les performances
    /// </summary>
    public class PerformanceMeter
    {

        /// <summary>
        /// Item de la mesure
        /// </summary>
        [Serializable]
        public class Item
        {
            /// <summary>
            /// Clé d'identification du Timer
            /// </summary>
            public string Key;
            /// <summary>
            /// Times are kept as ticks. Zero ticks equals DateTime.MinValue, which StopAndAddNew
            /// reads as "not stopped yet".
            /// </summary>
            private long _timestart = 0;
            /// <summary>
            /// Heure de départ du timer
            /// </summary>
            public DateTime Timestart
            {
                // The value is rebuilt from ticks alone, so the DateTimeKind of the value that was
                // set is lost.
                get { return new DateTime(_timestart); }
                set { _timestart = value.Ticks; }
            }
            private long _timeend = 0;
            /// <summary>
            /// Fin de période du timer
            /// </summary>
            public DateTime Timeend
            {
                get { return new DateTime(_timeend); }
                set { _timeend = value.Ticks; }
            }

            /// <summary>
            /// Temps écoulé entre Timestart et Timeend
            /// </summary>
            public TimeSpan Elapsed
            {
                get
                {
                    // Before Stop, _timeend is 0, so Elapsed is negative. A start at tick 500
                    // gives -500 ticks.
                    TimeSpan ts = new TimeSpan(_timeend - _timestart);
                    return ts;
                }
            }

            /// <summary>
            /// Crée un nouveau timer, en initialisant son heure de départ à l'heure fournie
            /// </summary>
            /// <param name="key">Clé d'identification</param>
            /// <param name="timestart">heure de départ</param>
            public Item(string key, DateTime timestart)
            {
                this.Key = key;
                this.Timestart = timestart;
            }

            /// <summary>
            /// Arrêt du timer, en initialisant son heure de fin à l'heure fournie
            /// </summary>
            public void Stop(DateTime timeend)
            {
                this.Timeend = timeend;
            }

            /// <summary>
            /// Retourne une chaîne représentant la valeur actuelle de ce timer
            /// </summary>
            /// <returns>résultat de la mesure</returns>
            public override string ToString()
            {
                StringBuilder strBuild = new StringBuilder();
                // The format is " -key: elapsed", and the elapsed time uses TimeSpan's default
                // format.
                strBuild.Append(" -" + this.Key + ": ");
                strBuild.Append(this.Elapsed.ToString());
                return strBuild.ToString();
            }
        }

        /// <summary>
        /// Classe permettant l'utilisation du mot 'using' pour mesurer automatiquement le temps d'un bloc
        /// </summary>
        public class Auto : IDisposable
        {
            /// <summary>
            /// Clé d'identification
            /// </summary>
            public string Key;
            /// <summary>
            /// Heure de démarrage
            /// </summary>
            public DateTime Timestart;
            private PerformanceMeter _parent;
            private Item _item;

            /// <summary>
            /// Construction starts a timer and Dispose stops it, so "using (new Auto(meter, key))"
            /// times exactly the enclosed block.
            /// </summary>
            public Auto(PerformanceMeter parent, string key)
            {
                _parent = parent;
                Key = key;
                _parent.AddNew(key);
                _item = _parent.List[_parent.List.Count - 1];
            }
            public void Dispose()
            {
                // The timer started by this instance is stopped, even if other timers share the key.
                _item.Stop(DateTime.Now);
                _parent = null;
            }
        }

        /// <summary>
        /// Liste des items de mesure
        /// </summary>
        public List<Item> List { get { return _list; } }
        private List<Item> _list = new List<Item>();

        /// <summary>
        /// Arrête le dernier Timer en cours s'il y en a un, puis ouvre un nouveau Timer clé fournie en paramètre
        /// </summary>
        /// <param name="key">Clé d'identification</param>
        public void StopAndAddNew(string key)
        {
            // The overloads without a time use local DateTime.Now. Explicit times should be local
            // too, or Elapsed mixes clocks.
            this.StopAndAddNew(key, DateTime.Now);
        }

        /// <summary>
        /// Arrête le dernier Timer en cours s'il y en a un, puis ouvre un nouveau Timer clé fournie en paramètre
        /// </summary>
        /// <param name="key">Clé d'identification</param>
        public void StopAndAddNew(string key, DateTime timestart)
        {
            // Only the last timer is checked. It is closed at the new timer's start, so the two
            // periods meet without a gap.
            if (List.Count > 0 && List[List.Count - 1].Timeend == DateTime.MinValue)
            {
                List[List.Count - 1].Stop(timestart);
            }
            AddNew(key, timestart);
        }

        /// <summary>
        /// Ajoute un nouveau Timer clé fournie en paramètre
        /// </summary>
        /// <param name="key">Clé d'identification</param>
        public void AddNew(string key)
        {
            AddNew(key, DateTime.Now);           
        }

        /// <summary>
        /// Ajoute un nouveau Timer clé fournie en paramètre avec un temps 
        /// </summary>
        /// <param name="key">Clé d'identification</param>
        /// <param name="timestart">temps de démarrage à spécifier</param>
        public void AddNew(string key, DateTime timestart)
        {
            List.Add(new Item(key, timestart));
        }

        /// <summary>
        /// Arrête le dernier Timer
        /// </summary>
        public void StopCurrent()
        {
            this.StopCurrent(DateTime.Now);
        }

        /// <summary>
        /// Arrête le dernier Timer
        /// </summary>
        /// <param name="timeend">temps de fin à spécifier</param>
        public void StopCurrent(DateTime timeend)
        {
            // The last timer is stopped even if it was already stopped, and its end time is
            // overwritten. An empty list is left as is.
            if (List.Count > 0)
            {
                List[List.Count - 1].Stop(timeend);
            }
        }

        /// <summary>
        /// Arrête le Timer avec la clé fournie en paramètre
        /// </summary>
        /// <param name="key">Clé d'identification</param>
        public bool Stop(string key)
        {
            bool fFound = false;
            Item item = null;
            // The search stops at the first timer with a matching key. Later timers with the same
            // key are never stopped here.
            foreach (Item itemTemp in _list)
            {
                if (itemTemp.Key == key)
                {
                    item = itemTemp;
                    break;
                }
            }
            if (item != null)
            {
                item.Stop( DateTime.Now);
                fFound = true;
            }

            // Returns false when no timer has the key. A timer that was already stopped is
            // restarted at the current time's end and counts as found.
            return fFound;
        }

        public void Clear()
        {
            _list.Clear();
        }
        /// <summary>
        /// Retourne une chaîne représentant la valeur actuelle de ce timer
        /// </summary>
        /// <returns>résultat de la mesure</returns>
        public override string ToString()
        {
            StringBuilder strBuild = new StringBuilder();
            foreach (Item item in _list)
            {
                // Each timer goes on its own line in insertion order, including timers not yet
                // stopped.
                strBuild.AppendLine(item.ToString());
            }

            return strBuild.ToString();
        }
    }
}
