/*
 * Carries a studio id, a subject type-and-code string and an optional validity date, and renders
 * them as CRLF-separated lines for display.
 */
using System;
using System.Text;

namespace VALLAREX.Cosmo.Interop
{
  [Serializable]
  public class AnagIdNotFound
  {
    #region public property

    public string IdStudio;
    public string SubjectTypeAndCode;
    /// <summary>
    /// The nullable date is held in a NullableDatetime wrapper, and both ValidAt and the
    /// three-argument constructor go through its Get and Set.
    /// </summary>
    private NullableDatetime _validAt = new NullableDatetime();
    public DateTime? ValidAt {
      get {
        return this._validAt.Get();
      }
      set {
        this._validAt.Set(value);
      }
    }

    #endregion

    #region constructor

    public AnagIdNotFound()
      : base()
    {
    }

    public AnagIdNotFound(string pIdStudio, string pSubjectTypeAndCode, DateTime? pValidAt)
      : base()
    {
      IdStudio = pIdStudio;
      SubjectTypeAndCode = pSubjectTypeAndCode;
      this._validAt.Set(pValidAt);
    }

    #endregion
    
    #region override method

    public override string ToString()
    {
      StringBuilder sb = new StringBuilder();
      sb.Append("Studio: " + IdStudio); sb.Append("\r\n");
      sb.Append("Code: " + SubjectTypeAndCode); sb.Append("\r\n");

      // A null date prints "Date not checked"; otherwise only the date part is shown, in the
      // current culture's short date format.
      if (this.ValidAt != null)
      {
        sb.Append("Valid at: " + ((DateTime)this.ValidAt).Date.ToShortDateString()); sb.Append("\r\n");
      }
      else
      {
        sb.Append("Date not checked"); sb.Append("\r\n");
      }

      return sb.ToString();
    }

    #endregion
  }
}
