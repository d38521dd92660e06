/*
 * Holds a document lock as a username, a machine name and an optional date, and compares two
 * locks. The constructors and Init fill the three fields, and LockIsEmpty tests only the two
 * names. LockCompare checks username, then machine, then date, and returns the first kind of
 * mismatch as a LockCompareEnum. DocumentProperties keeps one of these and copies it through Init.
 */
using System;
using System.Text;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable()]
    public class DocumentPropertyLock : IDocumentPropertyLockFields, IDocumentPropertyLockFieldsRead
    {
        public DocumentPropertyLock()
        {
        }
        public DocumentPropertyLock(string username, string machine, Nullable<DateTime> date)
        { 
            Init(username, machine, date);
        }
        public DocumentPropertyLock(IDocumentPropertyLockFieldsRead doclock)
        {
            Init(doclock);
        }
        #region LockUsername
        private string _lockUsername;
        public string LockUsername
        {
            get { return _lockUsername; }
            set { _lockUsername = value; }
        }
        #endregion
        #region LockMachine
        private string _lockMachine;
        public string LockMachine
        {
            get { return _lockMachine; }
            set { _lockMachine = value; }
        }
        #endregion
        #region LockDate
        /// <summary>
        /// The date sits in a NullableDatetime wrapper; the property and both Init overloads read
        /// and write it through Get and Set.
        /// </summary>
        private NullableDatetime _lockDate = new NullableDatetime();
        public Nullable<DateTime> LockDate
        {
            get { return _lockDate.Get(); }
            set { _lockDate.Set(value); }
        }
        #endregion
       
        #region LockIsEmpty
        /// <summary>
        /// A lock counts as empty when both names are null or empty, whatever LockDate holds.
        /// </summary>
        public bool LockIsEmpty()
        {
            return LockIsEmpty(this._lockUsername, this._lockMachine);
        }
        public static bool LockIsEmpty(string lockUsername, string lockMachine)
        {
            return (string.IsNullOrEmpty(lockUsername) && string.IsNullOrEmpty(lockMachine) );
        }
        #endregion
        #region LockCompare
        /// <summary>
        /// Neither argument may be null, because their properties are read before any comparison.
        /// </summary>
        public static LockCompareEnum LockCompare(IDocumentPropertyLockFieldsRead l1, IDocumentPropertyLockFieldsRead l2, bool checkDate)
        { 
            return DocumentPropertyLock.LockCompare(l1.LockUsername, l1.LockMachine, l1.LockDate, l2.LockUsername, l2.LockMachine, l2.LockDate, checkDate);
        }
        /// <summary>
        /// Strings are compared with ==, so case and surrounding spaces matter and null equals only
        /// null. When checkDate is false, a matching username and machine return equal at once.
        /// </summary>
        public static LockCompareEnum LockCompare(string username1, string machine1, Nullable<DateTime> date1,string username2, string machine2, Nullable<DateTime> date2, bool checkDate)
        {
            if (username1 == username2)
            {
                if (machine1 == machine2)
                {
                    // stesso utente stessa macchina

                    Nullable<DateTime> d1 = date1 == null ? null : (Nullable<DateTime>)StudioClassesUtils.DateTimeMillisPrecision(date1.Value);
                    // Both dates go through StudioClassesUtils.DateTimeMillisPrecision before the
                    // exact comparison; a null date stays null.
                    Nullable<DateTime> d2 = date2 == null ? null : (Nullable<DateTime>)StudioClassesUtils.DateTimeMillisPrecision( date2.Value);

                    //confronto date

                    if ((checkDate == false) || (NullableDatetime.Compare(d1, d2) == 0))
                    {
                        // == date
                        return LockCompareEnum.equal;
                    }
                    else
                    {
                        // verifica per eventuali differenza di Milliseconds
                        if (d1 != null && d2 != null)
                        { 
                            // This is the fallback when the exact comparison fails. Ticks are
                            // turned into whole milliseconds by integer division (10,000 ticks per
                            // millisecond), and a gap under 10 counts as equal. Example: .005 and
                            // .013 differ by 8 and give equal, while .000 and .010 differ by 10
                            // and give date. If only one date is null, the result is date.
                            long i1 = d1.Value.Ticks / TimeSpan.TicksPerMillisecond;
                            long i2 = d2.Value.Ticks / TimeSpan.TicksPerMillisecond;
                            if (Math.Abs(i1 - i2) < 10 )//scarto di 10 millisecondi
                                return LockCompareEnum.equal;
                        }
                        // diverse
                        return LockCompareEnum.date;
                           
                    }
                   
                }
                else
                {
                    return LockCompareEnum.machine;
                }
            }
            else 
            {
                return LockCompareEnum.username;
            }

        }
        #endregion
        #region Utilizzo LockInit
        /// <summary>
        /// A null source clears all three fields, so Init(null) empties the lock. The values go
        /// through the property setters, so LockDate reaches the wrapper's Set.
        /// </summary>
        public void Init(IDocumentPropertyLockFieldsRead docLock)
        {
            if (docLock != null)
            {
                this.LockMachine = docLock.LockMachine;
                this.LockUsername = docLock.LockUsername;
                this.LockDate = docLock.LockDate;
            }
            else
            {
                this.LockMachine = null;
                this.LockUsername = null;
                this.LockDate = null;
            }

        }
        /// <summary>
        /// Writes the fields directly and does no checks, so any values, including nulls, are
        /// stored as given.
        /// </summary>
        public void Init(string username, string machine, Nullable<DateTime> date)
        { 
            this._lockUsername = username;
            this._lockMachine = machine;
            this._lockDate.Set(date);
        }
        #endregion
        #region ToString
        /// <summary>
        /// Passes a format with milliseconds to NullableDatetime.ToString, with "null" as the text
        /// for a missing date.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("- Username: " + this._lockUsername);
            sb.Append(" -Machine: " + this._lockMachine);
            sb.Append(" -Date: " + NullableDatetime.ToString(this._lockDate.Get(), "yyyy/MM/dd HH:mm:ss.fff", "null"));
            return sb.ToString();
        }
        #endregion

        /// <summary>
        /// The numbers follow the order in which LockCompare checks: a username mismatch is 3,
        /// machine 2, date 1, and a match 0.
        /// </summary>
        public enum LockCompareEnum
        { 
            equal = 0,
            username = 3,
            machine = 2, 
            date = 1
        }


    }
}
