/*
 * Holds the PracticePermission entries of one practice, identified by the PracticeId given at
 * construction, and finds entries by username.
 */
using System;
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
  /// <summary>
  /// PracticePermissionList
  /// </summary>
  /// <seealso cref="StudioOperatoreWCF.FinPracticeResponsabileList"/>
  /// <seealso cref="StudioOperatoreWCF.FindTcrPracticeList"/>
  /// <seealso cref="StudioOperatoreWCF.FindOperatorePraticheRigoContratto"/>
  [Serializable]
  public class PracticePermissionList: ArrayList
  {
    #region variable
    public int PracticeId;
    #endregion

    #region constructor

    public PracticePermissionList(int pPracticeId)
      : base()
    {
      PracticeId = pPracticeId;
    }
    #endregion

    #region method

    /// <summary>
    /// SearchByUsername
    /// </summary>
    /// <param name="pUsername"></param>
    public ArrayList SearchByUsername(string pUsername)
    {
      ArrayList list = new ArrayList();
      // Returns a new list holding at most one entry, the first with an exactly equal Username, or
      // an empty list; each element must be a PracticePermission or the cast throws.
      foreach (PracticePermission tcr in this)
      {
        if (tcr.Username == pUsername)
        {
          list.Add(tcr);
          break;
        }
      }
      return list;
    }
    #endregion

  }
}
