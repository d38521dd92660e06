using System;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Specify the integration to use for the bootstrap import
  /// </summary>
  [Serializable]
	public class DataIntegrationDefinition	  
	{
    #region constants

    /// <summary>
    /// undefined is 0, so a new definition starts as undefined until Integration is set.
    /// </summary>
    public enum IntegrationEnum
    {
      undefined = 0
      , sispac = 1
      , gallevex = 2
    }

    #endregion

    #region properties

    private IntegrationEnum _integration;
		/// <summary>
		/// Specify the integration to use for the bootstrap import 
		/// </summary>
		public IntegrationEnum Integration
		{
			get {return this._integration;}
			set {this._integration = value;}
		}	

    /// <summary>
    /// Free-text integration name, for integrations that have no value in IntegrationEnum.
    /// </summary>
    private string _integrationName;

    /// <summary>
    /// Specify the integration to use for the bootstrap import. If the integration name is notIntegrationEnum use this.
    /// </summary>
    public string IntegrationName
    {
      get { return this._integrationName; }
      set { this._integrationName = value; }
    }

    #endregion

	}
}
