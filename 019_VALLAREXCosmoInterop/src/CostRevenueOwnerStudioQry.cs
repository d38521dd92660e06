using System;

namespace VALLAREX.Cosmo.Interop
{
  /// <summary>
  /// Criteria to filter the records retrieved
  /// </summary>
  /// <seealso cref="StudioOperatoreWCF.FindByIdStudio"/>
  [Serializable]
  public class CostRevenueOwnerStudioQry
  {
    #region constant

    public enum SortCriteriaEnum
    {
      /// <summary>
      /// None
      /// </summary>
      none = 0
      /// <summary>
      /// Username
      /// </summary>
			, username = 1
      /// <summary>
      /// Surname
      /// </summary>
			, surname = 2
		}
    #endregion

    #region property
    private SortCriteriaEnum _sortCriteria;

    /// <summary>
    /// Sort criteria
    /// </summary>
    public SortCriteriaEnum SortCriteria
    {
      get { return this._sortCriteria; }
      set { this._sortCriteria = value; }
    }

    private string _username;

    /// <summary>
    /// Username
    /// </summary>
    public string Username
    {
      get { return this._username; }
      set { this._username = value; }
    }
    #endregion
  }
}
