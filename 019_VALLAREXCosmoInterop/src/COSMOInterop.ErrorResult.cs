/*
 * Defines two serializable records, one for errors and one for warnings, each with an integer code
 * and an optional text description on top of ExtendedProp. Both produce the same text, so callers
 * can tell them apart only by type.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{

    [Serializable()]
    public class ErrorClass : ExtendedProp
    {
        protected int _code;
        protected string _description;

        public ErrorClass() { }
        public ErrorClass(int pCode)
        {
            _code = pCode;
        }

        public ErrorClass(int pCode, string pDescription)
        {
            _code = pCode;
            _description = pDescription;
        }

        public int Code
        {
            get
            {
                return _code;
            }
            set
            {
                _code = value;
            }
        }

        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }

        /// <summary>
        /// The description is added after a comma only when it is non-empty. Code -102 with "not
        /// found" gives "-102,not found", while a null or empty description gives just "-102".
        /// </summary>
        public override string ToString()
        {
            return _code.ToString() + ((!string.IsNullOrEmpty(_description)) ? "," + _description : string.Empty);
        }
    }

    /// <summary>
    /// This has the same shape and output format as ErrorClass, but the two share no base beyond
    /// ExtendedProp, so a change to one must be copied to the other.
    /// </summary>
    [Serializable()]
    public class WarningClass : ExtendedProp
    {
        protected int _code;
        protected string _description;

        public WarningClass() { }
        public WarningClass(int pCode)
        {
            _code = pCode;
        }

        public WarningClass(int pCode, string pDescription)
        {
            _code = pCode;
            _description = pDescription;
        }

        public int Code
        {
            get
            {
                return _code;
            }
            set
            {
                _code = value;
            }
        }

        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }

        public override string ToString()
        {
            return _code.ToString() + ((!string.IsNullOrEmpty(_description)) ? "," + _description : string.Empty);
        }

    }

}
